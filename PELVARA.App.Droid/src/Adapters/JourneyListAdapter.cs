/*
 * Lists journeys as cards and raises JourneyClickedEventHandler with the journey at the tapped
 * position. When binding, it works out whether a card starts a new local departure day and passes
 * that flag and the search date to the view holder. Journeys can be appended, inserted, replaced
 * or cleared, and each change redraws the whole list.
 */
using Android.Views;
using System.Collections.Generic;
using PELVARA.App.Droid.Adapters.ViewHolders;
using PELVARA.App.Portable.Business.Entities;
using AndroidX.RecyclerView.Widget;

namespace PELVARA.App.Droid.Adapters
{
    class JourneyListAdapter : RecyclerView.Adapter
    {
        public event System.EventHandler<Journey> JourneyClickedEventHandler = delegate { };

        List<Journey> _journeys;
        System.DateTime _searchDate;

        public JourneyListAdapter(System.DateTime searchDate)
        {
            _journeys = new List<Journey>();
            _searchDate = searchDate;
        }

        public override int ItemCount => _journeys.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The first card always counts as a date change.
            var datesChanged = true;
            if (position > 0)
            {
                try
                {
                    // Compares local calendar dates, so a departure at 23:50 followed by one at
                    // 00:10 the next day gives true.
                    datesChanged = (_journeys[position].DepartureDateTime.ToLocalTime().Date != _journeys[position - 1].DepartureDateTime.ToLocalTime().Date);
                }
                catch
                {
                }
            }
            ((JourneyViewHolder)holder).Bind(position, _journeys[position], datesChanged , _searchDate);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardview_journey, parent, false);
            JourneyViewHolder viewHolder = new JourneyViewHolder(itemView);

            // Each holder is new here, so the removal is a no-op and the handler ends up attached
            // once per holder.
            viewHolder.ClickEventHandler -= OnItemClick;
            viewHolder.ClickEventHandler += OnItemClick;

            return viewHolder;
        }

        public void OnItemClick(object sender, int pos)
        {
            JourneyClickedEventHandler?.Invoke(this, _journeys[pos]);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public void AddRange(List<Journey> journeyList)
        {
            _journeys.AddRange(journeyList);
            NotifyDataSetChanged();
        }

        public void Add(Journey journey)
        {
            _journeys.Add(journey);
            NotifyDataSetChanged();
        }

        public void Insert(int index, Journey journey)
        {
            _journeys.Insert(index, journey);
            NotifyDataSetChanged();
        }

        public Journey GetJourney(int position)
        {
            return _journeys[position];
        }

        public List<Journey> AllJourneys()
        {
            // Returns the live list, so changes the caller makes to it show up in the adapter
            // without a notification.
            return _journeys;
        }

        public void UpdateJourneys(List<Journey> journeys, System.DateTime searchDate)
        {
            // Keeps the caller's list by reference; a later Clear empties that same list.
            _journeys = journeys;
            _searchDate = searchDate;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _journeys.Clear();
            NotifyDataSetChanged();
        }
    }
}
