/*
 * Displays a multi-use ticket whose activations are shown as a grid of icons, five to a row. Bind
 * picks the text: time until activation if no use has been taken yet, otherwise the number of uses
 * left. It then rebuilds the icon grid, starts the base timer and runs one update. Each tick only
 * checks Ticket.IsExpired and raises the expiry event once, using HasExpired as the guard.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Graphics;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    public class MultipleTicketCarouselViewHolder : BaseTimedTicketCarouselViewHolder
    {
        private LinearLayout _activationCollectionLayout;

        public event EventHandler TicketExpiredEventHandler = delegate {};

        public MultipleTicketCarouselViewHolder(View itemView) : base(itemView)
        {
            _activationCollectionLayout = itemView.FindViewById<LinearLayout>(AndroidPhone.Resource.Id.ActivationCollectionLayout);
            ActivateButton.Visibility = ViewStates.Gone;
        }

        public override void Bind(BellaTicket ticket)
        {
            base.Bind(ticket);

            // Equal counts mean no activation has been used yet.
            if (ticket.RemainingActivations == ticket.NumberOfActivations)
            {
                TimeLeft.Text = Ticket.GetTimeLeftUntilActivation();
                TimeLeftLabel.Text = Portable.Strings.TickettabActivationleftText;
            }
            else
            {
                TimeLeft.Text = Ticket.GetNumberOfUsesLeft();
                TimeLeftLabel.Text = Portable.Strings.TicketActivationleftLabel;
            }

            // The constructor hides the button, but a bound multi-use ticket always shows it
            // again.
            ActivateButton.Visibility = ViewStates.Visible;

            CreateActivationLayout();
            StartTimer();
            UpdateTicketOnTimeout();
        }

        /// <summary>
        /// Used icons come first and remaining ones after. For example, with 7 activations and 4
        /// remaining, icons 1–3 show active_ticket and 4–7 show expired_ticket. Row one is added at
        /// i=5, and row two holds icons 6–7 plus 3 invisible fillers. With 0 activations the loop
        /// does not run and the grid stays empty.
        /// </summary>
        private void CreateActivationLayout()
        {
            // Causes multiple activation layouts to be shown, let just clear all before we fill the area again
            _activationCollectionLayout.RemoveAllViews();

            LinearLayout activationLayout = new LinearLayout(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity)
            {
                Orientation = Orientation.Horizontal,
                ShowDividers = ShowDividers.Middle,
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };
            activationLayout.SetDividerDrawable(Microsoft.Maui.ApplicationModel.Platform.AppContext.GetDrawable(AndroidPhone.Resource.Drawable.ticket_activation_line));

            // Counts the icons already drawn as used. It stops rising at NumberOfActivations −
            // RemainingActivations, so every later icon falls into the other branch.
            int ticketsWithImageLayout = 0;

            for (int i = 1; i < Ticket.NumberOfActivations + 1; i++)
            {
                ImageView ticketActivation = new ImageView(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 1f)
                };

                float density = global::Android.Content.Res.Resources.System.DisplayMetrics.Density;
                // Converts 6 dp to pixels and rounds to the nearest whole number. At density 2.0,
                // 6·2 + 0.5 = 12.5, which truncates to 12 px; at density 3.0 it gives 18 px.
                var paddingInPixels = (int)((6 * density) + 0.5);
                ticketActivation.SetPadding(paddingInPixels, paddingInPixels, paddingInPixels, paddingInPixels);
                ticketActivation.SetBackgroundColor(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.Resources.GetColor(AndroidPhone.Resource.Color.mainListItem));

                ticketActivation.SetTintColor(AndroidPhone.Resource.Color.mainButton);
                ticketActivation.SetAdjustViewBounds(true);

                if (ticketsWithImageLayout != Ticket.NumberOfActivations - Ticket.RemainingActivations)
                {
                    ticketsWithImageLayout++;
                    ticketActivation.SetImageDrawable(Microsoft.Maui.ApplicationModel.Platform.AppContext.GetDrawable(AndroidPhone.Resource.Drawable.active_ticket));
                }
                else
                {
                    ticketActivation.SetImageDrawable(Microsoft.Maui.ApplicationModel.Platform.AppContext.GetDrawable(AndroidPhone.Resource.Drawable.expired_ticket));
                }

                activationLayout.AddView(ticketActivation);

                // After every fifth icon the full row is attached and a fresh one started. When
                // the total is a multiple of five, the last fresh row is never attached, so no
                // empty row appears.
                if (i % 5 == 0)
                {
                    _activationCollectionLayout.AddView(activationLayout);
                    activationLayout = new LinearLayout(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity)
                    {
                        Orientation = Orientation.Horizontal,
                        ShowDividers = ShowDividers.Middle,
                        LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                    };
                    activationLayout.SetDividerDrawable(Microsoft.Maui.ApplicationModel.Platform.AppContext.GetDrawable(AndroidPhone.Resource.Drawable.ticket_activation_line));
                }
                // If we are at the end, add empty invisible views to make the activation layouts even
                else if (i == Ticket.NumberOfActivations)
                {
                    // Pads a partial last row up to five slots. For example, i=7 gives 5 − 2 = 3
                    // fillers. The weight of 1 and Invisible rather than Gone keep the fillers
                    // taking space, so icons line up with full rows.
                    for (int x = 0; x < 5 - i % 5; x++)
                    {
                        var ticketActivationInvisible = new ImageView(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 1f)
                        };
                        ticketActivationInvisible.SetImageDrawable(Microsoft.Maui.ApplicationModel.Platform.AppContext.GetDrawable(AndroidPhone.Resource.Drawable.empty_ticket));
                        ticketActivationInvisible.Visibility = ViewStates.Invisible;

                        activationLayout.AddView(ticketActivationInvisible);
                    }
                    _activationCollectionLayout.AddView(activationLayout);
                }
            }
        }

        public override void UpdateTicketOnTimeout()
        {
            Android.Util.Log.Info("TCRA", $"UpdateTicket {Ticket.Id}");

            // Expiry here depends only on the ticket's own IsExpired, not on a validity count.
            if (Ticket.IsExpired
                && !Ticket.HasExpired)
            {
                Ticket.HasExpired = true;
                TicketExpiredEventHandler?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
