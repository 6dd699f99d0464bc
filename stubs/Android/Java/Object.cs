// Stand-in for the Java binding base class Java.Lang.Object: a plain .NET object here.
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// Base of every bound Java type; here it holds nothing but lets app classes derive from it.
    /// </summary>
    public class Object : IJavaObject, IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
        }

        /// <summary>
        /// A plain object has no Java peer; the handle is zero.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;

        public Class Class => Class.FromType(GetType());

        public virtual void Dispose()
        {
        }
    }
}
