/*
 * Builds the default transaction filter used when a caller supplies none. It covers roughly the
 * last month up to now and lists explicit accepted values for fund transaction type, order status,
 * pay-method category and fund transaction status. A value left out of one of these lists is not
 * selected by the default filter.
 */
using System;
using System.Collections.Generic;
using PELVARA.Bob.DTO.Bella;
using PELVARA.Bob.DTO.ProductDefinitions;
using PELVARA.Bob.DTO.Transaction;
using PELVARA.Bob.DTO.TravelFund;

namespace PELVARA.Bob.DTO.TransactionsAggregate
{
	public class TransactionsAggregateHelper
	{
		/// <summary>
		/// Static, so it is called on the class without an instance. Each call returns a new filter
		/// with new lists, so callers can change the result without affecting later calls.
		/// </summary>
		public static GetTransactionsFilter GetDefaultTransactionFilter()
		{
			// DateTime.UtcNow is read twice, so FromTime and ToTime come from separate clock reads
			// that may differ slightly. AddMonths(-1) moves back one calendar month and clamps the
			// day. For example, the 31st of a month becomes the last day of a shorter previous
			// month, so the window length varies from month to month.
			return new GetTransactionsFilter
			{
				FromTime = DateTime.UtcNow.AddMonths(-1),
				ToTime = DateTime.UtcNow,
				FundTransactionType = new List<FundTransactionType>
				{
					FundTransactionType.BobPurchase,
					FundTransactionType.FundCredit,
					FundTransactionType.ManualCredit,
					FundTransactionType.Gratuity,
					FundTransactionType.LeeroyMigration,
					FundTransactionType.Nets,
					FundTransactionType.NetsCredit,
					FundTransactionType.Swish,
					FundTransactionType.SwishCredit,
				},
				OrderStatus = new List<OrderStatus>
				{
					OrderStatus.AuthorizationFailed,
					OrderStatus.Authorized,
					OrderStatus.Captured,
					OrderStatus.CaptureFailed,
					OrderStatus.Created,
					OrderStatus.Credited,
					OrderStatus.Failed,
					OrderStatus.Ticketed,
					OrderStatus.SwishUnknownError,
					OrderStatus.SwishTransactionDeclined,
					OrderStatus.SwishTimedOutBeforePaymentStarted,
					OrderStatus.SwishPayerCancelledBankIdSigning,
					OrderStatus.SwishDeclined,
					OrderStatus.SwishBankIdError,
					OrderStatus.SwishBankIdOngoing,
					OrderStatus.SwishInternalError,
					OrderStatus.SwishPaymentReceived
				},
				PaymethodCategory = new List<PaymethodCategory>
				{
					PaymethodCategory.Cosmic,
					PaymethodCategory.None,
					PaymethodCategory.Onboard,
					PaymethodCategory.Prepaid,
					PaymethodCategory.PrepaidApp,
					PaymethodCategory.PrepaidCard,
					PaymethodCategory.TravelFund,
					PaymethodCategory.TravelFundApp,
					PaymethodCategory.TravelFundCard,
					PaymethodCategory.Unknown,
					PaymethodCategory.Voucher,
					PaymethodCategory.Swish
				},
				FundTransactionStatus = new List<FundTransactionStatus>
				{
					FundTransactionStatus.Approved,
					FundTransactionStatus.AuthorizationFailed,
					FundTransactionStatus.CaptureFailed,
					FundTransactionStatus.Completed,
					FundTransactionStatus.Denied,
					FundTransactionStatus.Failed,
					FundTransactionStatus.InsufficientFunds,
					FundTransactionStatus.Issued,
					FundTransactionStatus.NotStarted,
					FundTransactionStatus.Credited,
					FundTransactionStatus.SwishFailureCredited,
					FundTransactionStatus.SwishDeclined,
					FundTransactionStatus.SwishPayerCancelledBankIdSigning,
					FundTransactionStatus.SwishTimedOutBeforePaymentStarted,
					FundTransactionStatus.SwishTransactionDeclined,
					FundTransactionStatus.SwishUnknownError,
					FundTransactionStatus.SwishInternalError,
					FundTransactionStatus.SwishBankIdError,
					FundTransactionStatus.SwishBankIdOngoing,
					FundTransactionStatus.SwishPaymentReceived
				}
			};
		}
	}
}
