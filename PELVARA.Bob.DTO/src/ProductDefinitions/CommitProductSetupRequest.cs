/*
 * Asks that the product setup with SetupId be committed at the CommitAt time, which keeps its
 * offset.
 */
using System;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    #region Requests

    [DataContract]
    public class CommitProductSetupRequest
    {
        [DataMember(Name = "setupId")]
        public int SetupId { get; set; }

        [DataMember(Name = "commitAt")]
        public DateTimeOffset CommitAt { get; set; }
    }

    #endregion
}
