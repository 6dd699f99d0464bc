/*
 * Returns the current Location, which may be null, and whether location permissions are granted.
 */
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Interfaces;

namespace PELVARA.App.Portable.Helpers;

public interface ILocationHelper : IObservableContentHelper
{
    Task<Location?> GetLocationAsync();
    Task<bool> LocationPermissionsGrantedAsync();
}
