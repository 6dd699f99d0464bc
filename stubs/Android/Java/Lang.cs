// Stand-in for java.lang (Class, JavaSystem, boxed Boolean/Integer, exceptions) and the Java.Interop and Java.Util bindings the app names.
namespace Java.Lang
{
    /// <summary>
    /// A Java class, here the .NET type behind it.
    /// </summary>
    public sealed class Class : Object
    {
        private Class(Type type)
        {
            Type = type;
        }

        public Type Type { get; }

        public string Name => Type.FullName!;

        public string SimpleName => Type.Name;

        /// <summary>
        /// Each call makes a new Class, so two for one type are not the same reference. In Java
        /// each class has exactly one Class object.
        /// </summary>
        public static Class FromType(Type type) => new Class(type);
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public sealed class Boolean : Object
    {
        public static readonly Boolean True = new Boolean(true);
        public static readonly Boolean False = new Boolean(false);

        public Boolean(bool value)
        {
            Value = value;
        }

        public bool Value { get; }

        public static implicit operator bool(Boolean value) => value.Value;
    }

    public sealed class Integer : Object
    {
        public Integer(int value)
        {
            Value = value;
        }

        public int Value { get; }

        public int IntValue() => Value;

        public static Integer ValueOf(int value) => new Integer(value);
    }

    public class Exception : System.Exception
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }

        public Exception(string message, System.Exception? inner) : base(message, inner)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }

        public RuntimeException(string message, System.Exception? inner) : base(message, inner)
        {
        }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message)
        {
        }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }

    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException(string message) : base(message)
        {
        }
    }
}

namespace Java.Interop
{
    /// <summary>
    /// Marks a method Java calls by name; nothing here reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute()
        {
        }

        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string? Name { get; }
    }
}

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        private readonly System.Globalization.CultureInfo _culture;

        private Locale(System.Globalization.CultureInfo culture)
        {
            _culture = culture;
        }

        public static Locale Default => new Locale(System.Globalization.CultureInfo.CurrentCulture);

        public string Language => _culture.TwoLetterISOLanguageName;

        public override string ToString() => _culture.Name.Replace('-', '_');
    }
}

namespace Java.Util.Functions
{
    public interface IConsumer
    {
        void Accept(Java.Lang.Object? t);
    }
}
