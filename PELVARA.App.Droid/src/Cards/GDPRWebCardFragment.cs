/*
 * Shows the personal-data web page, loaded from a localised link string, as a maximised card with
 * its own title, and records that screen for analytics on each show.
 */
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Portable.Utilities;
using Strings = PELVARA.App.Portable.Strings;

namespace PELVARA.App.Droid.Cards
{
    public class GDPRWebCardFragment : AbstractWebCardFragment
    {
        public GDPRWebCardFragment() : base(Strings.CreateaccountcardPersonalinformationdescriptionLink)
        {
            Title = Strings.PersonaldatacardPersonaldataHeader;
            IsMaximized = true;
        }

        public override void OnCardShow()
        {
            base.OnCardShow();
            SetScreenAnalytics(AnalyticsConstants.Screen.Personaldata, Class.SimpleName);
        }
    }
}
