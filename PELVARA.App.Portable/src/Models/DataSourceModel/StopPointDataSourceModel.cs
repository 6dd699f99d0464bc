/*
 * Holds the display values for one stop-point departure row: a countdown string, the stop name,
 * the line, an id, deviations and notes, plus flags for divider, selection and expansion. The
 * first constructor derives these from a StopPointDeparture by formatting
 * RealTimeDepartureIfExistsOrElseDefaultDeparture with ToDepartureCountdown and passes them on to
 * the second.
 */
using System.Collections.Generic;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;

namespace PELVARA.App.Portable.Models.DataSourceModel;

public class StopPointDataSourceModel
{
    public string DepartureCountdown;
    public string LocationName;
    public bool HideDivider;
    public Line Line;
    public string IDGuid;
    public bool Selected;
    public IList<Deviation> Deviations;
    public IList<Note> Notes;

    public StopPointDataSourceModel(StopPointDeparture stoppoint) : this(stoppoint.RealTimeDepartureIfExistsOrElseDefaultDeparture().ToDepartureCountdown(), stoppoint.GetStopLocationName(), stoppoint.Line, stoppoint.IDGuid, stoppoint.Deviations, stoppoint.Notes)
    {
    }

    /// <summary>
    /// HideDivider, Selected and Expanded are not set here, so they start as false.
    /// </summary>
    public StopPointDataSourceModel(string departureCountdown, string locationName, Line line, string idguid, IList<Deviation> deviations, IList<Note> notes)
    {
        DepartureCountdown = departureCountdown;
        LocationName = locationName;
        Line = line;
        IDGuid = idguid;
        Deviations = deviations;
        Notes = notes;
    }

    public bool Expanded { get; set; }
}
