/*
 * An ID and a name on ShortInfoBase; the default uses -1 and an empty name.
 */
namespace EldaNix.SharedStructures.DataObjects
{
  public class ContactInfo : ShortInfoBase
  {
    public ContactInfo() : base(-1, "") { }

    public ContactInfo(long id,
      string name) : base(id, name)
    { }
  }
}
