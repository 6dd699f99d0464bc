using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.BellaProduct
{
    #region Fare
    /// <summary>
    /// Request Model for add Fare 
    /// </summary>
    [DataContract]
    public class AddFareGroupRequest
    {
        /// <summary>
        /// Gets or sets the fareId
        /// </summary>
        /// <value>The fareid</value>
        [DataMember]
        public int FareSetupId { get; set; }

        /// <summary>
        /// Gets or sets the ProductId
        /// </summary>
        /// <value>The ProductId</value>
        [DataMember]
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets the Fares
        /// </summary>
        /// <value>The Fares</value>
        [DataMember]
        public IList<AddFareRequest> Fares { get; set; }

        /// <summary>
        /// Gets or sets the addon fares
        /// </summary>
        [DataMember]
        public IList<AddAddonPriceRequest> AddonPrices { get; set; }

        /// <summary>
        /// Gets or sets the priceRegulators.
        /// </summary>
        /// <value>The priceRegulators</value>
        [DataMember]
        public IList<int> PriceRegulatorIds { get; set; }
    }

    /// <summary>
    /// Request model for Fares
    /// </summary>
    [DataContract]
    public class AddFareRequest
    {
        /// <summary>
        /// Gets or sets the TravellerCategoryId.
        /// </summary>
        /// <value>The TravellerCategoryId</value>
        [DataMember]
        public int TravellerCategoryId { get; set; }

        /// <summary>
        /// Gets or sets the Amount
        /// </summary>
        /// <value>The Amount</value>
        [DataMember]
        public int Amount100 { get; set; }
    }

    /// <summary>
    /// Request model for addon prices
    /// </summary>
    [DataContract]
    public class AddAddonPriceRequest
    {
        /// <summary>
        /// Gets or sets the AddonId.
        /// </summary>
        /// <value>The AddonId</value>
        [DataMember]
        public int AddonId { get; set; }

        /// <summary>
        /// Gets or sets the TravellerCategoryId
        /// </summary>
        /// <value>The TravellerCategoryId</value>
        [DataMember]
        public int TravellerCategoryId { get; set; }

        /// <summary>
        /// Gets or sets the Amount
        /// </summary>
        /// <value>The Amount</value>
        [DataMember]
        public int Amount100 { get; set; }
    }

    /// <summary>
    /// Response Model for add Fare setup
    /// </summary>
    public class AddFareGroupResponse
    {
        /// <summary>
        /// Gets or sets the fareid
        /// </summary>
        /// <value>The fareid</value>
        [DataMember]
        public int FareGroupId { get; set; }
    }

    /// <summary>
    /// Request Model for delete Fare
    /// </summary>
    [DataContract]
    public class DeleteFareRequest
    {
        /// <summary>
        /// Gets or sets the fareId
        /// </summary>
        /// <value>The fareid</value>
        [DataMember]
        public int FareGroupId { get; set; }
    }

    /// <summary>
    /// Response Model for delete Fare
    /// </summary>
    public class DeleteFareResponse
    {
        /// <summary>
        /// Gets or sets the fareid
        /// </summary>
        /// <value>The fareid</value>
        [DataMember]
        public int FareGroupId { get; set; }
    }

    /// <summary>
    /// Request Model for delete Fare
    /// </summary>
    [DataContract]
    public class DeleteFareSetupRequest
    {
        /// <summary>
        /// Gets or sets the fareId
        /// </summary>
        /// <value>The fareid</value>
        [DataMember]
        public int FareSetupId { get; set; }
    }

    /// <summary>
    /// Response Model for delete Fare
    /// </summary>
    public class DeleteFareSetupResponse
    {
        /// <summary>
        /// Gets or sets the fareid
        /// </summary>
        /// <value>The fareid</value>
        [DataMember]
        public int FareSetupId { get; set; }
    }

    /// <summary>
    /// Request Model for Edit Fare
    /// </summary>
    [DataContract]
    public class EditFareRequest
    {
        /// <summary>
        /// Gets or sets the fares.
        /// </summary>
        /// <value>The fares</value>
        [DataMember]
        public IList<EditProductFareRequest> Fares { get; set; }

        /// <summary>
        /// Gets or sets the AddonPrices
        /// </summary>
        /// <value>The AddonPrices</value>
        [DataMember]
        public IList<EditProductAddonPriceRequest> AddonPrices { get; set; }
    }

    /// <summary>
    /// Request model for ProductFares
    /// </summary>
    [DataContract]
    public class EditProductFareRequest
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id</value>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the pricegroupId
        /// </summary>
        /// <value>The pricegroupid</value>
        [DataMember]
        public int FareGroupId { get; set; }

        /// <summary>
        /// Gets or sets the TravellerCategory
        /// </summary>
        /// <value>The TravellerCategory</value>
        [DataMember]
        public TravellerCategory TravellerCategory { get; set; }

        /// <summary>
        /// Gets or sets the amount
        /// </summary>
        /// <value>The amount</value>
        [DataMember]
        public int Amount100 { get; set; }
    }

    /// <summary>
    /// Request model for ProductFares
    /// </summary>
    [DataContract]
    public class EditProductAddonPriceRequest
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id</value>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the fareid
        /// </summary>
        /// <value>The fareid</value>
        [DataMember]
        public int FareGroupId { get; set; }

        /// <summary>
        /// Gets or sets the Addonid
        /// </summary>
        /// <value>The id</value>
        [DataMember]
        public int AddonId { get; set; }

        /// <summary>
        /// Gets or sets the TravellerCategory
        /// </summary>
        /// <value>The TravellerCategory</value>
        [DataMember]
        public TravellerCategory TravellerCategory { get; set; }

        /// <summary>
        /// Gets or sets the amount
        /// </summary>
        /// <value>The amount</value>
        [DataMember]
        public int Amount100 { get; set; }
    }

    /// <summary>
    /// Response Model for Edit Fare
    /// </summary>
    public class EditFareResponse
    {
        /// <summary>
        /// Gets or sets the fareid
        /// </summary>
        /// <value>The fareid</value>
        [DataMember]
        public int FareGroupId { get; set; }
    }
    #endregion
}
