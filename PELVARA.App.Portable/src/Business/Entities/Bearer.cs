using SQLite;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// A bearer token of this device, owned by a user or, with <see cref="AnonymousUserId"/>, by
    /// nobody yet. One row per token.
    /// </summary>
    public class Bearer
    {
        /// <summary>
        /// UserID of the device's anonymous bearer.
        /// </summary>
        public const string AnonymousUserId = "anonymous";

        public Bearer()
        {
        }

        public Bearer(string userID, string token)
        {
            UserID = userID;
            Token = token;
        }

        [PrimaryKey]
        public string Token { get; set; }

        [Indexed]
        public string UserID { get; set; }
    }
}
