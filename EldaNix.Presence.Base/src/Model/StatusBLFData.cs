using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

using EldaNix.Presence.Base.Enums;

namespace EldaNix.Presence.Base.Model
{
	/// <summary>
	/// Container class for StatusData objects meant to be exchanged with BLFControl.
	/// </summary>
	public class StatusBLFData : StatusData
	{
		/// <summary>
		/// Unlike the other constructor, this leaves colours, location and tab fields at type
		/// defaults; ParseXML sets them all itself.
		/// </summary>
		public StatusBLFData() {}

		public StatusBLFData(string identifier, StatusInfo status) : base(identifier, status)
		{
			Location = Point.Empty;
			// A new tile follows its type's default colour; the white colours take effect only
			// when that flag is cleared.
			UseDefaultColor = true;
			DeviceColor = Color.White;
			TextColor = Color.White;
			Locked = false;
			TabIdentifier = string.Empty;
			TabTitle = string.Empty;
		}

		/// <summary>
		/// The item location.
		/// </summary>
		public Point Location { get; set; }

		/// <summary>
		/// Color to display for this item.
		/// </summary>
		public Color DeviceColor { get; set; }

		/// <summary>
		/// Color to use for tile text.
		/// </summary>
		public Color TextColor { get; set; }

		/// <summary>
		/// True if the <see cref="DeviceColor"/> is the default for the type.
		/// </summary>
		public bool UseDefaultColor { get; set; }

		/// <summary>
		/// true if the item is locked in place.
		/// </summary>
		public bool Locked { get; set; }

		/// <summary>
		/// The tab identifier for the tile.
		/// </summary>
		public string TabIdentifier { get; set; }

		/// <summary>
		/// Display name for the tab.
		/// </summary>
		public string TabTitle { get; set; }

		/// <summary>
		/// Firstname for the user, if known.
		/// </summary>
		public string Firstname { get; set; }

		/// <summary>
		/// Lastname for the user, if known.
		/// </summary>
		public string Lastname { get; set; }

		/// <summary>
		/// Generate xml representation of current values.
		/// </summary>
		/// <returns>XML string</returns>
		public override string ToXml()
		{
			// Names, identifier, tab id and tab title are encoded,
			// and colours are written as signed ARGB integers, so white is -1.
			return string.Format(
				"<StatusData firstName=\"{0}\" lastName=\"{1}\" identifier=\"{2}\" location=\"{3}\" defcolor=\"{4}\" devcolor=\"{5}\" txtcolor=\"{6}\" locked=\"{7}\" tabId=\"{8}\" tabTitle=\"{9}\">{10}</StatusData>",
				XmlString.HtmlEncode(Firstname),
				XmlString.HtmlEncode(Lastname),
				XmlString.HtmlEncode(Identifier),
				LocationToString(Location),
				UseDefaultColor,
				DeviceColor.ToArgb(),
				TextColor.ToArgb(),
				Locked.ToString(CultureInfo.InvariantCulture),
				XmlString.HtmlEncode(TabIdentifier),
				TabTitle != null ? XmlString.HtmlEncode(TabTitle) : string.Empty,
				Status.ToXml());
		}

		/// <summary>
		/// Produce an xml document for the instance members
		/// </summary>
		/// <param name="items">items to add to data array.</param>
		/// <param name="encodingName">name to put in xml encoding attribute element.</param>
		/// <param name="addXmlHeader">true to add an xml header to output.</param>
		/// <returns>The xml output for the items.</returns>
		public static string GenerateXML(StatusBLFData[] items, string encodingName, bool addXmlHeader)
		{
			StringBuilder xmlStream = new StringBuilder();

			// add the xml header
			if (addXmlHeader)
			{
				// An empty or null encoding name falls back to utf-8.
				xmlStream.AppendFormat(
					"<?xml version=\"1.0\" encoding=\"{0}\"?>",
					string.IsNullOrEmpty(encodingName) ? "utf-8" : encodingName);
			}

			// produce the xml container and status data
			if (items == null || items.Length < 1)
			{
				// Null and empty input both give an explicit zero-count element, so a reader
				// always finds the root element.
				xmlStream.AppendLine("<StatusDataArray count=\"0\" />");
			}
			else
			{
				xmlStream.AppendFormat("<StatusDataArray count=\"{0}\">{1}", items.Length, Environment.NewLine);
				foreach (StatusBLFData i in items)
				{
					xmlStream.AppendLine(i.ToXml());
				}
				xmlStream.AppendLine("</StatusDataArray>");
			}

			return xmlStream.ToString();
		}

		/// <summary>
		/// Decode an xml document into an array of instances. The XML string should contain 
		/// one or more StatusBLFData items.
		/// </summary>
		/// <param name="xmldata">the xml encode StatusBLFData objects</param>
		/// <returns>null if unable to parse or an array of StatusData objects
		/// if successful.</returns>
		public static StatusBLFData[] ParseXML(string xmldata)
		{
			try
			{
				XDocument xmlDoc = XDocument.Parse(xmldata);
				// Only StatusData elements directly under a StatusDataArray root are read; other
				// layouts give an empty array, not null.
				return (from item in xmlDoc.Elements("StatusDataArray").Elements("StatusData")
						select new StatusBLFData {
							Firstname = item.Attribute("firstName")?.Value ?? string.Empty,
							Lastname = item.Attribute("lastName")?.Value ?? string.Empty,
							Location = StringToLocation(item.Attribute("location")?.Value ?? string.Empty),
							UseDefaultColor = Convert.ToBoolean(item.Attribute("defcolor")?.Value ?? "True"),
							DeviceColor = Color.FromArgb(Convert.ToInt32(item.Attribute("devcolor")?.Value ?? "-1")),
							TextColor = Color.FromArgb(Convert.ToInt32(item.Attribute("txtcolor")?.Value ?? "-1")),
							Locked = Convert.ToBoolean(item.Attribute("locked")?.Value ?? "False"),
							Identifier = item.Attribute("identifier")?.Value ?? string.Empty,
							TabIdentifier = item.Attribute("tabId")?.Value ?? string.Empty,
							TabTitle = item.Attribute("tabTitle")?.Value ?? string.Empty,
							IsDefault = true,
							Status = item.FirstNode is XElement ? new StatusInfo(
								(StatusType)Enum.Parse(
									typeof(StatusType),
									((XElement)item.FirstNode).Attribute("dt")?.Value ?? "None"),
								(TelStatus)Enum.Parse(
									typeof(TelStatus),
									((XElement)item.FirstNode).Attribute("ts")?.Value ?? "None"),
								(DataStatus)Enum.Parse(
									typeof(DataStatus),
									((XElement)item.FirstNode).Attribute("ds")?.Value ?? "None"),
								((XElement)item.FirstNode).Value,
								GetWhereValue(item)) : new StatusInfo()
						}).ToArray<StatusBLFData>();
			}
			catch (Exception e)
			{
				// Any parse or conversion error, including an unknown enum name, makes the whole
				// call return null rather than a partial array.
				Trace.WriteLine("Exception in StatusBLFData():ParseXML:" + e);
			}
			return null;
		}

		private static string GetWhereValue(XElement c)
		{
			// Called only after the first node was checked to be an element.
			XElement statusNode = (XElement)c.FirstNode;
			XAttribute where = statusNode.Attribute("where");
			if (where != null)
				return where.Value;
			else return "";
		}

		/// <summary>
		/// Convert Point to string
		/// </summary>
		private static string LocationToString(Point p)
		{
			// Example: a point at 40,120 is written as "40:120", the format StringToLocation reads
			// back.
			return string.Format("{0}:{1}", p.X, p.Y);
		}

		/// <summary>
		/// Convert string to Point
		/// </summary>
		private static Point StringToLocation(string s)
		{
			if (string.IsNullOrEmpty(s))
				return Point.Empty;

			if (!s.Contains(":"))
				return Point.Empty;

			// Empty parts are dropped, so ":5" gives one part and becomes Point.Empty rather than
			// 0,5.
			string[] p = s.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			if (p.Length == 2)
			{
				int x;
				// A part that is not a whole number becomes 0, so "abc:7" reads as 0,7.
				if (!int.TryParse(p[0], out x))
					x = 0;

				int y;
				if (!int.TryParse(p[1], out y))
					y = 0;

				return new Point(x, y);
			}
			return Point.Empty;
		}
	}
}
