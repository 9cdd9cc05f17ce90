/*
 * Holds what the contact card shows for one directory entry. Each payload setter also raises a
 * matching Defined flag, which ContactCard uses to decide which presenters to update. The
 * constructor fills the backing fields directly, so a new instance has empty collections but no
 * flag set. ToContactCardDetails builds an instance from UnifiedDirectoryDetails: it collects
 * deduplicated identifiers, splits searchables into custom data, keywords and operator
 * information, and styles every searchable from the machine settings' ContactCardItems, looking up
 * images through ApplyItemImage. Clone is a shallow copy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.ContactCard.Views;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Presence.Base.Model;

namespace EldaNix.Operator.ContactCard
{
  /// <summary>
  /// ContactCardDetails
  /// </summary>
  public class ContactCardDetails : IContactCardDetails, ICloneable
  {
    #region Member Variables
    private List<IContactCardItem> _contactCardItems;
    private List<IItemView> _customData;
    private List<IItemView> _keywords;
    private List<IMessageItem> _messages;
    private string _operatorInformation;
    private List<IAbsenceListItem> _absenceItems;
    private Image _userImage;
    private StatusData _presence;
    private string _moodPhrase;
    private DateTime _dateOfBirth;
    #endregion Member Variables

    /// <summary>
    /// constructor
    /// </summary>
    public ContactCardDetails()
    {
      // Writing fields instead of properties keeps every Defined flag false while still making the
      // getters return non-null values.
      _contactCardItems = new List<IContactCardItem>();
      _customData = new List<IItemView>();
      _keywords = new List<IItemView>();
      _messages = new List<IMessageItem>();
      _operatorInformation = string.Empty;
      _absenceItems = new List<IAbsenceListItem>();
      _userImage = null;
      _moodPhrase = string.Empty;
      _dateOfBirth = DateTime.MinValue;
      // A default StatusData object exists, but PresenceDefined stays false until Presence is
      // assigned.
      _presence = new StatusData();
      Identifiers = new List<string>();
    }

    /// <summary>
    /// DirectoryType
    /// </summary>
    public UnifiedDirectoryType DirectoryType { get; set; }

    /// <summary>
    /// Identifiers
    /// </summary>
    public List<string> Identifiers { get; set; }

    /// <summary>
    /// ContactCardItemsDefined
    /// </summary>
    public bool ContactCardItemsDefined { get; set; }

    /// <summary>
    /// CustomDataDefined
    /// </summary>
    public bool CustomDataDefined { get; set; }

    /// <summary>
    /// KeywordsDefined
    /// </summary>
    public bool KeywordsDefined { get; set; }

    /// <summary>
    /// MessagesDefined
    /// </summary>
    public bool MessagesDefined { get; set; }

    /// <summary>
    /// OperatorInformationDefined
    /// </summary>
    public bool OperatorInformationDefined { get; set; }

    /// <summary>
    /// AbsenceItemsDefined
    /// </summary>
    public bool AbsenceItemsDefined { get; set; }

    /// <summary>
    /// UserImageDefined
    /// </summary>
    public bool UserImageDefined { get; set; }

    /// <summary>
    /// PresenceDefined
    /// </summary>
    public bool PresenceDefined { get; set; }

    /// <summary>
    /// MoodPhraseDefined
    /// </summary>
    public bool MoodPhraseDefined { get; set; }

    /// <summary>
    /// DateOfBirthDefined
    /// </summary>
    public bool DateOfBirthDefined { get; set; }

    /// <summary>
    /// ContactCardItems
    /// </summary>
    public List<IContactCardItem> ContactCardItems
    {
      get { return _contactCardItems; }
      // Like every payload setter here, assigning marks the section as defined even when the value
      // is null or an empty list.
      set
      {
        _contactCardItems = value;
        ContactCardItemsDefined = true;
      }
    }

    /// <summary>
    /// CustomData
    /// </summary>
    public List<IItemView> CustomData
    {
      get { return _customData; }
      set
      {
        _customData = value;
        CustomDataDefined = true;
      }
    }

    /// <summary>
    /// Keywords
    /// </summary>
    public List<IItemView> Keywords
    {
      get { return _keywords; }
      set
      {
        _keywords = value;
        KeywordsDefined = true;
      }
    }

    /// <summary>
    /// Messages
    /// </summary>
    public List<IMessageItem> Messages
    {
      get { return _messages; }
      set
      {
        _messages = value;
        MessagesDefined = true;
      }
    }

    /// <summary>
    /// OperatorInformation
    /// </summary>
    public string OperatorInformation
    {
      get { return _operatorInformation; }
      set
      {
        _operatorInformation = value;
        OperatorInformationDefined = true;
      }
    }

    /// <summary>
    /// AbsenceItems
    /// </summary>
    public List<IAbsenceListItem> AbsenceItems
    {
      get { return _absenceItems; }
      set
      {
        _absenceItems = value;
        AbsenceItemsDefined = true;
      }
    }

    /// <summary>
    /// UserImage
    /// </summary>
    public Image UserImage
    {
      get { return _userImage; }
      set
      {
        _userImage = value;
        UserImageDefined = true;
      }
    }

    /// <summary>
    /// Presence
    /// </summary>
    public StatusData Presence
    {
      get { return _presence; }
      set
      {
        _presence = value;
        PresenceDefined = true;
      }
    }

    /// <summary>
    /// MoodPhrase
    /// </summary>
    public string MoodPhrase
    {
      get { return _moodPhrase; }
      set
      {
        _moodPhrase = value;
        MoodPhraseDefined = true;
      }
    }

    /// <summary>
    /// DateOfBirth
    /// </summary>
    public DateTime DateOfBirth
    {
      get { return _dateOfBirth; }
      set
      {
        _dateOfBirth = value;
        DateOfBirthDefined = true;
      }
    }

    /// <summary>
    /// GetIdentifiers
    /// </summary>
    /// <param name="details"></param>
    /// <returns></returns>
    public static List<string> GetIdentifiers(UnifiedDirectoryDetails details)
    {
      var identifiers = new List<string>();
      // details.Identifiers must not be null here, while a null Searchables is tolerated below.
      if (details.Identifiers.Any())
      {
        foreach (var value in details.Identifiers.Values)
        {
          // Duplicates are dropped with case-sensitive string equality and first-seen order kept.
          // Example: identifier values 1001, 1001 plus an office phone 1001 and a Skype entry x
          // give [1001, x].
          if (!identifiers.Contains(value))
          {
            identifiers.Add(value);
          }
        }
      }

      if (details.Searchables != null)
      {
        foreach (var searchable in details.Searchables)
        {
          switch (searchable.SearchType)
          {
            // Only these phone, Skype and message-routing types add identifiers; all other
            // searchables are ignored.
            case WellKnownSearchType.PhoneExtension:
            case WellKnownSearchType.PhoneCell:
            case WellKnownSearchType.PhoneHome:
            case WellKnownSearchType.PhoneOffice:
            case WellKnownSearchType.Skype:
            case WellKnownSearchType.UnifiedMessageRouting:
              if (!string.IsNullOrEmpty(searchable.Result?.Data))
              {
                if (!identifiers.Contains(searchable.Result?.Data))
                {
                  identifiers.Add(searchable.Result?.Data);
                }
              }

              break;
          }
        }
      }

      return identifiers;
    }

    /// <summary>
    /// ToKeywords
    /// </summary>
    /// <param name="searchables"></param>
    /// <returns></returns>
    private static List<IItemView> ToKeywords(List<ISearchable> searchables)
    {
      // Keywords show the raw Data as both subject and identifier; a null Result gives empty
      // strings.
      var items = new List<IItemView>(searchables.Count);
      foreach (var searchable in searchables)
      {
        items.Add(
          new ItemPanelView
          {
            ItemA = new ContactCardItem
            {
              SearchType = searchable.SearchType,
              Subject = searchable.Result?.Data ?? string.Empty,
              Identifier = searchable.Result?.Data ?? string.Empty
            }
          });
      }

      return items;
    }

    /// <summary>
    /// ToCustomData
    /// </summary>
    /// <param name="searchables"></param>
    /// <returns></returns>
    private static List<IItemView> ToCustomData(List<ISearchable> searchables)
    {
      // Unlike keywords, custom data shows the Displayed text but keeps Data as identifier.
      var items = new List<IItemView>(searchables.Count);
      foreach (var searchable in searchables)
      {
        items.Add(
          new ItemPanelView
          {
            ItemA = new ContactCardItem
            {
              SearchType = searchable.SearchType,
              Subject = searchable.Result?.Displayed ?? string.Empty,
              Identifier = searchable.Result?.Data ?? string.Empty
            }
          });
      }

      return items;
    }

    /// <summary>
    /// create contact card items
    /// </summary>
    /// <returns></returns>
    private static List<IContactCardItem> ToContactCardItems(
      UnifiedDirectoryDetails details,
      IMachineSettingsEx machineSettings,
      IUserSettings userSettings
    )
    {
      // Every searchable becomes an item, custom data and keywords included, with no filtering;
      // Searchables must be non-null here.
      var items = details.Searchables.Select(
          searchable => ToContactCardItem(searchable, machineSettings)).Cast<IContactCardItem>().ToList();

      return items;
    }

    /// <summary>
    /// ConvertPhoneType
    /// </summary>
    /// <param name="phoneType"></param>
    /// <returns></returns>
    private static WellKnownSearchType ConvertPhoneType(PhoneType phoneType)
    {
      switch (phoneType)
      {
        // Work and Extension both map to PhoneOffice, not PhoneExtension; any type not listed
        // becomes Unknown.
        case PhoneType.Work:
        case PhoneType.Extension:
          return WellKnownSearchType.PhoneOffice;
        case PhoneType.UnifiedMessageRouting:
          return WellKnownSearchType.UnifiedMessageRouting;
        case PhoneType.Mobile:
          return WellKnownSearchType.PhoneCell;
        case PhoneType.Home:
          return WellKnownSearchType.PhoneHome;
        case PhoneType.Fax:
          return WellKnownSearchType.Fax;
        default:
          return WellKnownSearchType.Unknown;
      }
    }

    /// <summary>
    /// create contact card items
    /// </summary>
    /// <param name="phones"></param>
    /// <param name="machineSettings"></param>
    /// <returns></returns>
    private static IEnumerable<IContactCardItem> ToContactCardItems(List<UnifiedDirectoryPhone> phones, IMachineSettingsEx machineSettings)
    {
      var items = new List<IContactCardItem>();
      if (phones == null) return items;
      foreach (var phone in phones)
      {
        // Phones without a number are skipped; the subject falls back to the raw number when no
        // displayed form exists.
        if (string.IsNullOrEmpty(phone.Number)) continue;
        var item = new ContactCardItem
        {
          SearchType = ConvertPhoneType(phone.Type),
          Identifier = phone.Number,
          Subject = !string.IsNullOrEmpty(phone.DisplayedNumber) ? phone.DisplayedNumber : phone.Number
        };

        // Only phones whose converted type has a style entry in machine settings are kept; the
        // first matching entry supplies every style value.
        var contactCardItem = machineSettings.ContactCardItems.FirstOrDefault(x => x.SearchType == item.SearchType);
        if (contactCardItem != null)
        {
          item.ForeColor = contactCardItem.ForeColor;
          item.SubjectFont = contactCardItem.SubjectFont;
          item.DescriptionFont = contactCardItem.DescriptionFont;
          item.DetailsPosition = contactCardItem.DetailsPosition;
          item.DisplayAs = contactCardItem.DisplayAs;
          item.IsDisplayedInDetails = contactCardItem.IsDisplayedInDetails;
          item.IsDisplayedInResults = contactCardItem.IsDisplayedInResults;
          item.ImageIndex = contactCardItem.ImageIndex;
          item.Image = ApplyItemImage(contactCardItem.ImageIndex);

          items.Add(item);
        }
      }

      return items;
    }

    /// <summary>
    /// ToContactCardItem
    /// </summary>
    /// <param name="searchable"></param>
    /// <param name="machineSettings"></param>
    /// <returns></returns>
    private static ContactCardItem ToContactCardItem(ISearchable searchable, IMachineSettingsEx machineSettings)
    {
      var item = new ContactCardItem { SearchType = searchable.SearchType };
      item.Identifier = searchable.Result?.Data ?? string.Empty;
      // Uses Displayed unless it is null or whitespace, then Data, then an empty string. Example:
      // Displayed "  " and Data 1001 give subject 1001.
      item.Subject = string.IsNullOrWhiteSpace(searchable.Result?.Displayed ?? string.Empty) ? searchable.Result?.Data ?? string.Empty : searchable.Result?.Displayed ?? string.Empty;
      // Unlike the phone overload, items without a matching style entry are still returned, just
      // with default styling.
      var contactCardItem = machineSettings.ContactCardItems.FirstOrDefault(x => x.SearchType == searchable.SearchType);
      if (contactCardItem != null)
      {
        item.ForeColor = contactCardItem.ForeColor;
        item.SubjectFont = contactCardItem.SubjectFont;
        item.DescriptionFont = contactCardItem.DescriptionFont;
        item.DetailsPosition = contactCardItem.DetailsPosition;
        item.DisplayAs = contactCardItem.DisplayAs;
        item.IsDisplayedInDetails = contactCardItem.IsDisplayedInDetails;
        item.IsDisplayedInResults = contactCardItem.IsDisplayedInResults;
        item.ImageIndex = contactCardItem.ImageIndex;
        item.Image = ApplyItemImage(contactCardItem.ImageIndex);
      }

      return item;
    }

    /// <summary>
    /// ApplyItemImage
    /// </summary>
    /// <param name="imageIndex"></param>
    /// <returns></returns>
    public static Image ApplyItemImage(int imageIndex)
    {
      // A negative index, or one past the end of the chosen collection, yields no image.
      if (imageIndex < 0) return null;
      // The RainbowDark and HighContrast profiles take images from ItemImagesLight; every other
      // profile takes them from ItemImagesDark.
      var imageCollection = Windows.Forms.Rendering.ColorProfile.ActiveProfile.Name == "RainbowDark" || Windows.Forms.Rendering.ColorProfile.ActiveProfile.Name == "HighContrast"
        ? ContactCardFactory.Instance.ItemImagesLight.Images
        : ContactCardFactory.Instance.ItemImagesDark.Images;

      return imageIndex >= imageCollection.Count ? null : imageCollection[imageIndex];
    }

    /// <summary>
    /// ToContactCardDetails
    /// </summary>
    /// <param name="udDetails"></param>
    public static IContactCardDetails ToContactCardDetails(UnifiedDirectoryDetails udDetails, IMachineSettingsEx machineSettings, IUserSettings userSettings)
    {
      ContactCardDetails details = null;
      details = new ContactCardDetails
      {
        DirectoryType = udDetails.Type,
        Identifiers = GetIdentifiers(udDetails),
      };

      // FindAll means Searchables must be a non-null List; a section is filled, and its flag set,
      // only when at least one entry matches.
      var customData = udDetails.Searchables.FindAll(x => x.SearchType == WellKnownSearchType.CustomData);
      if (customData.Count > 0)
      {
        details.CustomData = ToCustomData(customData);
      }

      var keywords = udDetails.Searchables.FindAll(x => x.SearchType == WellKnownSearchType.Keywords);
      if (keywords.Count > 0)
      {
        details.Keywords = ToKeywords(keywords);
      }

      // Only the first OperatorInformation entry is used, and its Result.Data is read directly.
      var operatorInformation = udDetails.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.OperatorInformation);
      if (operatorInformation != null)
      {
        details.OperatorInformation = operatorInformation.Result.Data;
      }

      // Always assigned, so ContactCardItemsDefined is true for every converted entry, even when
      // an empty list results.
      details.ContactCardItems = ToContactCardItems(udDetails, machineSettings, userSettings);

      // Presence is copied only when the directory supplied it; the setter also sets the flag.
      if(udDetails.Presence != null)
      {
        details.PresenceDefined = true;
        details.Presence = udDetails.Presence;
      }

      return details;
    }

    #region ICloneable support
    object ICloneable.Clone()
    {
      return Clone();
    }

    /// <summary>
    /// Clone
    /// </summary>
    /// <returns></returns>
    public ContactCardDetails Clone()
    {
      // MemberwiseClone copies references, so the lists, image and presence object stay shared
      // with the original. Adding to a clone's list changes the original's list too, while
      // assigning a new list does not.
      return (ContactCardDetails)MemberwiseClone();
    }
    #endregion ICloneable support

  }
}
