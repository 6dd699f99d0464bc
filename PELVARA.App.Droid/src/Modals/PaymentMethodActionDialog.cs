/*
 * Shows a list of payment methods: after the inherited dialog is built, its recycler view gets a
 * PaymentMethodRecyclerViewAdapter over the given items, a vertical layout and item dividers. When
 * the adapter raises OnDone, the dialog closes. Every dismissal first looks for the first item
 * marked Selected and, if one is found, reports its PaymentMethod through OnDone. The OK and
 * Cancel buttons can be hidden, so that tapping an item becomes the way to choose.
 */
using Android.App;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using System;
using System.Linq;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Droid.Models;

namespace PELVARA.App.Droid.Modals
{
    public class PaymentMethodActionDialog : ModalActionDialog<PaymentMethodItemModel>
    {
        /// <summary>
        /// This is a public delegate field. It is raised only when an item is Selected at
        /// dismissal.
        /// </summary>
        public EventHandler<PaymentMethodEventArgs> OnDone;
        private bool _hideButtons;

        public PaymentMethodActionDialog()
        {

        }

        public PaymentMethodActionDialog(string title, PaymentMethodItemModel[] objArray, bool hideButtons = false) : this()
        {
            _messageTitle = title;
            // The adapter gets _listData.ToList(), which copies only the references. Changes to an
            // item's Selected flag are therefore seen here when Dismiss scans _listData.
            _listData = objArray;
            _hideButtons = hideButtons;
        }

        public override void OkAction(object sender, EventArgs e)
        {
            base.OkAction(sender, e);
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The inherited dialog must be built first, because _recyclerView, _okButton and
            // _cancelButton are used only after this call.
            var dialog = base.OnCreateDialog(savedInstanceState);

            var adapter = new PaymentMethodRecyclerViewAdapter(_listData.ToList());
            adapter.OnDone += PaymentMethodSelected;
            _recyclerView.SetAdapter(adapter);
            var layoutManager = new LinearLayoutManager(Context);
            _recyclerView.SetLayoutManager(layoutManager);
            _recyclerView.AddItemDecoration(new CustomMarginItemDivider(_recyclerView.Context, 41));

            if (_hideButtons)
            {
                _okButton.Visibility = Android.Views.ViewStates.Gone;
                _cancelButton.Visibility = Android.Views.ViewStates.Gone;
            }
            return dialog;
        }

        /// <summary>
        /// This runs when the adapter raises OnDone; the selection itself is reported in Dismiss.
        /// </summary>
        private void PaymentMethodSelected(object sender, EventArgs e)
        {
            Dismiss();
        }

        public override void Dismiss()
        {
            // Example: for items A (not selected), B (selected) and C (selected), the loop stops
            // at B and reports B's PaymentMethod. If no item is selected, OnDone is not raised and
            // the dialog still closes.
            PaymentMethodItemModel selectedOption = null;
            foreach (PaymentMethodItemModel option in _listData)
            {
                if (option.Selected)
                {
                    selectedOption = option;
                    break;
                }
            }

            if (selectedOption != null)
            {
                OnDone?.Invoke(this, new PaymentMethodEventArgs(selectedOption.PaymentMethod));
            }
            base.Dismiss();
        }
    }
}
