/*
 * Holds a rectangle by its edges and its midpoints, computed once, and tests points and other
 * rectangles against it, counting edges as inside.
 */
namespace PELVARA.App.Portable.Business.Entities.Imported.Maps.Geometry
{
    /// <summary>
    /// An axis-aligned rectangle, edges included.
    /// </summary>
    public class Bounds
    {
        public Bounds(double minX, double maxX, double minY, double maxY)
        {
            MinX = minX;
            MaxX = maxX;
            MinY = minY;
            MaxY = maxY;
            // The midpoints split the rectangle into quadrants; for minX 0 and maxX 10, MidX is 5.
            MidX = (minX + maxX) / 2;
            MidY = (minY + maxY) / 2;
        }

        public double MinX { get; }
        public double MaxX { get; }
        public double MinY { get; }
        public double MaxY { get; }
        public double MidX { get; }
        public double MidY { get; }

        public bool Contains(double x, double y)
        {
            return MinX <= x && x <= MaxX && MinY <= y && y <= MaxY;
        }

        public bool Contains(Point point)
        {
            return Contains(point.X, point.Y);
        }

        public bool Contains(Bounds other)
        {
            return other.MinX >= MinX && other.MaxX <= MaxX && other.MinY >= MinY && other.MaxY <= MaxY;
        }

        public bool Intersects(Bounds other)
        {
            // Touching counts as overlap: x ranges 0 to 5 and 5 to 10 share x 5, so the test is
            // true.
            return MinX <= other.MaxX && other.MinX <= MaxX && MinY <= other.MaxY && other.MinY <= MaxY;
        }
    }
}
