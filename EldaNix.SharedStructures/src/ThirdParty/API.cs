/*
 * Holds data shapes exchanged with outside API consumers: a caller identification, a change report
 * of users, and user and phone records. ModifiedUsers and UserInformation fill private lists
 * through AddUser and AddPhone and expose them only as array copies, so a report is built by
 * adding items and then read. Their array setters, and the setter of TimeStamp, ignore the value
 * assigned.
 */
using System;
using System.Collections.Generic;

using EldaNix.Types.Structs;

namespace EldaNix.SharedStructures.ThirdParty
{
  public class APIIdentification
  {
    public string APIConsumerName;
    public string APIConsumerVersion;
    public string SessionExtender;
    public VersionInfo Version;

    /// <summary>
    /// The parameterless form uses empty strings and a new VersionInfo.
    /// </summary>
    public APIIdentification() : this("", "", "", new VersionInfo()) { }

    public APIIdentification(string consumerName, string consumerVersion,
      string sessionEx,
      VersionInfo apiVersion)
    {
      APIConsumerName = consumerName;
      APIConsumerVersion = consumerVersion;
      SessionExtender = sessionEx;
      Version = apiVersion;
    }
  }

  public class ModifiedUsers
  {
    /// <summary>
    /// Each read returns a fresh array, so editing that array does not change the report.
    /// </summary>
    public UserInformation[] Created
    {
      get
      {
        return uiCreated.ToArray();
      }
      set
      {

      }
    }

    public UserInformation[] Modified
    {
      get
      {
        return uiModifed.ToArray();
      }
      set
      {

      }
    }

    public UserInformation[] Deleted
    {
      get
      {
        return uiDeleted.ToArray();
      }
      set
      {

      }
    }

    /// <summary>
    /// Not stored: every read returns the current UTC time, so two reads differ.
    /// </summary>
    public DateTime TimeStamp
    {
      get
      {
        return DateTime.UtcNow;
      }
      set
      {

      }
    }

    public enum UserStatus
    {
      Created,
      Modified,
      Deleted
    }

    private readonly List<UserInformation> uiCreated = new List<UserInformation>();
    private readonly List<UserInformation> uiModifed = new List<UserInformation>();
    private readonly List<UserInformation> uiDeleted = new List<UserInformation>();

    /// <summary>
    /// Files the user under the list for its status; a value outside the three named members is
    /// dropped. Duplicates are kept.
    /// </summary>
    public void AddUser(
      UserInformation ui,
      UserStatus status)
    {
      switch (status)
      {
        case UserStatus.Created:
          uiCreated.Add(ui);
          break;

        case UserStatus.Modified:
          uiModifed.Add(ui);
          break;

        case UserStatus.Deleted:
          uiDeleted.Add(ui);
          break;
      }
    }
  }

  public class PhoneData
  {
    private EldaNix.Types.Enums.PhoneTypes type;

    /// <summary>
    /// The text parts start empty rather than null, and Type starts at the enum's zero value.
    /// </summary>
    private string country = string.Empty;
    private string areaCode = string.Empty;
    private string regional = string.Empty;
    private string number = string.Empty;

    public PhoneData()
    {
    }

    public EldaNix.Types.Enums.PhoneTypes Type { get => type; set => type = value; }

    public string Country { get => country; set => country = value; }

    public string AreaCode { get => areaCode; set => areaCode = value; }

    public string Regional { get => regional; set => regional = value; }

    public string Number { get => number; set => number = value; }
  }

  /// <summary>
  /// User record for the change report; the names, title and email start null.
  /// </summary>
  public class UserInformation
  {
    private long userId;
    private string email;
    private string title;
    private string firstName;
    private string surName;

    public long UserID
    {
      get
      {
        return userId;
      }
      set
      {
        userId = value;
      }
    }

    public string Email
    {
      get
      {
        return email;
      }
      set
      {
        email = value;
      }
    }

    public string Title
    {
      get
      {
        return title;
      }
      set
      {
        title = value;
      }
    }

    /// <summary>
    /// Filled only through AddPhone; Phones hands out copies and ignores assignment.
    /// </summary>
    private readonly List<PhoneData> phones = new List<PhoneData>();

    public void AddPhone(PhoneData phone)
    {
      phones.Add(phone);
    }

    public PhoneData[] Phones
    {
      get
      {
        return phones.ToArray();
      }
      set
      {

      }
    }

    public string FirstName
    {
      get
      {
        return firstName;
      }
      set
      {
        firstName = value;
      }
    }

    public string SurName
    {
      get
      {
        return surName;
      }
      set
      {
        surName = value;
      }
    }
  }
}
