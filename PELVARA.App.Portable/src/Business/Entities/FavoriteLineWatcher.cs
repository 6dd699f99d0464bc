/*
 * Stores one favorite's line-watch settings as a SQLite row: an enabled flag, a From/To time
 * window, a flag per weekday and a last sync date, while WatchedLines stays out of the table. New
 * instances default to active on Monday to Friday, with window times read from Constants at
 * construction. GetCopy returns a shallow copy, so the copy shares the original's WatchedLines
 * list.
 */
using System;
using System.Collections.Generic;
using SQLite;

namespace PELVARA.App.Portable.Business.Entities;

public class FavoriteLineWatcher
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public int FavoriteId { get; set; }
    public DateTime LastSyncDate { get; set; }
    public FavoriteLineWatcher GetCopy() => MemberwiseClone() as FavoriteLineWatcher;
    public void ResetSyncDate() => LastSyncDate = default;
    /// <summary>
    /// Compares only Active, From, To and the seven weekday flags. Id, FavoriteId, LastSyncDate and
    /// WatchedLines are ignored, so a copy edited only in those fields reports no change.
    /// </summary>
    public bool HasChanges(FavoriteLineWatcher lineWatcher)
    {
        var changed = false;
        if (lineWatcher.Active != Active) changed = true;
        if (lineWatcher.From != From) changed = true;
        if (lineWatcher.To != To) changed = true;
        if (lineWatcher.Monday != Monday) changed = true;
        if (lineWatcher.Tuesday != Tuesday) changed = true;
        if (lineWatcher.Wednesday != Wednesday) changed = true;
        if (lineWatcher.Thursday != Thursday) changed = true;
        if (lineWatcher.Friday != Friday) changed = true;
        if (lineWatcher.Saturday != Saturday) changed = true;
        if (lineWatcher.Sunday != Sunday) changed = true;
        return changed;
    }
   
    [Ignore]
    public List<WatchedLine> WatchedLines { get; set; } = new List<WatchedLine>();
    public bool Active { get; set; } = true;
    public TimeSpan From { get; set; } = new TimeSpan(Constants.Instance.LineWatcherDefaultStartHourUtc,Constants.Instance.LineWatcherDefaultStartMinuteUtc,0);
    public TimeSpan To { get; set; } = new TimeSpan(Constants.Instance.LineWatcherDefaultEndHourUtc,Constants.Instance.LineWatcherDefaultEndMinuteUtc,0);
    public bool Monday { get; set; } = true;
    public bool Tuesday { get; set; } = true;
    public bool Wednesday { get; set; } = true;
    public bool Thursday { get; set; } = true;
    public bool Friday { get; set; } = true;
    public bool Saturday { get; set; } = false;
    public bool Sunday { get; set; } = false;
}
