/*
 * Carries a ProductCategory in a public field; the constructor sets it, but handlers can write to
 * it.
 */
using System;
using PELVARA.Bob.DTO.BellaProduct;

namespace PELVARA.App.Droid.CustomEventArgs
{
	public class TicketTypeEventArgs : EventArgs
	{
		public ProductCategory _productCategory;
		public TicketTypeEventArgs(ProductCategory productCategory)
		{
			_productCategory = productCategory;
		}
	}
}
