using SQLite;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// The push registration id the backend gave for a bearer token.
    /// </summary>
    public class NotificationRegistration
    {
        [PrimaryKey]
        public string BearerToken { get; set; }

        public string RegistrationId { get; set; }
    }
}
