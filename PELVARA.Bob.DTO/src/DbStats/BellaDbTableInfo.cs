/*
 * Describes one table's row count and space use: database, schema and table names plus total, used
 * and unused space, each given both as a long kilobyte count and a decimal megabyte figure.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.DbStats
{
    [DataContract]
    public class BellaDbTableInfo
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public Guid Id { get; set; }

        [DataMember(Name = "databaseName")]
        [JsonPropertyName("databaseName")]
        public string DatabaseName { get; set; }

        [DataMember(Name = "tableName")]
        [JsonPropertyName("tableName")]
        public string TableName { get; set; }

        [DataMember(Name = "schemaName")]
        [JsonPropertyName("schemaName")]
        public string SchemaName { get; set; }

        [DataMember(Name = "rowCounts")]
        [JsonPropertyName("rowCounts")]
        public long RowCounts { get; set; }

        [DataMember(Name = "totalSpaceKB")]
        [JsonPropertyName("totalSpaceKB")]
        public long TotalSpaceKB { get; set; }

        /// <summary>
        /// The MB values are separate settable properties; nothing in this type derives them from
        /// the KB values, so whoever fills it must keep each pair consistent.
        /// </summary>
        [DataMember(Name = "totalSpaceMB")]
        [JsonPropertyName("totalSpaceMB")]
        public decimal TotalSpaceMB { get; set; }

        [DataMember(Name = "usedSpaceKB")]
        [JsonPropertyName("usedSpaceKB")]
        public long UsedSpaceKB { get; set; }

        [DataMember(Name = "usedSpaceMB")]
        [JsonPropertyName("usedSpaceMB")]
        public decimal UsedSpaceMB { get; set; }

        [DataMember(Name = "unusedSpaceKB")]
        [JsonPropertyName("unusedSpaceKB")]
        public long UnusedSpaceKB { get; set; }

        /// <summary>
        /// Unlike every other key in this type, this wire name starts with a capital letter, so
        /// clients must match UnusedSpaceMB exactly.
        /// </summary>
        [DataMember(Name = "UnusedSpaceMB")]
        [JsonPropertyName("UnusedSpaceMB")]
        public decimal UnusedSpaceMB { get; set; }



    }
}
