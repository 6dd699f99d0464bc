using System;

namespace PELVARA.Bob.DTO.Extensions
{
  //
  // Hack: To allow logging of DTO objects with a property
  // (normally a decimal) that has attribute "Signable". a Signable
  // object is only available in the backend project, for the DTO project
  // just create a dummy extension method in the DTO project.
  //
  public static class DummyISignableExtensions
  {
    /// <summary>
    /// Always throws InvalidOperationException, putting the object's ToString text into the
    /// message.
    /// </summary>
    public static ISignable ToISignable(this object obj)
    {
      throw new InvalidOperationException($"This Signable function should never be called: {obj}");
    }
  }
}
