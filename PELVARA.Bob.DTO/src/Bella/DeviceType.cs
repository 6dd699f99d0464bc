/*
 * Two device platforms, with Android at 0 and so the default.
 */
namespace PELVARA.Bob.DTO.Bella
{
    public enum DeviceType
    {
        Android = 0,
        Ios = 1
    }
}
