using SQLite;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// The device's push handle; the table holds one row.
    /// </summary>
    public class NotificationHandle
    {
        public const int DeviceHandleId = 1;

        [PrimaryKey]
        public int Id { get; set; } = DeviceHandleId;

        public string Handle { get; set; }
    }
}
