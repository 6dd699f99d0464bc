using Newtonsoft.Json;
using SQLite;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.Ticket;
using PELVARA.Bob.DTO.Zones;
using PELVARA.App.Portable.Business.Interfaces;

namespace PELVARA.App.Portable.Business.Entities;

/// <summary>
/// One SQLite-net row per ticket. The properties marked Ignore are not stored as columns, so only
/// the Json string columns keep zones, travellers, category and infos across restarts. The date
/// checks below all compare against TimeDifferenceHelper's adjusted clock, not the raw device
/// clock.
/// </summary>
public class BellaTicket : IUsedTicket
{
    /// <summary>
    ///     Id of the row in the SQLite database
    /// </summary>
    [PrimaryKey]
    public int Id { get; set; }

    /// <summary>
    ///     Id of the person that bought the ticket
    /// </summary>
    public int? UserId { get; set; }

    /// <summary>
    ///     Id of the user that originally bought the ticket, not the user that was logged in at the time
    /// </summary>
    public int? OriginalUserId { get; set; }

    /// <summary>
    ///     Ticket reference used for verifying
    /// </summary>
    public string Reference { get; set; }

    /// <summary>
    ///     Mobile ticket base64
    /// </summary>
    public string Mtb { get; set; }

    /// <summary>
    ///     Number of seconds until the ticket expires, after a successfull activation
    /// </summary>
    public int ActivationValidity { get; set; }

    /// <summary>
    ///     Date and time when the ticket when activated
    /// </summary>
    public DateTime? ActivationStartOfValidity { get; set; }

    /// <summary>
    ///     Type of activation the product is setup for
    /// </summary>
    public ActivationStartMode ActivationStartMode { get; set; }

    /// <summary>
    ///     Nr of times the ticket could be activated
    /// </summary>
    public int NumberOfActivations { get; set; }

    /// <summary>
    ///     Remaining activations
    /// </summary>
    public int RemainingActivations { get; set; }

    /// <summary>
    ///     Price paid for the ticket
    /// </summary>
    public int Price { get; set; }

    /// <summary>
    ///     Time of issue
    /// </summary>
    public DateTime TimeOfIssue { get; set; }

    /// <summary>
    ///     Start of validity
    /// </summary>
    public DateTime? StartOfValidity { get; set; }

    /// <summary>
    ///     Validity in seconds
    /// </summary>
    public int Validity { get; set; }

    /// <summary>
    ///     The latest date and time that the issuser can decide to remotely truncate the ticket validity end.
    ///     Only applicable when ticket is activated
    /// </summary>
    public DateTime? IssuerSignatureExpire { get; set; }

    /// <summary>
    ///     Last day the ticket can be activated
    /// </summary>
    public DateTime? CanBeActivatedTo { get; set; }

    /// <summary>
    ///     True if the ticket is assigned to a device.
    ///     A ticket is only assigned to a device when it is either required base on product category or if it has
    ///     been activated
    /// </summary>
    public bool AssignedToDevice { get; set; }

    /// <summary>
    ///     Zones included in the ticket
    /// </summary>
    public string ZonesJson { get; set; }

    /// <summary>
    ///     Travellers included in the ticket
    /// </summary>
    public string TravellersJson { get; set; }

    /// <summary>
    ///     JSON representation of ProductCategory
    /// </summary>
    public string ProductCategoryJson { get; set; }

    /// <summary>
    ///     JSON representation of TicketInfos
    /// </summary>
    public string TicketInfoJson { get; set; }

    /// <summary>
    ///     True if the ticket has been blacklisted
    /// </summary>
    public bool IsBlacklisted { get; set; }

    /// <summary>
    ///     True if this is a electronic county ticket
    /// </summary>
    public bool IsCounty { get; set; }

    /// <summary>
    ///     True if the user can save the receipt on this ticket
    /// </summary>
    public bool CanSaveReceipt { get; set; }

    /// <summary>
    ///     Indicates if this ticket's finished, even though it's not registered in device time
    /// </summary>
    public bool HasExpired { get; set; }

    /// <summary>
    ///     True if the ticket can be transferred
    /// </summary>
    public bool CanBeTransferred { get; private set; }

    /// <summary>
    ///     Base64 url encoded bearer token
    /// </summary>
    public string BearerToken { get; set; }

    /// <summary>
    ///     True if the ticket is active
    /// </summary>
    public bool ActivationIsActive
    {
        get
        {
            // An activation start without an Mtb, or an Mtb without a start, never counts as
            // active.
            if (!ActivationStartOfValidity.HasValue || string.IsNullOrEmpty(Mtb))
            {
                return false;
            }

            // Subtracting one second makes the end bound inclusive. With a start of 10:00:00 and
            // 3600 seconds, the ticket is active through 10:59:59, and IsExpired reports it
            // expired from 11:00:00.
            var expirationDate = ActivationStartOfValidity.Value.AddSeconds(ActivationValidity - 1);
            // Both bounds are checked, so an activation start in the future is not yet active.
            var isValid = expirationDate >= TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted && ActivationStartOfValidity.Value <= TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;

            return isValid;
        }
    }

    /// <summary>
    ///     True if the ticket can be activated only once, has not been activated yet and can still be activated
    /// </summary>
    public bool IsUnactivatedSingleActivationTicket
    {
        get
        {
            // Tickets with several activations never qualify, whatever their state. A count of 0
            // or 1 goes on to the next check.
            if (NumberOfActivations > 1)
            {
                return false;
            }

            // An empty Mtb is taken as not yet activated. A null CanBeActivatedTo gives false, as
            // does a deadline equal to now.
            if (string.IsNullOrEmpty(Mtb) && CanBeActivatedTo is { } && CanBeActivatedTo > TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    ///     True if the ticket has already expired
    /// </summary>
    public bool IsExpired
    {
        get
        {
            // With no start of validity, the only way to expire is a passed activation deadline.
            // With no deadline, such a ticket never expires here.
            if (!StartOfValidity.HasValue)
            {
                if (CanBeActivatedTo != null && CanBeActivatedTo < TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted)
                {
                    return true;
                }

                return false;
            }

            var expirationDate = StartOfValidity.Value.AddSeconds(Validity);
            // The expiry instant itself counts as expired. A start of 08:00 with 7200 seconds is
            // expired from 10:00:00.
            var isExpired = expirationDate <= TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;

            if (isExpired)
            {
                return true;
            }

            // The activation window ends the ticket only once no activations remain. While
            // activations are left, a lapsed activation does not expire it.
            if (RemainingActivations == 0 && ActivationStartOfValidity != null)
            {
                expirationDate = ActivationStartOfValidity.Value.AddSeconds(ActivationValidity);
                isExpired = expirationDate <= TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
                return isExpired;
            }

            return false;
        }
    }

    /// <summary>
    ///     The date from which the ticket is valid (separated only for date, separated by space character for time)
    /// </summary>
    public string ValidFrom
    {
        get
        {
            if (!StartOfValidity.HasValue)
            {
                // With no start, a placeholder date from DateTime.MinValue is shown, formatted as
                // date only. ValidTo uses date plus time, so the two placeholders differ.
                return DateTime.MinValue.ToString("yyyy-MM-dd");
            }

            return StartOfValidity.Value.ToLocalDateTimeFormat();
        }
    }

    /// <summary>
    ///     The date to which the ticket is valid (separated only for date, separated by space character for time)
    /// </summary>
    public string ValidTo
    {
        get
        {
            if (!StartOfValidity.HasValue)
            {
                return DateTime.MinValue.ToString("yyyy-MM-dd HH:mm");
            }

            // This end is based on Validity, not ActivationValidity, so it can lie past the end of
            // an activation.
            return StartOfValidity.Value.AddSeconds(Validity).ToLocalDateTimeFormat();
        }
    }

    /// <summary>
    ///     True if the currently active bearer token was valid for this ticket
    /// </summary>
    [Ignore]
    public bool IsBearerActiveForTicket { get; set; }

    /// <summary>
    ///     The product category this ticket belongs to
    /// </summary>
    [Ignore]
    public TicketProductCategoryV2 ProductCategory { get; set; }

    /// <summary>
    ///     Zones included in the ticket
    /// </summary>
    [Ignore]
    public IList<ZonePresentationV2> Zones { get; set; }

    /// <summary>
    ///     Travellers included in the ticket
    /// </summary>
    [Ignore]
    public IList<TravellerPresentation> Travellers { get; set; }

    /// <summary>
    ///     Ticket info texts and links to more info
    /// </summary>
    [Ignore]
    public IList<TicketInfoV2> TicketInfos { get; set; }

    /// <summary>
    ///     True if the StartOfValidity is in the future
    /// </summary>
    public bool IsScheduled => StartOfValidity > TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;

    /// <summary>
    ///     Deserializes to <see cref="BellaTicket" />
    /// </summary>
    /// <param name="ticket"></param>
    public static explicit operator BellaTicket(TicketV2 ticket) =>
        new()
        {
            Id = ticket.Id,
            UserId = ticket.UserId,
            OriginalUserId = ticket.OriginalUserId,
            Reference = ticket.Reference,
            Price = ticket.TotalPrice,
            Validity = ticket.TicketValidInSeconds,
            TimeOfIssue =
                ticket.TimeOfIssue ?? TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted,
            StartOfValidity = ticket.TicketStartOfValidity,
            Mtb = ticket.Mtb,
            CanBeActivatedTo = ticket.CanBeActivatedTo,
            IssuerSignatureExpire = ticket.IssuerSignatureExpire,
            AssignedToDevice = !string.IsNullOrEmpty(ticket.DeviceId),
            ProductCategory = ticket.ProductCategory,
            IsBlacklisted = ticket.IsBlacklisted,
            TicketInfos = ticket.TicketInfos,
            Zones = ticket.Zones,
            Travellers = ticket.Travellers.Select(x => (TravellerPresentation)x).ToList(),
            IsCounty = ticket.IsCountyTicket,
            CanSaveReceipt = ticket.CanSaveReceipt,
            CanBeTransferred = ticket.CanBeTransferred,
            ActivationStartOfValidity = ticket.ActivationStartOfValidity,
            ActivationValidity = ticket.ActivationValidInSeconds,
            NumberOfActivations = ticket.NumberOfActivations,
            RemainingActivations = ticket.RemainingActivations,
            ActivationStartMode = ticket.ActivationStartMode,
            BearerToken = ticket.BearerToken
        };
}
