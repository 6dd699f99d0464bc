/*
 * Holds one row of the preset-ticket list. The constructor finds the icon and the two text views
 * once and wires the row click. Bind fills those views from a presentation each time the recycler
 * reuses the row.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable.Business.Interfaces;

namespace PELVARA.App.Droid.Cards.PredefinedProductsCard
{
    public class PredefinedTicketViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Stays at its default of 0 until Bind runs. The click callback reports the adapter
        /// position, not this value.
        /// </summary>
        public int Id { get; private set; }
        public ImageView Icon { get; private set; }
        public TextView Title { get; private set; }
        public TextView Subtitle { get; private set; }

        public PredefinedTicketViewHolder(View view, Action<int> onClick) : base(view)
        {
            // Locate and cache view references:
            Icon = view.FindViewById<ImageView>(Resource.Id.popular_ticket_icon);
            Title = view.FindViewById<TextView>(Resource.Id.popular_ticket_title);
            Subtitle = view.FindViewById<TextView>(Resource.Id.popular_ticket_subtitle);

            // Detect user clicks on the item view and report which item
            // was clicked (by position) to the given callback:
            view.Click += (sender, e) => onClick(AdapterPosition);
        }

        public void Bind(IPredefinedPresentation predefinedPresentation)
        {
            Id = predefinedPresentation.Id;
            Title.Text = predefinedPresentation.Title;
            Subtitle.Text = predefinedPresentation.Subtitle;
            // Favorite entries map their icon id through the ticket-icon lookup, and every other
            // type goes through the general drawable lookup, so the same id can yield different
            // images.
            Icon.SetImageResource(predefinedPresentation.Type == Bob.DTO.PredefinedProduct.PredefinedType.Favorite
                ? predefinedPresentation.IconId.ToTicketIconResource()
                : predefinedPresentation.IconId.ToDrawableId());
        }
    }
}
