/*
 * Maps status, transaction-type and payment-method enums to Swedish display labels for users,
 * travel-fund transactions, orders, transactions, products and voucher batches. Each method is a
 * switch that returns a fixed label for each listed member. Any value the switch does not list
 * falls back to Enum.GetName, which returns the member's own name, or null when the number matches
 * no defined member. Several members share one label, so a label cannot be traced back to a single
 * enum value. Only the OrderStatus overload depends on anything besides its argument, since it
 * also reads the current UTC time.
 */
using System;
using PELVARA.Bob.DTO.Bella;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.ProductDefinitions;
using PELVARA.Bob.DTO.Transaction;
using PELVARA.Bob.DTO.TravelFund;
using PELVARA.Bob.DTO.User;
using PELVARA.Bob.DTO.VoucherTicket;

namespace PELVARA.Bob.DTO.Extensions
{
    public static class FriendlyStringHelpers
    {
        /// <summary>
        /// Only the two verification states get Swedish text; any other UserStatus is shown by its
        /// enum name.
        /// </summary>
        public static string ToFriendlyString(this UserStatus userStatus)
        {
            switch(userStatus)
            {
                case UserStatus.WaitForVerification:
                    return "Väntar på att verifieras";
                case UserStatus.Verified:
                    return "Verifierad";
            }
            return Enum.GetName(typeof(UserStatus), userStatus);
        }

        /* FundTransactions */
        public static string ToFriendlyString(this FundTransactionStatus status)
        {
            // Approved reads as reserved ("Reserverad"), and Issued and Completed both map to
            // "Lyckad". These match the labels the TransactionStatus overload gives the same
            // members.
            switch (status)
            {
                case FundTransactionStatus.Approved:
                    return "Reserverad";
                case FundTransactionStatus.Denied:
                    return "Nekad";
                case FundTransactionStatus.Failed:
                    return "Misslyckad";
                case FundTransactionStatus.InsufficientFunds:
                    return "Otillräckligt saldo";
                case FundTransactionStatus.Issued:
                    return "Lyckad";
                case FundTransactionStatus.Completed:
                    return "Lyckad";
                case FundTransactionStatus.NotStarted:
                    return "Skapad";
                case FundTransactionStatus.CaptureFailed:
                    return "Misslyckad dragning";
                case FundTransactionStatus.AuthorizationFailed:
                    return "Misslyckad auktorisering";
                case FundTransactionStatus.Credited:
                    return "Krediterad";
                // The Swish-specific statuses reuse the labels of the same-named OrderStatus
                // members. For example, SwishTransactionDeclined shares "Nekad" with Denied.
                case FundTransactionStatus.SwishPayerCancelledBankIdSigning:
                    return "BankID avbröts";
                case FundTransactionStatus.SwishTimedOutBeforePaymentStarted:
                    return "Anv. timeout";
                case FundTransactionStatus.SwishDeclined:
                    return "Användare avbröt";
                case FundTransactionStatus.SwishTransactionDeclined:
                    return "Nekad";
                case FundTransactionStatus.SwishUnknownError:
                    return "Annat fel";
                case FundTransactionStatus.SwishBankIdError:
                    return "BankID fel";
                case FundTransactionStatus.SwishInternalError:
                    return "Internt fel";
                case FundTransactionStatus.SwishBankIdOngoing:
                    return "BankID pågår";
                case FundTransactionStatus.SwishPaymentReceived:
                    return "Betald";
            }
            return Enum.GetName(typeof(FundTransactionStatus), status);
        }

        public static string ToFriendlyString(this FundTransactionType type)
        {
            // Each funding channel has its own top-up label and its own credit label, for example
            // Swish and SwishCredit.
            switch (type)
            {
                case FundTransactionType.BobPurchase:
                    return "Biljettköp";
                case FundTransactionType.Gratuity:
                    return "Gåva";
                case FundTransactionType.LeeroyMigration:
                    return "Överflytt av reskassa till app";
                case FundTransactionType.Nets:
                    return "Påfyllning Nets";
                case FundTransactionType.NetsCredit:
                    return "Kreditering betalkort";
                case FundTransactionType.FundCredit:
                    return "Kreditering reskassa";
                case FundTransactionType.ManualCredit:
                    return "Manuell kreditering";
                case FundTransactionType.Swish:
                    return "Påfyllning Swish";
                case FundTransactionType.SwishCredit:
                    return "Kreditering Swish";
            }
            return Enum.GetName(typeof(FundTransactionType), type);
        }

        /* BellaTransactions */
        public static string ToFriendlyString(this OrderStatus status, DateTimeOffset timeOfIssueUTC)
        {
            // timeOfIssueUTC is consulted only for Captured; every other status ignores it.
            switch (status)
            {
                case OrderStatus.Authorized:
                    return "Auktoriserad";
                case OrderStatus.Captured:
                    // A captured order reads "Använd" once its issue time has passed and "Vilande"
                    // while that time is still ahead. For example, an issue time one hour after
                    // now gives "Vilande", and the same order reads "Använd" after that hour.
                    // DateTimeOffset compares instants, so the argument's offset does not change
                    // the outcome.
                    return timeOfIssueUTC < DateTimeOffset.UtcNow ? "Använd" : "Vilande";
                case OrderStatus.Created:
                    return "Skapad";
                case OrderStatus.Credited:
                    return "Krediterad";
                case OrderStatus.Failed:
                    return "Misslyckad";
                // Ticketed reads "Använd" regardless of time.
                case OrderStatus.Ticketed:
                    return "Använd";
                case OrderStatus.CaptureFailed:
                    return "Misslyckad dragning";
                case OrderStatus.AuthorizationFailed:
                    return "Misslyckad auktorisering";
                case OrderStatus.SwishPayerCancelledBankIdSigning:
                    return "BankID avbröts";
                case OrderStatus.SwishTimedOutBeforePaymentStarted:
                    return "Anv. timeout";
                case OrderStatus.SwishDeclined:
                    return "Användare avbröt";
                case OrderStatus.SwishTransactionDeclined:
                    return "Nekad";
                case OrderStatus.SwishUnknownError:
                    return "Annat fel";
                case OrderStatus.SwishBankIdError:
                    return "BankID fel";
                case OrderStatus.SwishInternalError:
                    return "Internt fel";
                case OrderStatus.SwishBankIdOngoing:
                    return "BankID pågår";
                case OrderStatus.SwishPaymentReceived:
                    return "Betald";
            }
            return Enum.GetName(typeof(OrderStatus), status);
        }

        /* Transactions */
        public static string ToFriendlyString(this TransactionStatus status)
        {
            // Captured, Ticketed, Issued and Completed all map to "Lyckad", so this overload does
            // not distinguish a captured payment from an issued ticket.
            switch (status)
            {
                case TransactionStatus.Authorized:
                    return "Auktoriserad";
                case TransactionStatus.Captured:
                    return "Lyckad";
                case TransactionStatus.Created:
                    return "Skapad";
                case TransactionStatus.Credited:
                    return "Krediterad";
                case TransactionStatus.Failed:
                    return "Misslyckad";
                case TransactionStatus.Ticketed:
                    return "Lyckad";
                case TransactionStatus.CaptureFailed:
                    return "Misslyckad dragning";
                case TransactionStatus.AuthorizationFailed:
                    return "Misslyckad auktorisering";
                // Approved, Denied and InsufficientFunds use the same labels as the matching
                // FundTransactionStatus members.
                case TransactionStatus.Approved:
                    return "Reserverad";
                case TransactionStatus.Denied:
                    return "Nekad";
                case TransactionStatus.InsufficientFunds:
                    return "Otillräckligt saldo";
                case TransactionStatus.Issued:
                    return "Lyckad";
                case TransactionStatus.Completed:
                    return "Lyckad";
            }
            return Enum.GetName(typeof(TransactionStatus), status);
        }

        /* BellaProducts */
        public static string ToFriendlyString(this PaymethodCategory category)
        {
            // TravelFund and TravelFundApp share "Reskassa". PrepaidApp reads "Betalkort", the
            // same label that Paymethod.Nets gets.
            switch (category)
            {
                case PaymethodCategory.Swish:
                    return "Swish";
                case PaymethodCategory.Voucher:
                    return "Värdekod";
                case PaymethodCategory.Cosmic:
                    return "Cosmic";
                case PaymethodCategory.Onboard:
                    return "Ombord";
                case PaymethodCategory.Prepaid:
                    return "Förköp";
                case PaymethodCategory.PrepaidApp:
                    return "Betalkort";
                case PaymethodCategory.PrepaidCard:
                    return "Förköp kort";
                case PaymethodCategory.TravelFund:
                    return "Reskassa";
                case PaymethodCategory.TravelFundApp:
                    return "Reskassa";
                case PaymethodCategory.TravelFundCard:
                    return "Reskassa kort";
                case PaymethodCategory.Unknown:
                    return "Okänt";
                case PaymethodCategory.None:
                    return "Ingen";
            }
            return Enum.GetName(typeof(PaymethodCategory), category);
        }

        public static string ToFriendlyString(this Paymethod category)
        {
            switch (category)
            {
                case Paymethod.Swish:
                    return "Swish";
                case Paymethod.Voucher:
                    return "Värdekod";
                case Paymethod.Onboard:
                    return "Ombord";
                // Nets is shown with the payment-card label rather than its own name.
                case Paymethod.Nets:
                    return "Betalkort";
                case Paymethod.TravelFund:
                    return "Reskassa";
                case Paymethod.None:
                    return "Ingen";
            }
            return Enum.GetName(typeof(Paymethod), category);
        }

        /* VoucherTickets */
        public static string ToFriendlyString(this VoucherTicketBatchPaymentStatus status)
        {
            // Payed is shown as "Betald", the same label used for SwishPaymentReceived.
            switch (status)
            {
                case VoucherTicketBatchPaymentStatus.NotCreated:
                    return "Ej skapad";
                case VoucherTicketBatchPaymentStatus.Created:
                    return "Skapad";
                case VoucherTicketBatchPaymentStatus.Payed:
                    return "Betald";
            }
            return Enum.GetName(typeof(VoucherTicketBatchPaymentStatus), status);
        }
    }
}
