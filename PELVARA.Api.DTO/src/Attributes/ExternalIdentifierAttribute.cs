/*
 * Marker attribute with no data, allowed several times on a single property.
 */
using System;

namespace PELVARA.Api.DTO.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class ExternalIdentifierAttribute : Attribute
    {
        public ExternalIdentifierAttribute()
        {
            // Intentionally empty.
        }
    }
}
