/*
 * Holds plain data carriers for queue bar call details and urgency counts, and a settings value
 * that pairs a device with its hosts. SettingsDeviceInfo.Parse hands the raw text to
 * TryParseDeviceAndHost, which splits it on '@' and checks each half with IsValidDevice and
 * IsValidHost. ToDeviceHostString and ToString turn the value back into "device@hosts" text,
 * optionally prefixed by the description.
 */
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

class QueueBarCallInfo : IQueueBarCallInfo
{
  public CallQueue Queue { get; set; }
  public CallQueueAction Action { get; set; }
  public CallQueueItemType Type { get; set; }
  public string Text { get; set; }
}

namespace Lormevan.OXE
{
  public class QueueBarInfo : IQueueBarInfo
  {
    public int Normal { get; set; }
    public int Medium { get; set; }
    public int Urgent { get; set; }
  }

  public class SettingsDeviceInfo
  {
    public string Device { get; set; }
    public string Hosts { get; set; }
    public string Description { get; set; }

    public SettingsDeviceInfo()
    {
      Device = string.Empty;
      Hosts = string.Empty;
      Description = string.Empty;
    }

    public static SettingsDeviceInfo Parse(string value, string descr = "")
    {
      var sdi = new SettingsDeviceInfo();

      if (TryParseDeviceAndHost(value, out string tmpDevice, out string tmpHost))
      {
        sdi.Device = tmpDevice;
        sdi.Hosts = tmpHost;
        sdi.Description = descr;
      }

      return sdi;
    }

    public string ToDeviceHostString()
    {
      return string.Format("{0}@{1}", Device, Hosts);
    }

    public override string ToString()
    {
      var tmp = ToDeviceHostString();

      // For example, with Description "Desk", Device "12" and Hosts "h1", this returns "Desk
      // (12@h1)".
      return string.IsNullOrEmpty(Description) ? tmp : string.Format("{0} ({1})", Description, tmp);
    }

    public static bool TryParseDeviceAndHost(string input, out string device, out string hosts)
    {
      device = string.Empty;
      hosts = string.Empty;

      if (string.IsNullOrWhiteSpace(input)) return false;

      // Empty entries are dropped, so "12@@h1" still splits into two parts, while "a@b@c" gives
      // three parts and fails.
      var parts = input.Split("@".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
      if (parts.Length != 2) return false;
      if (!IsValidDevice(parts[0])) return false;
      if (!IsValidHost(parts[1])) return false;
      device = parts[0];
      hosts = parts[1];

      return true;
    }

    public static bool IsValidHost(string input)
    {
      if (string.IsNullOrWhiteSpace(input)) return false;

      // Commas and semicolons both count as separators, but only this local copy is rewritten, so
      // Hosts keeps its original text; "a;;b" counts as two hosts.
      input = input.Replace(",", ";");
      var parts = input.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
      return parts.Length <= 3;
    }

    public static bool IsValidDevice(string input)
    {
      if (string.IsNullOrWhiteSpace(input)) return false;

      // Only digits, the uppercase letters A to D, '*' and '#' are accepted, so lowercase letters
      // fail.
      foreach (var c in input)
        switch (c)
        {
          case '0':
          case '1':
          case '2':
          case '3':
          case '4':
          case '5':
          case '6':
          case '7':
          case '8':
          case '9':
          case 'A':
          case 'B':
          case 'C':
          case 'D':
          case '*':
          case '#':
            break;
          default:
            return false;
        }

      return true;
    }

  }
}
