using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.Transaction
{
    /// <summary>
    /// Uses the same shape as the ticket receipt request, with both Id and UserKey required.
    /// </summary>
    public class DownloadTransactionDataRequest
    {
        [Required]
        public string Id { get; set; }

        [Required]
        public string UserKey { get; set; }
        
        public bool IsObfuscated { get; set; }
    }
}
