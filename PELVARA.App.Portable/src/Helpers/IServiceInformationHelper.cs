/*
 * Exposes service information as a synchronous list, refreshed by a sync taking an OS string and
 * int build, and by an explicitly started and stopped timer.
 */
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Models;

namespace PELVARA.App.Portable.Helpers;

public interface IServiceInformationHelper : ISyncableHelper, IObservableContentHelper
{
    List<ServiceInformationModel> GetServiceInformation();

    Task<bool> SyncServiceInformationAsync(string os, int build, bool needSync = false);

    void StartResyncTimer();
    void StopResyncTimer();
}
