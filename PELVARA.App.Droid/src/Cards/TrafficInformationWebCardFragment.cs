/*
 * Shows traffic disruption information as a web card. It loads a link taken from the localized
 * strings and logs a disruption screen view each time the card is shown.
 */
using Android.Webkit;
using Android.Widget;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Droid.Cards
{
    public class TrafficInformationWebCardFragment : AbstractWebCardFragment
    {
        public TrafficInformationWebCardFragment() : base(Strings.MycompanytabTrafficinformationLink)
        {
            Title = Strings.TrafficinformationcardTrafficinformationHeader;
        }

        public override void OnCardShow()
        {
            base.OnCardShow();
            SetScreenAnalytics(AnalyticsConstants.Screen.Disruption, Class.SimpleName);
        }
    }
}
