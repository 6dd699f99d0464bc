/*
 * Plain pair of an integer id and a user key, with no serialization attributes.
 */
namespace PELVARA.Bob.DTO
{
    public class DownloadLink
    {
        public int Id { get; set; }
        public string UserKey { get; set; }
    }
}
