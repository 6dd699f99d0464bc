/*
 * Shows one add-on option in a RecyclerView row and writes the user's choice back into the bound
 * Addon. Bind picks the input control from the add-on type: a checkbox for Boolean, a plus/minus
 * counter for Number, and no control for QrCodeText. A mandatory add-on shows no control at all.
 * Both controls share OnValueChanged, which turns the control state into the string form kept in
 * Addon.Value, so the Addon object is updated in place.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Views.Counters;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Extensions;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    public class AddonViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Replaced on each Bind. OnValueChanged reads it, so the controls are expected not to
        /// raise change events before the first Bind.
        /// </summary>
        private Addon _addon;

        public Android.Widget.ImageView Icon { get; private set; }
        public Android.Widget.TextView Name { get; private set; }
        public Android.Widget.TextView Description { get; private set; }

        public Android.Widget.CheckBox AddonSelectedCheckBox { get; private set; }
        public PlusMinusCounter PlusMinusCounter { get; private set; }

        public AddonViewHolder(View view) : base(view)
        {
            Icon = view.FindViewById<Android.Widget.ImageView>(Resource.Id.addon_selectable_icon);
            Name = view.FindViewById<Android.Widget.TextView>(Resource.Id.addon_selectable_name);
            Description = view.FindViewById<Android.Widget.TextView>(Resource.Id.addon_selectable_message);
            AddonSelectedCheckBox = view.FindViewById<Android.Widget.CheckBox>(Resource.Id.addon_selectable_checkbox);
            AddonSelectedCheckBox.Text = Portable.Strings.BuyticketcardSelectaddonText;
            // The checkbox and the counter share one handler, which branches on the add-on type
            // rather than on the sender.
            AddonSelectedCheckBox.CheckedChange += OnValueChanged;
            PlusMinusCounter = view.FindViewById<PlusMinusCounter>(Resource.Id.addon_selectable_counter);
            PlusMinusCounter.ValueChangeEventHandler += OnValueChanged;
        }

        /// <summary>
        /// For Number add-ons the buttons are capped at the bounds. With MinValue 0, MaxValue 5 and
        /// value 5, plus is disabled and minus enabled. The value is stored as text, so 5 becomes
        /// "5". A Boolean becomes "true" or "false" in lower case.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            if (_addon.Type == AddonType.Number)
            {
                PlusMinusCounter.MinusEnabled = PlusMinusCounter.Value != _addon.MinValue;
                PlusMinusCounter.PlusEnabled = PlusMinusCounter.Value != _addon.MaxValue;
                _addon.Value = PlusMinusCounter.Value.ToString();
            }
            else if (_addon.Type == AddonType.Boolean)
            {
                _addon.Value = AddonSelectedCheckBox.Checked.ToString().ToLower();
            }
        }

        public void Bind(Addon addon)
        {
            // Assigned first, so any change event fired while the controls are set below already
            // sees this add-on.
            _addon = addon;
            Name.Text = _addon.Name;
            Description.Text = _addon.Description;
            if (string.IsNullOrEmpty(Description.Text))
                Description.Visibility = ViewStates.Gone;
            else 
                Description.Visibility = ViewStates.Visible;

            // A resource id of 0 means there is no icon, and the image is hidden instead of being
            // set.
            var iconResourceId = _addon.GetIconResourceId();
            if (iconResourceId == 0)
            {
                Icon.Visibility = ViewStates.Gone;
            }
            else
            {
                Icon.Visibility = ViewStates.Visible;
                Icon.SetImageResource(iconResourceId);
            }

            // Both controls and the accessibility settings are reset before the switch, so a
            // recycled row does not keep what a previous add-on type showed.
            AddonSelectedCheckBox.Visibility = ViewStates.Gone;
            PlusMinusCounter.Visibility = ViewStates.Gone;

            Name.ImportantForAccessibility = ImportantForAccessibility.Auto;
            Description.ContentDescription = null;

            switch (_addon.Type)
            {
                case AddonType.Boolean:
                    AddonSelectedCheckBox.Visibility = ViewStates.Visible;
                    AddonSelectedCheckBox.Checked = _addon.IsTrueValue();
                    break;
                case AddonType.QrCodeText:
                    break;
                case AddonType.Number:
                    PlusMinusCounter.Visibility = ViewStates.Visible;
                    PlusMinusCounter.Title = _addon.Name;
                    // For counters the name is taken out of accessibility and merged into the
                    // description as "name: description", so a screen reader reads it once
                    // together with the text.
                    Name.ImportantForAccessibility = ImportantForAccessibility.No;
                    Description.ContentDescription = $"{Name.Text}: {Description.Text}";
                    PlusMinusCounter.Value = _addon.ParseIntValue();
                    break;
            }

            // A mandatory add-on shows no control, overriding whatever the type switch made
            // visible.
            if (_addon.IsMandatory)
            {
                AddonSelectedCheckBox.Visibility = ViewStates.Gone;
                PlusMinusCounter.Visibility = ViewStates.Gone;
            }
        }
    }
}
