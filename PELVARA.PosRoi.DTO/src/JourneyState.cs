namespace PELVARA.PosRoi.DTO;

/// <summary>
/// The numeric values are sent to clients and have gaps, so don't renumber them or reuse a missing
/// value.
/// </summary>
public enum JourneyState
{
	/// <summary>
	/// Unrecognised state
	/// </summary>
	Unknown = 0,

	/// <summary>
	/// Journey expected running but not assigned
	/// </summary>
	Expected = 2,

	/// <summary>
	/// Journey is assigned
	/// </summary>
	Assigned = 3,

	/// <summary>
	/// Journey cancelled
	/// </summary>
	Cancelled = 4,

	/// <summary>
	/// Journey expected (i.e. vehicle Signed On but not yet started)
	/// </summary>
	SignedOn = 5,

	/// <summary>
	/// At origin, prior to departure
	/// </summary>
	AtOrigin = 6,

	/// <summary>
	/// Normal progress 
	/// </summary>
	NormalProgress = 8, // normal progress

	/// <summary>
	/// Journey aborted
	/// </summary>
	Aborted = 12,
}

/// <summary>
/// These values are numbered separately from JourneyState, so Cancelled is 3 here but 4 there.
/// Never cast one enum to the other.
/// </summary>
public enum NextStopDepartureState
{
	/// <summary>
	/// Unrecognised state
	/// </summary>
	Unknown = 0,

	/// <summary> 
	/// Journey expected running but not assigned
	/// </summary>
	Expected = 2,

	/// <summary>
	/// Journey cancelled
	/// </summary>
	Cancelled = 3,

	/// <summary>
	/// At vehicle's next scheduled stop
	/// </summary>
	AtStop = 6,

	/// <summary>
	/// Departed last stop onto the run to the next stop
	/// </summary>
	Departed = 9,

	/// <summary>
	/// Vehicle has passed the stop
	/// </summary>
	Passed  = 10,

	/// <summary>
	/// Missed stop
	/// </summary>
	Missed = 11,

	Replaces = 12,
}
