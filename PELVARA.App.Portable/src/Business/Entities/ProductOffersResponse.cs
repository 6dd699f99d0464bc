/*
 * Converts the product service's offer response into app entities. The response's offers are cast
 * one by one through ProductOffer's explicit operator into a new list. The scalar totals and
 * limits are copied unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.App.Portable.Business.Entities
{
    public class ProductOffersResponse
    {
        public IList<ProductOffer> ProductOffers { get; set; }
        public int TotalAmount100 { get; set; }
        public int ValidityPeriodInSeconds { get; set; }
        public int TicketActivationLimitInMinutes { get; set; }

        /// <summary>
        /// A null response, or a null ProductOffers list, throws because Select is called without a
        /// null check. An empty list gives an empty list.
        /// </summary>
        public static explicit operator ProductOffersResponse(PELVARA.Bob.DTO.BellaProduct.ProductOffersResponse productOffersResponse)
        {
            return new ProductOffersResponse
            {
                ProductOffers = productOffersResponse.ProductOffers.Select(x => (ProductOffer) x).ToList(),
                TotalAmount100 = productOffersResponse.TotalAmount100,
                ValidityPeriodInSeconds = productOffersResponse.ValidityPeriodInSeconds,
                TicketActivationLimitInMinutes = productOffersResponse.TicketActivationLimitInMinutes
            };
        }
    }

    /// <summary>
    /// One offer within a response. It is produced only by copying fields from the service DTO.
    /// </summary>
    public class ProductOffer
    {
        public int Id { get; set; }
        public int Amount100 { get; set; }
        public IList<ZonePresentationV2> Zones { get; set; }
        public bool IsCountyTicket { get; set; }
        public int NumberOfActivations { get; set; }
        public ActivationStartMode ActivationStartMode { get; set; }
        public int ActivationValidInSeconds { get; set; }
        public string PurchaseInformation { get; set; }

        /// <summary>
        /// Zones is assigned by reference, so the entity and the DTO share one list. The other
        /// members are value copies.
        /// </summary>
        public static explicit operator ProductOffer(PELVARA.Bob.DTO.BellaProduct.ProductOffer productOffersResponse)
        {
            return new ProductOffer
            {
                Id = productOffersResponse.Id,
                Amount100 = productOffersResponse.Amount100,
                Zones = productOffersResponse.Zones,
                IsCountyTicket = productOffersResponse.IsCountyTicket,
                NumberOfActivations = productOffersResponse.NumberOfActivations,
                ActivationStartMode = productOffersResponse.ActivationStartMode,
                ActivationValidInSeconds = productOffersResponse.ActivationValidInSeconds,
                PurchaseInformation = productOffersResponse.PurchaseInformation
            };
        }
    }
}
