/*
 * Holds a contact kept outside the user tables and turns it into the program's user types.
 * FromDataRow copies a full row into the protected fields, returning null for a missing contact
 * and using empty strings for null columns. The two explicit conversions then project that contact
 * onto TellusSearchUserInfo or UserDetails with placeholder -1 IDs. ExternalNameIndex is a
 * separate count-and-letter pair, which LanguageIndex reuses.
 */
using System;
using System.Data;

namespace EldaNix.SharedStructures.DataObjects
{
  /// <summary>
  /// Pairs a letter with a count; the parameterless form gives -1 and a space.
  /// </summary>
  [System.Serializable()]
  public class ExternalNameIndex
  {
    private int iCount;

    public ExternalNameIndex() : this(-1, ' ') { }

    /// <summary>
    /// Declared after the constructor, but its initializer runs before the constructor body, so the
    /// letter passed in always replaces the space.
    /// </summary>
    private char cLetter = ' ';
    public ExternalNameIndex(int count, char letter)
    {
      iCount = count;
      cLetter = letter;
    }

    public int Count
    {
      get
      {
        return iCount;
      }
      set
      {
        iCount = value;
      }
    }

    public char Letter
    {
      get
      {
        return cLetter;
      }
      set
      {
        cLetter = value;
      }
    }
  }

  [System.Serializable()]
  public class ExternalContact
  {
    protected long _iD;
    protected string _name;
    protected string _organisation;
    protected string _phoneNumber;
    protected string _shortNumber;
    protected string _extensionNumber;
    protected string _cellphone;
    protected string _fax;
    protected string _email;
    protected string _homepage;
    protected string _street;
    protected string _state;
    protected string _zipCode;
    protected string _country;
    protected string _notes;

    /// <summary>
    /// Leaves every field null and the ID at 0; only FromDataRow fills the strings with empty
    /// values.
    /// </summary>
    public ExternalContact() { }

    /// <summary>
    /// Returns null for a null row or a null ID; the row is passed by ref but never reassigned. All
    /// fifteen columns must exist, since the indexer throws on a missing one. Each text column that
    /// is null becomes an empty string, and only ID is converted to a number.
    /// </summary>
    public static ExternalContact FromDataRow(ref DataRow row)
    {
      if (row != null && row["ID"] != DBNull.Value)
        return new ExternalContact()
        {
          _iD = Convert.ToInt64(row["ID"]),
          _name = row["Name"] != DBNull.Value ? System.Convert.ToString(row["Name"]) : "",
          _organisation = row["Organisation"] != DBNull.Value ? System.Convert.ToString(row["Organisation"]) : "",
          _phoneNumber = row["PhoneNumber"] != DBNull.Value ? System.Convert.ToString(row["PhoneNumber"]) : "",
          _shortNumber = row["ShortNumber"] != DBNull.Value ? System.Convert.ToString(row["ShortNumber"]) : "",
          _extensionNumber = row["ExtensionNumber"] != DBNull.Value ? System.Convert.ToString(row["ExtensionNumber"]) : "",
          _cellphone = row["Cellphone"] != DBNull.Value ? System.Convert.ToString(row["Cellphone"]) : "",
          _fax = row["Fax"] != DBNull.Value ? System.Convert.ToString(row["Fax"]) : "",
          _email = row["Email"] != DBNull.Value ? System.Convert.ToString(row["Email"]) : "",
          _homepage = row["Homepage"] != DBNull.Value ? System.Convert.ToString(row["Homepage"]) : "",
          _street = row["Street"] != DBNull.Value ? System.Convert.ToString(row["Street"]) : "",
          _state = row["State"] != DBNull.Value ? System.Convert.ToString(row["State"]) : "",
          _zipCode = row["ZipCode"] != DBNull.Value ? System.Convert.ToString(row["ZipCode"]) : "",
          _country = row["Country"] != DBNull.Value ? System.Convert.ToString(row["Country"]) : "",
          _notes = row["Notes"] != DBNull.Value ? System.Convert.ToString(row["Notes"]) : ""
        };

      return null;
    }

    /// <summary>
    /// A null contact converts to null. Only the ID, name, email and main phone number are carried
    /// over, the phone as an External PhoneInfo with ID -1. The organisation string is passed for
    /// two parameters, and the other fields are not used.
    /// </summary>
    public static explicit operator TellusSearchUserInfo(ExternalContact contact)
    {
      if (contact == null)
        return null;

      return new TellusSearchUserInfo(contact.ID, -1, "",
        contact.Name, contact.Email, -1, new PhoneInfo(-1, contact.PhoneNumber,
        Types.Enums.PhoneTypes.External,
        "", false, -1, null, false, false, false, false),
        contact.Organisation, contact.Organisation, false, false);
    }

    /// <summary>
    /// A null contact converts to null. The extra phone list gets one entry for each non-empty
    /// number, in the order phone, short number, fax, cellphone, typed External, External, Fax and
    /// Cellphone. For example, a contact with only PhoneNumber 123 and Fax 456 yields two entries.
    /// The main phone is also passed on its own and is built even when it is empty.
    /// </summary>
    public static explicit operator UserDetails(ExternalContact c)
    {
      if (c == null)
        return null;

      System.Collections.Generic.List<PhoneInfo> phoneNumbers = new System.Collections.Generic.List<PhoneInfo>();
      if (!string.IsNullOrEmpty(c._phoneNumber))
        phoneNumbers.Add(new PhoneInfo(-1, c._phoneNumber, 
          Types.Enums.PhoneTypes.External, "", false, -1, null, false, false, false, false));

      if (!string.IsNullOrEmpty(c._shortNumber))
        phoneNumbers.Add(new PhoneInfo(-1, c._shortNumber, 
          Types.Enums.PhoneTypes.External, "", false, -1, null, false, false, false, false));

      if (!string.IsNullOrEmpty(c._fax))
        phoneNumbers.Add(new PhoneInfo(-1, c._fax, Types.Enums.PhoneTypes.Fax, 
          "", false, -1, null, false, false, false, false));

      if (!string.IsNullOrEmpty(c._cellphone))
        phoneNumbers.Add(new PhoneInfo(-1, c._cellphone, Types.Enums.PhoneTypes.Cellphone, 
          "", false, -1, null, false, false, false, false));

      // The organisation name is wrapped in an Organisation with -1 IDs and the address parts in
      // an Address with ID -1; the extension number, homepage and notes are not carried over.
      return new UserDetails(c._iD, "", c._name, c._email, DateTime.MinValue,
        null, new Organisation(-1, -1, -1, c._organisation, -1, -1, -1), null, null, -1,
        null, null, new PhoneInfo(-1, c._phoneNumber, Types.Enums.PhoneTypes.External, 
          "", false, -1, null, false, false, false, false), phoneNumbers,
          null, null, new Address(-1, c._street, c._state, c._zipCode, c._country), DateTime.MinValue, DateTime.MinValue, 0, "", "",
          Types.Enums.GenderTypes.Undefined, null, null);
    }

    public long ID
    {
      get
      {
        return _iD;
      }
      set
      {
        _iD = value;
      }
    }

    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        _name = value;
      }
    }

    public string Organisation
    {
      get
      {
        return _organisation;
      }
      set
      {
        _organisation = value;
      }
    }

    public string PhoneNumber
    {
      get
      {
        return _phoneNumber;
      }
      set
      {
        _phoneNumber = value;
      }
    }

    public string ShortNumber
    {
      get
      {
        return _shortNumber;
      }
      set
      {
        _shortNumber = value;
      }
    }

    public string ExtensionNumber
    {
      get
      {
        return _extensionNumber;
      }
      set
      {
        _extensionNumber = value;
      }
    }

    public string Cellphone
    {
      get
      {
        return _cellphone;
      }
      set
      {
        _cellphone = value;
      }
    }

    public string Fax
    {
      get
      {
        return _fax;
      }
      set
      {
        _fax = value;
      }
    }

    public string Email
    {
      get
      {
        return _email;
      }
      set
      {
        _email = value;
      }
    }

    public string Homepage
    {
      get
      {
        return _homepage;
      }
      set
      {
        _homepage = value;
      }
    }

    public string Street
    {
      get
      {
        return _street;
      }
      set
      {
        _street = value;
      }
    }

    public string State
    {
      get
      {
        return _state;
      }
      set
      {
        _state = value;
      }
    }

    public string ZipCode
    {
      get
      {
        return _zipCode;
      }
      set
      {
        _zipCode = value;
      }
    }

    public string Country
    {
      get
      {
        return _country;
      }
      set
      {
        _country = value;
      }
    }

    public string Notes
    {
      get
      {
        return _notes;
      }
      set
      {
        _notes = value;
      }
    }
  }
}
