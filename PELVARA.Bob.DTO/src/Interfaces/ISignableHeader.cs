/*
 * Implementers produce a signature string and report validity as a boolean.
 */
namespace PELVARA.Bob.DTO.Interfaces
{
    public interface ISignableHeader
    {
        string Signature();

        bool Validate();
    }
}
