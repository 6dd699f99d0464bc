/*
 * Feeds journey info messages to a ListView, showing each message's text in one inflated TextView
 * row. Row views are reused, and a layout is only inflated when no view is passed in for reuse.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Droid.Adapters
{
    public class JourneyDescriptionInfoAdapter : BaseAdapter<JourneyDescriptionInfoMessage>
    {
        private readonly Context _context;
        /// <summary>
        /// Replaced by reference in SubmitList, not copied.
        /// </summary>
        private IList<JourneyDescriptionInfoMessage> _journeyInfoMessages = new List<JourneyDescriptionInfoMessage>();

        public JourneyDescriptionInfoAdapter(Context context)
        {
            _context = context;
        }

        public override JourneyDescriptionInfoMessage this[int position] => _journeyInfoMessages[position];

        public override int Count => _journeyInfoMessages.Count;

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View view, ViewGroup parent)
        {
            // A null view means there is no recycled row to reuse, so a new one is inflated;
            // otherwise the passed-in view is filled again.
            if (view == null)
            {
                var inflater = (LayoutInflater)_context.GetSystemService(global::Android.Content.Context.LayoutInflaterService);
                view = inflater.Inflate(Resource.Layout.textview_journeydescription_infomessages, parent, false);
            }

            TextView journeyDescriptionInfoTextView = (TextView) view.FindViewById(Resource.Id.journeyDescriptionInfoTextView);
            journeyDescriptionInfoTextView.Text = _journeyInfoMessages[position].Message;
            // Marks the text as important for accessibility, so screen readers announce each
            // message.
            journeyDescriptionInfoTextView.ImportantForAccessibility = ImportantForAccessibility.Yes;
            
            return view;
        }

        public void SubmitList(IList<JourneyDescriptionInfoMessage> journeyInfoMessages)
        {
            _journeyInfoMessages = journeyInfoMessages;
            NotifyDataSetChanged();
        }
    }
}
