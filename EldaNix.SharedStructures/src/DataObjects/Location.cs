/*
 * Serializable location with a numeric ID, a name and a description.
 */
namespace EldaNix.SharedStructures.DataObjects
{
  [System.Serializable()]
  public class Location
  {

    protected string _description;
    protected string _location;
    protected int _locationID;

    /// <summary>
    /// Leaves the ID at 0 and both strings null.
    /// </summary>
    public Location()
    {
    }

    public Location(int locationID, string location, string description)
    {
      _locationID = locationID;
      _location = location;
      _description = description;
    }

    public int LocationID
    {
      get
      {
        return _locationID;
      }
      set
      {
        _locationID = value;
      }
    }

    /// <summary>
    /// Exposed as Name although the backing field is _location.
    /// </summary>
    public string Name
    {
      get
      {
        return _location;
      }
      set
      {
        _location = value;
      }
    }

    public string Description
    {
      get
      {
        return _description;
      }
      set
      {
        _description = value;
      }
    }
  }
}
