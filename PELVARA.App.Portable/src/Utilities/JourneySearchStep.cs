/*
 * Orders the journey search steps as values 0 to 3, from Start to Result.
 */
namespace PELVARA.App.Portable.Utilities;

public enum JourneySearchStep
{
    Start,
    From,
    To,
    Result
}
