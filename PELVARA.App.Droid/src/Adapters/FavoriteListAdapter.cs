/*
 * Shows favorites as cards in a RecyclerView and refreshes each card's next departure text on a
 * repeating timer. The adapter owns the list and passes its click events on to each view holder
 * when it binds one. Each holder runs its own System.Timers.Timer, restarted on every bind. On
 * each tick the holder first calls back into the adapter, which raises TimerElapsedEventHandler
 * and stops that timer once ViewActive is false or the list is empty. The holder then posts a text
 * refresh to the UI thread and may ask FavoriteHelper to sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Android.OS;
using Android.Views;
using Android.Widget;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using Timer = System.Timers.Timer;
using AndroidX.RecyclerView.Widget;
using Constants = PELVARA.App.Portable.Constants;

namespace PELVARA.App.Droid.Adapters
{
	public class FavoriteListAdapter : RecyclerView.Adapter
	{
		/// <summary>
		/// Replaced by reference in UpdateFavorites, so it is the caller's list, not a copy.
		/// </summary>
		List<Favorite> _favorites = new List<Favorite>();

		/// <summary>
		/// Read on every timer tick; while false, each ticking holder timer stops itself.
		/// </summary>
		public bool ViewActive { get; set; }

		/// <summary>
		/// These events start as empty delegates, so raising them never needs a subscriber.
		/// </summary>
		public event EventHandler<FavoriteClickedEventArgs> FavoriteClickEventHandler = delegate { };
		public event EventHandler<FavoriteClickedEventArgs> EditFavoriteClickEventHandler = delegate { };
		public event EventHandler TimerElapsedEventHandler = delegate { };

		public override int ItemCount
		{
			get { return _favorites.Count; }
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
            FavoriteViewHolder h = (FavoriteViewHolder)holder;

            // Holders are reused across binds, so removing the handler before adding it keeps each
            // one attached only once.
            h.FavoriteClickEventHandler -= FavoriteClickEventHandler;
            h.FavoriteClickEventHandler += FavoriteClickEventHandler;

            h.EditFavoriteClickEventHandler -= EditFavoriteClickEventHandler;
            h.EditFavoriteClickEventHandler += EditFavoriteClickEventHandler;

            // Binding also restarts the holder's timer, so a NotifyDataSetChanged restarts the
            // timers of all bound cards.
            h.Bind(_favorites[position], OnFavoriteTimerElapsed);
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardview_favourite, parent, false);
			 var viewHolder = new FavoriteViewHolder(itemView);
            
            return viewHolder;
		}

		public override long GetItemId(int position)
		{
			// Ids are positions, so an id follows the slot rather than a particular favorite when
			// the list changes.
			return position;
		}

		public void UpdateFavorites(List<Favorite> favorites)
		{
			_favorites = favorites;
			// Rebinds every visible card, which restarts their timers.
			NotifyDataSetChanged();
		}

        /// <summary>
        /// Runs on the timer's thread-pool thread, not the UI thread; sender is the holder's timer,
        /// passed on by OnElapsed.
        /// </summary>
        private void OnFavoriteTimerElapsed(object sender, EventArgs e)
        {
            Timer timer = sender as Timer;
            if (timer != null)
            {
                TimerElapsedEventHandler?.Invoke(this, null);

                if (!ViewActive || _favorites.Count == 0)
                {
                    timer.Stop();
                }
            }
        }

        private class FavoriteViewHolder : RecyclerView.ViewHolder
        {
            public FavoriteViewHolder(View view) : base(view)
            {
                _imgVehicle = view.FindViewById<ImageView>(Resource.Id.favouriteVehicleIcon);
                _name = view.FindViewById<TextView>(Resource.Id.favouriteName);
                _departure = view.FindViewById<TextView>(Resource.Id.favouriteDeparture);
                _deviationInfoLabel = view.FindViewById<TextView>(Resource.Id.deviationInfoLabel);
                _imgDeviationDisturbance = view.FindViewById<FrameLayout>(Resource.Id.deviationFrameLayout);
                _imgWatcherIcon = view.FindViewById<ImageView>(Resource.Id.favouriteWatcher);
                _imgWatcherIcon.ContentDescription = Strings.accessibilitySubscriptionActivated;
                _imgMore = view.FindViewById<ImageView>(Resource.Id.favouriteMore);

                view.Click += OnFavoriteClicked;
                _imgMore.Click += OnEditFavoriteClicked;
                _imgMore.ContentDescription = Strings.accessibilityEditFavorite;
            }

            public event EventHandler<FavoriteClickedEventArgs> FavoriteClickEventHandler = delegate { };
            public event EventHandler<FavoriteClickedEventArgs> EditFavoriteClickEventHandler = delegate { };

            public event EventHandler OnTimerElapsed = delegate { };

            private Favorite _favorite;
            private ImageView _imgVehicle;
            private TextView _name;
            private TextView _departure;
            private TextView _deviationInfoLabel;
            private FrameLayout _imgDeviationDisturbance;
            private ImageView _imgWatcherIcon;
            private ImageView _imgMore;
            private Timer _timer;

            /// <summary>
            /// Starts at creation time, so a click within DoubleTapDelay of the holder being
            /// created is also dropped.
            /// </summary>
            private long _lastClickTimeMS = Java.Lang.JavaSystem.CurrentTimeMillis();
            private void OnFavoriteClicked(object sender, EventArgs e)
            {
                long nowMS = Java.Lang.JavaSystem.CurrentTimeMillis();
                // Drops taps that come too soon after the last accepted one; if the delay were 500
                // ms, a tap 300 ms later is ignored and does not move the timestamp.
                if (nowMS - _lastClickTimeMS < Constants.Instance.DoubleTapDelay) return;

                _lastClickTimeMS = nowMS;
                FavoriteClickEventHandler?.Invoke(this, new FavoriteClickedEventArgs(_favorite));
            }

            private void OnEditFavoriteClicked(object sender, EventArgs e)
            {
                EditFavoriteClickEventHandler?.Invoke(this, new FavoriteClickedEventArgs(_favorite));
            }

            public void Bind(Favorite item, EventHandler timerElapsed)
            {
                _favorite = item;

                _name.Text = item.Name;

                _departure.Text = item.NextDepartureTimeString();

                _imgVehicle.SetImageResource(Resource.Drawable.il_trafficon_bus);

                _deviationInfoLabel.Text = Strings.FavoritetabFuturedeviationText;
                // The label shows only when at least one deviation was matched by a watcher.
                _deviationInfoLabel.Visibility = _favorite.DeviationsMatchedByWatchers.Any() ? ViewStates.Visible : ViewStates.Gone;

                _imgDeviationDisturbance.Visibility = item.HasDisturbance || item.IsCancelled ? ViewStates.Visible : ViewStates.Gone;
                _imgDeviationDisturbance.ContentDescription = Strings.accessibilityJourneyDisturbanceMessage;

                // Visible only if at least one line watcher is active.
                _imgWatcherIcon.Visibility = item.LineWatchers.Any(x => x.Active) ? ViewStates.Visible : ViewStates.Gone;

                // Remove then add, so rebinding the same holder does not stack callbacks.
                OnTimerElapsed -= timerElapsed;
                OnTimerElapsed += timerElapsed;

                // StopTimer halts the current timer before StartTimer builds a new one.
                StopTimer();
                StartTimer();
            }

            public void StartTimer()
            {
                if (_timer != null)
                {
                    _timer.Stop();
                    _timer = null;
                }

                // The interval is in milliseconds, so a resync interval of 30 seconds becomes
                // 30000.
                _timer = new Timer
                {
                    Interval = Constants.Instance.FavoriteResyncIntervalSeconds * 1000,
                    Enabled = false
                };

                _timer.Elapsed += OnElapsed;
                _timer.Start();
            }

            public void StopTimer()
            {
                if (_timer != null)
                {
                    _timer.Stop();
                }
            }

            /// <summary>
            /// Elapsed fires on a thread-pool thread, so the adapter callback runs there while the
            /// text update is posted to the main looper, since views may only change on the UI
            /// thread.
            /// </summary>
            void OnElapsed(object sender, ElapsedEventArgs e)
            {
                OnTimerElapsed.Invoke(sender, e);

                var x = new Handler(ItemView.Context.MainLooper);
                x.Post(() =>
                {
                    UpdateFavorite();
                });

                // The sync request is made on every tick where the favorite reports that a resync
                // is needed.
                if (_favorite.IsResyncNeeded())
                    ((ISyncableHelper)FavoriteHelper.Instance).RequestSync(false);
            }

            public void UpdateFavorite()
            {
                // Skips the update when no timer has been created yet.
                if (_timer == null) return;

                _departure.Text = _favorite.NextDepartureTimeString();
            }
        }
    }


}
