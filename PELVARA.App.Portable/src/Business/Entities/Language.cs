/*
 * SQLite row holding a culture name keyed by Id. The name defaults to empty.
 */
using SQLite;

namespace PELVARA.App.Portable.Business.Entities
{
	public class Language
	{
		public Language()
		{
			CultureInfoName = string.Empty;
		}

		[PrimaryKey]
		public int Id { get; set; }
		public string CultureInfoName { get; set; }	
	}
}
