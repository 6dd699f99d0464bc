/*
 * Obsolete data for a receipt email: the recipient's mail address, a PDF download URL and the
 * Receipt itself, each a separate serialized member.
 */
using System;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Receipt
{
    [Obsolete("This has been deprecated. Use ReceiptEmailV2 instead.")]
    [DataContract]
    public class ReceiptEmail
    {
        [DataMember(Name = "recipentMailAddress")]
        public string RecipentMailAddress { get; set; }

        [DataMember(Name = "pdfDownloadUrl")]
        public string PdfDownloadUrl { get; set; }

        [DataMember(Name = "receiptData")]
        public Receipt ReceiptData { get; set; }
    }
}
