/*
 * Holder for one popular-ticket tile: the constructor looks up the icon and two labels and wires a
 * click on the whole row, and Bind copies the presentation's id, texts and icon into them.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable.Business.Interfaces;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    public class PopularTicketViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Kept from the last Bind; the click callback receives the adapter position, not this id.
        /// </summary>
        public int Id { get; private set; }
        public ImageView Icon { get; private set; }
        public TextView Title { get; private set; }
        public TextView Subtitle { get; private set; }

        public PopularTicketViewHolder(View view, Action<int> onClick) : base(view)
        {
            Icon = view.FindViewById<ImageView>(Resource.Id.tab_home_product_icon);
            Title = view.FindViewById<TextView>(Resource.Id.tab_home_product_title);
            Subtitle = view.FindViewById<TextView>(Resource.Id.tab_home_product_subtitle);
            // AdapterPosition is read when the click happens, so the callback gets the row's
            // current position even after items have moved.
            view.Click += (sender, e) => onClick(AdapterPosition);
        }

        public void Bind(IPredefinedPresentation predefinedPresentation)
        {
            Id = predefinedPresentation.Id;
            Title.Text = predefinedPresentation.Title;
            Subtitle.Text = predefinedPresentation.Subtitle;
            // The presentation's icon id is mapped to an Android drawable through the ToDrawableId
            // extension.
            Icon.SetImageResource(predefinedPresentation.IconId.ToDrawableId());
        }
    }
}
