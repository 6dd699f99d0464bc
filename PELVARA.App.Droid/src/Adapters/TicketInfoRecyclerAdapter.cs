using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.Bob.DTO.Ticket;

namespace PELVARA.App.Droid.Adapters
{
    /// <summary>
    /// Lists a ticket's info texts, one row per title and text, in the order the ticket holds
    /// them. A ticket without infos gives an empty list.
    /// </summary>
    public class TicketInfoRecyclerAdapter : RecyclerView.Adapter
    {
        private readonly List<TicketInfoV2> _infos;

        class TicketInfoViewHolder : RecyclerView.ViewHolder
        {
            private readonly TextView _title;
            private readonly TextView _text;

            public TicketInfoViewHolder(View view) : base(view)
            {
                _title = view.FindViewById<TextView>(Resource.Id.ticketinfo_title);
                _text = view.FindViewById<TextView>(Resource.Id.ticketinfo_text);
            }

            internal void Bind(TicketInfoV2 info)
            {
                _title.Text = info.Title;
                // Set on both branches, since recycled rows keep the previous row's visibility.
                _title.Visibility = string.IsNullOrEmpty(info.Title) ? ViewStates.Gone : ViewStates.Visible;
                _text.Text = info.Info;
            }
        }

        public TicketInfoRecyclerAdapter(BellaTicket ticket)
        {
            _infos = ticket.TicketInfos?.ToList() ?? new List<TicketInfoV2>();
        }

        public override int ItemCount => _infos.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((TicketInfoViewHolder)holder).Bind(_infos[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardview_ticketinfo, parent, false);
            return new TicketInfoViewHolder(itemView);
        }
    }
}
