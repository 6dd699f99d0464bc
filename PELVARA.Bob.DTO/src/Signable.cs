/*
 * Wraps any object array as an ISignable; the private constructor leaves FromObjArr as the only
 * way to create one.
 */
namespace PELVARA.Bob.DTO
{
    public class Signable : ISignable
    {
        private object[] _objs;

        public static Signable FromObjArr(params object[] objs)
        {
            return new Signable {_objs = objs};
        }

        object[] ISignable.GetSignObjects()
        {
            return _objs;
        }

        private Signable()
        { }
    }
}
