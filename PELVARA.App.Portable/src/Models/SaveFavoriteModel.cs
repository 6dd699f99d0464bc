using System.Collections.Generic;
using System.Linq;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;

namespace PELVARA.App.Portable.Models
{
    /// <summary>
    /// A favourite being edited: its name and line watchers are edited on copies, so the stored
    /// favourite stays as it was until ToEntity is saved.
    /// </summary>
    public class SaveFavoriteModel
    {
        public SaveFavoriteModel(Favorite favorite)
        {
            Favorite = favorite;
            Name = favorite.Name ?? string.Empty;
            LineWatchers = favorite.LineWatchers.Select(w => w.GetCopy()).ToList();
        }

        public Favorite Favorite { get; }

        public string Name { get; set; }

        public List<FavoriteLineWatcher> LineWatchers { get; }

        /// <summary>
        /// True when the name or any line watcher differs from the stored favourite.
        /// </summary>
        public bool HasChanges =>
            Name != (Favorite.Name ?? string.Empty)
            || LineWatchers.Count != Favorite.LineWatchers.Count
            || LineWatchers.Zip(Favorite.LineWatchers, (edited, stored) => edited.HasChanges(stored)).Any(changed => changed);

        /// <summary>
        /// Each line watcher's time range starts before it ends.
        /// </summary>
        public bool IsValid => LineWatchers.All(w => w.IsValid());

        /// <summary>
        /// Line watchers need fixed points: a search from "my position" or a map point finds other
        /// lines from day to day.
        /// </summary>
        public bool ContainsMyPositionOrMapCoords =>
            Favorite.FromPointType is JourneyPointType.MyPosition or JourneyPointType.MapCoordinates
            || Favorite.ToPointType is JourneyPointType.MyPosition or JourneyPointType.MapCoordinates;

        public Favorite ToEntity()
        {
            Favorite.Name = Name.Trim();
            Favorite.LineWatchers = LineWatchers;
            return Favorite;
        }
    }
}
