// Stand-in for Android.Runtime (the Java interop of Xamarin.Android): handles, casts and attributes; no JVM here.
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    /// <summary>
    /// Any bound Java object.
    /// </summary>
    public interface IJavaObject
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Constructor | AttributeTargets.Field)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector) : this(name)
        {
        }

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class Extensions
    {
        /// <summary>
        /// A Java cast; here the object is already the .NET type it is cast to.
        /// </summary>
        public static TResult JavaCast<TResult>(this IJavaObject? instance) where TResult : class, IJavaObject
        {
            return instance == null ? null! : (TResult)instance;
        }
    }

    /// <summary>
    /// Raw JNI calls: there is no JVM, so class and field lookups give zero handles and setting a
    /// static field does nothing.
    /// </summary>
    public static class JNIEnv
    {
        public static IntPtr FindClass(string classname) => IntPtr.Zero;

        public static IntPtr GetStaticFieldID(IntPtr jclass, string name, string sig) => IntPtr.Zero;

        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, IntPtr val)
        {
        }
    }
}

namespace Android.Util
{
    /// <summary>
    /// Attributes of a view from its layout XML.
    /// </summary>
    public interface IAttributeSet
    {
        int AttributeCount { get; }

        string? GetAttributeValue(string? namespaceUri, string name);
    }

    /// <summary>
    /// The device log, written to the console's error stream.
    /// </summary>
    public static class Log
    {
        public static int Debug(string tag, string msg) => Write("D", tag, msg);

        public static int Info(string tag, string msg) => Write("I", tag, msg);

        public static int Error(string tag, string msg) => Write("E", tag, msg);

        private static int Write(string level, string tag, string msg)
        {
            if (Android.Stub.Device.LogToConsole)
            {
                Console.Error.WriteLine($"{level}/{tag}: {msg}");
            }

            return 0;
        }
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 2f;

        public int HeightPixels { get; set; } = 1920;

        public int WidthPixels { get; set; } = 1080;
    }
}
