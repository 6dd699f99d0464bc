/*
 * Pairs registering and unregistering content-changed listeners; neither takes arguments or
 * returns a value.
 */
namespace PELVARA.App.Portable.Utilities;

public interface IContentChangedListeners
{
    void RegisterContentChangedListeners();

    void UnregisterContentChangedListeners();
}
