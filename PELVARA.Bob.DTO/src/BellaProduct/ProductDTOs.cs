using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.ModelValidation;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.Bob.DTO.BellaProduct
{
    #region Product1
    [DataContract]
    public class Addon : PropertyCollectionBase
    {
        [DataMember(Name = "id")]
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// One of the following: 
        /// BOOLEAN - Can be true or false. value is not relevant, service uses default value provided.
        /// MULTIPLE_CHOICE - Choose one value among several options. Options are available in the property collection. Value is a string with one of the multiple options.
        /// STRING - String with max 255 chars. Should be encoded in UTF-8. Value would be an string (no explicit size).
        /// </summary>
        [DataMember(Name = "type")]
        [System.Text.Json.Serialization.JsonPropertyName("type")]
        public AddonType Type { get; set; }

        [DataMember(Name = "isMandatory")]
        [System.Text.Json.Serialization.JsonPropertyName("isMandatory")]
        public bool IsMandatory { get; set; }

        /// <summary>
        /// Only to be displayed if no name is available for the correct language.
        /// </summary>
        [DataMember(Name = "name")]
        [System.Text.Json.Serialization.JsonPropertyName("name")]
        public string Name { get; set; }

        /// <summary>
        /// Only to be displayed if no description is available for the correct language.
        /// </summary>
        [DataMember(Name = "description")]
        [System.Text.Json.Serialization.JsonPropertyName("description")]
        public string Description { get; set; }

        [DataMember(Name = "isSelected")]
        [System.Text.Json.Serialization.JsonPropertyName("isSelected")]
        public bool IsSelected { get; set; }

        [DataMember(Name = "sort")]
        [System.Text.Json.Serialization.JsonPropertyName("sort")]
        public int Sort { get; set; }

        /// <summary>
        /// For MULTIPLE_CHOICE this must be one of the options listed in the property collection.
        /// For BOOLEAN the service uses its default value instead.
        /// </summary>
        [DataMember(Name = "value")]
        [System.Text.Json.Serialization.JsonPropertyName("value")]
        public string Value { get; set; }

        [DataMember(Name = "iconId")]
        [System.Text.Json.Serialization.JsonPropertyName("iconId")]
        public int IconId { get; set; }
    }

    [DataContract]
    public class AddonValue
    {
        [DataMember(Name = "addonId")]
        [System.Text.Json.Serialization.JsonPropertyName("addonId")]
        public int AddonId { get; set; }

        [DataMember(Name = "value")]
        [System.Text.Json.Serialization.JsonPropertyName("value")]
        public string Value { get; set; }
    }

    [DataContract]
    public class AddProductRequest
    {
        /// <summary>
        /// Localized name representing this product.
        /// </summary>
        [DataMember(Name = "displayName")]
        [System.Text.Json.Serialization.JsonPropertyName("displayName")]
        public string DisplayName { get; set; }
        /// <summary>
        /// Operating company.
        /// </summary>
        [DataMember(Name = "operatorId")]
        [System.Text.Json.Serialization.JsonPropertyName("operatorId")]
        public int OperatorId { get; set; }

        /// <summary>
        /// Used for the hierarchical structure of the products (usually a zone group for which the produc is valid).
        /// </summary>
        [DataMember(Name = "categoryId")]
        [System.Text.Json.Serialization.JsonPropertyName("categoryId")]
        public int CategoryId { get; set; }
        [DataMember(Name = "travellerCategoryIds")]
        [System.Text.Json.Serialization.JsonPropertyName("travellerCategoryIds")]
        public IList<int> TravellerCategoryIds { get; set; }

        /// <summary>
        /// How long the ticket is valid after activation.
        /// </summary>
        [DataMember(Name = "validInMinutes")]
        [System.Text.Json.Serialization.JsonPropertyName("validInMinutes")]
        public int ValidInMinutes { get; set; }

        /// <summary>
        /// Number of zones. Used by clients to detect if validation is needed when tapping green turnstiles.
        /// </summary>
        [DataMember(Name = "zonesCount")]
        [System.Text.Json.Serialization.JsonPropertyName("zonesCount")]
        public int? ZonesCount { get; set; }

        /// <summary>
        /// ZoneIds is separate from the nullable ZonesCount, which clients read independently.
        /// </summary>
        [DataMember(Name = "zoneIds")]
        [System.Text.Json.Serialization.JsonPropertyName("zoneIds")]
        public IList<int> ZoneIds { get; set; }

        [DataMember(Name = "addonIds")]
        [System.Text.Json.Serialization.JsonPropertyName("addonIds")]
        public IList<int> AddonIds { get; set; }

        [DataMember(Name = "usageTypeIds")]
        [System.Text.Json.Serialization.JsonPropertyName("usageTypeIds")]
        public IList<int> UsageTypeIds { get; set; }
    }

    [DataContract]
    public class AddProductResponse
    {
        [DataMember(Name = "id")]
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public int Id { get; set; }
    }

    [DataContract]
    public class BuyableProductCategoriesRequest
    {
        /// <summary>
        /// The CollectionLength attribute limits these filter lists. Its exact bounds are defined
        /// by that attribute.
        /// </summary>
        [CollectionLength]
        [DataMember(Name = "zoneIds")]
        [System.Text.Json.Serialization.JsonPropertyName("zoneIds")]
        public IList<int> ZoneIds { get; set; }

        [CollectionLength]
        [DataMember(Name = "trafficTypeIds")]
        [System.Text.Json.Serialization.JsonPropertyName("trafficTypeIds")]
        public IList<int> TrafficTypeIds { get; set; }
    }

    [DataContract]
    public class BuyableProductCategory
    {
        [DataMember(Name = "productCategory")]
        [System.Text.Json.Serialization.JsonPropertyName("productCategory")]
        public ProductCategory ProductCategory { get; set; }
        [DataMember(Name = "travellerCategories")]
        [System.Text.Json.Serialization.JsonPropertyName("travellerCategories")]
        public IList<TravellerCategory> TravellerCategories { get; set; }
        [DataMember(Name = "paymethods")]
        [System.Text.Json.Serialization.JsonPropertyName("paymethods")]
        public IList<Paymethod> Paymethods { get; set; }
        /// <summary>
        /// Here is information in what way tickets related to this procductCategory is validated, 
        /// how tickets are presented at validation, renewal, refund etc.
        /// This information determines for the client if current ticket on device can be used or not.
        /// </summary>
        [DataMember(Name = "activationTypes")]
        [System.Text.Json.Serialization.JsonPropertyName("activationTypes")]
        public IList<ActivationType> ActivationTypes { get; set; }

        /// <summary>
        /// Optional additional services that can be made available to the travellers when purchasing a product ticket.
        /// Eg, a bicycle guarantee, an insurance, or something else of added value.
        /// </summary>
        [DataMember(Name = "addons")]
        [System.Text.Json.Serialization.JsonPropertyName("addons")]
        public IList<Addon> Addons { get; set; }

        /// <summary>
        /// When null, no latest activation time applies to this category.
        /// </summary>
        [DataMember(Name = "latestActivation")]
        [System.Text.Json.Serialization.JsonPropertyName("latestActivation")]
        public DateTime? LatestActivation { get; set; }
    }

    [DataContract]
    public class ProductCategory : PropertyCollectionBase
    {
        [DataMember(Name = "id")]
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public int Id { get; set; }
        [DataMember(Name = "name")]
        [System.Text.Json.Serialization.JsonPropertyName("name")]
        public string Name { get; set; }
        [DataMember(Name = "iconId")]
        [System.Text.Json.Serialization.JsonPropertyName("iconId")]
        public int IconId { get; set; }
        [DataMember(Name = "description")]
        [System.Text.Json.Serialization.JsonPropertyName("description")]
        public string Description { get; set; }

        [DataMember(Name = "usageTypes")]
        [System.Text.Json.Serialization.JsonPropertyName("usageTypes")]
        public IList<CategoryUsageType> UsageTypes { get; set; }
    }

    /// <summary>
    /// Kept only for older callers. ProductOffersRequestV2 adds validation attributes and addon
    /// values.
    /// </summary>
    [Obsolete]
    [DataContract]
    public class ProductOffersRequest
    {
        /// <summary>
        /// Narrow down the list of eligible products to those valid in the selected zones.
        /// </summary>
        [DataMember(Name = "zones")]
        [System.Text.Json.Serialization.JsonPropertyName("zones")]
        public IList<int> ZoneIds { get; set; }

        /// <summary>
        /// Narrow down the list of eligible products to those of the chosen product category (e.g. "single ticket").
        /// </summary>
        [DataMember(Name = "productCategoryId")]
        [System.Text.Json.Serialization.JsonPropertyName("productCategoryId")]
        public int ProductCategoryId { get; set; }

        /// <summary>
        /// Narrow down the list of eligible products to those that can be purchased with the chosen payment method.
        /// Based on from the backend configured allowed productCategory payment method combinations.
        /// </summary>
        [DataMember(Name = "paymethod")]
        [System.Text.Json.Serialization.JsonPropertyName("paymethod")]
        public Paymethod Paymethod { get; set; }

        /// <summary>
        /// The list of travellers to purchase for.
        /// Narrow down the list of eligible products to those that this group of travellers can purchase in one transaction.
        /// </summary>
        [DataMember(Name = "travellers")]
        [System.Text.Json.Serialization.JsonPropertyName("travellers")]
        public IList<Travellers> Travellers { get; set; }

        [DataMember(Name = "addonIds")]
        [System.Text.Json.Serialization.JsonPropertyName("addonIds")]
        public IList<int> AddonIds { get; set; }

    }

    [DataContract]
    public class ProductOffersRequestV2 : IProductOffersRequest
    {
        /// <summary>
        /// Narrow down the list of eligible products to those valid in the selected zones.
        /// </summary>
        [CollectionLength]
        [DataMember(Name = "zones")]
        [System.Text.Json.Serialization.JsonPropertyName("zones")]
        public IList<int> ZoneIds { get; set; }

        /// <summary>
        /// Narrow down the list of eligible products to those of the chosen product category (e.g. "single ticket").
        /// </summary>
        [IdentifierFormat]
        [DataMember(Name = "productCategoryId")]
        [System.Text.Json.Serialization.JsonPropertyName("productCategoryId")]
        public int ProductCategoryId { get; set; }

        /// <summary>
        /// Narrow down the list of eligible products to those that can be purchased with the chosen payment method.
        /// Based on from the backend configured allowed productCategory payment method combinations.
        /// </summary>
        [EnumDataType(typeof(Paymethod))]
        [DataMember(Name = "paymethod")]
        [System.Text.Json.Serialization.JsonPropertyName("paymethod")]
        public Paymethod Paymethod { get; set; }
        

        /// <summary>
        /// The list of travellers to purchase for.
        /// Narrow down the list of eligible products to those that this group of travellers can purchase in one transaction.
        /// </summary>
        [CollectionLength]
        [DataMember(Name = "travellers")]
        [System.Text.Json.Serialization.JsonPropertyName("travellers")]
        public IList<Travellers> Travellers { get; set; }

        /// <summary>
        /// Unlike the obsolete request, addons here carry chosen values per addon, not just ids.
        /// </summary>
        [CollectionLength]
        [DataMember(Name = "addons")]
        [System.Text.Json.Serialization.JsonPropertyName("addons")]
        public IList<AddonValue> Addons { get; set; }

    }

    [DataContract]
    public class ProductOffersResponse
    {
        /// <summary>
        /// The wire name "prouctOffers" is part of the contract. Renaming it breaks clients that
        /// read this field.
        /// </summary>
        [DataMember(Name = "prouctOffers")]
        [System.Text.Json.Serialization.JsonPropertyName("prouctOffers")]
        public IList<ProductOffer> ProductOffers { get; set; }

        /// <summary>
        /// Amounts are in hundredths of the currency unit, so 2500 means 25.00.
        /// </summary>
        [DataMember(Name = "totalAmount100")]
        [System.Text.Json.Serialization.JsonPropertyName("totalAmount100")]
        public int TotalAmount100 { get; set; }

        /// <summary>
        /// This is how long, in seconds, the returned offer stays valid.
        /// </summary>
        [DataMember(Name = "validityPeriodInSeconds")]
        [System.Text.Json.Serialization.JsonPropertyName("validityPeriodInSeconds")]
        public int ValidityPeriodInSeconds { get; set; }

        [DataMember(Name = "ticketActivationLimitInMinutes")]
        [System.Text.Json.Serialization.JsonPropertyName("ticketActivationLimitInMinutes")]
        public int TicketActivationLimitInMinutes { get; set; }
    }

    [DataContract]
    public class ProductOffer
    {
        [DataMember(Name = "productOfferId")]
        [System.Text.Json.Serialization.JsonPropertyName("productOfferId")]
        public int Id { get; set; }

        /// <summary>
        /// This is in hundredths of the currency unit. For example, 1950 means 19.50.
        /// </summary>
        [DataMember(Name = "amount100")]
        [System.Text.Json.Serialization.JsonPropertyName("amount100")]
        public int Amount100 { get; set; }

        /// <summary>
        /// A summary of zones that make up this product.
        /// For every zoneGroup id, a “composite” name for this zone group is returned, along with total included numberOfZones.
        /// An alternative is to present the generic name for this zoneGroup, along with zoneIds and set numberOfZones = null.
        /// </summary>
        [DataMember(Name = "zones")]
        [System.Text.Json.Serialization.JsonPropertyName("zones")]
        public IList<ZonePresentationV2> Zones { get; set; }

        [DataMember(Name = "isCountyTicket")]
        [System.Text.Json.Serialization.JsonPropertyName("isCountyTicket")]
        public bool IsCountyTicket { get; set; }

        /// <summary>
        /// How many times this product can be activated (at most) before used up.
        /// Used primarily for multi trip tickets.
        /// </summary>
        [DataMember(Name = "numberOfActivations")]
        [System.Text.Json.Serialization.JsonPropertyName("numberOfActivations")]
        public int NumberOfActivations { get; set; }

        [DataMember(Name = "activationStartMode")]
        [System.Text.Json.Serialization.JsonPropertyName("activationStartMode")]
        public ActivationStartMode ActivationStartMode { get; set; }

        /// <summary>
        /// Offer validity is given in seconds here, while AddProductRequest uses minutes.
        /// </summary>
        [DataMember(Name = "activationValidInSeconds")]
        [System.Text.Json.Serialization.JsonPropertyName("activationValidInSeconds")]
        public int ActivationValidInSeconds { get; set; }

        [DataMember(Name = "purchaseInformation")]
        [System.Text.Json.Serialization.JsonPropertyName("purchaseInformation")]
        public string PurchaseInformation { get; set; }
    }
    #endregion

    #region Fare
    /// <summary>
    /// Request Model for add Fare Setup
    /// </summary>
    [DataContract]
    public class AddFareSetupRequest
    {
        /// <summary>
        /// Gets or sets the fare setup.
        /// </summary>
        /// <value>The fare setup</value>
        [DataMember(Name = "fareSetup")]
        [System.Text.Json.Serialization.JsonPropertyName("fareSetup")]
        public FareSetup FareSetup { get; set; }

        /// <summary>
        /// Gets or sets the copyfromId.
        /// </summary>
        /// <value>The copyfromId</value>
        [DataMember(Name = "copyFromId")]
        [System.Text.Json.Serialization.JsonPropertyName("copyFromId")]
        public int CopyFromId { get; set; }
    }

    /// <summary>
    /// Response Model for add Fare setup.
    /// </summary>
    [DataContract]
    public class AddFareSetupResponse
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id</value>
        [DataMember(Name = "id")]
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public int Id { get; set; }
    }

    /// <summary>
    /// Request Model for scheduling a Fare Setup.
    /// </summary>
    [DataContract]
    public class ScheduleFareSetupRequest
    {
        /// <summary>
        /// Gets or sets the setup id.
        /// </summary>
        /// <value>The setup id</value>
        [DataMember(Name = "setupId")]
        [System.Text.Json.Serialization.JsonPropertyName("setupId")]
        public int SetupId { get; set; }

        /// <summary>
        /// Gets or sets the schedule time.
        /// </summary>
        /// <value>The schedule time</value>
        [DataMember(Name = "scheduleTime")]
        [System.Text.Json.Serialization.JsonPropertyName("scheduleTime")]
        public DateTimeOffset? ScheduleTime { get; set; }
    }
    #endregion

    #region Fare v4
    /// <summary>
    /// Request Model for Activation Fare Setup.
    /// </summary>
    [DataContract]
    public class ActivateFareSetupRequest
    {
        /// <summary>
        /// Gets or sets the fareid
        /// </summary>
        /// <value>The fareid</value>
        [DataMember]
        public int FareSetupId { get; set; }
    }

    /// <summary>
    /// Request Model for Edit FareSetup Name.
    /// </summary>
    [DataContract]
    public class EditPriceListNameRequest
    {
        /// <summary>
        /// Gets or sets the fareId
        /// </summary>
        /// <value>The fareid</value>
        [DataMember]
        public int FareSetupId { get; set; }

        /// <summary>
        /// Gets or sets the FareSetup name
        /// </summary>
        /// <value>The name</value>
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// Response Model for Edit Price List Name.
    /// </summary>
    public class EditPriceListNameResponse
    {
        /// <summary>
        /// Gets or sets the fareid
        /// </summary>
        /// <value>The fareid</value>
        [DataMember]
        public int FareSetupId { get; set; }
    }

    /// <summary>
    /// Request Model for Fare Setups.
    /// </summary>
    [DataContract]
    public class FareSetupsRequest
    {
        /// <summary>
        /// Gets or sets the FareSetupIds list
        /// </summary>
        /// <value>The FareSetupIds</value>
        [DataMember]
        public IList<int> Ids { get; set; }
    }

    /// <summary>
    /// Response Model for Fare Setups.
    /// </summary>
    [DataContract]
    public class FareSetupsResponse
    {
        /// <summary>
        /// Gets or sets the Fare setups list
        /// </summary>
        /// <value>The FareSetups</value>
        [DataMember]
        public IList<FareSetup> FareSetups { get; set; }
    }

    /// <summary>
    /// Request Model for Fare group.
    /// </summary>
    [DataContract]
    public class GetFareGroups
    {
        /// <summary>
        /// Gets or sets the Fare Setup Id
        /// </summary>
        /// <value>The fareid</value>
        [DataMember]
        public int FareSetupId { get; set; }

        /// <summary>
        /// Gets or sets the productId
        /// </summary>
        /// <value>The productId</value>
        [DataMember]
        public int ProductId { get; set; }
    }

    /// <summary>
    /// Response Model for Fare group.
    /// </summary>
    [DataContract]
    public class FareGroupsResponse
    {
        /// <summary>
        /// Gets or sets the list of Traveller category.
        /// </summary>
        /// <value>The list of Traveller category</value>
        [DataMember]
        public IList<TravellerCategory> AvailableTravellerCategories { get; set; }

        /// <summary>
        /// Gets or sets the list of addon.
        /// </summary>
        /// <value>The list of addon</value>
        [DataMember]
        public IList<Addon> AvailableAddons { get; set; }

        /// <summary>
        /// Gets or sets the list of Fare group.
        /// </summary>
        /// <value>The list of Fare group</value>
        [DataMember]
        public IList<FareGroupDTO> FareGroups { get; set; }
    }

    /// <summary>
    /// Fare groupDTO.
    /// </summary>
    public class FareGroupDTO
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the PriceRegulators
        /// </summary>
        /// <value>The PriceRegulators</value>
        public IList<PriceRegulatorDTO> PriceRegulators { get; set; }

        /// <summary>
        /// Gets or sets the Fares
        /// </summary>
        /// <value>The Fares</value>
        public IList<FareDTO> Fares { get; set; }

        /// <summary>
        /// Gets or sets the Addons
        /// </summary>
        public IList<AddonDTO> Addons { get; set; }
    }

    /// <summary>
    /// FareDTO.
    /// </summary>
    public class FareDTO
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the TravellerCategory
        /// </summary>
        /// <value>The TravellerCategory</value>
        public TravellerCategory Traveller { get; set; }

        /// <summary>
        /// Gets or sets the Amount100
        /// </summary>
        /// <value>The Amount100</value>
        public int Amount100 { get; set; }
    }

    /// <summary>
    /// AddonDTO.
    /// </summary>
    public class AddonDTO
    {
        /// <summary>
        /// Gets or sets the Addon.
        /// </summary>
        /// <value>The Addon</value>
        public Addon Addon { get; set; }

        /// <summary>
        /// Gets or sets the AddonFares
        /// </summary>
        /// <value>The AddonFares</value>
        public IList<AddonFareDTO> AddonFares { get; set; }
    }

    /// <summary>
    /// AddonFareDTO.
    /// </summary>
    public class AddonFareDTO
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the TravellerCategory
        /// </summary>
        /// <value>The TravellerCategory</value>
        public TravellerCategory Traveller { get; set; }

        /// <summary>
        /// Gets or sets the Amount100
        /// </summary>
        /// <value>The Amount100</value>
        public int Amount100 { get; set; }
    }

    /// <summary>
    /// PriceRegulatorDTO.
    /// </summary>
    public class PriceRegulatorDTO
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        /// <value>The Name</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Type
        /// </summary>
        /// <value>The Type</value>
        public PriceRegulatorType Type { get; set; }
    }

    /// <summary>
    /// Request Model for Fare group.
    /// </summary>
    [DataContract]
    public class GetFareSetup
    {
        /// <summary>
        /// Gets or sets the Fare Setup Id
        /// </summary>
        /// <value>The fareid</value>
        [DataMember]
        public int FareSetupId { get; set; }
    }

    /// <summary>
    /// Response Model for Fare group.
    /// </summary>
    [DataContract]
    public class FareSetupResponse
    {
        /// <summary>
        /// Gets or sets the list of FareSetup
        /// </summary>
        /// <value>The list of FareSetup</value>
        [DataMember]
        public FareSetup FareSetup { get; set; }
    }

    /// <summary>
    /// FareSetup.
    /// </summary>
    public class FareSetup
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        /// <value>The Name</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Status
        /// </summary>
        /// <value>The Status</value>
        public FareSetupStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the Product dto
        /// </summary>
        /// <value>The Product dto</value>
        public IList<ProductDTO> Products { get; set; }

        /// <summary>
        /// Gets or sets the PriceRegulatorDTO
        /// </summary>
        public IList<PriceRegulatorDTO> AvailablePriceRegulators { get; set; }

        /// <summary>
        /// Gets or sets the Created.
        /// </summary>
        /// <value>The Created</value>
        public DateTimeOffset Created { get; set; }

        public DateTimeOffset Updated { get; set; }

        /// <summary>
        /// When null, no activation is scheduled for this fare setup.
        /// </summary>
        public DateTimeOffset? ScheduledFor { get; set; }

        public IList<FareSetupActivation> FareSetupActivations { get; set; }
    }

    /// <summary>
    /// Records one activation time of a fare setup. A setup may hold several of these.
    /// </summary>
    public class FareSetupActivation
    {
        public int Id { get; set; }
        public int FareSetupId { get; set; }
        public DateTimeOffset ActivationTime { get; set; }
    }
    /// <summary>
    /// ProductDTO.
    /// </summary>
    public class ProductDTO
    {
        public ProductDTO()
        {

        }

        /// <summary>
        /// This copy constructor copies the Zones and CategoryUsageTypes lists into new lists, so
        /// edits to the copy's lists leave the original unchanged. Null lists stay null. It throws
        /// if original is null.
        /// </summary>
        public ProductDTO(ProductDTO original)
        {
            Id = original.Id;
            Name = original.Name;
            OperatorName = original.OperatorName;
            ProductCategoryName = original.ProductCategoryName;
            ZonesCount = original.ZonesCount;
            if (original.Zones != null)
            {
                Zones = new List<string>(original.Zones);
            }
            ValidInMinutes = original.ValidInMinutes;
            HasAnyPrices = original.HasAnyPrices;
            if (original.CategoryUsageTypes != null)
            {
                CategoryUsageTypes = new List<string>(original.CategoryUsageTypes);
            }
        }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        /// <value>The Name</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the OperatorName
        /// </summary>
        /// <value>The OperatorName</value>
        public string OperatorName { get; set; }

        /// <summary>
        /// Gets or sets the ProductCategoryName
        /// </summary>
        /// <value>The ProductCategoryName</value>
        public string ProductCategoryName { get; set; }

        /// <summary>
        /// Gets or sets the ZonesCount
        /// </summary>
        /// <value>The ZonesCount</value>
        public int? ZonesCount { get; set; }

        /// <summary>
        /// Gets or sets the Zones
        /// </summary>
        /// <value>The Zones</value>
        public IList<string> Zones { get; set; }

        /// <summary>
        /// Gets or sets the ValidInMinutes
        /// </summary>
        /// <value>The ValidInMinutes</value>
        public int ValidInMinutes { get; set; }

        /// <summary>
        /// Gets or sets the HasAnyPrices
        /// </summary>
        /// <value>The HasAnyPrices</value>
        public bool HasAnyPrices { get; set; }

        /// <summary>
        /// Gets or sets the CategoryUsageTypes
        /// </summary>
        public IList<string> CategoryUsageTypes { get; set; }
    }

    #endregion

    /// <summary>
    /// The id links fares and addon prices to a traveller category.
    /// </summary>
    [DataContract]
    public class TravellerCategory : PropertyCollectionBase
    {
        [DataMember(Name = "id")]
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public int Id { get; set; }
        [DataMember(Name = "name")]
        [System.Text.Json.Serialization.JsonPropertyName("name")]
        public string Name { get; set; }
        [DataMember(Name = "iconId")]
        [System.Text.Json.Serialization.JsonPropertyName("iconId")]
        public int IconId { get; set; }
        [DataMember(Name = "description")]
        [System.Text.Json.Serialization.JsonPropertyName("description")]
        public string Description { get; set; }
    }
}
