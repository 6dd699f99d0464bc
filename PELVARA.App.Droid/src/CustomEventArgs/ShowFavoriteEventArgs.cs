/*
 * Carries a favorite id as an int that only the constructor can set.
 */
using System;

namespace PELVARA.App.Droid.CustomEventArgs
{
    public class ShowFavoriteEventArgs : EventArgs
    {
        public int FavoriteId { get; private set; }

        public ShowFavoriteEventArgs(int favoriteId)
        {
            FavoriteId = favoriteId;
        }
    }
}
