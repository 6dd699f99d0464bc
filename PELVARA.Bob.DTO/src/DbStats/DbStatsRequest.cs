/*
 * Request naming one database and the collections whose statistics are wanted; nothing here
 * rejects a null or empty CollectionNames.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.DbStats
{
    [DataContract]
    public class DbStatsRequest
    {
        [DataMember(Name = "dbName")]
        [JsonPropertyName("dbName")]
        public string DbName { get; set; }

        [DataMember(Name = "collectionNames")]
        [JsonPropertyName("collectionNames")]
        public IList<string> CollectionNames { get; set; }
    }
}
