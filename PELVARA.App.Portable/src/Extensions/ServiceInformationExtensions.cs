/*
 * Compares and copies service information messages. The list comparison and the single-item
 * comparison check different fields.
 */
using System.Collections.Generic;
using System.Linq;
using PELVARA.App.Portable.Models;

namespace PELVARA.App.Portable.Extensions
{
    public static class ServiceInformationExtensions
    {
	    /// <summary>
	    /// Different counts mean changed. Otherwise each item is matched by Id in the second list,
	    /// and a differing Text or a missing match with non-null text counts as a change. Expires
	    /// is not compared here.
	    /// </summary>
	    public static bool HasChanged(this IList<ServiceInformationModel> infos, IList<ServiceInformationModel> infos2)
	    {
		    if (infos.Count() != infos2.Count())
		    {
			    return true;
		    }

		    foreach (var info in infos)
		    {
			    var info2 = infos2.FirstOrDefault(i => i.Id == info.Id);

			    if (info?.Text != info2?.Text)
			    {
				    return true;
			    }
		    }

		    return false;
	    }

	    public static bool HasChanged(this ServiceInformationModel info, ServiceInformationModel info2)
	    {
		    if (info.Text != info2.Text)
		    {
			    return true;
		    }
		    if (info.Expires != info2.Expires)
		    {
			    return true;
		    }

		    return false;
	    }

		/// <summary>
		/// Overwrites the target's Id, Text and Expires in place with the source's values.
		/// </summary>
		public static void Copy(this ServiceInformationModel from, ServiceInformationModel to)
		{
			to.Id = from.Id;
			to.Text = from.Text;
			to.Expires = from.Expires;
		}
	}
}
