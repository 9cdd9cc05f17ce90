/*
 * Carries three version values, one text and two integers; the constructors that leave any of them
 * out use an empty string or -1 instead.
 */
namespace EldaNix.SharedStructures.DataObjects
{
  [System.Serializable()]
  public class APIVersion
  {
    public APIVersion()
      : this("", -1, -1) { }

    public APIVersion(int serviceAPIVersion)
      : this("", serviceAPIVersion, -1) { }

    public string TellusAPI = "";
    public int WebService = -1;
    public int DatabaseBuildNumber = -1;

    public APIVersion(string tellusAPIVersion, int serviceAPIVersion, int databaseBuildNumber)
    {
      TellusAPI = tellusAPIVersion;
      WebService = serviceAPIVersion;
      DatabaseBuildNumber = databaseBuildNumber;
    }
  }
}
