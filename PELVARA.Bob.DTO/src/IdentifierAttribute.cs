/*
 * Marker attribute with no members, allowed on properties more than once; BellaRequest.UserId
 * carries it.
 */
using System;

namespace PELVARA.Bob.DTO
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class IdentifierAttribute : Attribute
    {
    }
}
