/*
 * Represents one autocomplete suggestion, tied to the add-in that owns it and to optional custom
 * data; shorter constructors use empty text and null data.
 */
namespace EldaNix.Operator.Interfaces
{
   public class SearchAutoCompleteSource
   {

      public SearchAutoCompleteSource(IEldaNixBase owner)
          : this(owner, "", null)
      {

      }

      public SearchAutoCompleteSource(IEldaNixBase owner, string text)
          : this(owner, text, null)
      {
      }

      public SearchAutoCompleteSource(IEldaNixBase owner, string text, object customData)
      {
         Owner = owner;
         Text = text;
         CustomData = customData;
      }
      public object CustomData;
      public IEldaNixBase Owner;
      public string Text;

      /// <summary>
      /// Returning Text lets list controls display the suggestion directly.
      /// </summary>
      public override string ToString()
      {
         return Text;
      }
   }
}
