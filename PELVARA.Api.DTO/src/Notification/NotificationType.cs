namespace PELVARA.Api.DTO.Notification
{
    public enum NotificationType
    {
        /// <summary>
        /// Sync travel funds when the client receives this notification.
        /// </summary>
        SyncTravelFund = 0,

        /// <summary>
        /// Sync disturbances when the client receives this notification.
        /// </summary>
        SyncDisturbances,

        /// <summary>
        /// Sync from the InfoPoint api when the client receives this notification.
        /// </summary>
        SyncServiceInformation,

        // Sync from the ticket part of api when receiving this notification.
        SyncTickets,

        /// <summary>
        /// Message and SyncUser follow on implicitly as 4 and 5.
        /// </summary>
        Message,

        SyncUser,
        Deviation
    }
}
