/*
 * Holds the state of a stop-point search: the query text, a stops-only filter and the current list
 * of journey points. Setting Query or StopsOnly raises NeedSearchEventHandler so a listener can
 * run the search, while the model itself only builds the default list. That list is a "from here"
 * position entry followed by the stored history, newest first, and DefaultLoadedEventHandler fires
 * once it is in Result. SavePointAsync writes a chosen point back to that history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Models
{
    public class StopPointSearchModel
    {
        private string _query;
        public string Query
        {
            get => _query;
            set { 
                _query = value; 
                NeedSearchEventHandler?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// A query counts as valid from two characters up; _query starts empty, so the check works
        /// before any input.
        /// </summary>
        public bool IsValid => _query.Length >= 2;
        private bool _stopsOnly = false;
        public bool StopsOnly
        {
            get => _stopsOnly;
            set {
                _stopsOnly = value;
                NeedSearchEventHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        public List<JourneyPoint> Result { get; set; } = new List<JourneyPoint>();
        public event EventHandler NeedSearchEventHandler = delegate { };
        public event EventHandler DefaultLoadedEventHandler = delegate { };

        public StopPointSearchModel()
        {
            _query = string.Empty;
            // Not awaited, so Result stays the empty list until loading finishes.
            DefaultResultAsync().FireAndForgetSafeAsync(typeof(StopPointSearchModel), false);
        }

        public async Task DefaultResultAsync()
        {
            var result = new List<JourneyPoint> { new JourneyPoint { Id = 0, Name = Strings.fromHere, Type = JourneyPointType.MyPosition} };
            var dbHistory = await StorageManager.Instance.Points.AllAsync();
            result.AddRange(dbHistory.OrderByDescending(x => x.Created).Select(db => new JourneyPoint { Id = db.Id, Name = db.Name, Type = db.Type, Latitude = db.Latitude, Longitude = db.Longitude }).ToList());
            Result = result;
            // The filter also drops the "from here" entry, because its type is MyPosition, not
            // BusStop.
            if (StopsOnly)
            {
                Result = Result.Where(x => x.Type == JourneyPointType.BusStop).ToList();
            }
            DefaultLoadedEventHandler?.Invoke(this, EventArgs.Empty);
        }

        public async Task SavePointAsync(JourneyPoint point)
        { 
            // Created takes the adjusted UTC now, so the next default list sorts this point first;
            // the predicate matching point.Id is handed to SaveAsync.
            await StorageManager.Instance.Points.SaveAsync(new JourneyPointHistory { Created = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted, Name = point.Name, Id = point.Id, Type = point.Type, Longitude = point.Longitude, Latitude = point.Latitude }, (x) => x.Id == point.Id).ConfigureAwait(false);
        }
    }
}
