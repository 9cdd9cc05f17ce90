/*
 * Adds a description to ShortInfoBase's ID and name. The shorter constructors chain down to the
 * three-argument one, defaulting to -1 and empty strings.
 */
namespace EldaNix.SharedStructures.DataObjects
{
  public class KeywordInfo : ShortInfoBase
  {
    private string description;

    public string Description
    {
      get
      {
        return description;
      }
      set
      {
        description = value;
      }
    }

    public KeywordInfo() : this(-1, "") { }

    public KeywordInfo(long id,
      string name) : this(id, name, "")
    {

    }

    public KeywordInfo(long id,
      string name,
      string description) : base(id, name)
    {
      this.description = description;
    }
  }
}
