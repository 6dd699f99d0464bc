using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomSheet;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using AndroidX.Fragment.App;
using PELVARA.App.Droid.Activities;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Droid.Modals;
using PELVARA.App.Droid.Tabs;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Screens.Base;
using PELVARA.App.Portable.Utilities;
using Microsoft.Maui.ApplicationModel;

namespace PELVARA.App.Droid.Framework
{
    /// <summary>
    /// Navigationmanager, handles visual navigation. Determines what fragments are being displayed.
    /// </summary>
    public class NavigationManager : Java.Lang.Object, INavigationManagerDroid<BaseCardFragment>, ViewTreeObserver.IOnGlobalLayoutListener
    {
        #region Variables

        private bool _oncePerCard;

        /// <summary>
        /// Set by Show with forceMaximized; the next card shown opens expanded.
        /// </summary>
        private bool _forceMaximized;

        //Fragments for main tabs
        private StartTabFragment _startTabFragment = new();
        private TravelTabFragment _travelTabFragment = new();
        private TicketTabFragment _ticketTabFragment = new();
        private FavoriteTabFragment _favoriteTabFragment = new();
        private CompanyTabFragment _companyTabFragment = new();

        //View objects from the layout, which is used as the containers for our cards.
        private ModalActivityDialog _loader;
        private MainActivity _mainActivity;
        private RelativeLayout _modalOverlay;
        private LinearLayout _bottomSheetOne;
        private LinearLayout _bottomSheetTwo;
        private RefreshButton _refreshButton;

        private CancellationTokenSource _tokenSourceNew;

        private FrameLayout _fragmentContent1;
        private FrameLayout _fragmentContent2;
        private FrameLayout _fragmentContent3;
        private FrameLayout _fragmentContent4;
        private FrameLayout _fragmentContent5;

        /// <summary>
        /// Gets whether a flag exists on the stack.
        /// </summary>
        public bool HasFlaggedCard => _flaggedCardPos >= 0;

        /// <summary>
        /// Current visited card stack contaning already visited cards.
        /// </summary>
        public List<BaseCardFragment> VisitedStack = new();

        /// <summary>
        /// gets the current card fragment.
        /// </summary>
        public BaseCardFragment CurrentCard { get; private set; }

        /// <summary>
        /// The current card index position on the stack before it was flagged. It is than reused when reopening flagged card.
        /// </summary>
        private int _flaggedCardPos = -1;

        /// <summary>
        /// This is used as an index for which bottomsheet was used last
        /// </summary>
        private int _latestUsedBottomsheet = -1;

        /// <summary>
        /// The tab, that is currently open
        /// </summary>
        public Tab GetCurrentTab { get; private set; } = Tab.Start;

        #endregion

        #region Constructor

        public NavigationManager(MainActivity mainActivity)
        {
            //Set reference to the activity the framework is spawned within.
            _mainActivity = mainActivity;

            //Ugly find references to the sheets, which are our fragment containers
            _bottomSheetOne = _mainActivity.FindViewById<LinearLayout>(Resource.Id.card_bottomsheet_one);
            _bottomSheetTwo = _mainActivity.FindViewById<LinearLayout>(Resource.Id.card_bottomsheet_two);
            _modalOverlay = _mainActivity.FindViewById<RelativeLayout>(Resource.Id.modal_overlay);
            _refreshButton = _mainActivity.FindViewById<RefreshButton>(Resource.Id.RefreshButton);

            _fragmentContent1 = _mainActivity.FindViewById<FrameLayout>(Resource.Id.fragment_content1);
            _fragmentContent2 = _mainActivity.FindViewById<FrameLayout>(Resource.Id.fragment_content2);

            _fragmentContent2.Visibility = ViewStates.Gone;
            _fragmentContent3 = _mainActivity.FindViewById<FrameLayout>(Resource.Id.fragment_content3);
            _fragmentContent3.Visibility = ViewStates.Gone;
            _fragmentContent4 = _mainActivity.FindViewById<FrameLayout>(Resource.Id.fragment_content4);
            _fragmentContent4.Visibility = ViewStates.Gone;
            _fragmentContent5 = _mainActivity.FindViewById<FrameLayout>(Resource.Id.fragment_content5);
            _fragmentContent5.Visibility = ViewStates.Gone;

            //Setup bottomsheet behavior
            SetupBottomSheet(_bottomSheetOne);
            SetupBottomSheet(_bottomSheetTwo);

            // Both sheets are inflated from the same layout, so their content containers share one
            // resource id. Giving sheet two's container its own id lets fragment transactions
            // target one sheet; GetCurrentBottomSheetContentID has to use this same number.
            _bottomSheetTwo.FindViewById<FrameLayout>(Resource.Id.bottom_sheet_fragment_content).Id = 666666;

            _bottomSheetOne.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            //Inject initial fragment
            _mainActivity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.fragment_content1, _startTabFragment, string.Empty).Commit();
            _mainActivity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.fragment_content2, _travelTabFragment, string.Empty).Commit();
            _mainActivity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.fragment_content3, _ticketTabFragment, string.Empty).Commit();
            _mainActivity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.fragment_content4, _favoriteTabFragment, string.Empty).Commit();
            _mainActivity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.fragment_content5, _companyTabFragment, string.Empty).Commit();
            SetScreenAnalytics(AnalyticsConstants.Screen.Start, _startTabFragment.Class.SimpleName);
        }

        public void SetCurrentCardToHidebleFalse()
        {
            //Get current sheet
            var currentSheet = GetCurrentSheet();
            BottomSheetBehavior.From(currentSheet).Hideable = false;
        }

        #endregion

        #region BaseManager

        public void Pop(CloseCardEventArgs args = null)
        {
            //must be on mainthread because flaggedCardPos can be manipulated from lower level
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (VisitedStack.Count > 0)
                {
                    //Pop current fragment and move back in the stack
                    GoBackInStack();
                }
                else if (CurrentCard != null)
                {
                    //Pop from card
                    PopAll();
                }

                //After PopAll flag should be active, but if GoBackInStack is used it should remove flag
                if (_flaggedCardPos >= VisitedStack.Count - 1)
                {
                    //If the flag position is the next card, the flag should be removed.
                    _flaggedCardPos = -1;
                }
            });
        }

        public async Task CenterCameraOnCurrentPosition()
        {
            await _travelTabFragment.CenterCameraOnCurrentPosition();
        }

        public void Reset()
        {
            _bottomSheetOne.Visibility = ViewStates.Gone;
            var bottomSheetSheetBehaviorOne = BottomSheetBehavior.From(_bottomSheetOne);
            bottomSheetSheetBehaviorOne.Hideable = true;
            bottomSheetSheetBehaviorOne.State = BottomSheetBehavior.StateHidden;
            _bottomSheetTwo.Visibility = ViewStates.Gone;
            var bottomSheetSheetBehaviorTwo = BottomSheetBehavior.From(_bottomSheetTwo);
            bottomSheetSheetBehaviorTwo.Hideable = true;
            bottomSheetSheetBehaviorTwo.State = BottomSheetBehavior.StateHidden;
        }

        /// <summary>
        /// Clears the entire fragment stack and hides the containers.
        /// </summary>
        public void PopAll()
        {
            _refreshButton.Enabled = false;

            //Check if a flag has been set, and check whether there are any visited cards to return to
            if (HasFlaggedCard)
            {
                //We want to pop to the flagged card if there's any
                PopToFlaggedCard(new CloseCardEventArgs(false));
            }
            else
            {
                //No flag we want to close the entire infopanel
                if (CurrentCard != null)
                {
                    _mainActivity.SupportFragmentManager.BeginTransaction().Remove(CurrentCard).CommitAllowingStateLoss();

                    //Remove all cards in the stack too
                    foreach (var card in VisitedStack)
                    {
                        //We need to unregister handlers for all visited cards too
                        card.UnregisterContentChangedListeners();
                    }

                    VisitedStack.Clear();

                    switch (_mainActivity.BottomNavigationView.SelectedItemId)
                    {
                        case Resource.Id.navigation_start:
                            _mainActivity.BottomNavigationView.AnnounceForAccessibility(
                                $"" +
                                $"{Strings.accessibilityAllCardsClosed}, " +
                                $"{Strings.accessibilityCurrentTab}: " +
                                $"{Strings.SharedStartHeader}");
                            break;
                        case Resource.Id.navigation_travel:
                            _mainActivity.BottomNavigationView.AnnounceForAccessibility(
                                $"" +
                                $"{Strings.accessibilityAllCardsClosed}, " +
                                $"{Strings.accessibilityCurrentTab}: " +
                                $"{Strings.SharedTravelHeader}");
                            break;
                        case Resource.Id.navigation_ticket:
                            _mainActivity.BottomNavigationView.AnnounceForAccessibility(
                                $"" +
                                $"{Strings.accessibilityAllCardsClosed}, " +
                                $"{Strings.accessibilityCurrentTab}: " +
                                $"{Strings.SharedTicketHeader}");
                            break;
                        case Resource.Id.navigation_favorite:
                            _mainActivity.BottomNavigationView.AnnounceForAccessibility(
                                $"" +
                                $"{Strings.accessibilityAllCardsClosed}, " +
                                $"{Strings.accessibilityCurrentTab}: " +
                                $"{Strings.SharedFavoriteHeader}");
                            break;
                        case Resource.Id.navigation_company:
                            _mainActivity.BottomNavigationView.AnnounceForAccessibility(
                                $"" +
                                $"{Strings.accessibilityAllCardsClosed}, " +
                                $"{Strings.accessibilityCurrentTab}: " +
                                $"{Strings.SharedMycompanynameHeader}");
                            break;
                    }

                    _mainActivity.EnableTabBarAndMainContent();

                    //All handlers must be unregistered in order to stop the constant flow of refreshing when journey is missing
                    CurrentCard.UnregisterContentChangedListeners();
                    CurrentCard.OnCardHide();
                    CurrentCard = null;

                    var currentSheetPopAll = GetCurrentSheet();

                    var behavior = BottomSheetBehavior.From(currentSheetPopAll);
                    // Hideable may have been turned off through SetCurrentCardToHidebleFalse, so
                    // it is set again before hiding.
                    behavior.Hideable = true;
                    behavior.State = BottomSheetBehavior.StateHidden;

                    //Set latest used bottomsheet too -1 indicating no card is open
                    _latestUsedBottomsheet = -1;
                }

                //We now have to make sure that any journey or stops or any map drawings are cleared from the map.
                if (_travelTabFragment != null)
                {
                    // With a saved journey, the map goes back to showing it with live updates
                    // instead of being cleared. A new token cancels any earlier map update.
                    if (JourneyHelper.Instance.SavedJourney == null)
                    {
                        ClearMapAndJourneyAsync(true).FireAndForgetSafeAsync(typeof(NavigationManager), false);
                    }
                    else
                    {
                        _travelTabFragment?.LoadJourney(JourneyHelper.Instance.SavedJourney, null);
                        RealtimeMapHelper.Instance.SubscribeToJourneyAsync(JourneyHelper.Instance.SavedJourney, GetTokenForMapUpdate()).FireAndForgetSafeAsync(typeof(NavigationManager), false);
                    }
                }

                AnimHideModalOverlayIfVisible();
            }
        }

        /// <summary>
        /// Show the specified info panel fragment. Also takes an argument whether to place the current card on the stack.
        /// </summary>
        /// <param name="cardFragment">The Fragment to display.</param>
        /// <param name="putCurrentOnStack"></param>
        /// <param name="recreating">Whether to remove the card first to ensure that it is being recreated.</param>
        public void Show(BaseCardFragment cardFragment, bool putCurrentOnStack = false, bool recreating = false)
        {
            _mainActivity.DisableTabBarAndMainContent();
            _refreshButton.Enabled = false;

            if (CurrentCard != null)
            {
                // A card shown without putCurrentOnStack replaces the current one, so back
                // navigation skips it.
                if (putCurrentOnStack) VisitedStack.Add(CurrentCard);
            }

            if (cardFragment.PreferredTab.HasValue)
            {
                // Blocks until the tab switch has finished, so the overlay check below reads the
                // new tab's checked state. ChangeTabToAsync returns early without waiting when the
                // tab is already checked.
                ChangeTabToAsync(cardFragment.PreferredTab.Value).Wait();
            }
            //Setup current view container layers

            //Since we don't know what sheet was last used we must first determine the correct sheet
            int bottomsheetUsedIndex = -1;
            LinearLayout newAvailableSheet;
            // The two sheets take turns: a new card always goes on the sheet that was not used
            // last, so the outgoing card can hide on its own sheet while the new one opens. -1 (no
            // card open) and 1 both choose sheet one.
            switch (_latestUsedBottomsheet)
            {
                case 0:
                    bottomsheetUsedIndex = 1;
                    newAvailableSheet = _bottomSheetTwo;
                    break;
                default:
                    bottomsheetUsedIndex = 0;
                    newAvailableSheet = _bottomSheetOne;
                    break;
            }

            LinearLayout currentSheetShow = null;

            //Hide current view on the available sheet, only if last open was not -1
            if (_latestUsedBottomsheet != -1)
            {
                //First get the available sheet
                currentSheetShow = GetCurrentSheet();

                //Now hide it (its parent i.e. the entire bottomsheet)
                var bottomSheetBehavior = BottomSheetBehavior.From(currentSheetShow);
                // A sheet can only be moved to the hidden state while Hideable is true, so it is
                // set first.
                bottomSheetBehavior.Hideable = true;
                bottomSheetBehavior.State = BottomSheetBehavior.StateHidden;

                // invoke from card so that all custom overrides get called
                CurrentCard.OnCardHide();
            }

            //Now set the new draggable state
            BottomSheetBehavior.From(newAvailableSheet).Draggable = cardFragment.IsMovable;
            _latestUsedBottomsheet = bottomsheetUsedIndex;

            //Apply view changes to the new available view
            var backbutton = newAvailableSheet.FindViewById<ImageButton>(Resource.Id.btnBack);

            // The back button is shown only when there is a visited card to return to. Invisible
            // keeps its space in the header, so the title does not shift.
            backbutton.Visibility = VisitedStack.Any() ? ViewStates.Visible : ViewStates.Invisible;
            newAvailableSheet.FindViewById(Resource.Id.cardpanel_levelbar).Visibility = cardFragment.IsMovable ? ViewStates.Visible : ViewStates.Invisible;
            newAvailableSheet.Visibility = ViewStates.Visible;

            //Inject fragment
            //Must remove old instance of the fragment, or it will not be recreated
            if (recreating)
            {
                _mainActivity.SupportFragmentManager.BeginTransaction().Remove(cardFragment).CommitAllowingStateLoss();
                _mainActivity.SupportFragmentManager.ExecutePendingTransactions();
            }

            // Must run after _latestUsedBottomsheet is updated above, so the content id points at
            // the newly chosen sheet.
            _mainActivity.SupportFragmentManager.BeginTransaction().Replace(GetCurrentBottomSheetContentID(), cardFragment, string.Empty).CommitAllowingStateLoss();

            //Animate modal overlay
            if (!_mainActivity.BottomNavigationView.Menu.GetItem(1).IsChecked)
            {
                if (_modalOverlay.Visibility == ViewStates.Gone)
                {
                    _modalOverlay.Alpha = 0;
                    _modalOverlay.Visibility = ViewStates.Visible;
                    _modalOverlay.Animate().Alpha(1.0f).SetDuration(200).Start();
                }
            }
            else
            {
                AnimHideModalOverlayIfVisible();
            }

            //Clear focus from the previous sheet to make sure no fields are open anymore where user can type.
            currentSheetShow?.ClearFocus();
            currentSheetShow?.Invalidate();
            //Get title of current card
            var titleView = newAvailableSheet.FindViewById<TextView>(Resource.Id.cardpanel_title);
            titleView.Text = cardFragment.Title;
            //Set title of card as contentDescription
            titleView.ContentDescription = Strings.accessibilityCardTitle + ": " + titleView.Text;
            //Set current card
            CurrentCard = cardFragment;

            //Setting oncePerCard true before showing the new card. onCardShow and onCardHide is called from onGlobalLayout on the respective card, only once.
            _oncePerCard = true;
        }

        /// <summary>
        /// Shows the card over the current one, which stays on the stack for back. forceMaximized
        /// opens it expanded whatever the card's own IsMaximized; context is what asked for it.
        /// </summary>
        public void Show(BaseCardFragment cardFragment, bool forceMaximized, object? context)
        {
            _forceMaximized = forceMaximized;
            Show(cardFragment, true, false);
        }

        /// <summary>
        /// Called as screen recording starts and stops: while the screen is recorded the ticket
        /// tab's content is hidden, so the tickets' codes are not recorded.
        /// </summary>
        public void SetIsScreenCapturing(bool isCapturing)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (_ticketTabFragment.View != null)
                    _ticketTabFragment.View.Visibility = isCapturing ? ViewStates.Invisible : ViewStates.Visible;
            });
        }

        public void FlagCurrentCard()
        {
            //Substract 1 because the index is referred from not on the visited stack
            _flaggedCardPos = VisitedStack.Count - 1;
        }

        /// <summary>
        /// Calles the pop toot he flagged card.
        /// </summary>
        public void PopToFlaggedCard(CloseCardEventArgs args)
        {
            // Trim entries above the flagged card, which sits at the index after the flag
            // position, so the Pop below shows the flagged card. Example: with five visited cards
            // and the flag at 1, entries 4 and 3 are removed, leaving indexes 0, 1 and 2, and
            // popping 2 shows the flagged card.
            while (VisitedStack.Count - 2 > _flaggedCardPos)
            {
                VisitedStack.RemoveAt(VisitedStack.Count - 1);
            }

            //Pop to flagged card (which is now the last card in the stack)
            Pop(args);

            //Unset flagged position, we will no longer need it as we have now popped to the right card
            _flaggedCardPos = -1;
        }

        public void ChangeTabToTicketsWithTicketId(int ticketId)
        {
            ChangeTabTo(Tab.Tickets);
            _ticketTabFragment.ShowTicket(ticketId);
        }

        public CancellationToken GetTokenForMapUpdate()
        {
            // Each call cancels the token handed out before it, so only the latest map update
            // keeps running.
            _tokenSourceNew?.Cancel();
            _tokenSourceNew = new CancellationTokenSource();
            return _tokenSourceNew.Token;
        }

        public async Task ChangeTabToAsync(Tab tab)
        {
            // Returns early when the tab is already selected, so its OnShow and screen analytics
            // do not run again.
            if (_mainActivity.BottomNavigationView.Menu.GetItem((int)tab).IsChecked)
                return;

            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                _mainActivity.BottomNavigationView.Menu.GetItem((int)tab).SetChecked(true);

                _mainActivity.ToggleBrightness();

                // All containers are hidden first, so exactly one tab's container is visible after
                // the switch.
                _fragmentContent1.Visibility = ViewStates.Gone;
                _fragmentContent2.Visibility = ViewStates.Gone;
                _fragmentContent3.Visibility = ViewStates.Gone;
                _fragmentContent4.Visibility = ViewStates.Gone;
                _fragmentContent5.Visibility = ViewStates.Gone;

                GetCurrentTab = tab;

                switch (tab)
                {
                    case Tab.Start:
                        _fragmentContent1.Visibility = ViewStates.Visible;
                        _startTabFragment.OnShow();
                        SetScreenAnalytics(AnalyticsConstants.Screen.Start, _startTabFragment.Class.SimpleName);
                        break;
                    case Tab.Travel:
                        _fragmentContent2.Visibility = ViewStates.Visible;
                        _travelTabFragment.OnShow();
                        SetScreenAnalytics(AnalyticsConstants.Screen.Travel, _travelTabFragment.Class.SimpleName);
                        break;
                    case Tab.Tickets:
                        _fragmentContent3.Visibility = ViewStates.Visible;
                        _ticketTabFragment.OnShow();
                        SetScreenAnalytics(AnalyticsConstants.Screen.Tickets, _ticketTabFragment.Class.SimpleName);
                        break;
                    case Tab.Favourites:
                        _fragmentContent4.Visibility = ViewStates.Visible;
                        _favoriteTabFragment.OnShow();
                        SetScreenAnalytics(AnalyticsConstants.Screen.Favourites, _favoriteTabFragment.Class.SimpleName);
                        break;
                    case Tab.Company:
                        _fragmentContent5.Visibility = ViewStates.Visible;
                        _companyTabFragment.OnShow();
                        SetScreenAnalytics(AnalyticsConstants.Screen.Company, _companyTabFragment.Class.SimpleName);
                        break;
                }
            });
        }

        private void SetScreenAnalytics(AnalyticsConstants.Screen screen, string screenClassName)
        {
            if (_mainActivity != null)
            {
            }
        }

        public void ChangeTabTo(Tab tab)
        {
            ChangeTabToAsync(tab).FireAndForgetSafeAsync(typeof(NavigationManager), false);
        }

        public void ShowErrorModal(IError error = null)
        {
            if (error == null)
            {
                AnalyticsHelper.Instance.SendLog("ShowErrorModal Error null", "Error was null");
                ShowMessageModal(Strings.showErrorTitle, Strings.errorUnknown);
            }
            else
                ShowMessageModal(Strings.showErrorTitle, error.Message);
        }

        public void ShowErrorModal(string message)
        {
            ShowMessageModal(Strings.showErrorTitle, message);
        }

        /// <summary>
        /// Shows a modal asking the user if they want to confirm sending a sms ticket.
        /// </summary>
        /// <param name="phoneNo">The phone number where the sms ticket will be sent.</param>
        /// <param name="onConfirm">The event called when the user confirms the modal.</param>
        public void ShowSendTicketModal(string phoneNo, EventHandler onConfirm = null)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var dialog = new ModalSendTicketDialog(phoneNo);
                if (onConfirm != null) dialog.OnConfirm += onConfirm;
                dialog.Show(_mainActivity.SupportFragmentManager, "MessageDialog");
            });
        }

        /// <summary>
        /// Shows a modal containing a text and a confirm button.
        /// </summary>
        /// <param name="title">The title of the modal.</param>
        /// <param name="message">The content of the modal.</param>
        /// <param name="onConfirm">The event called when the user confirms the modal.</param>
        public void ShowMessageModal(string title, string message, EventHandler onConfirm = null)
        {
            //Always hide last activity modal if one is shown
            HideLoaderModal();

            MainThread.BeginInvokeOnMainThread(() =>
            {
                var dialog = new ModalMessageDialog(title, message, true);
                if (onConfirm != null) dialog.OnConfirm += onConfirm;
                // Adding with allowed state loss lets the dialog be shown even after the activity
                // has saved its state; the dialog is then not restored.
                _mainActivity.SupportFragmentManager.BeginTransaction().Add(dialog, "MessageDialog").CommitAllowingStateLoss();
            });
        }

        /// <summary>
        /// Shows a modal containing a text and a cancel as well as a confirm button.
        /// </summary>
        /// <param name="title">The title of the modal.</param>
        /// <param name="message">The content of the modal.</param>
        /// <param name="onConfirm">The event called when the user confirms the modal.</param>
        /// <param name="onCancel">The event called when the user cancels the modal.</param>
        public void ShowConfirmModal(string title, string message, EventHandler onConfirm, EventHandler onCancel = null)
        {
            //Always hide last activity modal if one is shown
            HideLoaderModal();

            MainThread.BeginInvokeOnMainThread(() =>
            {
                var dialog = new ModalMessageDialog(title, message, false);
                dialog.OnConfirm += onConfirm;
                if (onCancel != null) dialog.OnCancel += onCancel;
                _mainActivity.SupportFragmentManager.BeginTransaction().Add(dialog, "ConfirmDialog").CommitAllowingStateLoss();
            });
        }

        /// <summary>
        /// Shows a modal an indefinite loader container a title and a message.
        /// </summary>
        /// <param name="title">The title of the modal.</param>
        /// <param name="message">The content of the modal.</param>
        public void ShowLoaderModal(string title, string message = "")
        {
            //Always hide last loader modal if one is shown
            HideLoaderModal();

            MainThread.BeginInvokeOnMainThread(() =>
            {
                _loader = new ModalActivityDialog(title, message);
                _mainActivity.SupportFragmentManager.BeginTransaction().Add(_loader, "ActivityDialog").CommitAllowingStateLoss();
            });
        }

        /// <summary>
        /// Hides the loader modal if one is shown.
        /// </summary>
        public void HideLoaderModal()
        {
            // The null check runs on the main thread, after any loader creation posted before it.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (_loader == null) return;
                try
                {
                    _loader?.Close();
                }
                catch (Exception exc)
                {
                    AnalyticsHelper.Instance.SendException(typeof(NavigationHelper), "Could not close loader", exc, false, "HideLoaderModal");
                }
                finally
                {
                    // Cleared even when Close throws, so later calls do not try to close the
                    // same dialog again.
                    _loader = null;
                }
            });
        }

        /// <summary>
        /// Erases everything from the map.
        /// </summary>
        public async Task ClearMapAndJourneyAsync(bool clearTokenForMapUpdate = true, bool unsubscribeFromAllJourneys = true)
        {
            // ct == null from the draw methods means the caller has no token of its own, so any
            // pending map update is cancelled.
            if (clearTokenForMapUpdate) _tokenSourceNew?.Cancel();

            await _travelTabFragment?.ClearMapAndJourney();
            // The map is cleared both before and after unsubscribing, so any vehicles drawn while
            // the unsubscribe was in progress are removed too.
            await RealtimeMapHelper.Instance.UnsubscribeFromAllJourneysAsync(); //This empties the vehicles and SubscribedJourney collections
            await _travelTabFragment?.ClearMapAndJourney();
        }

        public async Task DrawStopPointAsync(JourneyPoint stopPoint, CancellationToken? ct = null)
        {
            try
            {
                //First clear the map from whatever has been drawn before. This will unsubscribe from all journeys and models.
                await ClearMapAndJourneyAsync(ct == null);

                //Draw the selected stoppoint.
                await _travelTabFragment.LoadStopPointAsync(stopPoint, ct);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (Exception ex)
            {
                AnalyticsHelper.Instance.SendException(typeof(NavigationManager), "Unknown error occured when calling DrawStopPointAsync.", ex, false, "DrawStopPointAsync");
            }
        }

        public async Task DrawTrafficLineAsync(Line line, string routeLinkKey, int activeStopPointId, CancellationToken? ct = null)
        {
            try
            {
                //First clear the map from whatever has been drawn before. This will unsubscribe from all journeys and models.
                await ClearMapAndJourneyAsync(ct == null);

                //Draw all points on the line
                await _travelTabFragment?.LoadLineAsync(line, routeLinkKey, activeStopPointId, ct);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (Exception ex)
            {
                AnalyticsHelper.Instance.SendException(typeof(NavigationManager), "Unknown error occured when calling DrawTrafficLineAsync.", ex, false, "DrawTrafficLineAsync");
            }
        }
        #endregion

        #region Events

        public void OnGlobalLayout()
        {
            // Fires on every layout pass of sheet one. The View check waits until the card's view
            // has been created by the fragment transaction in Show.
            if (CurrentCard != null && CurrentCard.View != null && _oncePerCard)
            {
                _oncePerCard = false;
                var forceMaximized = _forceMaximized;
                _forceMaximized = false;

                var currentSheet = GetCurrentSheet();
                var sheetbehavior = BottomSheetBehavior.From(currentSheet);

                CurrentCard.OnCardShow();

                if (CurrentCard.IsMovable)
                {
                    if (CurrentCard.IsMaximized || forceMaximized)
                        sheetbehavior.State = BottomSheetBehavior.StateExpanded;
                    else
                        sheetbehavior.State = BottomSheetBehavior.StateCollapsed;
                }
                else
                {
                    sheetbehavior.State = BottomSheetBehavior.StateExpanded;
                }
            }
        }

        #endregion

        #region Getters

        public LinearLayout GetCurrentSheet()
        {
            // Only 0 selects sheet one. Both -1 (no card open) and 1 select sheet two.
            return _latestUsedBottomsheet == 0 ? _bottomSheetOne : _bottomSheetTwo;
        }

        public RefreshButton GetRefreshButton()
        {
            return _refreshButton;
        }

        #endregion

        #region Helpers

        private void SetupBottomSheet(LinearLayout sheet)
        {
            var behavior = BottomSheetBehavior.From(sheet);
            behavior.SetPeekHeight(Configurations.DefaultOpenHeigth, true);

            behavior.Hideable = true;
            behavior.State = BottomSheetBehavior.StateHidden;
            behavior.AddBottomSheetCallback(new BottomSheetHandler(this));

            var btnClose = sheet.FindViewById<ImageButton>(Resource.Id.btnCloseCard);
            btnClose.Click += OnCloseClick;

            var btnBack = sheet.FindViewById<ImageButton>(Resource.Id.btnBack);

            //Set accessibility descriptions
            btnClose.ContentDescription = Strings.accessibilityCardClose;
            btnBack.Click += OnBackClick;
            btnBack.ContentDescription = Strings.accessibilityCardBack;
        }

        private void OnBackClick(object sender, EventArgs e)
        {
            CurrentCard?.OnCardPop();
        }

        /// <summary>
        /// Close the infopanel when the close button on the infopanel is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCloseClick(object sender, EventArgs e)
        {
            CurrentCard?.OnCardClose();
        }

        /// <summary>
        /// Get the current bottomSheet content id.
        /// </summary>
        /// <returns></returns>
        private int GetCurrentBottomSheetContentID()
        {
            // Has to match the id set on sheet two's content container in the constructor, or the
            // replace in Show targets the wrong container.
            return _latestUsedBottomsheet == 0 ? Resource.Id.bottom_sheet_fragment_content : 666666;
        }

        /// <summary>
        /// Navigates back in the stack if it is possible
        /// </summary>
        private void GoBackInStack()
        {
            if (VisitedStack.Count > 0)
            {
                //Navigate back in the stack
                var previousCard = VisitedStack.Last();
                VisitedStack.RemoveAt(VisitedStack.Count - 1);
                Show(previousCard);
            }
        }

        #endregion

        #region Helpers Animate

        /// <summary>
        /// Hides the modal if is in view with an animation.
        /// </summary>
        private void AnimHideModalOverlayIfVisible()
        {
            try
            {
                if (_modalOverlay.Visibility == ViewStates.Visible)
                {
                    //Animate overlay. Hides alpha first and then the actual view.

                    var anim = Android.Animation.ObjectAnimator.OfFloat(_modalOverlay, "alpha", 1f, 0f);
                    anim.SetDuration(200);
                    // The overlay becomes Gone only when the fade has finished, so the check in
                    // Show can fade it in again next time.
                    anim.AnimationEnd += OnModalOverlayHideAnimationEnd;

                    MainThread.BeginInvokeOnMainThread(() => anim.Start());
                }
            }
            catch (Exception ex)
            {
                // If the animation cannot be set up, the overlay is hidden right away without
                // fading, so it does not block the content.
                _modalOverlay.Alpha = 0;
                OnModalOverlayHideAnimationEnd(this, EventArgs.Empty);
                AnalyticsHelper.Instance.SendException(typeof(NavigationManager), "Unknown error when animating using method AnimHideModalOverlayIfVisible", ex, false, "AnimHideModalOverlayIfVisible");
            }
        }

        private void OnModalOverlayHideAnimationEnd(object sender, EventArgs e) => _modalOverlay.Visibility = ViewStates.Gone;

        public void InterruptAndAnnounce(string message)
        {
            // The current announcement is interrupted only when accessibility is enabled, so the
            // new message is read straight away.
            var accessibilityManager = (Android.Views.Accessibility.AccessibilityManager)_mainActivity?.BottomNavigationView?.Context?.GetSystemService("accessibility");
            if (accessibilityManager != null && accessibilityManager.IsEnabled)
                accessibilityManager.Interrupt();

            _mainActivity?.BottomNavigationView?.AnnounceForAccessibility(message);
        }
        #endregion
    }
}
