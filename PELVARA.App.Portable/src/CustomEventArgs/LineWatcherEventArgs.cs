/*
 * Pairs a favorite line watcher with an integer position, both set once; the class is a plain
 * object rather than an EventArgs subclass.
 */
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class LineWatcherEventArgs
    {
        public FavoriteLineWatcher Watcher { get; private set; }

        public int Position { get; private set; }

        public LineWatcherEventArgs(FavoriteLineWatcher watcher, int position)
        {
            Watcher = watcher;
            Position = position;
        }
    }
}
