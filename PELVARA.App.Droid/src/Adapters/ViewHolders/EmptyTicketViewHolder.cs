/*
 * Holder for the ticket list's placeholder row. Bind shows the fixed no-more-tickets text. Update
 * can be called from any thread: it stores the text and applies it later on the UI thread.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
	public class EmptyTicketViewHolder: RecyclerView.ViewHolder
	{
		readonly TextView _emptyTicketText;
		string _text;

		public EmptyTicketViewHolder(View itemView) : base(itemView)
		{
			_emptyTicketText = itemView.FindViewById<TextView>(Resource.Id.emptyTicketText);
		}

		public void Bind()
		{
			_emptyTicketText.Text = Strings.TickettabNomoreticketText;
		}

		public void Update(string text)
		{
			// The text is kept in a field because the posted callback takes no arguments. If two
			// updates come before the post runs, the newer text is shown.
			_text = text;
			Handler handler = new Handler(ItemView.Context.MainLooper);
			handler.Post(UpdateText);
		}

        public void UpdateText()
        {
	        _emptyTicketText.Text = _text;
        }
    }
}
