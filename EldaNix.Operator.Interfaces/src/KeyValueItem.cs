/*
 * Represents one search-bar entry that can round-trip through a single XML item element. ToXml
 * writes type, fixed, global and escaped text attributes. FromXml reads them back, using None,
 * false and empty text for missing or unparsable values, and returns null when the XML itself
 * cannot be parsed. Initial is neither written nor read, so it does not survive a round trip.
 */
using EldaNix.Operator.Interfaces.Enums;
using System;
using System.Linq;
using System.Xml.Linq;

namespace EldaNix.Operator.Interfaces
{
   public class KeyValueItem
   {
      public bool GlobalItem { get; set; }
      public string Text { get; set; }
      public WellKnownSearchType SearchType { get; set; }
      public bool IsFixed { get; set; }
      /// <summary>
      /// Marks the item the search bar starts with.
      /// </summary>
      public bool Initial { get; set; }

      public KeyValueItem()
          : this(string.Empty, WellKnownSearchType.None)
      {

      }

      public KeyValueItem(string text, WellKnownSearchType searchType)
          : this(text, searchType, true, false)
      {
      }

      public KeyValueItem(string text, WellKnownSearchType searchType, bool isFixed)
          : this(text, searchType, true, isFixed)
      {
      }

      /// <summary>
      /// The two- and three-argument constructors pass true for global, so only this one can create
      /// a non-global item; Initial stays false.
      /// </summary>
      public KeyValueItem(string text, WellKnownSearchType searchType, bool global, bool isFixed)
      {
         Text = text;
         SearchType = searchType;
         GlobalItem = global;
         IsFixed = isFixed;
      }

      public override string ToString()
      {
         return Text;
      }

      public string ToXml()
      {
         // Booleans print as True or False and the enum as its name, which bool.TryParse and
         // Enum.Parse accept on the way back; for example, text a<b is written as a&lt;b.
         return string.Format("<item type=\"{0}\" fixed=\"{1}\" global=\"{2}\" text=\"{3}\" />",
             SearchType,
             IsFixed,
             GlobalItem,
             System.Security.SecurityElement.Escape(Text ?? string.Empty));
      }

      public static KeyValueItem FromXml(string xml)
      {
         try
         {
            XDocument doc = XDocument.Parse(xml);
            // doc.Elements() yields only the root element, so the result comes from that element
            // whatever its name.
            return doc.Elements().Select(e => new KeyValueItem
            {
               SearchType = ToWellKnownSearchType(e.Attribute("type")?.Value),
               IsFixed = ToBool(e.Attribute("fixed")?.Value ?? "False"),
               GlobalItem = ToBool(e.Attribute("global")?.Value ?? "False"),
               Text = e.Attribute("text")?.Value ?? string.Empty,
            }).FirstOrDefault();
         }
         catch
         {
            return null;
         }
      }

      private static bool ToBool(string value)
      {
         // The parse ignores case; null, or text such as yes, gives false.
         return bool.TryParse(value, out bool result) && result;
      }

      private static WellKnownSearchType ToWellKnownSearchType(string value)
      {
         if (string.IsNullOrEmpty(value))
            return WellKnownSearchType.None;

         try
         {
            return (WellKnownSearchType)Enum.Parse(typeof(WellKnownSearchType), value);
         }
         catch
         {
            return WellKnownSearchType.None;
         }
      }
   }
}
