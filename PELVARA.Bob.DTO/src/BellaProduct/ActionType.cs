namespace PELVARA.Bob.DTO.BellaProduct
{
	/// <summary>
	/// The action that should be performed with the payload sent to the Bella Product service. Payload is specific to the action
	/// </summary>
	public enum ActionType
	{
		/// <summary>
		/// Adds the search context so that we know what was searched for.
		/// </summary>
		AddSearchContext = 1
	}
}
