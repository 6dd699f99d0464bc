/*
 * Carries the selected Paymethod in a public field that handlers can read and also overwrite.
 */
using System;
using PELVARA.App.Portable.Business.Enums;

namespace PELVARA.App.Droid.CustomEventArgs
{
	public class PaymentMethodEventArgs : EventArgs
	{
		public Paymethod SelectedPaymethod;

		public PaymentMethodEventArgs(Paymethod selectedPaymethod)
		{
			SelectedPaymethod = selectedPaymethod;
		}
	}
}
