/*
 * Pairs entered search text with the selected KeyValueItem, which the default constructor leaves
 * null.
 */
namespace EldaNix.Operator.Interfaces
{
   public class SearchValue
   {
      public string Text;
      public KeyValueItem Value;

      public SearchValue()
          : this("", null)
      {
      }

      public SearchValue(string text, KeyValueItem value)
      {
         Text = text;
         Value = value;
      }
   }
}
