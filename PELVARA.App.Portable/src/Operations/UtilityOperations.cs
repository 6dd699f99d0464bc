/*
 * Checks whether the API can be reached with a GET to its ping path. It returns true when GetAsync
 * completes and false on any exception, whatever its type. The response body is ignored.
 */
using System;
using System.Threading.Tasks;
using static PELVARA.App.Portable.Operations.BaseOperations;
using PELVARA.Api.DTO.User;
using LazyCache;
using PELVARA.App.Portable.Operations.UrlBuilders;
using static PELVARA.App.Portable.Utilities.Rest;

namespace PELVARA.App.Portable.Operations
{
	public class UtilityOperations: BaseOperations
	{
		public async static Task<bool> Ping()
		{
			var uri = new UrlBuilder(Constants.Instance.ApiUrlBase)
			{
				Path = "api/bella/ping"
			}.ToString();

			try
			{
				await GetAsync(uri);
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
