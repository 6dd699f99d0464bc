/*
 * Synchronous favorites storage keyed by int id; Store and Delete return an int, and Get returns a
 * non-nullable Favorite.
 */
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Utilities;

public interface IFavoriteManager
{
    int Delete(int id);
    Favorite Get(int id);
    List<Favorite> GetAll();
    int Store(Favorite fav);
}
