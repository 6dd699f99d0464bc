/*
 * Shows predefined products as cards in a RecyclerView. A tap turns the item at that position into
 * event arguments through PredefinedProductsHelper and raises ItemClicked. If that conversion
 * throws, the error is reported to analytics as non-fatal and no event is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVARA.App.Droid.Cards.PredefinedProductsCard;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Business.Interfaces;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace PELVARA.App.Droid.Adapters
{
    class PredefinedProductsAdapter : RecyclerView.Adapter
    {
        IList<IPredefinedPresentation> _data;

        /// <summary>
        /// Not given a default delegate, so it stays null until something subscribes; the call uses
        /// ?. for that reason.
        /// </summary>
        public event EventHandler<PredefinedPresentationEventArgs> ItemClicked;

        public PredefinedProductsAdapter()
        {
            _data = new List<IPredefinedPresentation>();
        }

        public PredefinedProductsAdapter(IEnumerable<IPredefinedPresentation> data)
        {
            // ToList copies the items, while the Data setter keeps the reference it is given.
            _data = data.ToList();
        }

        public IList<IPredefinedPresentation> Data
        {
            get
            {
                return _data;
            }
            set
            {
                // Assigning Data redraws the whole list.
                _data = value;

                NotifyDataSetChanged();
            }
        }

        public override int ItemCount => _data.Count;

        public void OnClick(int position)
        {
            try
            {
                // Reads through Data, so the lookup uses the list currently set.
                ItemClicked?.Invoke(this, PredefinedProductsHelper.Instance.PredefinedProductToEventArgs(Data[position]));
            }
            catch (Exception ex)
            {
                // Reports the failure as non-fatal, so the tap is dropped without crashing the
                // app.
                AnalyticsHelper.Instance.SendException(GetType(),
                                            "Found product type does not exist in this version of app",
                                            ex,
                                            fatal: false,
                                            logParams: $"OnClick");
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var h = (PredefinedTicketViewHolder)holder;
            h.Bind(_data[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                   Inflate(Resource.Layout.cardview_predefinedtickets, parent, false);

            var viewHolder = new PredefinedTicketViewHolder(itemView, OnClick);

            return viewHolder;
        }
    }
}
