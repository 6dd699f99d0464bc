/*
 * Turns a BellaStatusCode into readable English text, with one switch case per listed code, each
 * returning a fixed string literal. A value without a matching case falls through to a generic
 * "Invalid status code" string that embeds the value itself. Every path ends in a literal or an
 * interpolated string, so the method never returns null. It holds no state and depends only on the
 * enum.
 */
namespace PELVARA.Bob.DTO
{
    /// <summary>
    /// A static class makes the method callable as an extension on any BellaStatusCode value, for
    /// example response.StatusCode.ToPrettyString().
    /// </summary>
    public static class BellaStatusCodeExtensions
    {
        /// <summary>
        /// Each case returns at once, so no case falls through to another and the order of the
        /// cases does not change any result. A C# switch statement on an enum need not cover every
        /// member, so an enum member added without a case here still compiles and gets the fallback
        /// text below.
        /// </summary>
        public static string ToPrettyString(this BellaStatusCode val)
        {
            switch (val)
            {
                // The returned text adds "(null)", which the enum member name itself does not
                // carry.
                case BellaStatusCode.BadRequestFormat:
                    return "Bad Request Format (null)";
                case BellaStatusCode.InternalError:
                    return "Internal Error" ;
                case BellaStatusCode.InvalidUser:
                    return "Invalid User";
                // Ok is the only success code in this switch; every other case returns text
                // describing a failure or a refusal.
                case BellaStatusCode.Ok:
                    return "OK";
                case BellaStatusCode.PspError:
                    return "PSP Error";
                case BellaStatusCode.OrderIsNull:
                    return "Order is null";
                case BellaStatusCode.BobCatFailure:
                    return "Bobcat failure";
                case BellaStatusCode.BobCatNoMatchingProduct:
                    return "Bobcat no matching product";
                case BellaStatusCode.CreateManifestFailed:
                    return "Failed to create manifest";
                case BellaStatusCode.IssueTicketFailed:
                    return "Failed to issue ticket";
                case BellaStatusCode.ProductNotRegistered:
                    return "Product not registered";
                // Insufficient funds has two codes: this one names its source in parentheses,
                // while CreditCardFundsInsufficient further down returns its own wording.
                case BellaStatusCode.TravelFundInsufficient:
                    return "Insufficient Funds (Travel Fund)";
                case BellaStatusCode.IllegalOperatorCombination:
                    return "Invalid operator combination";
                case BellaStatusCode.FilterUnderdeterminated:
                    return "Filter is underdeterminated";
                case BellaStatusCode.CreditCardFundsInsufficient:
                    return "Credit card has unsufficient funds";
                case BellaStatusCode.NetsAuthorizeFailed:
                    return "Nets authorization failed.";
                case BellaStatusCode.NetsCaptureFailed:
                    return "Nets capture failed.";
                // One text covers two different conditions, no registered card and an expired
                // card, so this string alone does not tell them apart.
                case BellaStatusCode.FailedToFindCreditCardForUser:
                    return "No credit card registered for user or credit card has expired.";
                case BellaStatusCode.UserNotFound:
                    return "User not found.";
                // ValidationError, InvalidOperation and BadUserRequest return generic texts that
                // say nothing about which input or operation failed.
                case BellaStatusCode.ValidationError:
                    return "Validation error.";
                case BellaStatusCode.InvalidOperation:
                    return "Invalid Operation.";
                case BellaStatusCode.BadUserRequest:
                    return "Bad User Request.";
                case BellaStatusCode.FailedToGetProductSetupActivations:
                    return "Failed to get product setup activations.";
                case BellaStatusCode.FailedToStoreBellaTicket:
                    return "Failed to store the bella ticket.";
                case BellaStatusCode.TicketNotFound:
                    return "Ticket not found.";
                case BellaStatusCode.InvalidSignature:
                    return "Invalid signature.";
                // From here through NetsBBSException every case is a Nets-prefixed code whose text
                // also starts with "Nets". NetsAuthorizeFailed, NetsCaptureFailed and
                // NetsQueryFailed elsewhere follow the same pattern. The two Nets blocked-card
                // codes near the end drop the prefix from their text.
                case BellaStatusCode.NetsUndefinedError:
                    return "Nets undefined error.";
                case BellaStatusCode.NetsUndecipherableError:
                    return "Nets Undecipherable error.";
                case BellaStatusCode.NetsGeneral99Exception:
                    return "Nets general 99 exception.";
                case BellaStatusCode.NetsTransactionNotFound:
                    return "Nets transaction not found";
                case BellaStatusCode.NetsKIDInvalidOrFieldMissingPAN:
                    return "Nets KID invalid or field missing PAN.";
                case BellaStatusCode.NetsOriginalTransactionRejected:
                    return "Nets original transaction rejected.";
                case BellaStatusCode.NetsTransactionAlreadyReversed:
                    return "Nets transaction already reversed.";
                case BellaStatusCode.NetsInternalFailure:
                    return "Nets internal failure.";
                case BellaStatusCode.NetsNoTransaction:
                    return "Nets not transaction.";
                case BellaStatusCode.NetsTransactionAlreadyProcessed:
                    return "Nets transaction already processed.";
                case BellaStatusCode.NetsDeniedBy3DSecure:
                    return "Nets denied by 3DSecure";
                case BellaStatusCode.NetsValidationException:
                    return "Nets validation exception";
                case BellaStatusCode.NetsRegisterFailed:
                    return "Nets registration failed";
                case BellaStatusCode.NetsBBSException:
                    return "Nets BBS Exception";
                case BellaStatusCode.ReadOnlyError:
                    return "Read only violation";
                case BellaStatusCode.NameAlreadyExists:
                    return "Name already exists";
                case BellaStatusCode.ZonesNotConnected:
                    return "Zones are not connected";
                case BellaStatusCode.InvalidState:
                    return "Invalid state";
                case BellaStatusCode.DeactivatedUser:
                    return "Deactivated user";
                // This case returns the member name unchanged, the same text that formatting the
                // enum value would give, rather than a sentence.
                case BellaStatusCode.FailedToAttachTicketToCode:
                    return "FailedToAttachTicketToCode";
                // The Swish cases are not contiguous: the three payment and refund codes sit here,
                // and SwishNotActivated comes two cases later, after SendQuotaExceeded.
                case BellaStatusCode.SwishFailedToCreatePaymentRequest:
                    return "Failed to create Swish Payment Request";
                case BellaStatusCode.SwishNotPaid:
                    return "Swish failed to pay";
                case BellaStatusCode.SwishFailedToCreateRefund:
                    return "Failed to create Swish Refund";
                case BellaStatusCode.SendQuotaExceeded:
                    return "User exceeded send quota";
                case BellaStatusCode.SwishNotActivated:
                    return "Swish is not activated";
                case BellaStatusCode.UserBlacklisted:
                    return "User blacklisted";
                case BellaStatusCode.CreditCardRegistrationNotFound:
                    return "No matching credit card registration found for user and transaction id.";
                // The seven TicketTransfer cases return full sentences that state the rule a
                // transfer broke. For example, TicketTransferTimeIntervalError names the
                // minimum-interval rule, which makes these texts longer than the short labels
                // above.
                case BellaStatusCode.TicketTransferFurtherNotAllowed:
                    return "Ticket transfer was not accepted. Active configuration dictates that a ticket once transferred can only return to its original owner.";
                case BellaStatusCode.TicketTransferNotAllowed:
                    return "Ticket transfer was not accepted. Product or circumstance prohibit ticket to be transferred in this manner.";
                case BellaStatusCode.TicketTransferTimeIntervalError:
                    return "Ticket transfer was not accepted. The minimum time interval for transferring ticket has not yet been reached.";
                case BellaStatusCode.TicketTransferUserNotFound:
                    return "No user found to transfer ticket to. User must be registered with provided phone number in order to be eligible for a transferred ticket";
                case BellaStatusCode.TicketTransferNoTicketFound:
                    return "No ticket found to transfer.";
                case BellaStatusCode.TicketTransferSendToSelfNotAllowed:
                    return "Ticket can not be transferred to yourself.";
                case BellaStatusCode.TicketTransferCanNotReceive:
                    return "Ticket transfer was not accepted. Receiver app not eligible";
                case BellaStatusCode.TicketTypeCodeNotFoundInRedis:
                    return "Ticket type code could not be found in the redis cache.";
                case BellaStatusCode.BearerNotFound:
                    return "Bearer not found";
                // BearerNotFound and BearerNotActive are separate codes, so an unknown bearer and
                // an inactive one yield different texts.
                case BellaStatusCode.BearerNotActive:
                    return "Bearer not active";
                case BellaStatusCode.BearerClaimedByAnotherUser:
                    return "The bearer is claimed by another user";
                case BellaStatusCode.ClaimedBearerCantIssueHospitalTicket:
                    return "Claimed bearers are not allowed to issue hospital tickets";
                // Travel fund codes are split across the switch: TravelFundInsufficient sits near
                // the top, while the account, transaction, capture and availability codes follow
                // here.
                case BellaStatusCode.TravelFundAccountNotFound:
                    return "Travel fund service account not found";
                case BellaStatusCode.TravelFundTransactionNotFound:
                    return "Travel fund transaction not found";
                case BellaStatusCode.TravelFundCaptureFailed:
                    return "Failed to capture travel fund transaction";
                case BellaStatusCode.TravelFundServiceNotAvailable:
                    return "Travel fund service not available";
                case BellaStatusCode.CustomerAlreadyMigrated:
                    return "Customer has already been migrated";
                case BellaStatusCode.TicketCannotBeActivated:
                    return "Ticket cannot be activated";
                // Seven subscription-related cases follow.
                // CompleteSubscriptionCreationNotAllowed's text speaks of a bearer, while
                // CancelSubscriptionNotAllowed's speaks of a customer.
                case BellaStatusCode.SubscriptionNotFound:
                    return "Subscription not found";
                case BellaStatusCode.CompleteSubscriptionCreationNotAllowed:
                    return "Subscription creation is not allowed for bearer";
                case BellaStatusCode.CreateSubscriptionFailed:
                    return "Subscription creation failed";
                case BellaStatusCode.SubscriptionMissingTickets:
                    return "Subscription has no tickets and can therefore not be completed";
                case BellaStatusCode.CancelSubscriptionFailed:
                    return "Subscription cancellation failed";
                case BellaStatusCode.CancelSubscriptionNotAllowed:
                    return "Subscription cancellation is not allowed for customer";
                case BellaStatusCode.GetSubscriptionsFailed:
                    return "Get subscriptions failed";
                case BellaStatusCode.NetsQueryFailed:
                    return "Nets query failed";
                case BellaStatusCode.DbStoreFailed:
                    return "Failed to store value to DB";
                case BellaStatusCode.NetsCreditCardPermanentlyBlocked:
                    return "Credit card permanently blocked";
                case BellaStatusCode.NetsCreditCardTemprarilyBlocked:
                    return "Credit card temporarily blocked";
                case BellaStatusCode.CreditCardNotFound:
                    return "Credit card not found";
                // UserBlacklistedOrDeactivated returns one combined text, next to the separate
                // UserBlacklisted and DeactivatedUser cases above.
                case BellaStatusCode.UserBlacklistedOrDeactivated:
                    return "User blacklisted or deactivated";
                case BellaStatusCode.UserCreditCardError:
                    return "Fault in user's credit card";
                // This is the last case; a new enum member needs its case added above the closing
                // brace, or it will reach the fallback below.
                case BellaStatusCode.RegistrationTemporarilyBlocked:
                    return "Registration temporarily blocked based on too many retries";
            }

            // This fallback handles any value with no case, including a number cast to the enum
            // that names no member. Interpolating an enum gives the member name if one is defined,
            // otherwise the number. For example, (BellaStatusCode)9999 yields Invalid status code
            // "9999" when 9999 names no member.
            return $"Invalid status code \"{val}\"";
        }
    }
}
