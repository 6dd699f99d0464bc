/*
 * Defines deprecated price shapes. Price is a value type pairing a PriceType with an integer
 * amount; PriceClass keeps one amount per payment channel as separate ints, while PriceClassV2
 * lists them as a collection of Price values. PriceInfo carries a type and a price as strings
 * under PascalCase JSON names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

#nullable enable

namespace PELVARA.Api.DTO.Ticket
{
    [DataContract]
    [Obsolete("This has been deprecated")]
    public struct Price
    {
        /// <summary>
        /// Gets the price type.
        /// </summary>
        /// <value>The price type.</value>
        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        [JsonInclude]
        public PriceType Type { get; set; }

        /// <summary>
        /// The ticket price in SEK.
        /// </summary>
        /// <value>The ticket price in SEK.</value>
        [DataMember(Name = "value")]
        [JsonPropertyName("value")]
        [JsonInclude]
        public int Value { get; set; }

        /// <summary>
        /// Sets both properties from the arguments; the price parameter ends up in Value.
        /// </summary>
        public Price(PriceType type, int price)
        {
            // Zeroes every field first, so a struct constructor can call the auto-property setters
            // on an assigned instance.
            this = new Price();
            Type = type;
            Value = price;
        }
    }

    /// <summary>
    /// One price class with four separate int amounts; each defaults to 0 when absent.
    /// </summary>
    [DataContract]
    [Obsolete("This has been deprecated")]
    public class PriceClass
    {
        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public PriceClassType Type { get; set; }

        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }


        [DataMember(Name = "price")]
        [JsonPropertyName("price")]
        public int Price { get; set; }


        [DataMember(Name = "prepaidPrice")]
        [JsonPropertyName("prepaidPrice")]
        public int PrepaidPrice { get; set; }


        [DataMember(Name = "onboardPrice")]
        [JsonPropertyName("onboardPrice")]
        public int OnboardPrice { get; set; }


        [DataMember(Name = "travelFundCardPrice")]
        [JsonPropertyName("travelFundCardPrice")]
        public int TravelFundCardPrice { get; set; }
    }


    /// <summary>
    /// Replaces the fixed amount fields with a nullable list of Price, so the list itself may be
    /// missing.
    /// </summary>
    [DataContract]
    [Obsolete("This has been deprecated")]
    public class PriceClassV2
    {
        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public PriceClassType Type { get; set; }

        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string? Code { get; set; }

        [DataMember(Name = "prices")]
        [JsonPropertyName("prices")]
        public IList<Price>? Prices { get; set; }
    }

    /// <summary>
    /// Both members are strings and are initialized with null! to silence nullable warnings without
    /// giving a real default.
    /// </summary>
    [DataContract]
    [Obsolete("This has been deprecated.")]
    public class PriceInfo
    {

        /// <summary>
        /// With no Name, DataMember uses the member name, matching the PascalCase JSON name set
        /// here.
        /// </summary>
        [DataMember]
        [JsonPropertyName("PriceType")]
        public string PriceType { get; set; } = null!;

        [DataMember]
        [JsonPropertyName("Price")]
        public string Price { get; set; } = null!;
    }
}
