/*
 * Exception type with only a parameterless constructor and no message.
 */
using System;

namespace PELVARA.App.Droid.Utilities.Exceptions
{
	class NullInAvailabilityUIException : Exception
    {
		public NullInAvailabilityUIException()
		{
		}
	}
}
