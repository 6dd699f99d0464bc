/*
 * Web card that shows the terms and conditions maximized, from the link in Strings by default or
 * from a caller-given address, and records a screen analytics event each time it is shown.
 */
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Droid.Cards
{
    public class TermsWebCardFragment : AbstractWebCardFragment
    {
        public TermsWebCardFragment() : base(Strings.CreateaccountcardTermsdescriptionLink)
        {
            Title = Strings.TermsandconditioncardTermsandconditionHeader;
            IsMaximized = true;
        }

        /// <summary>
        /// Shows the terms page at the given address instead, e.g. a product's own terms.
        /// </summary>
        public TermsWebCardFragment(string url) : base(url)
        {
            Title = Strings.TermsandconditioncardTermsandconditionHeader;
            IsMaximized = true;
        }

        public override void OnCardShow()
        {
            base.OnCardShow();
            SetScreenAnalytics(AnalyticsConstants.Screen.termsandcondition, Class.SimpleName);
        }
    }
}
