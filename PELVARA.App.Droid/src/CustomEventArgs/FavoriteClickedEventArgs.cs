/*
 * Carries the Favorite that an event refers to; the constructor sets it and it is read-only after
 * that.
 */
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Droid.CustomEventArgs
{
    public class FavoriteClickedEventArgs : System.EventArgs
    {
        public Favorite Favorite { get; }

        public FavoriteClickedEventArgs(Favorite favorite)
        {
            Favorite = favorite;
        }
    }
}
