/*
 * Base view holder for tickets that need updating every second. StartTimer creates a one-second
 * timer unless one is already running. Each tick raises TimerElapsedEventHandler on the timer's
 * thread and then posts UpdateTicketOnTimeout to the main looper, so subclasses change views on
 * the UI thread. StopTimer disposes the timer and clears it, so the timer can be started again.
 */
using System;
using System.Timers;
using Timer = System.Timers.Timer;
using Android.Content;
using Android.OS;
using Android.Views;
using PELVARA.App.Portable.Business.Interfaces;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
	public abstract class BaseTimedTicketCarouselViewHolder: BaseTicketCarouselViewHolder, ITimedTicket
	{
		/// <summary>
		/// Starts with an empty handler, so the event has a target even when nothing has
		/// subscribed.
		/// </summary>
		public event EventHandler TimerElapsedEventHandler = new EventHandler((a,b)=> { } );

		public Timer Timer { get; set; }

		public BaseTimedTicketCarouselViewHolder(View itemView): base(itemView) { }

		public void StartTimer()
		{
			if (Timer == null)
			{
				Timer = new Timer { Interval = 1000 }; 
				Timer.Elapsed += OnTimerElapsed;
				Timer.Start();
			}
		}

		public void StopTimer()
		{
			if (Timer != null)
			{
				Timer.Stop();
				Timer.Dispose();
				Timer = null;
			}
		}

		public void OnTimerElapsed(object sender, ElapsedEventArgs e)
		{
			TimerElapsedEventHandler?.Invoke(this, EventArgs.Empty);
			var handler = new Handler(ItemView.Context.MainLooper);
			handler.Post(UpdateTicketOnTimeout);
		}

		~BaseTimedTicketCarouselViewHolder()
		{
			Timer?.Stop();
		}

		public abstract void UpdateTicketOnTimeout();
	}
}
