/*
 * Exposes session identifiers; FrameworkSessionId is sent with contact-profile requests.
 */
namespace EldaNix.Integration.ICS.OT.Api
{
  public interface IIcsSession
  {
    #region Properties
    string TeamworkSessionId { get; }

    string FrameworkSessionId { get; }

    #endregion Properties
  }
}
