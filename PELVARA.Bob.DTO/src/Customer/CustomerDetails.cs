/*
 * Customer profile as carried by GetCustomerDetailsResponse: contact data, fund balance, raw
 * status and device-lock codes, device info, bearers, migration info and a registry record with
 * two addresses. The device-lock code travels as an int that DeviceLockExtensions can turn into
 * display text. CustomerDetails, CustomerDeviceInfo and CustomerMigrationInfo use camelCase keys,
 * while the two registry types use snake_case keys, so each key must match its payload exactly.
 * CustomerMigrationInfo is immutable and gets its values only through its constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class CustomerDetails
    {
        [Identifier]
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "phoneNumber")]
        [JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; }

        [DataMember(Name = "email")]
        [JsonPropertyName("email")]
        public string Email { get; set; }

        [DataMember(Name = "autoReceipt")]
        [JsonPropertyName("autoReceipt")]
        public bool AutoReceipt { get; set; }

        /// <summary>
        /// Nullable, so an absent balance stays null and is distinct from a balance of 0.
        /// </summary>
        [DataMember(Name = "fundBalance100")]
        [JsonPropertyName("fundBalance100")]
        public int? FundBalance100 { get; set; }

        [DataMember(Name = "created")]
        [JsonPropertyName("created")]
        public System.DateTime Created { get; set; }

        /// <summary>
        /// The key is customerStatus while the property is CustomerStatusValue; it holds the raw
        /// int, not a typed enum.
        /// </summary>
        [DataMember(Name = "customerStatus")]
        [JsonPropertyName("customerStatus")]
        public int CustomerStatusValue { get; set; }

        [DataMember(Name = "deviceInfo")]
        [JsonPropertyName("deviceInfo")]
        public CustomerDeviceInfo DeviceInfo { get; set; }

        /// <summary>
        /// Null when the key is absent, so callers must check before iterating.
        /// </summary>
        [DataMember(Name = "bearers")]
        [JsonPropertyName("bearers")]
        public List<DTO.Bearer.BearerDetails> Bearers { get; set; }

        /// <summary>
        /// Raw int under the key deviceLock; ToDeviceLockStringSwedish casts it to DeviceLock, so
        /// the value equal to DeviceLock.Active yields the active text and any other int, defined
        /// member or not, yields the inactive text.
        /// </summary>
        [DataMember(Name = "deviceLock")]
        [JsonPropertyName("deviceLock")]
        public int DeviceLockValue { get; set; }

        [DataMember(Name = "migrationInfo")]
        [JsonPropertyName("migrationInfo")]
        public CustomerMigrationInfo MigrationInfo { get; set; }

        [DataMember(Name = "customerRegistry")]
        [JsonPropertyName("customerRegistry")]
        public CustomerRegistry CustomerRegistry { get; set; }
    }

    [DataContract]
    public class CustomerRegistry
    {
        [DataMember(Name = "email")]
        [JsonPropertyName("email")]
        public string Email { get; set; }

        [DataMember(Name = "phone_number")]
        [JsonPropertyName("phone_number")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// The key consent maps to EmailMarketingConsent; a missing key reads as false.
        /// </summary>
        [DataMember(Name = "consent")]
        [JsonPropertyName("consent")]
        public bool EmailMarketingConsent { get; set; }

        /// <summary>
        /// Both addresses share CustomerRegistryAddress, so a field added there appears under both
        /// keys.
        /// </summary>
        [DataMember(Name = "shipping_address")]
        [JsonPropertyName("shipping_address")]
        public CustomerRegistryAddress ShippingAddress { get; set; }

        [DataMember(Name = "pii_address")]
        [JsonPropertyName("pii_address")]
        public CustomerRegistryAddress PiiAddress { get; set; }

        [DataMember(Name = "authentication")]
        [JsonPropertyName("authentication")]
        public string Authentication { get; set; }
    }

    [DataContract]
    public class CustomerRegistryAddress
    {
        [DataMember(Name = "given_name")]
        [JsonPropertyName("given_name")]
        public string GivenName { get; set; }

        [DataMember(Name = "middle_name")]
        [JsonPropertyName("middle_name")]
        public string MiddleName { get; set; }

        [DataMember(Name = "surname")]
        [JsonPropertyName("surname")]
        public string Surname { get; set; }

        [DataMember(Name = "care_of")]
        [JsonPropertyName("care_of")]
        public string CareOf { get; set; }

        [DataMember(Name = "street_address")]
        [JsonPropertyName("street_address")]
        public string StreetAddress { get; set; }

        [DataMember(Name = "postal_code")]
        [JsonPropertyName("postal_code")]
        public string PostalCode { get; set; }

        [DataMember(Name = "city")]
        [JsonPropertyName("city")]
        public string City { get; set; }

        [DataMember(Name = "country")]
        [JsonPropertyName("country")]
        public string Country { get; set; }
    }

    [DataContract]
    public class CustomerDeviceInfo
    {
        /// <summary>
        /// UpdateCustomerDeviceInfoRequest reads and writes its CustomerUserId through this
        /// property, so that request needs a non-null CustomerDeviceInfo before either access.
        /// </summary>
        [Identifier]
        [DataMember(Name = "customerId")]
        [JsonPropertyName("customerId")]
        public int CustomerId { get; set; }

        [DataMember(Name = "deviceId")]
        [JsonPropertyName("deviceId")]
        public string DeviceId { get; set; }

        [DataMember(Name = "modelName")]
        [JsonPropertyName("modelName")]
        public string ModelName { get; set; }

        [DataMember(Name = "os")]
        [JsonPropertyName("os")]
        public string OS { get; set; }

        [DataMember(Name = "osVersion")]
        [JsonPropertyName("osVersion")]
        public string OSVersion { get; set; }

        [DataMember(Name = "appVersionName")]
        [JsonPropertyName("appVersionName")]
        public string AppVersionName { get; set; }

        [DataMember(Name = "appBuildNo")]
        [JsonPropertyName("appBuildNo")]
        public int AppBuildNo { get; set; }

        /// <summary>
        /// Non-nullable, so a missing key leaves DateTime.MinValue rather than null.
        /// </summary>
        [DataMember(Name = "updated")]
        [JsonPropertyName("updated")]
        public System.DateTime Updated { get; set; }

        /// <summary>
        /// Nullable, so a missing registration date stays null instead of becoming a default date.
        /// </summary>
        [DataMember(Name = "lastNewDeviceRegistration")]
        [JsonPropertyName("lastNewDeviceRegistration")]
        public System.DateTime? LastNewDeviceRegistration { get; set; }

        /// <summary>
        /// Three states: true, false, or null when not set.
        /// </summary>
        [DataMember(Name = "override")]
        [JsonPropertyName("override")]
        public bool? Override { get; set; }
    }

    [DataContract]
    public class CustomerMigrationInfo
    {
        /// <summary>
        /// Get-only; System.Text.Json fills it through the constructor, pairing each parameter with
        /// the property of the same name regardless of case, so renaming a parameter alone breaks
        /// deserialization.
        /// </summary>
        [DataMember(Name = "customerGuid")]
        [JsonPropertyName("customerGuid")]
        public System.Guid? CustomerGuid { get; }

        [DataMember(Name = "dateOfMigration")]
        [JsonPropertyName("dateOfMigration")]
        public System.DateTime? DateOfMigration { get; }

        /// <summary>
        /// The only constructor, so code building this type must pass both values, either of which
        /// may be null.
        /// </summary>
        public CustomerMigrationInfo(System.Guid? customerGuid, System.DateTime? dateOfMigration)
        {
            CustomerGuid = customerGuid;
            DateOfMigration = dateOfMigration;
        }
    }
}
