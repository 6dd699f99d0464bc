/*
 * Swedish display text for reference types and references, with nullable annotations on so a null
 * Reference is an expected input.
 */
#nullable enable
using PELVARA.Bob.DTO.Reference;

namespace PELVARA.Bob.DTO.Extensions;

public static class ReferenceExtensions
{
    public static string ToPrettyString(this Reference.ReferenceType refType)
    {
        // Types without an arm fall back to their enum name via ToString, so new enum members
        // print unlabelled rather than throwing.
        return refType switch
        {
            Reference.ReferenceType.Unknown => "Okänd",
            Reference.ReferenceType.Raw => "Manuell",
            Reference.ReferenceType.NetsOrder => "Netsorder",
            Reference.ReferenceType.NetsTransaction => "Netstransaktion",
            Reference.ReferenceType.TicketOrder => "Biljettorder",
            _ => refType.ToString()
        };
    }

    public static string ToPrettyString(this Reference.Reference? reference)
    {
        // Example: Type TicketOrder with Value 123 gives "Biljettorder: 123"; a null reference
        // gives "Ingen referens".
        return reference == null ? "Ingen referens" : $"{reference.Type.ToPrettyString()}: {reference.Value}";
    }
}
