using PELVARA.App.Portable.Business.Entities.Imported.Maps.Geometry;

namespace PELVARA.App.Portable.Business.Entities.Imported.Maps.QuadTree
{
    /// <summary>
    /// Something a <see cref="PointQuadTree{T}"/> holds: it sits at one point.
    /// </summary>
    public interface IItem
    {
        Point Point { get; }
    }
}
