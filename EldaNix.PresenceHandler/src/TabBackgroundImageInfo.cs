/*
 * Converts tab-to-image pairs to and from flat XML, writing each pair as a TabImage element with
 * tabId and image attributes and wrapping lists in a TabImages root. Both parsers read the child
 * elements of whatever root the text has, so list output from ToXml reads back through ParseItems.
 * Missing attributes become empty strings, and parse failures return null or an empty list instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;

namespace EldaNix.PresenceHandler
{
    public class TabBackgroundImageInfo
    {
        public string ImagePath { get; set; }
        public string TabIdentifier { get; set; }
        public TabBackgroundImageInfo()
        {
            ImagePath = string.Empty;
            TabIdentifier = string.Empty;
        }

        public string ToXml()
        {
            // SecurityElement.Escape turns quotes, ampersands and angle brackets into entities, so
            // the values cannot break out of the attribute quotes.
            return $"<TabImage tabId=\"{SecurityElement.Escape(TabIdentifier)}\" image=\"{SecurityElement.Escape(ImagePath)}\" />";
        }
        public static string ToXml(List<TabBackgroundImageInfo> items)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<TabImages>");
            // A null list still yields a valid empty root, which ParseItems reads back as an empty
            // list.
            if (items != null)
            {
                foreach (var i in items)
                {
                    sb.Append(i.ToXml());
                }
            }
            sb.Append("</TabImages>");
            return sb.ToString();

        }
        public static TabBackgroundImageInfo ParseItem(string xml)
        {
            TabBackgroundImageInfo t;
            try
            {
                XDocument doc = XDocument.Parse(xml);
                // Only children of the root are read, so the single-element output of the instance
                // ToXml returns null here because that element is itself the root.
                t = (from e in (doc.Root?.Elements() ?? Enumerable.Empty<XElement>())
                     select new TabBackgroundImageInfo
                     {
                         TabIdentifier = e.Attribute("tabId")?.Value ?? string.Empty,
                         ImagePath = e.Attribute("image")?.Value ?? string.Empty
                     }).FirstOrDefault();
            }
            catch
            {
                // Malformed or null input gives the same null result as a root without children.
                t = null;
            }
            return t;
        }
        public static List<TabBackgroundImageInfo> ParseItems(string xml)
        {
            List<TabBackgroundImageInfo> l;
            try
            {
                XDocument doc = XDocument.Parse(xml);
                l = (from e in (doc.Root?.Elements() ?? Enumerable.Empty<XElement>())
                     select new TabBackgroundImageInfo
                     {
                         TabIdentifier = e.Attribute("tabId")?.Value ?? string.Empty,
                         ImagePath = e.Attribute("image")?.Value ?? string.Empty
                     }).ToList();
            }
            catch
            {
                // Unparseable input gives an empty list, which callers cannot tell apart from an
                // empty TabImages document.
                l = new List<TabBackgroundImageInfo>();
            }
            return l;
        }
    }
}
