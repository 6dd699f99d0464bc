using System;

namespace PELVARA.App.Portable.Business.Interfaces
{
    /// <summary>
    /// A helper whose content can change; it raises ContentUpdatedEventHandler when new data is in.
    /// </summary>
    public interface IObservableContentHelper
    {
        event EventHandler ContentUpdatedEventHandler;
    }
}
