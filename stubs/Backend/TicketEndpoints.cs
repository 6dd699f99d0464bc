// Backend stand-in: products and offers, payments (billing stand-in), tickets, vouchers, cards and receipts.
using System.Text;
using PELVARA.Api.DTO.Error;
using PELVARA.Bob.DTO;
using PELVARA.Api.DTO.VoucherTicket;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.CreditCard;
using PELVARA.Bob.DTO.Nets;
using PELVARA.Bob.DTO.PredefinedProduct;
using PELVARA.Bob.DTO.Receipt;
using PELVARA.Bob.DTO.Swish;
using PELVARA.Bob.DTO.Ticket;
using PELVARA.Bob.DTO.Transaction;
using PELVARA.Bob.DTO.TravelFund;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.Backend;

/// <summary>
/// The paths of PELVARA.App.Portable's ProductOperations, PaymentOperations, TicketOperations and VoucherOperations
/// that the app calls. Payments other than the travel fund stay unpaid unless a test marks them paid.
/// </summary>
public static class TicketEndpoints
{
    public static void Map(WebApplication app, State s)
    {
        // Products.
        app.Post<ProductOffersRequestV2>("/api/v2/product", Auth.User, c => Offers(s, c));
        app.Post<BuyableProductCategoriesRequest>("/api/v2/product/productcategories", Auth.Plain,
            c => s.Catalogue.Buyable(c.Payload.TrafficTypeIds, s.Catalogue.ZonesFor(c.Payload.ZoneIds ?? new List<int>()).Count));
        app.Post<PredefinedProductRequest>("/api/v1/product/predefined", Auth.Plain, c => s.Catalogue.PredefinedFor(c.Payload.Types ?? new List<PredefinedType>()));
        app.Post<ZoneInformationRequest>("/api/v2/product/zonepresentations", Auth.Plain, c => s.Catalogue.ZonesFor(c.Payload.ZoneIds ?? new List<int>()));

        // Payments.
        app.Post<SwishCreatePaymentRequestV3>("/api/v3/payment/swish", Auth.User, c =>
        {
            // No request goes to Swish: the returned token is only "swish-" plus the correlation
            // id, whereas a real Swish payment turns paid only after the payer approves it in the
            // Swish app.
            var p = NewPayment(s, c.Me, Paymethod.Swish, int.TryParse(c.Payload.Amount100, out var a) ? a : -1, c.Payload.ProductIds,
                c.Payload.Reference, c.Payload.StartOfValidity, c.Payload.ActivateNow, c.Payload.BearerToken);
            return new SwishCreatePaymentResponseV2(p.CorrelationId, "swish-" + p.CorrelationId);
        });
        app.Post<NetsCreatePaymentRequestV3>("/api/v3/payment/nets", Auth.User, c =>
        {
            var p = NewPayment(s, c.Me, Paymethod.Nets, c.Payload.Amount100, c.Payload.ProductIds,
                c.Payload.Reference, c.Payload.StartOfValidity, c.Payload.ActivateNow, c.Payload.BearerToken);
            // The payment URL is a path on this host built by PayPage, not a Nets payment window,
            // so opening it does not take a card payment.
            return new NetsCreatePaymentResponseV2(PayPage(c.Http, p), p.CorrelationId);
        });
        app.Post<TravelFundCreatePaymentRequest>("/api/v2/payment/travelfund", Auth.User, c =>
        {
            if (c.Payload.ProductIds == null || c.Payload.ProductIds.Count == 0)
                throw Api.Error(BackendErrorCode.InvalidPaymentMethod, "The travel fund pays for tickets only.");
            var p = NewPayment(s, c.Me, Paymethod.TravelFund, c.Payload.Amount100, c.Payload.ProductIds,
                c.Payload.Reference, c.Payload.StartOfValidity, c.Payload.ActivateNow, null);
            if (c.Me.Balance < p.Amount100)
            {
                s.Payments.Remove(p.CorrelationId);
                throw Api.Error(BackendErrorCode.TravelFundInsufficient, "The travel fund balance is too small.", 402);
            }
            c.Me.Balance -= p.Amount100;
            p.Paid = true;
            s.FundTransactions.Add(new FundTransaction(s.NextId(), c.Me.Id, -p.Amount100, DateTime.UtcNow, "Ticket purchase " + p.CorrelationId));
            return new TravelFundCreatePaymentResponse(p.CorrelationId);
        });
        app.Post<AddFundsRequestV3>("/api/v2/travelfund/fill", Auth.User, c =>
        {
            var p = PaidPayment(s, c.Me, c.Payload.CorrelationId, PaymentKind.FundFill);
            if (!p.Consumed)
            {
                p.Consumed = true;
                c.Me.Balance += p.Amount100;
                s.FundTransactions.Add(new FundTransaction(s.NextId(), c.Me.Id, p.Amount100, DateTime.UtcNow, "Travel fund fill " + p.CorrelationId));
            }
            return null;
        });

        // Tickets.
        app.Post<IssueTicketRequestV5>("/api/v3/ticketcollection/issue", Auth.User,
            c => TicketFor(s, PaidPayment(s, c.Me, c.Payload.CorrelationId, PaymentKind.Tickets)));
        app.Post<VerifyTicketRequestV3>("/api/v2/ticketcollection/verify", Auth.User, c =>
        {
            var p = s.Payments.Values.FirstOrDefault(x => x.UserId == c.Me.Id && x.Reference == c.Payload.Reference && x.Kind == PaymentKind.Tickets);
            if (p == null || !p.Paid) throw Api.Error(BackendErrorCode.TicketNotFound, "No paid purchase with that reference.", 404);
            return TicketFor(s, p);
        });
        app.Post<ActivateTicketRequestV3>("/api/v2/ticketcollection/activate", Auth.User, c =>
        {
            var t = OwnTicket(s, c.Me, c.Device, c.Payload.Id);
            var now = DateTime.UtcNow;
            var active = t.ActivationStartOfValidity is { } st && st.AddSeconds(t.ActivationValidInSeconds) > now;
            if (active || t.RemainingActivations <= 0 || t.CanBeActivatedTo < now)
                throw Api.Error(BackendErrorCode.TicketCannotBeActivated, "The ticket cannot be activated now.");
            Activate(s, t, now);
            return new TicketResponseV2(t);
        });
        app.Post<TransferTicketRequest>("/api/v2/ticketcollection/transfer", Auth.User, c =>
        {
            var t = s.Tickets.GetValueOrDefault(c.Payload.TicketPurchaseId);
            if (t == null || t.UserId != c.Me.Id)
                throw Api.Error(BackendErrorCode.TicketTransferNoTicketFound, "No such ticket of yours.", 404);
            if (!t.CanBeTransferred) throw Api.Error(BackendErrorCode.TicketTransferNotAllowed, "The ticket cannot be transferred.");
            var to = s.UserByPhone(c.Payload.ToPhoneNo ?? "");
            if (to == null || !to.Verified) throw Api.Error(BackendErrorCode.TicketTransferUserNotFound, "No user with that phone number.", 404);
            if (to.Id == c.Me.Id) throw Api.Error(BackendErrorCode.TicketTransferSendToSelfNotAllowed, "A ticket cannot be sent to oneself.");
            t.OriginalUserId = c.Me.Id;
            t.UserId = to.Id;
            t.BearerToken = s.Bearers.Values.FirstOrDefault(b => b.UserId == to.Id)?.Token;
            t.CanBeTransferred = false;
            return new TransferTicketResponse { Result = true, ReceivingCustomerId = to.Id };
        });
        app.Post<TicketsRequestV3>("/api/v2/ticketcollection/getforbearer", Auth.Signed, c =>
        {
            var tokens = c.Payload.BearerTokens ?? new List<string>();
            var ownerOk = c.Payload.UserId is { } uid && tokens.Any(tk => s.Bearers.GetValueOrDefault(tk)?.UserId == uid);
            return s.Tickets.Values.Where(t => tokens.Contains(t.BearerToken) || (ownerOk && t.UserId == c.Payload.UserId)).ToList();
        });

        // Vouchers.
        app.Post<VoucherTicketsRequestV3>("/api/v2/ticketcollection/issuehospital", Auth.Signed,
            c => Redeem(s, c.Payload.Code, true, null, c.Payload.BearerToken, c.Device));
        app.Post<VoucherTicketsRequestV3>("/api/v3/ticketcollection/issuevoucher", Auth.Signed,
            c => Redeem(s, c.Payload.Code, false, null, c.Payload.BearerToken, c.Device).First());
        app.Post<IssueVoucherTicketRequestV3>("/api/v3/ticketcollection/issuevoucherforuser", Auth.User,
            c => Redeem(s, c.Payload.Code, false, c.Me.Id, c.Payload.BearerToken, c.Device).First());

        // Card registration: a billing step like a payment, so it stays unregistered unless a test marks it paid.
        app.Post<CreditCardRegRequest>("/api/v1/creditcard/register", Auth.User, c =>
        {
            var p = NewPayment(s, c.Me, Paymethod.Nets, 0, null, null, null, false, null, PaymentKind.CardRegistration);
            return new CreditCardRegResponseV2 { Url = PayPage(c.Http, p), CorrelationId = p.CorrelationId, Status = CreditCardStatus.Ok };
        });
        app.Post<CreditCardConfirmRequestV2>("/api/v1/creditcard/confirm", Auth.User, c =>
        {
            var p = s.Payments.GetValueOrDefault(c.Payload.CorrelationId ?? "");
            if (p == null || p.UserId != c.Me.Id || p.Kind != PaymentKind.CardRegistration)
                throw Api.Error(BackendErrorCode.CreditCardRegistrationNotFound, "No such card registration.", 404);
            if (p.Paid) c.Me.HasCreditCard = true;
            return new CreditCardConfirmResponse { Status = p.Paid ? CreditCardStatus.Ok : CreditCardStatus.NotRegistered };
        });
        app.Post<CreditCardCancelationRequest>("/api/bella/cc/cancel", Auth.User, c =>
        {
            var had = c.Me.HasCreditCard;
            c.Me.HasCreditCard = false;
            return new CreditCardCancelationResponse { Status = had ? CreditCardStatus.Ok : CreditCardStatus.NotRegistered };
        });

        // Receipts and transaction data.
        app.Post<SendReceiptRequestV2>("/api/receipt/ticket/downloadlink", Auth.User, c =>
        {
            var t = OwnTicket(s, c.Me, c.Device, c.Payload.TicketPurchaseId);
            var token = State.NewToken();
            s.ReceiptLinks[token] = t.Id;
            return $"{c.Http.Request.Scheme}://{c.Http.Request.Host}/api/receipt/ticket/{token}";
        });
        app.MapGet("/api/receipt/ticket/{token}", (string token) =>
        {
            lock (s)
            {
                if (!s.ReceiptLinks.TryGetValue(token, out var id)) return Results.NotFound();
                var t = s.Tickets[id];
                return Results.File(Pdf(new[] { "Receipt", $"Ticket {t.Id}: {t.ProductCategory.Name}", $"Issued {t.TimeOfIssue:u}",
                    $"Zones: {string.Join(", ", t.Zones.Select(z => z.ZoneName))}", $"Paid with {t.Paymethod}: {t.TotalPrice / 100m:0.00} SEK" }), "application/pdf");
            }
        });
        app.Post<PELVARA.Bob.DTO.Export.SendTransactionDataRequest>("/api/bella/trans/downloadtransactiondata", Auth.User, c =>
            new DownloadTransactionDataResponse
            {
                EncodedFileData = Convert.ToBase64String(Pdf(History(s, c.Me))), FileName = $"transactions-{c.Me.Id}", Extension = "pdf"
            });
        app.Post<PELVARA.Bob.DTO.Export.SendTransactionDataRequest>("/api/bella/user/gettransactiondata", Auth.User, c =>
        {
            if (string.IsNullOrEmpty(c.Me.Email)) throw Api.Error(BackendErrorCode.NoEmailRegistered, "The user has no e-mail address.");
            // The mail service is a stand-in too: it writes what it sends to the log.
            Console.WriteLine($"E-mail to {c.Me.Email}: transaction data\n  " + string.Join("\n  ", History(s, c.Me)));
            return new PELVARA.Bob.DTO.Export.SendTransactionDataResponse();
        });
    }

    private static ProductOffersResponse Offers(State s, Call<ProductOffersRequestV2> c)
    {
        var category = s.Catalogue.Category(c.Payload.ProductCategoryId);
        if (!category.Paymethods.Contains(c.Payload.Paymethod))
            throw Api.Error(BackendErrorCode.InvalidPaymentMethod, "The category is not sold with that payment method.");
        var zoneIds = c.Payload.ZoneIds ?? new List<int>();
        var zones = s.Catalogue.ZonesFor(zoneIds);
        // The chosen add-ons ("true" or a count) are priced once, on the first offer.
        var addons = (c.Payload.Addons ?? new List<AddonValue>()).Sum(a =>
            category.AddonPrices.GetValueOrDefault(a.AddonId) * (a.Value == "true" ? 1 : int.TryParse(a.Value, out var n) ? n : 0));
        var offers = (c.Payload.Travellers ?? new List<Travellers>()).Where(t => t.Count > 0).Select((t, i) =>
        {
            var offer = new Offer(s.NextId(), c.Me.Id, category.Id, t.TravellerCategoryId, t.Count, zoneIds,
                s.Catalogue.Price(category, t.TravellerCategoryId, zones.Count) * t.Count + (i == 0 ? addons : 0));
            s.Offers[offer.Id] = offer;
            return new ProductOffer
            {
                Id = offer.Id, Amount100 = offer.Amount100, Zones = zones, NumberOfActivations = category.Activations,
                ActivationStartMode = category.StartMode, ActivationValidInSeconds = category.ValidSeconds
            };
        }).ToList();
        if (offers.Count == 0) throw Api.Error(BackendErrorCode.ValidationError, "No travellers given.");
        return new ProductOffersResponse
        {
            ProductOffers = offers, TotalAmount100 = offers.Sum(o => o.Amount100), ValidityPeriodInSeconds = category.ValidSeconds,
            TicketActivationLimitInMinutes = category.ActivationLimitMinutes
        };
    }

    /// <summary>A new payment at the billing stand-in: unpaid, for the user's own offers at their total price.</summary>
    private static Payment NewPayment(State s, UserAccount user, Paymethod method, int amount100, IList<int>? offerIds, string? reference,
        DateTime? startOfValidity, bool activateNow, string? bearerToken, PaymentKind? kind = null)
    {
        offerIds ??= new List<int>();
        var offers = offerIds.Select(id => s.Offers.GetValueOrDefault(id)).ToList();
        if (offers.Any(o => o == null || o.UserId != user.Id) || offers.Select(o => o!.CategoryId).Distinct().Count() > 1)
            throw Api.Error(BackendErrorCode.BobCatNoMatchingProduct, "Unknown product offer.");
        if (offers.Any() ? offers.Sum(o => o!.Amount100) != amount100 : amount100 < 0 || (kind == null && amount100 == 0))
            throw Api.Error(BackendErrorCode.IllegalAmountProvided, "The amount does not match the offers.");
        if (offers.Any() && !s.Catalogue.Category(offers[0]!.CategoryId).Paymethods.Contains(method))
            throw Api.Error(BackendErrorCode.InvalidPaymentMethod, "The category is not sold with that payment method.");
        var p = new Payment
        {
            CorrelationId = Guid.NewGuid().ToString("N"), UserId = user.Id, Method = method, Amount100 = amount100, OfferIds = offerIds,
            Reference = reference, StartOfValidity = startOfValidity, ActivateNow = activateNow, BearerToken = bearerToken,
            Kind = kind ?? (offers.Any() ? PaymentKind.Tickets : PaymentKind.FundFill)
        };
        s.Payments[p.CorrelationId] = p;
        if (method != Paymethod.TravelFund)
            Console.WriteLine($"Billing: payment {p.CorrelationId} (reference {p.Reference}) created unpaid ({p.Kind}, {p.Method}, {p.Amount100 / 100m:0.00} SEK)");
        return p;
    }

    private static Payment PaidPayment(State s, UserAccount user, string? correlationId, PaymentKind kind)
    {
        var p = s.Payments.GetValueOrDefault(correlationId ?? "");
        if (p == null || p.UserId != user.Id || p.Kind != kind)
            throw Api.Error(BackendErrorCode.TransactionNotFound, "No such payment.", 404);
        if (!p.Paid)
            throw p.Method == Paymethod.Swish
                ? Api.Error(BackendErrorCode.SwishNotPaid, "The payment is not paid.", 402)
                : Api.Error(BackendErrorCode.NetsAuthorizeFailed, "The payment is not paid.", 402);
        return p;
    }

    private static string PayPage(HttpContext http, Payment p) => $"{http.Request.Scheme}://{http.Request.Host}/billing/{p.CorrelationId}";

    /// <summary>The ticket a paid payment bought, issued on first asking.</summary>
    private static TicketV2 TicketFor(State s, Payment p)
    {
        if (p.TicketId is { } id) return s.Tickets[id];
        var offers = p.OfferIds.Select(x => s.Offers[x]).ToList();
        var user = s.Users[p.UserId];
        var t = Issue(s, user.Id, p.BearerToken ?? s.Bearers.Values.FirstOrDefault(b => b.UserId == user.Id)?.Token,
            s.Catalogue.Category(offers[0].CategoryId), offers.Select(o => (o.TravellerCategoryId, o.Count)), offers[0].ZoneIds,
            p.Amount100, p.Method, p.CorrelationId, p.Reference);
        p.TicketId = t.Id;
        p.Consumed = true;
        if (p.StartOfValidity is { } start) Activate(s, t, start.ToUniversalTime());
        else if (p.ActivateNow) Activate(s, t, DateTime.UtcNow);
        return t;
    }

    private static TicketV2 Issue(State s, int? userId, string? bearerToken, CategoryData category, IEnumerable<(int Traveller, int Count)> travellers,
        IList<int> zoneIds, int amount100, Paymethod method, string correlationId, string? reference)
    {
        var now = DateTime.UtcNow;
        var zones = s.Catalogue.ZonesFor(zoneIds);
        var t = new TicketV2
        {
            Id = s.NextId(), CorrelationId = correlationId, UserId = userId, Reference = reference, TotalPrice = amount100,
            TimeOfIssue = now, ActivationValidInSeconds = category.ValidSeconds,
            // The ticket's own validity: a single activation's (from its activation; none before), or the period several activations must fall in.
            TicketStartOfValidity = category.Activations > 1 ? new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerMinute, DateTimeKind.Utc) : null,
            TicketValidInSeconds = category.Activations > 1 ? category.ActivationLimitMinutes * 60 : category.ValidSeconds,
            CanBeActivatedTo = now.AddMinutes(category.ActivationLimitMinutes), CanBeTransferred = userId != null,
            ProductCategory = new TicketProductCategoryV2 { Id = category.Id, Name = category.Name, IconId = category.IconId },
            Zones = zones, Travellers = travellers.Select(x => Presentation(s, x.Traveller, x.Count)).ToList(),
            TicketInfos = new List<TicketInfoV2> { new() { Title = "Zones", Info = string.Join(", ", zones.Select(z => z.ZoneName)) } },
            Paymethod = method, CanSaveReceipt = method != Paymethod.Voucher,
            NumberOfActivations = category.Activations, RemainingActivations = category.Activations,
            ActivationStartMode = category.StartMode, BearerToken = bearerToken,
            // Issued to no user (a voucher or hospital code redeemed on a device): the ticket is the device's.
            DeviceId = userId == null ? bearerToken : null
        };
        s.Tickets[t.Id] = t;
        return t;
    }

    private static void Activate(State s, TicketV2 t, DateTime start)
    {
        // A validity starts at the top of its unit (the ticket's start mode), as the app counts it (PELVARA.App.Portable's WithStartMode).
        var unit = t.ActivationStartMode switch { ActivationStartMode.Hour => TimeSpan.TicksPerHour, ActivationStartMode.Minute => TimeSpan.TicksPerMinute, _ => TimeSpan.TicksPerSecond };
        start = new DateTime(start.Ticks - start.Ticks % unit, DateTimeKind.Utc);
        t.ActivationStartOfValidity = start;
        // A single-activation ticket is valid from its activation.
        if (t.NumberOfActivations == 1) t.TicketStartOfValidity = start;
        t.RemainingActivations--;
        t.CanBeTransferred = false;
        t.Mtb = s.Issuer.MakeMtb(t, start);
    }

    private static TravellerPresentationV2 Presentation(State s, int travellerCategoryId, int count)
    {
        var tc = s.Catalogue.Traveller(travellerCategoryId);
        return new TravellerPresentationV2 { Id = tc.Id, Name = tc.Name, Count = count, IconId = tc.IconId };
    }

    /// <summary>A ticket of the user's, or one issued to no user under a bearer of the calling device.</summary>
    private static TicketV2 OwnTicket(State s, UserAccount user, Guid device, int id) =>
        s.Tickets.GetValueOrDefault(id) is { } t && (t.UserId == user.Id || t.UserId == null && s.Bearers.GetValueOrDefault(t.BearerToken ?? "")?.Device == device)
            ? t : throw Api.Error(BackendErrorCode.TicketNotFound, "No such ticket of yours.", 404);

    /// <summary>The tickets of a voucher or hospital code; a used code gives its tickets again only to the same bearer.</summary>
    private static List<TicketV2> Redeem(State s, string? code, bool hospital, int? userId, string? bearerToken, Guid device)
    {
        code = code?.Trim().ToUpperInvariant();
        var voucher = s.Catalogue.Vouchers.FirstOrDefault(v => v.Code == code && v.Hospital == hospital)
            ?? throw Api.Error(hospital ? BackendErrorCode.InvalidHospitalVoucherCode : BackendErrorCode.InvalidVoucherCode, "Unknown code.");
        if (s.UsedCodes.TryGetValue(voucher.Code, out var used))
        {
            var tickets = used.Select(id => s.Tickets[id]).ToList();
            return tickets.All(t => t.BearerToken == bearerToken) ? tickets : throw Api.Error(BackendErrorCode.InvalidVoucherCode, "The code is used.");
        }
        var category = s.Catalogue.Category(voucher.CategoryId);
        var issued = Enumerable.Range(0, voucher.Tickets).Select(_ => Issue(s, userId, bearerToken, category,
            new[] { (voucher.TravellerCategoryId, 1) }, voucher.ZoneIds, 0, Paymethod.Voucher, Guid.NewGuid().ToString("N"), voucher.Code)).ToList();
        s.UsedCodes[voucher.Code] = issued.Select(t => t.Id).ToList();
        if (userId == null && bearerToken != null) s.BearerFor(bearerToken).Device = device;
        return issued;
    }

    private static List<string> History(State s, UserAccount user) =>
        new[] { $"Transactions of {user.Phone}" }
            .Concat(s.Tickets.Values.Where(t => (t.OriginalUserId ?? t.UserId) == user.Id)
                .Select(t => $"{t.TimeOfIssue:u} ticket {t.Id} {t.ProductCategory.Name} {t.TotalPrice / 100m:0.00} SEK ({t.Paymethod})"))
            .Concat(s.FundTransactions.Where(f => f.UserId == user.Id).Select(f => $"{f.Time:u} {f.Text} {f.Amount100 / 100m:0.00} SEK"))
            .ToList();

    /// <summary>A one-page PDF with the lines as text.</summary>
    private static byte[] Pdf(IEnumerable<string> lines)
    {
        var text = new StringBuilder("BT /F1 11 Tf 50 800 Td 14 TL");
        foreach (var line in lines)
            text.Append(" (").Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*");
        text.Append(" ET");
        var objects = new[]
        {
            "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
            $"<< /Length {Encoding.Latin1.GetByteCount(text.ToString())} >>\nstream\n{text}\nendstream",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
        };
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (var i = 0; i < objects.Length; i++)
        {
            offsets.Add(Encoding.Latin1.GetByteCount(pdf.ToString()));
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }
        var xref = Encoding.Latin1.GetByteCount(pdf.ToString());
        pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
        foreach (var o in offsets) pdf.Append($"{o:D10} 00000 n \n");
        pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.Latin1.GetBytes(pdf.ToString());
    }
}
