/*
 * Carries an admin user account with its profile, confirmation flags, lockout state, roles,
 * password hash and logins. It is the shared payload of the add, update and get admin user
 * messages. Most members use camelCase wire names under both serializers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class AdminUser
    {
        [Identifier]
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "userName")]
        [JsonPropertyName("userName")]
        public string UserName { get; set; }

        [DataMember(Name = "email")]
        [JsonPropertyName("email")]
        public string Email { get; set; }

        [DataMember(Name = "inactive")]
        [JsonPropertyName("inactive")]
        public bool Inactive { get; set; }

        [DataMember(Name = "firstName")]
        [JsonPropertyName("firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "lastName")]
        [JsonPropertyName("lastName")]
        public string LastName { get; set; }

        [DataMember(Name = "securityStamp")]
        [JsonPropertyName("securityStamp")]
        public string SecurityStamp { get; set; }

        [DataMember(Name = "emailConfirmed")]
        [JsonPropertyName("emailConfirmed")]
        public bool EmailConfirmed { get; set; }

        [DataMember(Name = "phoneNumber")]
        [JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; }

        [DataMember(Name = "phoneNumberConfirmed")]
        [JsonPropertyName("phoneNumberConfirmed")]
        public bool PhoneNumberConfirmed { get; set; }

        [DataMember(Name = "twoFactorEnabled")]
        [JsonPropertyName("twoFactorEnabled")]
        public bool TwoFactorEnabled { get; set; }

        /// <summary>
        /// Nullable, so null is a valid value. Nothing on this type checks that a set value has a
        /// DateTime.Kind of UTC.
        /// </summary>
        [DataMember(Name = "lockoutEndDateUtc")]
        [JsonPropertyName("lockoutEndDateUtc")]
        public DateTime? LockoutEndDateUtc { get; set; }

        [DataMember(Name = "lockoutEnabled")]
        [JsonPropertyName("lockoutEnabled")]
        public bool LockoutEnabled { get; set; }

        /// <summary>
        /// A plain int counter. The type neither caps it nor ties it to LockoutEnabled.
        /// </summary>
        [DataMember(Name = "accessFailedCount")]
        [JsonPropertyName("accessFailedCount")]
        public int AccessFailedCount { get; set; }

        [DataMember(Name = "roles")]
        [JsonPropertyName("roles")]
        public List<AdminRole> Roles { get; set; }

        /// <summary>
        /// Unlike the other members, its wire name keeps the capital P. A case-sensitive JSON
        /// reader will therefore not match a key written as passwordHash.
        /// </summary>
        [DataMember(Name = "PasswordHash")]
        [JsonPropertyName("PasswordHash")]
        public string PasswordHash { get; set; }

        /// <summary>
        /// Has no DataMember, so DataContractSerializer skips it because the class is a
        /// DataContract. System.Text.Json still includes it under its property name, or under a
        /// configured naming policy.
        /// </summary>
        public List<AdminUserLoginInfo> Logins { get; set; }
    }
}
