/*
 * Holds the state of a travel-fund top-up purchase: the current balance, the chosen payment method
 * and the amount in whole units. Changing the payment method or the amount raises
 * ModelUpdatedEventHandler, so listeners can re-read IsBuyStateValid. A purchase is valid only
 * with a method other than None and an amount within the configured limits. The constructor starts
 * with no method, the minimum amount, and Nets and Swish as choices.
 */
using System;
using System.Collections.Generic;

using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;

namespace PELVARA.App.Portable.Models
{
    public sealed class FillTravelFundModel : TransactionModel
    {
        /// <summary>
        /// Initialised with an empty delegate, so raising it works even with no subscribers.
        /// </summary>
        public event EventHandler ModelUpdatedEventHandler = delegate { };

        public event EventHandler PriceStartLoadingEventHandler = delegate { };

        public event EventHandler PriceFinishLoadingEventHandler = delegate { };

        public TravelFundBalance TravelFundBalance { get; private set; }

        private Paymethod _selectedPaymentMethod;

        private int _fillAmount;

        public bool ValidFillAmount
        {
            get
            {
                // Both limits are inclusive, so exactly the minimum or the maximum counts as
                // valid.
                return FillAmount >= Constants.Instance.TravelFundLoadLimitMin && 
                    FillAmount <= Constants.Instance.TravelFundLoadLimitMax;
            }
        }

        /// <summary>
        /// Scales the entered amount by 100, so a FillAmount of 250 yields 25000.
        /// </summary>
        public int FinalFillAmount
        {
            get
            {
                return FillAmount * 100;
            }
        }

        public bool HasPayMethod
        {
            get
            {
                return SelectedPaymentMethod != Paymethod.None;
            }
        }

        public bool IsBuyStateValid
        {
            get
            {
                return HasPayMethod && ValidFillAmount;
            }
        }

        public Paymethod SelectedPaymentMethod
        {
            get
            {
                return _selectedPaymentMethod;
            }

            set
            {
                _selectedPaymentMethod = value;
                // Raised on every set, even when the value is unchanged, with null event args.
                ModelUpdatedEventHandler?.Invoke(this, null);
            }
        }

        public int FillAmount
        {
            get
            {
                return _fillAmount;
            }

            set
            {
                _fillAmount = value;
                ModelUpdatedEventHandler?.Invoke(this, null);
            }
        }

        public string CorrelationId { get; internal set; }

        public FillTravelFundModel(TravelFundBalance travelFundBalance)
        {
            TravelFundBalance = travelFundBalance;
            SelectedPaymentMethod = Paymethod.None;
            // The default amount sits at the lower limit, so ValidFillAmount starts true and only
            // a payment method is still needed.
            FillAmount = Constants.Instance.TravelFundLoadLimitMin;

            var paymentMethods = new List<Paymethod>();
            paymentMethods.Add(Paymethod.Nets);
            paymentMethods.Add(Paymethod.Swish);
            AvailablePaymentMethods = paymentMethods;
        }
    }
}
