/*
 * Shows a card for naming and saving a favourite ticket, or for renaming or removing a saved one,
 * built from the SaveFavoriteTicketModel passed to the constructor. The constructor decides
 * between new and existing from the model's Id, and that choice sets the title and the remove
 * button's text. OnCreateView fills the layout from the model and wires both buttons. Save copies
 * the typed name into the model, stores its entity form and pops the card, while Remove deletes by
 * Id and pops. The model must come through the parameterised constructor before the view is
 * created, since OnCreateView reads it unchecked.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using Strings = PELVARA.App.Portable.Strings;

namespace PELVARA.App.Droid.Cards
{
    public class EditFavoriteTicketCardFragment : Framework.Cards.BaseCardFragment
    {
        private Framework.Views.Buttons.StandardButton _buttonRemove;
        private Framework.Views.Buttons.CheckoutButton _buttonSave;
        private EditText _savedTicketNameEdit;
        private TextView _savedTicketNameLabel;
        private TextView _description;
        private TextView _travellersTitle;
        private TextView _travellersText;
        private TextView _zonesTitle;
        private TextView _zonesText;
        private TextView _addonsTitle;
        private TextView _addonsText;
        /// <summary>
        /// True when the model's Id is 0, meaning the ticket has not been stored yet; it picks
        /// Cancel rather than Remove for the remove button.
        /// </summary>
        private bool _editingNew = false;
        private SaveFavoriteTicketModel _favoriteTicketModel;
        private Framework.Views.Static.IconHeader _ticketIconHeader;

        public EditFavoriteTicketCardFragment() { }

        /// <summary>
        /// An Id of 0 gives the save title and a Cancel button, any other Id the edit title and a
        /// Remove button; the card cannot be moved.
        /// </summary>
        public EditFavoriteTicketCardFragment(SaveFavoriteTicketModel favoriteTicketModel)
        {
            IsMovable = false;
            _favoriteTicketModel = favoriteTicketModel;
            _editingNew = favoriteTicketModel.Id == 0;
            Title = _editingNew ? Strings.saveFavoriteTicketTitle : Strings.editFavoriteTicketTitle;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.EditFavoriteticketcardView, container, false);

            _savedTicketNameLabel = view.FindViewById<TextView>(Resource.Id.txtSavedTicketNameLabel);
            _savedTicketNameLabel.Text = Strings.SavedticketcardTicketnameHeader;
            _savedTicketNameEdit = view.FindViewById<EditText>(Resource.Id.txtSavedTicketName);
            _savedTicketNameEdit.Text = _favoriteTicketModel.NewName;

            _description = view.FindViewById<TextView>(Resource.Id.txtDescription);
            _description.Text = Strings.SaveTicketCardDescription;
            _ticketIconHeader = view.FindViewById<Framework.Views.Static.IconHeader>(Resource.Id.iconheader_edit_favoriteticket);

            // The header shows the name as it was when the view was built and does not follow
            // later typing in the edit box.
            _ticketIconHeader.FindViewById<TextView>(Resource.Id.txtTicketTypeName).Text = _favoriteTicketModel.NewName;
            _ticketIconHeader.FindViewById<ImageView>(Resource.Id.imgTicketIcon).SetImageResource(_favoriteTicketModel.ProductCategoryIconId.ToTicketIconResource());

            _travellersTitle = view.FindViewById<TextView>(Resource.Id.txtChooseTravellersTitle);
            _travellersTitle.Text = Strings.BuyticketcardChoosetravellersLabel;
            _travellersText = view.FindViewById<TextView>(Resource.Id.txtChooseTravellersText);
            // The count written to the out parameter is discarded; only the summary text is shown.
            _travellersText.Text = TextGeneratorHelper.GetTravellerCategorySummary(out int _, _favoriteTicketModel.SelectedTravellerCategories, false);

            _zonesTitle = view.FindViewById<TextView>(Resource.Id.txtSelectZonesTitle);
            _zonesTitle.Text = Strings.SharedZonesLabel;
            _zonesText = view.FindViewById<TextView>(Resource.Id.txtSelectZonesText);
            _zonesText.Text = _favoriteTicketModel.ZoneDescription;

            _addonsTitle = view.FindViewById<TextView>(Resource.Id.txtChooseAddonsTitle);
            _addonsText = view.FindViewById<TextView>(Resource.Id.txtChooseAddonsText);
            // With no add-ons, both the add-ons title and text are hidden instead of showing an
            // empty section.
            if (!_favoriteTicketModel.SelectedTicketAddons.Any())
            {
                _addonsText.Visibility = _addonsTitle.Visibility = ViewStates.Gone;
            }
            else
            {
                _addonsTitle.Text = Strings.SharedSupplementLabel;
                _addonsText.Text = _favoriteTicketModel.GetAddonSummaryFormattedString();
            }

            // Each title carries its value in its content description, and the value view is
            // excluded from accessibility, so a screen reader reads one item such as "Zones:  A,
            // B". This is set for add-ons even when that section is hidden.
            _travellersTitle.ContentDescription = _travellersTitle.Text + ":  " + _travellersText.Text;
            _travellersText.ImportantForAccessibility = ImportantForAccessibility.No;

            _zonesTitle.ContentDescription = _zonesTitle.Text + ":  " + _zonesText.Text;
            _zonesText.ImportantForAccessibility = ImportantForAccessibility.No;

            _addonsTitle.ContentDescription = _addonsTitle.Text + ":  " + _addonsText.Text;
            _addonsText.ImportantForAccessibility = ImportantForAccessibility.No;

            _buttonRemove = view.FindViewById<Framework.Views.Buttons.StandardButton>(Resource.Id.btnRemove);
            _buttonRemove.Text = _editingNew ? Strings.SharedCancelButton : Strings.SharedRemoveButton;
            _buttonRemove.ContentDescription = _editingNew ? Strings.SharedCancelButton : Strings.accessibilityRemoveFavoriteTicketButton;
            _buttonRemove.IconHidden = true;
            // The same handler serves both the Cancel and the Remove label.
            _buttonRemove.Click += OnRemoveFavorite;

            _buttonSave = view.FindViewById<Framework.Views.Buttons.CheckoutButton>(Resource.Id.btnSave);
            _buttonSave.Text = Strings.SharedSaveButton;
            _buttonSave.ContentDescription = Strings.accessibilitySaveFavoriteTicketButton;
            _buttonSave.IconHidden = true;
            _buttonSave.Click += OnSaveFavorite;

            return view;
        }

        async void OnSaveFavorite(object sender, EventArgs e)
        {
            // The name is read from the edit box only at save time, since nothing copies it into
            // the model while typing.
            _favoriteTicketModel.NewName = _savedTicketNameEdit.Text;
            await FavoriteTicketHelper.Instance.StoreAsync(_favoriteTicketModel.ToEntity());
            NavigationManager.Pop(null);
        }

        /// <summary>
        /// Deletes by the model's Id, whatever that Id is, and then pops the card.
        /// </summary>
        async void OnRemoveFavorite(object sender, EventArgs e)
        {
            await FavoriteTicketHelper.Instance.DeleteAsync(_favoriteTicketModel.Id);
            NavigationManager.Pop(null);
        }

        /// <summary>
        /// Returns an empty string when ZoneCodes is null; otherwise joins the codes with ", ", so
        /// codes A and B give "A, B".
        /// </summary>
        public static string HasZonesCheck(SaveFavoriteTicketModel model)
        {
            if (model.ZoneCodes == null)
            {
                return string.Empty;

            }

            return string.Join(", ", model.ZoneCodes.Select((z) => (z)));
        }

        public override void OnCardShow()
        {
            base.OnCardShow();
            SetScreenAnalytics(Portable.Utilities.AnalyticsConstants.Screen.BuyTicket, Class.SimpleName);
        }

        public override void OnCardHide()
        {
            // The keyboard is hidden so it does not stay open after the name field leaves the
            // screen.
            HideKeyboard(View);
        }
    }
}
