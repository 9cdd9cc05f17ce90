/*
 * Serializable postal address made of an ID and four text parts, each read and written through a
 * matching property.
 */
namespace EldaNix.SharedStructures.DataObjects
{
  [System.Serializable()]
  public class Address
  {
    protected long _addressID;
    protected string _street;
    protected string _state;
    protected string _zipCode;
    protected string _country;

    /// <summary>
    /// Leaves the ID at 0 and every text part null; the other constructor stores whatever it is
    /// given without checks.
    /// </summary>
    public Address() { }

    /// <summary>
    /// The ExternalContact conversion to UserDetails calls this with -1 as the ID.
    /// </summary>
    public Address(long addressID,
      string street,
      string state,
      string zipCode,
      string country)
    {
      _addressID = addressID;
      _street = street;
      _state = state;
      _zipCode = zipCode;
      _country = country;
    }

    public long AddressID
    {
      get
      {
        return _addressID;
      }
      set
      {
        _addressID = value;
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
  }
}
