/*
 * Names a number lookup provider with a prefix and logo; the default constructor uses empty
 * strings and no logo.
 */
using System.Drawing;

namespace EldaNix.Operator.Interfaces
{
   public class ProviderInfo
   {
      public ProviderInfo()
          : this("", "", null)
      {
      }

      public ProviderInfo(string name, string prefix, Image logo)
      {
         Name = name;
         Prefix = prefix;
         Logo = logo;
      }

      public Image Logo;
      public string Name;
      public string Prefix;
   }
}
