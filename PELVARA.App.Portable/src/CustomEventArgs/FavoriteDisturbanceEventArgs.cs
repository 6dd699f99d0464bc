/*
 * Reports the disturbance state of one favorite: its id, whether a disturbance is present, and a
 * message, all fixed in the constructor.
 */
using System;
using PELVARA.Api.DTO;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class FavoriteDisturbanceEventArgs : EventArgs
    {
        public FavoriteDisturbanceEventArgs(int favoriteId, bool hasDisturbance, string message)
        {
            FavoriteId = favoriteId;
            HasDisturbance = hasDisturbance;
            Message = message;
        }

        public int FavoriteId { get; private set; }

        public bool HasDisturbance { get; private set; }

        public string Message { get; private set; }
    }
}
