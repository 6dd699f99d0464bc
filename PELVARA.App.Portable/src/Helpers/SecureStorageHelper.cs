/*
 * Serialises all access to MAUI SecureStorage through one shared semaphore, so only one get, set,
 * remove or remove-all runs at a time. Get and set can opt into a single retry after 500 ms, and a
 * retry that succeeds is reported to diagnostics. Remove and RemoveAll never retry.
 */
using Microsoft.Maui.Storage;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.Helpers
{
    public static class SecureStorageHelper
    {
        /// <summary>
        /// A count of one makes this a non-reentrant lock: a func running under it must not call
        /// these helpers again, or it waits forever.
        /// </summary>
        private static readonly SemaphoreSlim _semaphore = new(1, 1);

        public static Task<string?> GetAsync(string key, bool retry = false)
        {
            return DoFuncLocked(() =>
            {
                return SecureStorage.GetAsync(key);
            }, retry);
        }

        public static Task SetAsync(string key, string value, bool retry = false)
        {
            return DoFuncLocked(async () =>
            {
                await SecureStorage.SetAsync(key, value).ConfigureAwait(false);
                return Task.FromResult<object?>(null);
            }, retry);
        }

        public static Task Remove(string key)
        {
            return DoFuncLocked<object?>(() =>
            {
                SecureStorage.Remove(key);
                return Task.FromResult<object?>(null);
            });
        }

        public static Task RemoveAll()
        {
            return DoFuncLocked<object?>(() =>
            {
                SecureStorage.RemoveAll();
                return Task.FromResult<object?>(null);
            });
        }

        private static async Task<T?> DoFuncLocked<T>(Func<Task<T?>> func, bool retry = false)
        {
            try
            {
                await _semaphore.WaitAsync();
                return await DoFuncWithRetry(func, retry).ConfigureAwait(false);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Released in finally, so a failed storage call does not leave the lock held for
                // later callers.
                _semaphore.Release();
            }
        }

        /// <summary>
        /// With retry false, the first exception propagates as is. With retry true, func runs a
        /// second time. An exception from that second attempt propagates, and success sends
        /// SecureStorageRetryWorked.
        /// </summary>
        private static async Task<T?> DoFuncWithRetry<T>(Func<Task<T?>> func, bool retry = false)
        {
            try
            {
                return await func().ConfigureAwait(false);
            }
            catch
            {
                if (!retry)
                {
                    throw;
                }

                // The wait happens while the semaphore is still held, so other storage callers are
                // delayed by these 500 ms as well.
                await Task.Delay(500);
                var result = await func().ConfigureAwait(false);
                DiagnosticManager.Instance.SendEvent(new AnalyticsEventArgs(AnalyticsConstants.EventName.SecureStorageRetryWorked));
                return result;
            }
        }
    }
}
