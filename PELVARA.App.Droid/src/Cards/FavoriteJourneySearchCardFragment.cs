/*
 * Shows a card for creating or editing a favourite journey: a name, the from and to places, and a
 * list of line watchers, each with a start and end time. The constructor wraps the Favorite in a
 * SaveFavoriteModel, and a nonzero Id marks an existing favourite. The watcher list in that model
 * is shared with a LineWatcherAdapter, so every add, delete or time edit changes the model and
 * then notifies the adapter. UpdateInterfaceState keeps the info text and the add button in step
 * with whether any watchers exist. Close, pop and remove ask for confirmation when there are
 * unsaved changes, and save stores the model only when it is valid.
 */
using System;
using System.Linq;
using Android.Animation;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.Fragments.Common;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using Strings = PELVARA.App.Portable.Strings;

namespace PELVARA.App.Droid.Cards
{
    public class FavoriteJourneySearchCardFragment : Framework.Cards.BaseCardFragment
    {
        private SaveFavoriteModel _model;
        private EditText _name;
        private Framework.Views.FromToSelector _fromToSelector;
        private Framework.Views.Buttons.SecondaryButton _addWatcherButton;
        private Framework.Views.Buttons.StandardButton _removeBtn;
        private bool _editingExisting;
        private RecyclerView _watchersRecyclerView;
        private LineWatcherAdapter _adapter;
        private Framework.Views.Buttons.CheckoutButton _saveBtn;
        private TextView _infoLabel;

        public FavoriteJourneySearchCardFragment()
        {
            IsMovable = false;
        }
        /// <summary>
        /// Chains to the parameterless constructor so the card is also made unmovable.
        /// </summary>
        public FavoriteJourneySearchCardFragment(Favorite favorite) : this()
        {
            _editingExisting = favorite.Id != 0;
            _model = new SaveFavoriteModel(favorite);
            Title = _editingExisting ? Strings.EditFavoriteHeader : Strings.SaveFavoriteHeader;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.EditFavoritejourneycardView, container, false);

            view.FindViewById<TextView>(Resource.Id.txtLabelName).Text = Strings.FavoriteNameLabel;

            _name = view.FindViewById<EditText>(Resource.Id.txtName);
            // The model's name follows every keystroke, so save and the unsaved-changes checks see
            // the current text.
            _name.TextChanged += (s, e) => _model.Name = _name.Text;

            _fromToSelector = view.FindViewById<Framework.Views.FromToSelector>(Resource.Id.viewFromTo);
            _fromToSelector.HideSwapButton = true;
            _fromToSelector.HideBorders = true;

            _removeBtn = view.FindViewById<Framework.Views.Buttons.StandardButton>(Resource.Id.btnRemove);
            _saveBtn = view.FindViewById<Framework.Views.Buttons.CheckoutButton>(Resource.Id.btnSave);

            _removeBtn.IconHidden = true;
            _saveBtn.IconHidden = true;

            _removeBtn.Text = _editingExisting ? Strings.SharedRemoveButton : Strings.SharedCancelButton;
            _removeBtn.ContentDescription = Strings.accessibilityRemoveFavorite;

            _saveBtn.Text = Strings.SharedSaveButton;
            _saveBtn.ContentDescription = Strings.SaveFavoriteHeader;
            _watchersRecyclerView = (RecyclerView)view.FindViewById(Resource.Id.lineWatchersList);
            // The adapter holds the model's watcher list itself, so changes made to that list show
            // up once the adapter is notified.
            _watchersRecyclerView.SetAdapter(_adapter = new LineWatcherAdapter(_model.LineWatchers));
            // Removing each handler before adding it keeps at most one subscription per event on
            // this adapter.
            _adapter.StartTimeEditClickEventHandler -= OnStartTimeEditClick;
            _adapter.StartTimeEditClickEventHandler += OnStartTimeEditClick;
            _adapter.EndTimeEditClickEventHandler -= OnEndTimeEditClick;
            _adapter.EndTimeEditClickEventHandler += OnEndTimeEditClick;
            _adapter.DeleteWatcherClickEventHandler -= OnDeleteWatcherClick;
            _adapter.DeleteWatcherClickEventHandler += OnDeleteWatcherClick;

            LinearLayoutManager layoutManager = new LinearLayoutManager(Context);
            _watchersRecyclerView.SetLayoutManager(layoutManager);

            RelativeLayout layout = view.FindViewById<RelativeLayout>(Resource.Id.layout);
            // Changing transitions animate the layout's size when children such as the add button
            // appear or disappear.
            layout.LayoutTransition.EnableTransitionType(LayoutTransitionType.Changing);

            _addWatcherButton = view.FindViewById<Framework.Views.Buttons.SecondaryButton>(Resource.Id.btnAddWatcher);
            _addWatcherButton.IconResource = Resource.Drawable.ic_add;

            _infoLabel = view.FindViewById<TextView>(Resource.Id.txtInfo);

            // This needs the info label and the add button found first. It runs before the blocks
            // below, so their Gone settings override what it sets.
            UpdateInterfaceState();

            TextView txtAddSubsTitle = view.FindViewById<TextView>(Resource.Id.txtAddSubscriptionTitle);
            txtAddSubsTitle.Text = Strings.FavoritecardAddsubscriptionHeader;

            TextView infoText1 = view.FindViewById<TextView>(Resource.Id.txtAdditionalInformation);
            infoText1.Text = Strings.FavoritecardSubscriptionnotpossibleText;
            // Favourites using the current position or map coordinates cannot take watchers, so
            // the subscription controls are hidden and the explanation stays visible. Otherwise
            // the explanation is hidden and the add button gets its click handler, which is only
            // attached in that branch.
            if (_model.ContainsMyPositionOrMapCoords)
            {
                txtAddSubsTitle.Visibility = ViewStates.Gone;
                _infoLabel.Visibility = ViewStates.Gone;
                _addWatcherButton.Visibility = ViewStates.Gone;
            }
            else
            {
                infoText1.Visibility = ViewStates.Gone;
                TextView infoText2 = view.FindViewById<TextView>(Resource.Id.txtAdditionalInformation);
                infoText2.Visibility = ViewStates.Gone;

                _addWatcherButton.Click += OnAddWatcherClick;
                _addWatcherButton.Text = Strings.FavoritecardAddsubscriptionButton;
            }

            // When the line watcher feature is off, every watcher control is hidden. This runs
            // last, so it wins over the branch above.
            if (!Portable.Constants.Instance.IsLineWatcherEnabled)
            {
                txtAddSubsTitle.Visibility = ViewStates.Gone;
                infoText1.Visibility = ViewStates.Gone;
                _infoLabel.Visibility = ViewStates.Gone;
                _addWatcherButton.Visibility = ViewStates.Gone;
                _watchersRecyclerView.Visibility = ViewStates.Gone;
            }

            return view;
        }

        /// <summary>
        /// The state is refreshed after deleting, so removing the last watcher brings the add
        /// button back.
        /// </summary>
        private void OnDeleteWatcherClick(object sender, int index)
        {
            DeleteWatcher(index);
            UpdateInterfaceState();
        }

        /// <summary>
        /// An index outside the list throws ArgumentOutOfRangeException, which is caught, leaving
        /// the list and adapter unchanged.
        /// </summary>
        void DeleteWatcher(int adapterPosition)
        {
            try
            {
                _model.LineWatchers.RemoveAt(adapterPosition);
                _adapter.NotifyDataSetChanged();
            }
            catch (ArgumentOutOfRangeException) { /* no-op */ }
        }

        void OnEndTimeEditClick(object sender, LineWatcherEventArgs fe) => EditWatcherTime(fe, TimeType.End);
        void OnStartTimeEditClick(object sender, LineWatcherEventArgs fe) => EditWatcherTime(fe, TimeType.Start);

        /// <summary>
        /// Opens a time picker on the watcher's current From or To time. On confirm it writes the
        /// picked time back to that same field and refreshes only that row, using the position
        /// carried in the event args.
        /// </summary>
        void EditWatcherTime(LineWatcherEventArgs lineWatcherEventArgs, TimeType timeType)
        {
            TimeSpan timeOfDay = timeType == TimeType.Start ? lineWatcherEventArgs.Watcher.From : lineWatcherEventArgs.Watcher.To;
            TimePickerDialogFragment time = new TimePickerDialogFragment(timeOfDay);
            time.ConfirmSelectionEventHandler += (s, timeOfDay) =>
            {
                if (timeType == TimeType.Start)
                    lineWatcherEventArgs.Watcher.From = timeOfDay;
                else
                    lineWatcherEventArgs.Watcher.To = timeOfDay;

                _adapter.NotifyItemChanged(lineWatcherEventArgs.Position);
            };

            time.Show(FragmentManager, nameof(TimePickerDialogFragment));
        }

        /// <summary>
        /// With 0 watchers the button is visible; adding one makes the count 1, and
        /// UpdateInterfaceState hides the button, so this path adds one watcher at a time.
        /// </summary>
        private void OnAddWatcherClick(object sender, EventArgs e)
        {
            _model.LineWatchers.Add(new FavoriteLineWatcher());
            UpdateInterfaceState();
            _adapter.NotifyDataSetChanged();
        }

        void UpdateInterfaceState()
        {
            // The info text and the button's visibility depend only on whether the list is empty,
            // not on its length.
            bool hasWatchers = _model.LineWatchers.Any();

            _infoLabel.Text = hasWatchers ? Strings.FavoritecardSubsriptioninformationText : Strings.FavoritecardSubsriptiondescriptionText;

            _addWatcherButton.Visibility = hasWatchers ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// A new favourite always asks before closing, even unedited; an existing one asks only
        /// when the model reports changes.
        /// </summary>
        public override void OnCardClose()
        {
            if (_model.HasChanges || !_editingExisting)
                ConfirmClose(base.OnCardClose);
            else
                base.OnCardClose();
        }

        /// <summary>
        /// Unlike close, popping asks only when there are changes, new favourite or not.
        /// </summary>
        public override void OnCardPop()
        {
            if (_model.HasChanges)
                ConfirmClose(base.OnCardPop);
            else
                base.OnCardPop();
        }

        /// <summary>
        /// The modal runs the given base action on confirm; the last argument is passed as null.
        /// </summary>
        private void ConfirmClose(Action confirmAction)
        {
            NavigationManager.ShowConfirmModal(Strings.ClosefavoritemodalUnsavedchangesHeader, Strings.ClosefavoritemodalUnsavedchangesText, (s, e) => confirmAction(), null);
        }

        public override void OnCardShow()
        {
            base.OnCardShow();
            SetScreenAnalytics(Portable.Utilities.AnalyticsConstants.Screen.BuyTicket, Class.SimpleName);

            // Setting the text here also raises TextChanged, which writes the same value back into
            // the model.
            _name.Text = _model.Name;

            _fromToSelector.FromText = _model.Favorite.FromName;
            _fromToSelector.ToText = _model.Favorite.ToName;

            // The click handlers are attached on each show and removed in OnCardHide; removing
            // first stops repeated shows from stacking them.
            _removeBtn.Click -= RemoveFavorite;
            _removeBtn.Click += RemoveFavorite;

            _saveBtn.Click -= SaveFavorite;
            _saveBtn.Click += SaveFavorite;
        }

        public override void OnCardHide()
        {
            base.OnCardHide();

            HideKeyboard(View);

            _removeBtn.Click -= RemoveFavorite;
            _saveBtn.Click -= SaveFavorite;
        }

        private async void SaveFavorite(object sender, EventArgs e)
        {
            // When the model is invalid, nothing is stored and the card stays open behind the
            // message.
            if (!_model.IsValid)
            {
                // Validation failed, e.g. invalid time interval.
                NavigationManager.ShowMessageModal(Strings.errorBadtimeintervalHeader, Strings.errorStartAfterStop, null);
                return;
            }

            await FavoriteHelper.Instance.StoreAsync(_model);

            NavigationManager.Pop(null);
        }

        private enum TimeType
        {
            Start,
            End
        }

        private void RemoveFavorite(object sender, EventArgs e)
        {
            // An existing favourite asks before deleting. A new one has nothing stored, so the
            // button acts as Cancel and runs the unsaved-changes check before popping.
            if (_editingExisting)
            {
                NavigationManager.ShowConfirmModal(Strings.deleteFavoriteTitle,
                    Strings.deleteFavoriteMessage,
                    OnConfirmFavoriteDelete, null);
            }
            else
                ConfirmClose(base.OnCardPop);
        }

        private void OnConfirmFavoriteDelete(object sender, EventArgs e)
        {
            if (_editingExisting)
            {
                // DeleteAsync is called without await, so the announcement and the pop do not wait
                // for it to finish.
                FavoriteHelper.Instance.DeleteAsync(_model.Favorite.Id);
                View.AnnounceForAccessibility(Strings.accessibilityFavoriteRemoved);
            }

            NavigationManager.Pop(null);
        }
    }
}
