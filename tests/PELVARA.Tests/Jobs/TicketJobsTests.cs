/*
 * Drives the app's account, ticket, travel fund and payment-card flows end to end through the
 * AppHost fixture. Each test plays an action script (tap, type, item, wait, return, link, and so
 * on) and asserts on the text dumps of the screens that come back. Run returns a list of screens,
 * and negative indices count back from the last action played. Start instead gives a live session
 * whose Play output interleaves "$ action" header lines with screens; Last cuts that output down
 * to the final screen. Hook calls change how the backend answers, such as a fixed SMS code or a
 * payment marked paid, so each one is issued before the step that relies on it. Every test
 * instance gets its own temporary data directory, which Dispose removes.
 */
using System.Text.RegularExpressions;
using PELVARA.App.Portable;
using PELVARA.Tests.App;
using Xunit;

namespace PELVARA.Tests.Jobs;

/// <summary>
/// The account, buying a ticket, my tickets, ticket info and sending, used tickets, the travel
/// fund and payment cards, run as a new user runs them: the app in the Android host against the
/// backend stand-in, with its test hooks on (a test chooses the SMS code, or marks a payment paid).
/// </summary>
[Collection("App")]
public class TicketJobsTests : IClassFixture<AppHost>, IDisposable
{
    /// <summary>
    /// Opens the voucher list from the ticket tab. The redeem input and button that the tests use
    /// next only appear after its fourth entry is picked.
    /// </summary>
    private static readonly string[] Voucher = { "tap nav_ticket", "tap tab_ticket_buy_ticket_button", "tap btn_predefined", "item cardPredefined_listView 3" };
    /// <summary>
    /// Buys the first predefined ticket for one adult and stops on the payment-method list, so each
    /// caller picks its own payment type by index.
    /// </summary>
    private static readonly string[] SingleTicketForOneAdult =
    {
        "tap nav_ticket", "tap tab_ticket_buy_ticket_button", "item predefined_tickets_list 0",
        "tap travellerCategorySelectorButton", "tap plus", "tap choosingpaymentmodal_ok_button", "tap paymentMethodSelectorButton"
    };

    private readonly AppHost _app;
    /// <summary>
    /// A new directory is created per test instance, so app storage and the database never carry
    /// over between tests.
    /// </summary>
    private readonly string _data = Directory.CreateTempSubdirectory("pelvara-app-").FullName;

    public TicketJobsTests(AppHost app) => _app = app;

    /// <summary>A verified user on another phone, to send tickets to.</summary>
    private void Recipient(string phone)
    {
        // The recipient gets a separate data directory so that its sign-up leaves the sender's app
        // storage untouched; only the backend keeps the new user.
        var data = Directory.CreateTempSubdirectory("pelvara-app-").FullName;
        _app.Run(data, _app.SignUp(phone));
        Directory.Delete(data, true);
    }

    [Fact]
    public void TheSmsCodeVerifiesTheAccount_ItsSettingsChange_AndTheUserSignsOut()
    {
        // The settings steps after sign-up run in this order: create the account with an email and
        // auto-receipt, reopen it to read the saved values, try to delete the account, then log
        // out.
        var screens = _app.Run(_data, _app.SignUp("0701000008").Concat(new[]
        {
            "tap company_settings", "tap button_createAccount", "type emailEdit new@example.se", "tap autoReceiptCheckbox", "tap Next", "tap btnOk",
            "tap company_settings", "tap button_createAccount", "back",
            "tap company_settings", "tap button_deleteAccount", "back",
            "tap company_settings", "tap button_logOut", "tap btnOk", "tap nav_settings", "tap company_settings"
        }).ToArray());

        // Indices 23, 26 and 29 lie 4, 7 and 10 actions after this one: after Next, after the
        // second createAccount tap and after deleteAccount.
        var verified = screens[19];
        Assert.Contains($"#titleView \"{Strings.UsersettingscardUsersettingHeader}\"", verified);
        Assert.Contains("#button_logOut", verified);
        Assert.Contains($"#tvContent \"{Strings.popupUpdatedUserSettingsTitle}\"", screens[23]);
        Assert.Contains("#emailEdit \"new@example.se\"", screens[26]);
        Assert.Contains("#autoReceiptCheckbox \"" + Strings.CreateaccountcardSendemaildescriptionText + "\" [x]", screens[26]);
        // On the second visit to the account card the terms checkbox is gone, which shows the
        // account already exists.
        Assert.DoesNotContain("#termsCheckbox", screens[26]);
        Assert.Contains($"#infoCriteriaText \"{Strings.DeleteaccountcardCantdeleteText}\"", screens[29]);
        Assert.Contains($"#titleView \"{Strings.SettingscardCreateuserTextlink}\"", screens[^1]);
        Assert.DoesNotContain("#button_logOut", screens[^1]);
    }

    [Fact]
    public void AWrongSmsCodeIsRefused()
    {
        var signUp = _app.SignUp("0702000008");
        // The hook is set before Run, so the code that the sign-up enters no longer matches what
        // the backend expects.
        _app.Hook("sms/0702000008/code/9999");
        var screens = _app.Run(_data, signUp);

        Assert.Contains($"#tvTitle \"{Strings.ErrorverifyusermodalUnsuccessfulverificationHeader}\"", screens[^2]);
        Assert.Contains("#tvContent \"The code is wrong.\"", screens[^2]);
        // A second Run on the same data directory shows the settings still offering to create a
        // user, so nothing was stored by the failed verification.
        Assert.Contains($"#titleView \"{Strings.SettingscardCreateuserTextlink}\"", _app.Run(_data, "tap nav_settings", "tap company_settings")[^1]);
    }

    [Fact]
    public void ATicketIsPricedForItsTravellersZonesAndAddOns_AndItsUnpaidSwishPaymentCanBePaidAgain()
    {
        var screens = _app.Run(_data, _app.SignUp("0701000009").Concat(new[]
        {
            "tap nav_ticket", "tap tab_ticket_buy_ticket_button", "item predefined_tickets_list 1", "tap travellerCategorySelectorButton", "tap plus",
            "tap plus 1", "tap choosingpaymentmodal_ok_button", "tap paymentMethodSelectorButton", "item choosingpaymentmodal_payment_types_recycler_view 2",
            "tap addon_selectable_checkbox", "tap payButton", "tap btnOk", "return", "wait 5", "tap btnOk", "tap payButton", "tap btnOk"
        }).ToArray());

        // One adult (220 kr) and one youth (145 kr) over zones A and B.
        var priced = screens[^9];
        Assert.Contains("#iconHeaderTitle \"24-hour ticket\"", priced);
        Assert.Contains("#standard_button_title \"1 Adult, 1 Youth\"", priced);
        Assert.Contains("#validityLabel \"" + string.Format(Strings.SharedTicketdescriptionText, "A, B", string.Format(Strings.TimeUnitDays, 1)) + "\"", priced);
        Assert.Contains($"#textView \"{Strings.BuyticketcardPayButton} 365 kr\"", priced);
        Assert.Contains("#addon_selectable_name \"Bicycle\"", priced);
        Assert.Contains("#payButton\n", screens[^8]);
        Assert.Contains($"#textView \"{Strings.BuyticketcardPayButton} 385 kr\"", screens[^8]);
        // screens[^6] follows the btnOk after Pay; the app hands off to the payment app with a
        // token, which is captured here to compare against the retry.
        var first = Regex.Match(screens[^6], @"\* app: swish://paymentrequest/\?token=(swish-\w+)");
        Assert.True(first.Success, screens[^6]);
        Assert.Contains("#tvContent \"The payment is not paid.\"", screens[^4]);
        // The unpaid purchase frees Pay on the same card, and a second Pay starts a new payment.
        Assert.Contains("#payButton\n", screens[^3]);
        var second = Regex.Match(screens[^1], @"\* app: swish://paymentrequest/\?token=(swish-\w+)");
        Assert.True(second.Success, screens[^1]);
        // Distinct tokens prove that the second Pay opened a new payment rather than reusing the
        // unpaid one.
        Assert.NotEqual(first.Groups[1].Value, second.Groups[1].Value);
    }

    [Fact]
    public void ATicketCostingMoreThanTheTravelFundIsRefused()
    {
        var screens = _app.Run(_data, _app.SignUp("0702000009").Concat(SingleTicketForOneAdult).Concat(new[]
        {
            "item choosingpaymentmodal_payment_types_recycler_view 0", "tap payButton", "tap btnOk"
        }).ToArray());

        // A new user's fund starts at 0 kr (as the top-up test shows), so any ticket paid from it
        // with payment type 0 is refused.
        Assert.Contains("#tvContent \"The travel fund balance is too small.\"", screens[^1]);
        Assert.DoesNotContain("#TicketTypeLabel", screens[^1]);
    }

    [Fact]
    public void AnOwnedTicketIsActivated_AndThenShowsItsTimeLeftAndAztecCode()
    {
        var screens = _app.Run(_data, _app.SignUp("0701000010").Concat(Voucher).Concat(new[]
        {
            "type redeemVoucher_input WELCOME24", "tap redeemVoucher_confirmButton", "tap activate_ticket_button", "tap btnOk"
        }).ToArray());

        // screens[^3] is right after redeeming: the ticket waits for activation and shows no Aztec
        // code yet.
        Assert.Contains($"#ValidityLabel \"{Strings.TickettabActivationleftText}\"", screens[^3]);
        Assert.DoesNotContain("#AztecImageView bitmap", screens[^3]);
        var active = screens[^1];
        Assert.Contains("#TicketTypeLabel \"24-hour ticket\"", active);
        Assert.Contains($"#ValidityLabel \"{Strings.TickettabTimeleftHeader}\"", active);
        // Either 23 or 24 hours is accepted, because time passes between activation and the dump,
        // and the display may round down.
        Assert.Matches("#TimeLeft \"2[34] h\"", active);
        Assert.Matches(@"#AztecImageView bitmap \d+x\d+", active);
    }

    [Fact]
    public void ATicketShowsItsInformation_IsSentToAnotherUsersPhone_AndIsThenListedWithTheUsedTickets()
    {
        // The recipient's account must exist before the send; 0703000011 has none and produces the
        // error dialog at screens[^12].
        Recipient("0702000011");
        var screens = _app.Run(_data, _app.SignUp("0701000011").Concat(Voucher).Concat(new[]
        {
            "type redeemVoucher_input WELCOME75", "tap redeemVoucher_confirmButton", "tap ticket_info_button", "back",
            "tap TicketSendButton", "type cardTicketSendTextfield 0703000011", "wait 2", "tap cardSendTicketSendButton", "tap btnOk", "tap btnOk",
            "contact 0702000011", "tap cardSendTicketContactsButton", "pick 0", "wait 2", "tap cardSendTicketSendButton", "tap btnOk",
            "tap btnOk", "tap nav_settings", "tap company_shows_receipts", "tap btn_savetransactions"
        }).ToArray());

        // Counting from the end of the 20 appended actions, ^18 is the third action (ticket info),
        // ^12 the ninth, ^5 the sixteenth, ^2 the receipts list and ^1 the save.
        Assert.Contains("#ticketinfo_text \"Zone A, Zone B\"", screens[^18]);
        Assert.Contains("#tvContent \"No user with that phone number.\"", screens[^12]);
        Assert.Contains($"#tvContent \"{Strings.TicketsentmodalTicketsentText}\"", screens[^5]);
        Assert.DoesNotContain("#TicketTypeLabel", screens[^5]);
        Assert.Contains("#receipt_line_label \"Sent: Single ticket\"", screens[^2]);
        Assert.Contains("#ReceiptSentTo \"Sent to 0702000011\"", screens[^2]);
        // The purchase history lists the ticket the user sent on.
        var saved = File.ReadAllText(Regex.Match(screens[^1], @"\* share: \S+: (\S+\.pdf)").Groups[1].Value);
        Assert.StartsWith("%PDF", saved);
        // PDF text strings escape parentheses with a backslash, hence the escaped form; the
        // voucher ticket is priced at 0.00.
        Assert.Contains(" Single ticket 0.00 SEK \\(Voucher\\)", saved);
    }

    [Fact]
    public void ATopUpStartedWithSwishFillsTheFundOncePaid_ATicketIsPaidFromIt_AndANetsTopUpStaysUnpaid()
    {
        // A live session keeps the app running, so the Swish hand-off can be answered between
        // plays.
        using var app = _app.Start(_data);
        app.Play(_app.SignUp("0701000013"));
        var started = app.Play("tap nav_settings", "tap company_travelfund", "type value_number_edit_text 50", "tap btn_paymentmethod",
            "item choosingpaymentmodal_payment_types_recycler_view 1", "tap btn_buyTravelfundCredit", "tap btnOk",
            "type value_number_edit_text 100", "tap btn_buyTravelfundCredit");
        // The first amount, 50, is refused with the bad-input message and the balance stays at 0
        // kr; only the second attempt with 100 reaches Swish.
        Assert.Contains($"#tvContent \"{Strings.TravelFundBadInputMessage}\"", started);
        Assert.Contains("#txt_label_credits \"0\u00a0kr\"", started);

        // Only the part after "swish-" is captured, because the paid hook takes the payment id.
        var swish = Regex.Match(started, @"\* app: swish://paymentrequest/\?token=swish-(\w+)&callbackurl=valrilioapp%3A%2F%2Ffilltravelfund").Groups[1].Value;
        _app.Hook($"payments/{swish}/paid");
        var filled = app.Play("return", "wait 1", "tap btnOk", "tap nav_start");
        Assert.Contains("#text_travelfund_balance \"100\u00a0kr\"", filled);

        var bought = app.Play(SingleTicketForOneAdult.Concat(new[]
        {
            "item choosingpaymentmodal_payment_types_recycler_view 0", "tap payButton", "tap btnOk",
            "tap ticket_info_button", "tap saveReceiptButton", "back", "tap nav_start"
        }).ToArray());
        Assert.Contains("#TicketTypeLabel \"Single ticket\"", bought);
        // The ticket info's receipt download, for the paid ticket.
        Assert.StartsWith("%PDF", File.ReadAllText(Regex.Match(bought, @"\* share: \S+: (\S+\.pdf)").Groups[1].Value));
        // 100 kr less the single ticket leaves 68 kr, so that ticket costs 32 kr.
        Assert.Contains("#text_travelfund_balance \"68\u00a0kr\"", bought);

        var withNets = app.Play("tap nav_settings", "tap company_travelfund", "tap btn_paymentmethod",
            "item choosingpaymentmodal_payment_types_recycler_view 0", "tap btn_buyTravelfundCredit");
        var netsPage = Regex.Match(Last(withNets), $@"#webViewNets url=({Regex.Escape(_app.Url)}/billing/(\w+))");
        Assert.True(netsPage.Success, withNets);
        // The page returns, but the stand-in's payment stays unpaid: the fund is not filled.
        var unpaid = Last(app.Play($"link {netsPage.Groups[1].Value}?transactionId={netsPage.Groups[2].Value}&responseCode=OK", "wait 1"));
        Assert.Contains($"\"{Strings.purchaseErrorTitle}\"", unpaid);
    }

    [Fact]
    public void ACardIsRegisteredOnTheNetsPage_ThenRemovedFromTheSettingsCard_AndNeedsAnAccount()
    {
        using var app = _app.Start(_data);
        // Without an account the card asks for one, and the new account goes on to the card's registration.
        var page = app.Play(AppHost.Intro.Concat(new[] { "tap nav_settings", "tap company_settings", "tap button_registerCreditCard", "tap btnOk" })
            .Concat(_app.SignUp("0701000014").Skip(AppHost.Intro.Length + 3).SkipLast(1)).ToArray());
        Assert.Contains($"#tvContent \"{Strings.NoaccountcreditcardmodalNoaccountText}\"", page);
        var registration = Regex.Match(Last(page), $@"WebView #webView url=({Regex.Escape(_app.Url)}/billing/(\w+))");
        Assert.True(registration.Success, page);

        // Marking the registration payment paid before following the return link is what makes the
        // card count as registered.
        _app.Hook($"payments/{registration.Groups[2].Value}/paid");
        var registered = app.Play($"link {registration.Groups[1].Value}?transactionId={registration.Groups[2].Value}&responseCode=OK", "wait 1");
        Assert.Contains($"#tvContent \"{Strings.popupThanksForCreditcardContent}\"", Last(registered));
        Assert.Contains($"#titleView \"{Strings.SettingscardRemovecreditcardTextlink}\"", Last(app.Play("tap btnOk", "tap company_settings")));

        // The same button now removes the card. After confirming it, the card again offers to add
        // one.
        var removed = Last(app.Play("tap button_registerCreditCard", "tap btnOk", "wait 1", "tap company_settings"));
        Assert.Contains($"#titleView \"{Strings.SettingscardAddcreditcardTextlink}\"", removed);
    }

    /// <summary>The screen after the last action played.</summary>
    private static string Last(string played) => Regex.Split(played, @"^\$ .*\n", RegexOptions.Multiline)[^1];

    /// <summary>
    /// Deletes the instance's data directory and everything in it.
    /// </summary>
    public void Dispose() => Directory.Delete(_data, true);
}
