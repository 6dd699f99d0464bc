/*
 * A RecyclerView adapter for stop departures that keeps its list sorted by real-time departure,
 * highlights the row whose journey number matches the selected one and re-raises row clicks
 * through its own event. Assigning Departures sorts the list and refreshes it. Each bind records
 * the highlighted row's index in SelectedItemIndex and rewires the holder's click handler.
 */
using System.Collections.Generic;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using System.Linq;
using PELVARA.App.Droid.Adapters.ViewHolders;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Droid.Adapters
{
    public class DepartureAdapter : RecyclerView.Adapter
    {
        List<StopPointDepartureV4> _departures;
        Context _context;
        public event System.EventHandler<int> DepartureClickEventHandler = delegate { };

        public List<StopPointDepartureV4> Departures
        {
            get => _departures;
            set
            {
                // Sorting happens in the setter, so both the constructor and later updates get
                // ordered data before NotifyDataSetChanged redraws.
                value = value
                    .OrderBy(x => x.RealTimeDepartureDateTime)
                    .ToList();
                _departures = value;
                NotifyDataSetChanged();
            }
        }

        public int? SelectedItemJourneyNumber { get; set; }
        public int SelectedItemIndex { get; set; }

        public DepartureAdapter(Context context, List<StopPointDepartureV4> departures, int? selectedItemJourneyNumber)
        {
            _context = context;
            Departures = departures;
            SelectedItemJourneyNumber = selectedItemJourneyNumber;
        }

        public override int ItemCount
        {
            get { return _departures.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = (DepartureViewHolder)holder;
            viewHolder.Bind((StopPointDeparture)_departures[position]);

            // With a null selection no row is highlighted, and SelectedItemIndex keeps whatever
            // value it last had.
            if (SelectedItemJourneyNumber != null && _departures[position].Line.JourneyNo == SelectedItemJourneyNumber)
            {
                SelectedItemIndex = position;
                viewHolder.SetSelected(true);
            }
            else
            {
                viewHolder.SetSelected(false);
            }

            viewHolder.JourneyNo = _departures[position].Line.JourneyNo;
            // Holders are reused across rows, so unsubscribing before subscribing leaves this
            // adapter with one handler per holder and avoids duplicate click events.
            viewHolder.DepartureClickEventHandler -= OnDepartureClick;
            viewHolder.DepartureClickEventHandler += OnDepartureClick;
        }

        //Inflate row
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.default_departure_item, parent, false);
            var vh = new DepartureViewHolder(_context, itemView);
            
            return vh;
        }

        public void OnDepartureClick(object sender, int position)
        {
            DepartureClickEventHandler(this, position);
        }
    }
}
