/*
 * Attribute carrying one settable Message string; no AttributeUsage restricts where it applies.
 */
using System;

namespace PELVARA.Bob.DTO.Error
{
    public class FriendlyMessageAttribute : Attribute
    {
        public string Message { get; set; }
    }
}
