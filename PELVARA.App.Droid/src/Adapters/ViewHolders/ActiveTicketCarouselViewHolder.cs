/*
 * Displays an activated ticket in a carousel cell with its remaining time, a validity progress bar
 * and an Aztec code image that is rebuilt from time to time. Bind fills the views, starts the base
 * class timer, draws the code once and runs one update straight away. UpdateTicketOnTimeout then
 * refreshes the text and progress on each tick. It raises the expiry event once, guarded by
 * Ticket.HasExpired, and redraws the code after enough ticks. Drawing fetches key info and builds
 * the matrix asynchronously. The bitmap is posted to the UI thread and is only applied if the
 * holder still shows the same Mtb and bearer token.
 */
using System;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Services;
using ZXing.Common;


namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    public class ActiveTicketCarouselViewHolder : BaseTimedTicketCarouselViewHolder
    {
        /// <summary>
        /// Starts with an empty delegate, so raising it when nothing has subscribed does nothing.
        /// </summary>
        public event EventHandler TicketExpiredEventHandler = delegate {};

        private ImageView _aztecImage;
        private ProgressBar _progressBar;
        /// <summary>
        /// Counts ticks since the last redraw and is reset to 0 by RefreshAztecCode. Because the
        /// check uses post-increment with "&gt; 10", the counter goes 0, 1, ... 11, and the redraw
        /// happens on the twelfth tick after a reset.
        /// </summary>
        private int _aztecResignTicks;

        public ActiveTicketCarouselViewHolder(View itemView) : base(itemView)
        {
            _aztecImage = itemView.FindViewById<ImageView>(PELVARA.App.AndroidPhone.Resource.Id.AztecImageView);
            _progressBar = itemView.FindViewById<ProgressBar>(PELVARA.App.AndroidPhone.Resource.Id.ValidityProgressbar);
            ActivateButton.Visibility = ViewStates.Gone;
        }

        public override void Bind(BellaTicket ticket)
        {
            base.Bind(ticket);
            TimeLeft.Text = Ticket.TimeLeft();
            TimeLeftLabel.Text = Portable.Strings.TickettabTimeleftHeader;

            // The bar's scale is the full activation validity, so the progress shows the share of
            // validity left.
            _progressBar.Max = Ticket.ActivationValidity;
            _progressBar.Progress = (int) Ticket.CurrentValidity(false);

            StartTimer();

            // Without Mtb data no code can be generated, so the image is cleared.
            if (Ticket.Mtb != null)
                RefreshAztecCode();
            else
                _aztecImage.SetImageDrawable(null);

            // Runs one update immediately so the cell is correct before the first tick, and so an
            // already expired ticket raises the event at once.
            UpdateTicketOnTimeout();
        }

        /// <summary>
        /// OBS! This method is executed every second! A crash here will result in too-many-crashes!
        /// </summary>
        public override void UpdateTicketOnTimeout()
        {
            Android.Util.Log.Info("TCRA", $"UpdateTicket {Ticket.Id}");

            // This is controlled by the underlying ticket object.
            TimeLeft.Text = Ticket.TimeLeft();

            var currentValidity = Ticket.CurrentValidity(true);
            // Else we will wimp out at 0, and never reach Ticket.IsExpired!
            _progressBar.Progress = (int) currentValidity;

            // Setting HasExpired on the ticket stops this block from firing again on later ticks,
            // so subscribers get one event per ticket object.
            if ((int) currentValidity <= 0 && !Ticket.HasExpired)
            {
                Ticket.HasExpired = true;
                TicketExpiredEventHandler?.Invoke(this, EventArgs.Empty);
            }

            // Every 10th second the Aztec code is re-rendered
            if (_aztecResignTicks++ > 10)
                RefreshAztecCode();
        }

        /// <summary>
        /// Starts code generation without awaiting it, so the per-second tick never blocks.
        /// </summary>
        private void RefreshAztecCode()
        {
            Android.Util.Log.Info("TCRA", $"RefreshAztecCode {Ticket.Id}");

            if (Ticket == null)
                return;

            // The token and Mtb are passed as values so that the posted callback can compare them
            // against whatever ticket is bound when the work finishes.
            UpdateAztecCodeAsync(Ticket.BearerToken, Ticket.Mtb)
                .FireAndForgetSafeAsync(typeof(ActiveTicketCarouselViewHolder));
            // Resetting here restarts the tick count whether the redraw came from Bind or from the
            // tick handler.
            _aztecResignTicks = 0;
        }

        private async Task UpdateAztecCodeAsync(string bearerToken, string mtb)
        {
            try
            {
                // Key info for the bearer token must be fetched first, because the matrix is
                // generated from it together with the Mtb.
                var tmpKeyInfo = await BearerTicketKeyInfoService.Instance.GetBearerTicketKeyInfoAsync(bearerToken);
                var aztecMatrix = await MtbHelper.GenerateAztecMatrixAsync(tmpKeyInfo, mtb);

                // Post queues the bitmap update on the view's UI thread.
                _aztecImage.Post(() =>
                {
                    // The holder may have been rebound to another ticket while the async work ran;
                    // a mismatch drops the stale code.
                    if (Ticket == null || Ticket.Mtb != mtb || Ticket.BearerToken != bearerToken)
                        return;
                    var rendered = Render(aztecMatrix);
                    _aztecImage.SetImageBitmap(rendered);
                });

            }
            catch (Exception x)
            {
                // On any failure, the exception is reported and a placeholder image replaces the
                // code.
                Portable.Helpers.AnalyticsHelper.Instance.SendException(typeof(ActiveTicketCarouselViewHolder), "Could not render aztec code", x, true, nameof(UpdateAztecCodeAsync));
                _aztecImage.SetImageResource(PELVARA.App.AndroidPhone.Resource.Drawable.no_image_128);
            }
        }

        /// <summary>
        /// Maps each matrix module to one pixel, black if set and white if not, stored row by row.
        /// For example, in a 3×2 matrix, cell (x=1, y=1) lands at index 1·3+1 = 4, and SetPixels
        /// uses width as the row stride.
        /// </summary>
        static Bitmap Render(BitMatrix matrix)
        {
            var width = matrix.Width;
            var height = matrix.Height;
            var pixels = new int[width * height];
            int p = 0;

            int color = global::Android.Graphics.Color.Black.ToArgb();
            int background = global::Android.Graphics.Color.White.ToArgb();

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    pixels[p] = matrix[x, y] ? color : background;
                    p++;
                }
            }

            var bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            bitmap.SetPixels(pixels, 0, width, 0, 0, width, height);

            return bitmap;
        }

    }
}
