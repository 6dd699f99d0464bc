/*
 * Runs longer user journeys through the shared AppHost, each test on its own fresh data folder
 * that Dispose deletes. The class is in the xUnit "App" collection, so it does not run in parallel
 * with other classes in that collection. Most tests begin with SignUp, which sets the SMS code
 * through a backend hook before playing the intro and account creation. Screens are read by index
 * from the end, where screens[^1] is the one after the last action. Some tests also inspect the
 * app's SQLite file or its securestorage.json afterwards.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.RegularExpressions;
using PELVARA.App.Portable;
using PELVARA.Tests.App;
using SQLite;
using Xunit;

namespace PELVARA.Tests.Jobs;

/// <summary>
/// Special tickets and vouchers, favourite tickets, the company menu, push messages, ticket
/// expiry notifications, the device certificate and deep links, run as a new
/// user runs them: the app in the Android host against the backend stand-in.
/// </summary>
[Collection("App")]
public class ServiceJobsTests : IClassFixture<AppHost>, IDisposable
{
    /// <summary>
    /// Goes from the ticket tab through "buy" to the predefined ticket list.
    /// </summary>
    private static readonly string[] SpecialTickets = { "tap nav_ticket", "tap tab_ticket_buy_ticket_button", "tap btn_predefined" };
    private readonly AppHost _app;
    private readonly string _data = Directory.CreateTempSubdirectory("pelvara-app-").FullName;

    public ServiceJobsTests(AppHost app) => _app = app;

    /// <summary>
    /// Reads the app's secure storage file as a string map. The certificate test also writes this
    /// file back.
    /// </summary>
    private Dictionary<string, string> SecureStorage() =>
        JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(_data, "securestorage.json")))!;

    /// <summary>
    /// Uses the last "alarm: set for" line printed. Last() throws if there is none. The printed
    /// time has no zone, so ToUniversalTime reads it as local time.
    /// </summary>
    private static DateTime AlarmTime(string screen) =>
        DateTime.Parse(Regex.Matches(screen, @"\* alarm: set for (\S+ \S+)").Last().Groups[1].Value).ToUniversalTime();

    [Fact]
    public void SpecialTicketsShowByGroup_AndAMedicalCodeBecomesTicketsThatASignedInUserActivates()
    {
        // Counted from the end: [^8] is the special-ticket list, [^7] the group opened from item
        // 0, and [^1] the result of redeeming the code.
        var screens = _app.Run(_data, _app.SignUp("0703000016", SpecialTickets.Concat(new[]
        {
            "item cardPredefined_listView 0", "back",
            "tap tab_ticket_buy_ticket_button", "tap btn_predefined", "item cardPredefined_listView 2",
            "type redeemVoucher_input 197001011233", "tap redeemVoucher_confirmButton"
        }).ToArray()));

        // The list shows a group title and a standalone ticket side by side.
        var specialTickets = screens[^8];
        Assert.Contains("#popular_ticket_title \"Event tickets\"", specialTickets);
        Assert.Contains("#popular_ticket_title \"Day ticket Zone C\"", specialTickets);
        Assert.Contains("#cardpanel_title \"Event tickets\"", screens[^7]);
        Assert.Contains("#popular_ticket_title \"Arena event ticket\"", screens[^7]);
        Assert.Contains("#popular_ticket_title \"Festival single ticket\"", screens[^7]);
        // Redeeming this code yields two single tickets.
        Assert.Equal(2, Regex.Matches(screens[^1], "#TicketTypeLabel \"Single ticket\"").Count);

        // Redeemed under the device's anonymous bearer, the ticket is still the device's to activate after a restart.
        screens = _app.Run(_data, "tap nav_ticket", "tap activate_ticket_button", "tap btnOk");
        Assert.Contains($"#ValidityLabel \"{Strings.TickettabTimeleftHeader}\"", screens[^1]);
        Assert.Matches(@"#AztecImageView bitmap \d+x\d+", screens[^1]);
    }

    [Fact]
    public void ACallTripIsBookedByPhoneBeforeItsTicketIsChosen()
    {
        // Counted from the end: [^5] after "floater", [^4] after the call, [^3] after the first
        // pickTicketButton tap, and [^1] after the second.
        var screens = _app.Run(_data, _app.SignUp("0701000016",
            "tap nav_start", "tap search_button", "type Search_Text Stenhamra", "item stopsList 0", "tap fromTextView", "type Search_Text Eker",
            "item stopsList 0", "item pickJourneyCardFragmentRecyclerView 0", "tap floater", "tap callButton", "tap pickTicketButton",
            "tap confirmationbox", "tap pickTicketButton"));

        // Before the call the ticket button is disabled, and tapping it (see [^3]) leaves it
        // disabled.
        Assert.Contains("#pickTicketButton (disabled)", screens[^5]);
        Assert.Contains($"* dialer: tel:{Strings.OrdercalltripcardPhonenumberTextlink}", screens[^4]);
        Assert.Contains("#pickTicketButton (disabled)", screens[^3]);
        // Only after the call and the confirmation box does the same tap open the ticket choice.
        Assert.Contains("#tickettype_name \"Single ticket\"", screens[^1]);
    }

    [Fact]
    public void AnUnknownVoucherCodeShowsAnError()
    {
        // No sign-up here: only the intro runs before the voucher card (item 3) gets an unknown
        // code.
        var screens = _app.Run(_data, AppHost.Intro.Concat(SpecialTickets).Concat(new[]
        {
            "item cardPredefined_listView 3", "type redeemVoucher_input NOSUCHCODE", "tap redeemVoucher_confirmButton"
        }).ToArray());

        Assert.Contains($"#tvContent \"{Strings.VouchercardVoucherCodeErrorDescription}\"", screens[^1]);
        Assert.DoesNotContain("#TicketTypeLabel", screens[^1]);
    }

    [Fact]
    public void ATicketBoughtForAJourneyIsSaved_BoughtAgain_Renamed_AndDeleted()
    {
        // The 32 actions after SignUp put screens[^k] after action 33−k. So [^11] is the buy tab
        // after saving, [^9] the saved ticket reopened, [^5] the buy tab after renaming, and [^1]
        // the buy tab after removal.
        var screens = _app.Run(_data, _app.SignUp("0701000017",
            "tap nav_start", "tap search_button", "type Search_Text Slussen", "item stopsList 0", "tap fromTextView", "type Search_Text Central",
            "item stopsList 0", "item pickJourneyCardFragmentRecyclerView 1", "tap floater", "item ticketchoicelist 0",
            "tap travellerCategorySelectorButton", "tap plus", "tap choosingpaymentmodal_ok_button",
            "tap paymentMethodSelectorButton", "item choosingpaymentmodal_payment_types_recycler_view 2", "wait 1",
            "tap saveTicketBtn", "type txtSavedTicketName My commute", "tap btnSave", "tap btnCloseCard",
            "tap nav_ticket", "tap tab_ticket_buy_ticket_button", "item predefined_tickets_list 2", "wait 1",
            "tap saveTicketBtn", "type txtSavedTicketName Work ticket", "tap btnSave", "tap tab_ticket_buy_ticket_button",
            "item predefined_tickets_list 2", "tap saveTicketBtn", "tap btnRemove", "tap tab_ticket_buy_ticket_button"));

        Assert.Contains("#popular_ticket_title \"My commute\"", screens[^11]);
        var again = screens[^9];
        Assert.Contains("#iconHeaderTitle \"Single ticket\"", again);
        Assert.Contains("#standard_button_title \"1 Adult\"", again);
        // \s also allows a non-breaking space between the amount and "kr".
        Assert.Matches($@"#textView ""{Strings.BuyticketcardPayButton} 32\skr""", again);
        Assert.Contains("#popular_ticket_title \"Work ticket\"", screens[^5]);
        // Saving under a new name replaces "My commute" instead of adding a second entry.
        Assert.DoesNotContain("My commute", screens[^5]);
        Assert.DoesNotContain("Work ticket", screens[^1]);
        // After the removal the list goes back to showing the regular predefined ticket.
        Assert.Contains("#popular_ticket_title \"Single ticket Zone A\"", screens[^1]);
    }

    [Fact]
    public void CompanyMenuDialsAndBrowsesCustomerService_AndShowsTheInformationPages()
    {
        // Indexed from the start: screens[k] follows the k-th action, and the intro takes actions
        // 1 to 4. So 7 is the phone button, 8 the web button, 11 the data-protection page, 14 the
        // terms page and 16 traffic information.
        var screens = _app.Run(_data, AppHost.Intro.Concat(new[]
        {
            "tap nav_settings", "tap company_customer_service", "tap customerServicePhoneBtn", "tap customerServiceWebBtn", "tap btnCloseCard",
            "tap company_ticketterms", "tap pickinfgdprbtn", "back", "tap company_ticketterms", "tap pickinfactiontermsbtn", "back",
            "tap company_trafficinfo"
        }).ToArray());

        Assert.Contains($"* dialer: tel:{Strings.CustomerservicecardPhonenumberLink}", screens[7]);
        Assert.Contains($"* browser: {Strings.CustomerservicecardWebsiteLink}", screens[8]);
        Assert.Contains($"WebView #webView url={Strings.CreateaccountcardPersonalinformationdescriptionLink}", screens[11]);
        Assert.Contains($"WebView #webView url={Strings.CreateaccountcardTermsdescriptionLink}", screens[14]);
        Assert.Contains($"WebView #webView url={Strings.MycompanytabTrafficinformationLink}", screens[16]);
    }

    [Fact]
    public void ANewPushTokenIsRegistered_AndADisturbanceMessageOpensTheFavouritesTab()
    {
        // Indexed from the end: [^2] follows the simulated push of type Deviation, and [^1]
        // follows tapping its notification, id 2000.
        var screens = _app.Run(_data, AppHost.Intro.Concat(new[]
        {
            "token push-token-1",
            "tap search_button", "type Search_Text Slussen", "item stopsList 0", "tap fromTextView", "type Search_Text Central", "item stopsList 0",
            "tap favoriteButton", "type txtName Work", "tap btnAddWatcher", "tap btnSave",
            "push type=Deviation", "tap notification 2000"
        }).ToArray());

        using (var db = new SQLiteConnection(Path.Combine(_data, "pelvara.db3")))
        {
            Assert.Equal("push-token-1", db.ExecuteScalar<string>("select Handle from NotificationHandle"));
            Assert.Matches("^[0-9a-f]{32}$", db.ExecuteScalar<string>("select RegistrationId from NotificationRegistration"));
        }

        Assert.Contains($"* notification: #2000 {Strings.notificationDeviationTitle}: {Strings.notificationDeviationText}", screens[^2]);
        Assert.Matches(@"#nav_favorites .*\(selected\)", screens[^1]);
        Assert.Contains("#favouriteName \"Work\"", screens[^1]);
    }

    [Fact]
    public void AnActiveTicketGetsANotification_AndTheNextAlarmIsSetForItsEnd()
    {
        var screens = _app.Run(_data, _app.SignUp("0701000020", SpecialTickets.Concat(new[]
        {
            "item cardPredefined_listView 3", "type redeemVoucher_input WELCOME24", "tap redeemVoucher_confirmButton", "wait 2",
            "alarm", "tap nav_start", "tap nav_ticket", "tap activate_ticket_button", "tap btnOk", "wait 2"
        }).ToArray()));

        // A ticket not yet activated has no start of validity, so no alarm is set for it.
        Assert.Contains("! No alarm is due.", screens[^6]);
        // Joins the last two screens, so the checks hold whichever of them the notification and
        // alarm lines were printed in.
        var activated = screens[^2] + screens[^1];
        // The ticket is valid for its activation's 24 hours (not its 90 days to be activated in).
        Assert.Matches(@"\* notification: #\d+ 24-hour ticket\W+" + Regex.Escape(string.Format(Strings.SharedTicketdescriptionText, "A", string.Format(Strings.TimeUnitDays, 1))), activated);
        // The alarm must fall within an hour either side of 24 hours from now.
        Assert.InRange(AlarmTime(activated), DateTime.UtcNow.AddHours(23), DateTime.UtcNow.AddHours(25));
    }

    [Fact]
    public void TheDeviceCertificateIsCreatedAtTheStart_AndRefreshedWhenItRunsOut()
    {
        _app.Run(_data, AppHost.Intro.Append("wait 1").ToArray());
        var stored = SecureStorage();
        using var key = ECDsa.Create();
        // Secure storage holds the private key as base64 PKCS#8 and the certificate as base64 DER.
        // The check is that the issued certificate carries this same key.
        key.ImportPkcs8PrivateKey(Convert.FromBase64String(stored["DeviceCertificateKey"]), out _);
        using (var created = X509CertificateLoader.LoadCertificate(Convert.FromBase64String(stored["DeviceCertificate"])))
        {
            Assert.Contains("stand-in device CA", created.Issuer);
            Assert.Equal(key.ExportSubjectPublicKeyInfo(), created.GetECDsaPublicKey()!.ExportSubjectPublicKeyInfo());
        }

        // The same key with a certificate that runs out in ten days: the next start renews it.
        using (var shortLived = new CertificateRequest("CN=device", key, HashAlgorithmName.SHA256).CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(10)))
        {
            stored["DeviceCertificate"] = Convert.ToBase64String(shortLived.RawData);
        }

        File.WriteAllText(Path.Combine(_data, "securestorage.json"), JsonSerializer.Serialize(stored));
        _app.Run(_data, "wait 1");

        using var refreshed = X509CertificateLoader.LoadCertificate(Convert.FromBase64String(SecureStorage()["DeviceCertificate"]));
        Assert.Contains("stand-in device CA", refreshed.Issuer);
        Assert.True(refreshed.NotAfter.ToUniversalTime() > DateTime.UtcNow.AddDays(300));
        Assert.Equal(key.ExportSubjectPublicKeyInfo(), refreshed.GetECDsaPublicKey()!.ExportSubjectPublicKeyInfo());
    }

    [Fact]
    public void SwishReturnOfATravelFundTopUpIsCheckedWithTheBackend_AndShownUnpaid()
    {
        // Payment method item 1 leads to a Swish hand-off. [^2] is the app opening Swish with an
        // encoded callback, and [^1] is the screen after returning from it.
        var screens = _app.Run(_data, _app.SignUp("0701000022", "tap nav_settings", "tap company_travelfund", "tap btn_paymentmethod",
            "item choosingpaymentmodal_payment_types_recycler_view 1", "wait 1", "tap btn_buyTravelfundCredit", "return"));

        Assert.Matches(@"\* app: swish://paymentrequest/\?token=swish-\w+&callbackurl=valrilioapp%3A%2F%2Ffilltravelfund%3Freference%3D[\w-]+", screens[^2]);
        // No hook marks the payment paid, so the backend check after the return finds it unpaid
        // and the app shows the purchase error.
        Assert.Contains($"#tvContent \"{Strings.purchaseErrorTitle}\"", screens[^1]);
    }

    public void Dispose() => Directory.Delete(_data, true);
}
