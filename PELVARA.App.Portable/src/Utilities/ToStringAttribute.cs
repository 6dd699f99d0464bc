namespace PELVARA.App.Portable.Utilities
{
    using System;

    /// <summary>
    /// Custom attribute that is used for generating ToString() methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ToStringAttribute : Attribute
    {
    }
}
