/*
 * Maps a device-lock value, given as a raw int or as DeviceLock, to a fixed Swedish display
 * string.
 */
namespace PELVARA.Bob.DTO.Customer
{ 
    public static class DeviceLockExtensions
    {
        public static string ToDeviceLockStringSwedish(this int deviceLockValue)
        {
            // The cast accepts any int, defined member or not.
            return ToDeviceLockStringSwedish((DeviceLock)deviceLockValue);
        }

        public static string ToDeviceLockStringSwedish(this DeviceLock deviceLock)
        {
            return deviceLock == DeviceLock.Active ? "Aktiverad av system" : "Inaktiverad";
        }
    }
}
