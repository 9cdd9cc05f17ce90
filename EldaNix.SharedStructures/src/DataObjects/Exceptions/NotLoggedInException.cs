using System;


namespace EldaNix.SharedStructures.DataObjects.Exceptions
{
  /// <summary>
  /// Exception to use if a session is used but not logged in.
  /// </summary>
  public class NotLoggedInException : Exception
  {
    /// <summary>
    /// Thrown when a session is used before Login has succeeded.
    /// </summary>
    public NotLoggedInException()
      : base("Not logged in. Please call the Login-method and get a session running before calling any methods")
    {}
  }
}
