/*
 * Implementers return an array of objects through GetSignObjects.
 */
namespace PELVARA.Bob.DTO
{
    public interface ISignable
    {
        object[] GetSignObjects();
    }
}
