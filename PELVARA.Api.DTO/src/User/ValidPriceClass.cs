using System;
using System.Runtime.Serialization;

namespace PELVARA.Api.DTO.User
{
    /// <summary>
    /// A price class a ticket is valid for; superseded by <see cref="ValidPriceClassType"/>.
    /// </summary>
    [Obsolete("This has been deprecated")]
    [DataContract]
    public class ValidPriceClass
    {
    }
}
