using Newtonsoft.Json;

namespace PELVARA.App.Portable.Helpers;

/// <summary>
/// JSON round trips for the app's own objects (Newtonsoft, as the REST calls use).
/// </summary>
public static class JsonHelper
{
    public static string Serialize<T>(T value)
    {
        return JsonConvert.SerializeObject(value);
    }

    public static T Deserialize<T>(string json)
    {
        return JsonConvert.DeserializeObject<T>(json)!;
    }
}
