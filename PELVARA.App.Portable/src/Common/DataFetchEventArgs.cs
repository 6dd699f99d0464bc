using System;

namespace PELVARA.App.Portable.Common
{
    /// <summary>
    /// Reports fetched (or wiped) data of type T and where it came from; Data is default when wiped.
    /// </summary>
    public class DataFetchEventArgs<T> : EventArgs
    {
        public DataFetchedState State { get; }

        public DataSource Source { get; }

        public T Data { get; }

        public DataFetchEventArgs(DataFetchedState state, DataSource source, T data = default)
        {
            State = state;
            Source = source;
            Data = data;
        }
    }
}
