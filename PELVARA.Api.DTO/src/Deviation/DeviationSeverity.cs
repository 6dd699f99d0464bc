namespace PELVARA.Api.DTO.Deviation
{
    /// <summary>
    /// Values are sparse and ordered, so numeric comparisons rank severity; changing a number
    /// changes serialized data.
    /// </summary>
    public enum DeviationSeverity
    {
        None = 0,
        Info = 5,
        Disturbance = 7,
        Critical = 8,
        Disaster = 9,
        // The app's names: information, and the disturbance levels by the system that reports them.
        Information = Info,
        SAPtraffic = Disturbance,
        SlcmDynamic = Critical,
        IntegralMessage = Disaster
    }
}
