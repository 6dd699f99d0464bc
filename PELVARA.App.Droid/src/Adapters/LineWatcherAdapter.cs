/*
 * Shows line watchers as RecyclerView rows and passes the rows' start-time, end-time and delete
 * clicks on to the adapter's own public events. Handlers are attached when a holder is bound
 * rather than when it is created.
 */
using System;
using System.Collections.Generic;
using PELVARA.App.Droid.Adapters.ViewHolders;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;
using Android.Views;
using Android.Content.Res;
using AndroidX.RecyclerView.Widget;

namespace PELVARA.App.Droid.Adapters
{
    public class LineWatcherAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// The caller's list, held by reference, so ItemCount follows changes made to it elsewhere.
        /// </summary>
        List<FavoriteLineWatcher> _watchers;

        /// <summary>
        /// Starts as an empty delegate; the int comes from the view holder's delete event.
        /// </summary>
        public event EventHandler<int> DeleteWatcherClickEventHandler = delegate { };
        public event EventHandler<LineWatcherEventArgs> EndTimeEditClickEventHandler = delegate { };
        public event EventHandler<LineWatcherEventArgs> StartTimeEditClickEventHandler = delegate { };

        public LineWatcherAdapter(List<FavoriteLineWatcher> watchers)
        {
            _watchers = watchers;
        }

        public override int ItemCount => _watchers.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var h = holder as LineWatcherViewHolder;

            // Rebinding a recycled holder would attach the same handler again, so each one is
            // removed before it is added.
            h.EditEndTimeClickEventHandler -= OnEndTimeEditClick;
            h.EditEndTimeClickEventHandler += OnEndTimeEditClick;

            h.EditStartTimeClickEventHandler -= OnStartTimeEditClick;
            h.EditStartTimeClickEventHandler += OnStartTimeEditClick;

            h.DeleteClickEventHandler -= OnDeleteClick;
            h.DeleteClickEventHandler += OnDeleteClick;

            h.Bind(_watchers[position]);
        }

        void OnEndTimeEditClick(object sender, LineWatcherEventArgs e)
        {
            // Passes on the holder's sender and arguments unchanged instead of the adapter.
            EndTimeEditClickEventHandler?.Invoke(sender, e);
        }

        void OnStartTimeEditClick(object sender, LineWatcherEventArgs e)
        {
            StartTimeEditClickEventHandler?.Invoke(sender, e);
        }
        void OnDeleteClick(object sender, int e)
        {
            DeleteWatcherClickEventHandler?.Invoke(sender, e);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                   Inflate(Resource.Layout.lineWatcher_item, parent, false);

            var viewHolder = new LineWatcherViewHolder(itemView);

            return viewHolder;
        }

    }
}
