using System.Collections.Generic;
using PELVARA.App.Portable.Business.Entities.Imported.Maps.Geometry;

namespace PELVARA.App.Portable.Business.Entities.Imported.Maps.QuadTree
{
    /// <summary>
    /// Items at points within fixed bounds, found by the rectangle they lie in. A node keeps up to
    /// <see cref="MaxElements"/> items; one more splits it into four quadrants (unless it is at
    /// <see cref="MaxDepth"/>). Items outside the tree's bounds are not added.
    /// </summary>
    public class PointQuadTree<T> where T : IItem
    {
        public const int MaxElements = 50;
        public const int MaxDepth = 40;

        private readonly Bounds _bounds;
        private readonly int _depth;
        private List<T> _items;
        private List<PointQuadTree<T>> _children;

        public PointQuadTree(double minX, double maxX, double minY, double maxY)
            : this(new Bounds(minX, maxX, minY, maxY), 0)
        {
        }

        private PointQuadTree(Bounds bounds, int depth)
        {
            _bounds = bounds;
            _depth = depth;
        }

        public void Add(T item)
        {
            var point = item.Point;
            if (_bounds.Contains(point))
                Insert(point.X, point.Y, item);
        }

        /// <summary>
        /// Removes the item; false when it is not in the tree.
        /// </summary>
        public bool Remove(T item)
        {
            var point = item.Point;
            return _bounds.Contains(point) && Remove(point.X, point.Y, item);
        }

        public void Clear()
        {
            _children = null;
            _items?.Clear();
        }

        /// <summary>
        /// Every item whose point lies within the bounds, edges included.
        /// </summary>
        public ICollection<T> Search(Bounds searchBounds)
        {
            var results = new List<T>();
            Search(searchBounds, results);
            return results;
        }

        private void Insert(double x, double y, T item)
        {
            if (_children != null)
            {
                ChildFor(x, y).Insert(x, y, item);
                return;
            }

            _items ??= new List<T>();
            _items.Add(item);
            if (_items.Count > MaxElements && _depth < MaxDepth)
                Split();
        }

        private void Split()
        {
            _children = new List<PointQuadTree<T>>(4)
            {
                new PointQuadTree<T>(new Bounds(_bounds.MinX, _bounds.MidX, _bounds.MinY, _bounds.MidY), _depth + 1),
                new PointQuadTree<T>(new Bounds(_bounds.MidX, _bounds.MaxX, _bounds.MinY, _bounds.MidY), _depth + 1),
                new PointQuadTree<T>(new Bounds(_bounds.MinX, _bounds.MidX, _bounds.MidY, _bounds.MaxY), _depth + 1),
                new PointQuadTree<T>(new Bounds(_bounds.MidX, _bounds.MaxX, _bounds.MidY, _bounds.MaxY), _depth + 1)
            };
            var items = _items;
            _items = null;
            foreach (var item in items)
                Insert(item.Point.X, item.Point.Y, item);
        }

        /// <summary>
        /// The quadrant a point goes to; a point on a middle line goes to the upper quadrant.
        /// </summary>
        private PointQuadTree<T> ChildFor(double x, double y)
        {
            var index = (x < _bounds.MidX ? 0 : 1) + (y < _bounds.MidY ? 0 : 2);
            return _children[index];
        }

        private bool Remove(double x, double y, T item)
        {
            if (_children != null)
                return ChildFor(x, y).Remove(x, y, item);
            return _items != null && _items.Remove(item);
        }

        private void Search(Bounds searchBounds, List<T> results)
        {
            if (!_bounds.Intersects(searchBounds))
                return;

            if (_children != null)
            {
                foreach (var child in _children)
                    child.Search(searchBounds, results);
            }
            else if (_items != null)
            {
                if (searchBounds.Contains(_bounds))
                {
                    results.AddRange(_items);
                }
                else
                {
                    foreach (var item in _items)
                    {
                        if (searchBounds.Contains(item.Point))
                            results.Add(item);
                    }
                }
            }
        }
    }
}
