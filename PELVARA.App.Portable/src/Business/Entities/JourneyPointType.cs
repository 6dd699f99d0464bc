namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// What a journey point is. BusStop to CensoredPoint keep the values of the API's
    /// StopPointType, since points are cast between the two.
    /// </summary>
    public enum JourneyPointType
    {
        BusStop = 0,
        Address = 1,
        POI = 2,
        MapCoordinates = 3,
        MyPosition = 4,
        CensoredPoint = 5,
        TrainStation = 6,
        Metro = 7,
        Favorite = 8,
        Stop = 9,
    }
}
