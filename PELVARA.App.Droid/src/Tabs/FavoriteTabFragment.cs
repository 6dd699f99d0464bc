/*
 * Shows the user's saved favorites in a RecyclerView and keeps it in step with FavoriteHelper.
 * Reloads come from three sources: the helper's content-updated event, the tab being shown, and a
 * restart after the adapter's timer fired while the fragment was stopped. Every reload reads the
 * whole list from the helper and hands it to the adapter on the main thread. Tapping a favorite
 * opens a journey search for it, while the edit action opens a search card built from that
 * favorite.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.Cards;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Droid.Framework.Tabs;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Helpers;
using AndroidX.RecyclerView.Widget;
using System.Collections.Generic;
using PELVARA.App.Portable;
using Microsoft.Maui.ApplicationModel;

namespace PELVARA.App.Droid.Tabs
{
    public class FavoriteTabFragment : BaseTabFragment
    {
        private RecyclerView _favoriteList;
        private FavoriteListAdapter _adapter;
        private TextView _noFavorite;
        /// <summary>
        /// Set when the adapter's timer fires while ViewActive is false, so the missed refresh can
        /// run on the next OnStart.
        /// </summary>
        private bool _timerElapsedWhenViewNotActive = false;

        private void OnFavoritesUpdated(object sender, EventArgs e)
        {
            LoadFavorites();
        }

        private void LoadFavorites()
        {
            // Posted to the main thread so that whichever thread raises the helper event, the
            // views are only updated from the UI thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                List<Favorite> favorites = FavoriteHelper.Instance.GetFavorites();
                _adapter.UpdateFavorites(favorites);

                // The empty message is visible only when there are zero favorites; otherwise it is
                // made Invisible, which keeps its layout space.
                _noFavorite.Visibility = favorites.Count > 0 ? ViewStates.Invisible : ViewStates.Visible;
            });
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View root = inflater.Inflate(Resource.Layout.FavoriteTab, container, false);

            _favoriteList = (RecyclerView)root.FindViewById(Resource.Id.FavoriteList);
            _favoriteList.SetAdapter(_adapter = new FavoriteListAdapter());
            _favoriteList.SetLayoutManager(new LinearLayoutManager(Context));
            _favoriteList.AddItemDecoration(new CustomMarginItemDivider(_favoriteList.Context, 50));

            _adapter.FavoriteClickEventHandler += OnFavoriteClicked;
            _adapter.EditFavoriteClickEventHandler += OnEditFavoriteClicked;
            _adapter.TimerElapsedEventHandler += OnTimerElapsed;
            _noFavorite = (TextView)root.FindViewById(Resource.Id.noFavoriteTab);
            _noFavorite.Text = Strings.FavoritetabNofavoriteText;

            LoadFavorites();

            // Subscribes to the singleton helper; the handler is removed again when the view is
            // destroyed.
            FavoriteHelper.Instance.ContentUpdatedEventHandler += OnFavoritesUpdated;

            return root;
        }



        /// <summary>
        /// Announces updated departure times to accessibility services, then records whether the
        /// tick happened while the view was stopped; a tick while active clears the flag again.
        /// </summary>
        private void OnTimerElapsed(object sender, EventArgs e)
        {
            this._favoriteList.AnnounceForAccessibility(Strings.accessibilityDepartureTimesUpdated);
            this._timerElapsedWhenViewNotActive = !this._adapter.ViewActive;
        }

        private void OnEditFavoriteClicked(object sender, FavoriteClickedEventArgs e)
        {
            FavoriteJourneySearchCardFragment favoriteJourneySearchCardFragment = new FavoriteJourneySearchCardFragment(e.Favorite);

            NavigationManager.Show(favoriteJourneySearchCardFragment, true, false);
        }

        private void OnFavoriteClicked(object sender, FavoriteClickedEventArgs e)
        {
            // Opens journey results of type ToPoint for the clicked favorite, with null as the
            // first argument.
            PickJourneyCardFragment pickJourneyCardFragment = new PickJourneyCardFragment(null, PickJourneyCardFragment.SearchResponseType.ToPoint, e.Favorite);

            NavigationManager.Show(pickJourneyCardFragment, true, false);
        }

        public override void OnShow()
        {
            LoadFavorites();
            base.OnShow();
        }

        public override void OnStart()
        {
            base.OnStart();
            // ViewActive is set before the pending check, so later ticks count as visible and do
            // not set the flag again.
            this._adapter.ViewActive = true;
            if (this._timerElapsedWhenViewNotActive)
            {
                this._timerElapsedWhenViewNotActive = false;
                this.LoadFavorites();
            }
        }

        public override void OnStop()
        {
            base.OnStop();
            this._adapter.ViewActive = false;
        }

        public override void OnDestroyView()
        {
            // Removed before the view goes away so the singleton helper no longer calls into this
            // fragment or updates its destroyed views.
            FavoriteHelper.Instance.ContentUpdatedEventHandler -= OnFavoritesUpdated;
            base.OnDestroyView();
        }
    }
}
