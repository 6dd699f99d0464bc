// Backend stand-in: users (SMS code registration; the SMS gateway is a stand-in writing to the log), bearers, push, validation, ping.
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using PELVARA.Api.DTO.Error;
using PELVARA.Api.DTO.Notification;
using PELVARA.Api.DTO.User;
using PELVARA.Api.DTO.Validation;
using PELVARA.Bob.DTO;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.User;

namespace PELVARA.Backend;

/// <summary>Swedish phone numbers as the service takes them: normalized to 0-prefixed digits.</summary>
public static class Phones
{
    public static string Normalize(string phone)
    {
        var digits = Regex.Replace(phone, @"[\s\-()]", "");
        if (digits.StartsWith("+46")) digits = "0" + digits[3..];
        else if (digits.StartsWith("0046")) digits = "0" + digits[4..];
        return digits;
    }

    public static PhoneNumberType TypeOf(string phone)
    {
        var n = Normalize(phone);
        if (Regex.IsMatch(n, @"^07[02369]\d{7}$")) return PhoneNumberType.MOBILE;
        if (Regex.IsMatch(n, @"^0[1-9]\d{6,8}$")) return PhoneNumberType.FIXED_LINE;
        return PhoneNumberType.UNKNOWN;
    }
}

/// <summary>The paths of PELVARA.App.Portable's BellaUserOperations, VerificationCodeOperation, BearerOperations, DeviceOperations (push), ValidationOperations and UtilityOperations.</summary>
public static class UserEndpoints
{
    private static readonly TimeSpan CodeLifetime = TimeSpan.FromMinutes(10);

    public static void Map(WebApplication app, State s)
    {
        app.Post<BellaUserRegisterRequestV2>("/api/v2/user/register", Auth.Signed, c => Register(s, c.Payload.PhoneNumber, c.Payload.Email, c.Payload.AutoReceipt, null));
        app.Post<BellaUserRegisterRequestV3>("/api/v3/user/register", Auth.Signed, c => Register(s, c.Payload.PhoneNumber, c.Payload.Email, c.Payload.AutoReceipt, c.Payload.BearerToken));
        app.Post<BellaUserVerifyRequestV2>("/api/v2/user/verify", Auth.Signed, c =>
        {
            var user = s.Users.GetValueOrDefault(c.Payload.UserId) ?? throw Api.Error(BackendErrorCode.AppUserNotFound, "No such user.", 404);
            if (user.Code == null || DateTime.UtcNow - user.CodeSentUtc > CodeLifetime)
                throw Api.Error(BackendErrorCode.RegistrationCodeExpired, "The code has expired; ask for a new one.");
            if (c.Payload.Code != user.Code)
                throw Api.Error(BackendErrorCode.RegistrationCodeInvalid, "The code is wrong.");
            user.Code = null;
            user.Verified = true;
            user.Secret = State.NewToken(32);
            Claim(s, user.Id, c.Payload.BearerToken);
            return new BellaUserVerifyResponseV2
            {
                UserId = user.Id, PhoneNumber = user.Phone, Email = user.Email, AutoReceipt = user.AutoReceipt,
                HasCreditCard = user.HasCreditCard, Secret = user.Secret, Result = true
            };
        });
        app.Post<BellaVoid>("/api/v2/user/get", Auth.User, c => new BellaUserResponse
        {
            PhoneNumber = c.Me.Phone, Email = c.Me.Email, AutoReceipt = c.Me.AutoReceipt, HasCreditCard = c.Me.HasCreditCard
        });
        app.Post<UserOperationRequestV2>("/api/v1/user/op", Auth.User, c =>
        {
            // RequestCode and Verify have their own paths; any other operation updates the profile.
            if (c.Payload.Op is UserOperation.RequestCode or UserOperation.Verify || c.Payload.User == null)
                throw Api.Error(BackendErrorCode.InvalidOperation, "Only profile updates are taken here.");
            if (c.Payload.User.Id != 0 && c.Payload.User.Id != c.Me.Id)
                throw Api.Error(BackendErrorCode.InvalidUser, "A user may only update itself.", 403);
            c.Me.Email = string.IsNullOrWhiteSpace(c.Payload.User.Email) ? null : c.Payload.User.Email.Trim();
            c.Me.AutoReceipt = c.Payload.User.AutoReceipt && c.Me.Email != null;
            return new UserOperationResponse
            {
                OpResult = UserOperationResult.UpdateSuccess,
                User = new User
                {
                    Id = c.Me.Id, PhoneNumber = c.Me.Phone, Email = c.Me.Email, AutoReceipt = c.Me.AutoReceipt, Status = UserStatus.Verified,
                    Created = c.Me.Created, HasCreditCard = c.Me.HasCreditCard
                }
            };
        });
        app.Post<BellaVoid>("/api/v2/travelfund/get", Auth.User, c => new TravelFund { Balance = c.Me.Balance });

        app.Post<BearerMetadataRequest>("/api/v1/bearer/metadata", Auth.Signed, c =>
        {
            s.BearerFor(Token(c.Payload.BearerToken)).Metadata = c.Payload.Metadata ?? new Dictionary<string, string>();
            return null;
        });
        app.Post<BellaDeviceKeyRequest>("/api/v1/device/getkey", Auth.Signed, c =>
        {
            s.BearerFor(Token(c.Payload.DeviceIdentifier));
            return s.Issuer.DeviceKey(c.Payload.DeviceIdentifier);
        });
        app.Post<ClaimBearerRequest>("/api/v1/bearer/claim", Auth.User, c =>
        {
            if (c.Payload.CustomerId != c.Me.Id) throw Api.Error(BackendErrorCode.InvalidUser, "A bearer is claimed for oneself.", 403);
            Claim(s, c.Me.Id, c.Payload.BearerToken);
            return new ClaimBearerResponse { Claimed = true };
        });

        app.Post<RegisterBearerRequest>("/api/v6/notify/register", Auth.Signed, c =>
        {
            if (c.Payload.Platform?.ToLowerInvariant() is not ("gcm" or "fcm" or "apns"))
                throw Api.Error(BackendErrorCode.UnsupportedNotificationPlatform, "Push platforms are gcm, fcm and apns.");
            var id = string.IsNullOrEmpty(c.Payload.RegistrationId) ? Guid.NewGuid().ToString("N") : c.Payload.RegistrationId;
            c.Payload.RegistrationId = id;
            s.PushRegistrations[id] = c.Payload;
            return new RegisterBearerResponse { RegistrationId = id };
        });
        app.Post<UnregisterRequest>("/api/v6/notify/unregister", Auth.Signed, c =>
        {
            s.PushRegistrations.Remove(c.Payload.RegistrationId ?? "");
            return null;
        });

        app.Post<PhoneNumberValidationRequest>("/api/v1/validate/phonenumber", Auth.Signed,
            c => (Phones.TypeOf(c.Payload.PhoneNumber ?? "") & c.Payload.ValidTypes) != 0);
        app.Get("/api/bella/ping", _ => true);
    }

    /// <summary>Registers a phone number (or a new device of a known one) and sends it a fresh code.</summary>
    private static BellaUserRegisterResponseV2 Register(State s, string? phoneNumber, string? email, bool autoReceipt, string? bearerToken)
    {
        if (Phones.TypeOf(phoneNumber ?? "") != PhoneNumberType.MOBILE)
            throw Api.Error(BackendErrorCode.InvalidPhoneNumber, "Not a mobile phone number.");
        var user = s.UserByPhone(phoneNumber!);
        if (user == null)
        {
            user = new UserAccount { Id = 100000 + s.Users.Count + 1, Phone = Phones.Normalize(phoneNumber!), Created = DateTime.UtcNow };
            s.Users[user.Id] = user;
        }
        if (!user.Verified)
        {
            user.Email = string.IsNullOrWhiteSpace(email) ? null : email.Trim();
            user.AutoReceipt = autoReceipt;
        }
        if (bearerToken != null) s.BearerFor(Token(bearerToken));
        // Four digits: the app's code card (CodeCardFragment) has four one-digit fields.
        user.Code = s.NextSmsCodes.Remove(user.Phone, out var given) ? given : RandomNumberGenerator.GetInt32(0, 10_000).ToString("D4");
        user.CodeSentUtc = DateTime.UtcNow;
        SmsGateway(user.Phone, $"Your PELVARA code is {user.Code}");
        return new BellaUserRegisterResponseV2 { UserId = user.Id, Result = true };
    }

    /// <summary>The SMS gateway stand-in: the message goes to the server's log (standard output), one line each.</summary>
    private static void SmsGateway(string phone, string text) => Console.WriteLine($"SMS to {phone}: {text}");

    private static void Claim(State s, int userId, string? token)
    {
        var bearer = s.BearerFor(Token(token));
        if (bearer.UserId is { } owner && owner != userId)
            throw Api.Error(BackendErrorCode.BearerClaimedByAnotherUser, "The bearer belongs to another user.", 409);
        bearer.UserId = userId;
    }

    private static string Token(string? token) =>
        token is { Length: >= 4 and <= 64 } ? token : throw Api.Error(BackendErrorCode.ValidationError, "A bearer token of 4 to 64 characters is needed.");
}
