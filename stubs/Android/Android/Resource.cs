// Stand-in for the platform's own resource ids (android.R): the attributes and views the app and the stand-in name.
namespace Android
{
    public sealed class Resource
    {
        private Resource()
        {
        }

        public sealed class Attribute
        {
            public const int StateChecked = 0x010100a0;
        }

        public sealed class Id
        {
            public const int Content = 0x01020002;
            public const int Message = 0x0102000b;
            public const int Title = 0x01020016;
            public const int Button1 = 0x01020019;
            public const int Button2 = 0x0102001a;
        }
    }
}
