// Stand-in for the Java binding base class Java.Lang.Object: a plain .NET object here.
namespace Java.Lang
{
    /// <summary>
    /// Base of every bound Java type; here it holds nothing but lets app classes derive from it.
    /// </summary>
    public class Object : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }
}
