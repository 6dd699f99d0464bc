namespace PELVARA.PosRoi.DTO;

/// <summary>
/// Position quality state
/// </summary>
public enum PositionQuality
{
	/// <summary>
	/// The default is 0, so an unset value reads as a real-time position.
	/// </summary>
	Realtime = 0, // real-time position
	Simulated = 1, // simulated position
}
