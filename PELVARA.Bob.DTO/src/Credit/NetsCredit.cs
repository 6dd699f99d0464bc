/*
 * Pairs a Nets transaction id with an integer Amount100 to credit.
 */
namespace PELVARA.Bob.DTO.Credit
{
	public class NetsCredit
	{
		public string NetsTransactionId { get; set; }
		public int Amount100 { get; set; }
	}
}
