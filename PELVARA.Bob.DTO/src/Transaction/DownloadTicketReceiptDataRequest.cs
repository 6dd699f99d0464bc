using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.Transaction
{
    /// <summary>
    /// Both Id and UserKey are required strings; an empty or missing value fails validation.
    /// </summary>
    public class DownloadTicketReceiptDataRequest
    {
        [Required]
        public string Id { get; set; }

        [Required]
        public string UserKey { get; set; }
        
        public bool IsObfuscated { get; set; }
    }
}
