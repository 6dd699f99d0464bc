/*
 * App-side model of a subscription, built from the backend Subscription DTO by an explicit cast.
 * Nested payment card, zones and travellers are converted with their own casts into app
 * presentation types.
 */
using System.Text.Json.Serialization;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.Bob.DTO.Subscription;

namespace PELVARA.App.Portable.Business.Entities
{
    public class Subscription
    {
        public Subscription()
        {
        }

        /// <summary>
        /// Copies fields across and applies the null-forgiving operator to ProductCategory,
        /// Paymethod, CustomerCreditCard and CorrelationId. A null Zones list stays null, while
        /// Travellers is projected without a null check.
        /// </summary>
        public static explicit operator Subscription(Bob.DTO.Subscription.Subscription subscription)
        {
            var result = new Subscription
            {
                ProductCategory = (ProductCategory)subscription.ProductCategory!,
                Price = subscription.Amount100,
                ValidityInSeconds = subscription.ValidityInSeconds,
                CustomerEmail = subscription.CustomerEmail,
                State = subscription.State,
                Created = subscription.Created,
                PlannedStartOfValidity = subscription.PlannedStartOfValidity,
                ExpireDate = subscription.ExpireDate,
                NextScheduledOrderDate = subscription.NextScheduledOrderDate,
                CancellationReason = subscription.State.ToString(),
                CanceledDate = subscription.EndDate,
                Paymethod = (Paymethod)subscription.Paymethod!,
                CustomerCreditCard = (CustomerCreditCard)subscription.CustomerCreditCard!,
                Zones = subscription.Zones?.Select(x => (ZonePresentation)x).ToList(),
                Travellers = subscription.Travellers.Select(x => (TravellerPresentation)x).ToList(),
                CorrelationId = subscription.CorrelationId!
            };
            return result;
        }

        public string? CorrelationId { get; set; }

        public Paymethod Paymethod { get; set; }

        public string? CustomerEmail { get; set; }

        public ProductCategory ProductCategory { get; set; }

        /// <summary>
        /// Receives Amount100 unchanged; no unit conversion is applied.
        /// </summary>
        public int Price { get; set; }

        public double ValidityInSeconds { get; set; }

        public SubscriptionState State { get; set; }

        public DateTime Created { get; set; }

        public DateTime PlannedStartOfValidity { get; set; }

        public DateTime NextScheduledOrderDate { get; set; }

        public DateTime ExpireDate { get; set; }

        /// <summary>
        /// Filled from the DTO's EndDate.
        /// </summary>
        public DateTime? CanceledDate { get; set; }

        /// <summary>
        /// Set from the name of State, not from a separate reason field.
        /// </summary>
        public string? CancellationReason { get; set; }

        public CustomerCreditCard? CustomerCreditCard { get; set; }

        public List<ZonePresentation>? Zones { get; set; }
        public List<TravellerPresentation>? Travellers { get; set; }
    }
}
