namespace PELVARA.App.Portable.Business.Entities.Imported.Maps.Geometry
{
    /// <summary>
    /// A point on the plane of a map; for a map position X is the longitude and Y the latitude.
    /// </summary>
    public class Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }

        public override string ToString() => $"({X}, {Y})";
    }
}
