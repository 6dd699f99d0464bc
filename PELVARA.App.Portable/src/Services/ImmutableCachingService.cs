/*
 * A LazyCache CachingService whose every read path returns a JSON round-trip copy of the cached
 * value instead of the stored instance. Callers can then change what they get back without
 * changing the cache entry. Sync reads go through Clone and async reads through CloneAsync, which
 * awaits the base task first.
 */
using LazyCache;
using Microsoft.Extensions.Caching.Memory;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Services;

public class ImmutableCachingService : CachingService
{
	public override T Get<T>(string key)
	{
		return Clone(base.Get<T>(key));
	}

	public override Task<T> GetAsync<T>(string key)
	{
		// The result of the Task goes through Clone once it completes.
		return CloneAsync(base.GetAsync<T>(key));
	}

	public override T GetOrAdd<T>(string key, Func<ICacheEntry, T> addItemFactory)
	{
		return Clone(base.GetOrAdd<T>(key, addItemFactory));
	}

	public override T GetOrAdd<T>(string key, Func<ICacheEntry, T> addItemFactory, MemoryCacheEntryOptions policy)
	{
		return Clone(base.GetOrAdd(key, addItemFactory, policy));
	}

	public override Task<T> GetOrAddAsync<T>(string key, Func<ICacheEntry, Task<T>> addItemFactory)
	{
		return CloneAsync(base.GetOrAddAsync(key, addItemFactory));
	}

	public override Task<T> GetOrAddAsync<T>(string key, Func<ICacheEntry, Task<T>> addItemFactory,
		MemoryCacheEntryOptions policy)
	{
		return CloneAsync(base.GetOrAddAsync<T>(key, addItemFactory, policy));
	}

	public override bool TryGetValue<T>(string key, out T value)
	{
		// The out value goes through Clone, so it is a copy of the cached instance.
		var found = base.TryGetValue(key, out value);
		// Cloned whether or not the key was found; a null value passes through unchanged.
		value = Clone(value);
		return found;
	}

	/// <summary>
	/// Also covers values read from lazy cache entries, so those results are copied as well.
	/// </summary>
	protected override Task<T> GetValueFromAsyncLazy<T>(object item, out bool valueHasChangedType)
	{
		return CloneAsync(base.GetValueFromAsyncLazy<T>(item, out valueHasChangedType));
	}

	protected override T GetValueFromLazy<T>(object item, out bool valueHasChangedType)
	{
		return Clone(base.GetValueFromLazy<T>(item, out valueHasChangedType));
	}

	private static async Task<T> CloneAsync<T>(Task<T> task)
	{
		return Clone(await task);
	}

	private static T Clone<T>(T source)
	{
		// Null is returned as is; otherwise only what JsonHelper serialises survives the copy.
		if (source == null) return source;
		var serialized = JsonHelper.Serialize(source);
		return JsonHelper.Deserialize<T>(serialized);
	}
}
