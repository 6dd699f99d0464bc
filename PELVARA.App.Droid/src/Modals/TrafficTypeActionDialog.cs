/*
 * Shows a list of traffic types: the inherited dialog's recycler view gets a
 * TrafficTypeRecyclerViewAdapter over the given items, a vertical layout and item dividers. On OK,
 * the whole item array is passed through OnConfirm before the inherited OK handling runs, so
 * listeners read each item's state themselves.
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
    public class TrafficTypeActionDialog : ModalActionDialog<TrafficTypeItemModel>
    {
        /// <summary>
        /// This is a public delegate field, raised from OkAction with every item, not just the
        /// selected ones.
        /// </summary>
        public EventHandler<TrafficTypeEventArgs> OnConfirm;

        public TrafficTypeActionDialog(string title, TrafficTypeItemModel[] objArray)
        {
            _messageTitle = title;
            _listData = objArray;
        }

        public override void OkAction(object sender, EventArgs e)
        {
            // Listeners are called before the inherited OK handling runs.
            OnConfirm?.Invoke(this, new TrafficTypeEventArgs(_listData));
            base.OkAction(sender, e);
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The inherited dialog is built first, because _recyclerView is set up only after this
            // call.
            var dialog = base.OnCreateDialog(savedInstanceState);
            _recyclerView.SetAdapter(new TrafficTypeRecyclerViewAdapter(_listData.ToList()));
            var layoutManager = new LinearLayoutManager(Context);
            _recyclerView.SetLayoutManager(layoutManager);
            _recyclerView.AddItemDecoration(new CustomMarginItemDivider(_recyclerView.Context, 47));
            return dialog;
        }
    }
}
