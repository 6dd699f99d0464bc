/*
 * Carries one customer account as a data contract that DataContractSerializer and System.Text.Json
 * both read and write under the same camel-case wire names. The request and response types in this
 * folder embed it whole, and only IsMigrated stays off the wire.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.AdminUsers;

namespace PELVARA.Bob.DTO.User
{
    [DataContract]
    public class User
    {
        [Identifier]
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "phoneNumber")]
        [JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// The wire name is "eMail" with a capital M, while UserUpdateRequest uses "email", so
        /// clients must use the exact spelling each contract declares.
        /// </summary>
        [DataMember(Name = "eMail")]
        [JsonPropertyName("eMail")]
        public string Email { get; set; }

        [DataMember(Name = "autoReceipt")]
        [JsonPropertyName("autoReceipt")]
        public bool AutoReceipt { get; set; }

        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public UserStatus Status { get; set; }

        [DataMember(Name = "checksum")]
        [JsonPropertyName("checksum")]
        public string Checksum { get; set; }

        [DataMember(Name = "verificationCode")]
        [JsonPropertyName("verificationCode")]
        public string VerificationCode { get; set; }

        [DataMember(Name = "created")]
        [JsonPropertyName("created")]
        public DateTimeOffset Created { get; set; }

        [DataMember(Name = "secret")]
        [JsonPropertyName("secret")]
        public string Secret { get; set; }

        [DataMember(Name = "hasCreditCard")]
        [JsonPropertyName("hasCreditCard")]
        public bool HasCreditCard { get; set; }

        [DataMember(Name = "passcode")]
        [JsonPropertyName("passcode")]
        public string Passcode { get; set; }

        [DataMember(Name = "guid")]
        [JsonPropertyName("guid")]
        public Guid Guid { get; set; }

        /// <summary>
        /// It has no DataMember under an opt-in DataContract and carries JsonIgnore, so neither
        /// serializer writes or reads it, and it stays false after deserialization.
        /// </summary>
        [JsonIgnore]
        public bool IsMigrated { get; set; }
    }
}
