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
/// The app host as the start script runs it for these jobs: the backend's test hooks on (a test
/// chooses the SMS code it then reads, or marks a payment paid) and a cloud project number for the
/// Play Integrity stand-in (the device certificate's attestation is off without one).
/// </summary>
public sealed class ServiceAppHost : IDisposable
{
    public ServiceAppHost()
    {
        Environment.SetEnvironmentVariable("PELVARA_BACKEND_TEST_HOOKS", "1");
        Environment.SetEnvironmentVariable("PELVARA_GOOGLE_PROJECT", "1");
        App = new AppHost();
    }

    public AppHost App { get; }

    public void Dispose() => App.Dispose();
}

/// <summary>
/// A15 to A22 (subscriptions, special tickets and vouchers, favourite tickets, the company menu,
/// push messages, ticket expiry notifications, the device certificate, deep links), run as a new
/// user runs them: the app in the Android host against the backend stand-in.
/// </summary>
[Collection("App")]
public class ServiceJobsTests : IClassFixture<ServiceAppHost>, IDisposable
{
    private static readonly string[] Intro = { "tap ForwardButton", "tap ForwardButton", "tap ForwardButton", "tap ForwardButton" };
    private static readonly string[] SpecialTickets = { "tap nav_ticket", "tap tab_ticket_buy_ticket_button", "tap btn_predefined" };
    private readonly AppHost _app;
    private readonly string _data = Directory.CreateTempSubdirectory("pelvara-app-").FullName;

    public ServiceJobsTests(ServiceAppHost host) => _app = host.App;

    /// <summary>
    /// The first start, then a new account made on the app's own screens; the SMS the backend
    /// sends carries the code this test chose for it.
    /// </summary>
    private string[] SignUp(string phone, params string[] then)
    {
        using (var http = new HttpClient())
        {
            http.PostAsync($"{_app.Url}/test/sms/{phone}/code/1234", null).Result.EnsureSuccessStatusCode();
        }

        return Intro.Concat(new[]
        {
            "tap nav_settings", "tap company_settings", "tap button_createAccount", $"type phoneNumberEdit {phone}", "wait 2",
            "tap termsCheckbox", "tap gdprCheckbox", "tap Next", "type digit1 1", "type digit2 2", "type digit3 3", "type digit4 4",
            "tap codecardButton", "tap btnOk"
        }).Concat(then).ToArray();
    }

    private Dictionary<string, string> SecureStorage() =>
        JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(_data, "securestorage.json")))!;

    private static DateTime AlarmTime(string screen) =>
        DateTime.Parse(Regex.Matches(screen, @"\* alarm: set for (\S+ \S+)").Last().Groups[1].Value).ToUniversalTime();

    [Fact]
    public void A16_SpecialTicketsShowByGroup_AndAMedicalCodeBecomesTickets()
    {
        var screens = _app.Run(_data, Intro.Concat(SpecialTickets).Concat(new[]
        {
            "item cardPredefined_listView 0", "back",
            "tap tab_ticket_buy_ticket_button", "tap btn_predefined", "item cardPredefined_listView 2",
            "type redeemVoucher_input 197001011233", "tap redeemVoucher_confirmButton"
        }).ToArray());

        var specialTickets = screens[7];
        Assert.Contains("#popular_ticket_title \"Event tickets\"", specialTickets);
        Assert.Contains("#popular_ticket_title \"Day ticket Zone C\"", specialTickets);
        Assert.Contains("#cardpanel_title \"Event tickets\"", screens[8]);
        Assert.Contains("#popular_ticket_title \"Arena event ticket\"", screens[8]);
        Assert.Contains("#popular_ticket_title \"Festival single ticket\"", screens[8]);
        Assert.Equal(2, Regex.Matches(screens[^1], "#TicketTypeLabel \"Single ticket\"").Count);
    }

    [Fact]
    public void A16_AnUnknownVoucherCodeShowsAnError()
    {
        var screens = _app.Run(_data, Intro.Concat(SpecialTickets).Concat(new[]
        {
            "item cardPredefined_listView 3", "type redeemVoucher_input NOSUCHCODE", "tap redeemVoucher_confirmButton"
        }).ToArray());

        Assert.Contains($"#tvContent \"{Strings.VouchercardVoucherCodeErrorDescription}\"", screens[^1]);
        Assert.DoesNotContain("#TicketTypeLabel", screens[^1]);
    }

    [Fact]
    public void A18_CompanyMenuDialsAndBrowsesCustomerService_AndShowsTheInformationPages()
    {
        var screens = _app.Run(_data, Intro.Concat(new[]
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
    public void A19_ANewPushTokenIsRegistered_AndADisturbanceMessageOpensTheFavouritesTab()
    {
        var screens = _app.Run(_data, Intro.Concat(new[]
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

        Assert.Contains($"* notification: #2000 {Strings.notificationDeviationText}", screens[^2]);
        Assert.Matches(@"#nav_favorites .*\(selected\)", screens[^1]);
        Assert.Contains("#favouriteName \"Work\"", screens[^1]);
    }

    [Fact]
    public void A20_AnActiveTicketGetsANotification_AndTheNextAlarmIsSetForItsEnd()
    {
        var screens = _app.Run(_data, SignUp("0701000020", SpecialTickets.Concat(new[]
        {
            "item cardPredefined_listView 3", "type redeemVoucher_input WELCOME24", "tap redeemVoucher_confirmButton", "wait 2",
            "alarm", "tap nav_start", "tap nav_ticket", "tap activate_ticket_button", "tap btnOk", "wait 2"
        }).ToArray()));

        var alarm = screens[^6];
        Assert.Contains("* alarm: fired -> Intent { cmp=TicketNotificationAlarmReceiver }", alarm);
        var activated = screens[^2] + screens[^1];
        Assert.Matches(@"\* notification: #\d+ 24-hour ticket", activated);
        Assert.InRange(AlarmTime(activated), DateTime.UtcNow.AddHours(23), DateTime.UtcNow.AddHours(25));
    }

    [Fact]
    public void A21_TheDeviceCertificateIsCreatedAtTheStart_AndRefreshedWhenItRunsOut()
    {
        _app.Run(_data, "wait 1");
        var stored = SecureStorage();
        using var key = ECDsa.Create();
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
    }

    [Fact]
    public void A22_SwishReturnOfATravelFundTopUpIsCheckedWithTheBackend_AndShownUnpaid()
    {
        var screens = _app.Run(_data, SignUp("0701000022", "tap nav_settings", "tap company_travelfund", "tap btn_paymentmethod",
            "item choosingpaymentmodal_payment_types_recycler_view 1", "wait 1", "tap btn_buyTravelfundCredit", "return"));

        Assert.Matches(@"\* app: swish://paymentrequest/\?token=swish-\w+&callbackurl=valrilioapp%3A%2F%2Ffilltravelfund%3Freference%3D[\w-]+", screens[^2]);
        Assert.Contains($"#tvContent \"{Strings.purchaseErrorTitle}\"", screens[^1]);
    }

    public void Dispose() => Directory.Delete(_data, true);
}
