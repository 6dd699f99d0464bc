/*
 * One recorded system error: its id, time, an AdminUserID, its detail rows and a stack trace
 * string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Error
{
    [DataContract]
    public class SystemError
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public long Id { get; set; }

        /// <summary>
        /// Plain DateTime with no offset, unlike the DateTimeOffset used in CollectionStats, so the
        /// time zone is not carried.
        /// </summary>
        [DataMember(Name = "time")]
        [JsonPropertyName("time")]
        public DateTime Time { get; set; }

        [Identifier]
        [DataMember(Name = "adminUserID")]
        [JsonPropertyName("adminUserID")]
        public int AdminUserID { get; set; }

        [DataMember(Name = "details")]
        [JsonPropertyName("details")]
        public List<SystemErrorDetail> Details { get; set; }

        [DataMember(Name = "bellaStackTrace")]
        [JsonPropertyName("bellaStackTrace")]
        public string BellaStackTrace { get; set; }
    }
}
