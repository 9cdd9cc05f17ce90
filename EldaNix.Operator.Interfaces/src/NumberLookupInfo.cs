/*
 * Holds a resolved name for a phone number, two optional text fields and the provider that
 * delivered it.
 */
namespace EldaNix.Operator.Interfaces
{
   public class NumberLookupInfo
   {
      public string Name { get; set; }
      public string Optional1 { get; set; }
      public string Optional2 { get; set; }
      public string Number { get; set; }
      public bool Append { get; set; }
      public ProviderInfo DeliveredByInformation;

      /// <summary>
      /// Both shorter constructors fill the optional fields with empty strings, and this one also
      /// leaves the provider null. No constructor sets Append, so it starts false.
      /// </summary>
      public NumberLookupInfo()
          : this("", "", null)
      {
      }

      public NumberLookupInfo(string number, string name, ProviderInfo deliveredByProviderInfo)
          : this(number, name, string.Empty, string.Empty, deliveredByProviderInfo)
      {
      }

      public NumberLookupInfo(string number, string name, string opt1, string opt2, ProviderInfo deliveredByProviderInfo)
      {
         Number = number;
         Name = name;
         Optional1 = opt1;
         Optional2 = opt2;
         DeliveredByInformation = deliveredByProviderInfo;
      }
   }
}
