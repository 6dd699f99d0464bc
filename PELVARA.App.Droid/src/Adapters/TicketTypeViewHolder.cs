using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Droid.Adapters
{
    /// <summary>
    /// Row for one buyable ticket category: icon, name and description. A tap raises ItemClick
    /// with this holder as sender, so listeners read the category from ProductCategory.
    /// </summary>
    public class TicketTypeViewHolder : RecyclerView.ViewHolder
    {
        private readonly ImageView _icon;
        private readonly TextView _name;
        private readonly TextView _description;

        public event EventHandler ItemClick = delegate { };

        public BuyableProductCategory ProductCategory { get; private set; }

        public TicketTypeViewHolder(View itemView) : base(itemView)
        {
            _icon = itemView.FindViewById<ImageView>(Resource.Id.tickettype_icon);
            _name = itemView.FindViewById<TextView>(Resource.Id.tickettype_name);
            _description = itemView.FindViewById<TextView>(Resource.Id.tickettype_description);
            // Subscribed once per holder; the category of the latest Bind is read at tap time.
            itemView.Click += (s, e) => ItemClick?.Invoke(this, EventArgs.Empty);
        }

        public void Bind(BuyableProductCategory productCategory)
        {
            ProductCategory = productCategory;
            _name.Text = productCategory.ProductCategory.Name;
            _icon.SetImageResource(productCategory.ProductCategory.IconId.ToTicketIconResource());

            // Both branches are set because a recycled row keeps the previous row's visibility.
            if (string.IsNullOrEmpty(productCategory.ProductCategory.Description))
                _description.Visibility = ViewStates.Gone;
            else
            {
                _description.Visibility = ViewStates.Visible;
                _description.Text = productCategory.ProductCategory.Description;
            }
        }
    }
}
