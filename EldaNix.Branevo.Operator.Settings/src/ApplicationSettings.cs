/*
 * Holds the operator window's layout, splitter, search-type and culture preferences, and converts
 * them to and from a SettingsDocument of named string values. CreateSettingsDocument writes each
 * field under a fixed key, using Utilities helpers to turn sizes and points into text.
 * FromSettingsDocument reads the same keys back and falls back to defaults for several missing or
 * unparseable entries. The default search-type list is stored as one delimited string by
 * KeyValueItemToString and read back by KeyValueItemFromString. The field MainSplitterSizeExpanded
 * is stored under the key "MainSplitterExpanded", so both methods must keep using that key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Common;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Storage;

namespace EldaNix.Branevo.Operator.Settings
{
	public sealed class ApplicationSettings
	{
		/// <summary>
		/// Every document built by CreateSettingsDocument is given this fixed Name.
		/// </summary>
		public static readonly string DocumentName = "19ce94f3-2871-4070-b5ac-ddaee84c7276";

		#region - Properties -
		public Size WindowSize = new Size(974, 718);
		public Point WindowPosition = new Point(50, 50);
		public FormWindowState WindowState = FormWindowState.Normal;

		public string DefaultPAMTab = "eff2edcc-16d8-4735-ade1-944d909a2382";

		public bool BLFEnabled = false;

		public Size LeftSplitterSize = new Size(110, 100);
		public bool LeftSplitterExpanded = true;

		public Size BLFSplitterSize = new Size(110, 100);
		public bool BLFSplitterExpanded = true;

		public Size MainSplitterSize = new Size(958, 248);
		public bool MainSplitterSizeExpanded = true;
		public Point MainSplitterLocation = new Point(0, 298);

		public Size CallhandlingPaneSize = new Size(958, 298);
		#endregion
		public List<KeyValueItem> DefaultSearchTypes = new List<KeyValueItem>();

		//Culture settings
		public string ApplicationCulture = CultureInfo.CurrentCulture.Name;

		/// <summary>
		/// All defaults come from the field initializers.
		/// </summary>
		public ApplicationSettings()
		{



		}

		public static SettingsDocument CreateSettingsDocument(ApplicationSettings settings)
		{
			var doc = new SettingsDocument { Name = DocumentName };

			doc["WindowSize"].Value = Utilities.SizeToString(settings.WindowSize);
			doc["WindowPosition"].Value = Utilities.PointToString(settings.WindowPosition);
			doc["WindowState"].Value = settings.WindowState.ToString();

			doc["DefaultPAMTab"].Value = settings.DefaultPAMTab;

			doc["BLFEnabled"].Value = settings.BLFEnabled.ToString();

			doc["LeftSplitterSize"].Value = Utilities.SizeToString(settings.LeftSplitterSize);
			doc["LeftSplitterExpanded"].Value = settings.LeftSplitterExpanded.ToString();

			doc["BLFSplitterSize"].Value = Utilities.SizeToString(settings.BLFSplitterSize);
			doc["BLFSplitterExpanded"].Value = settings.BLFSplitterExpanded.ToString();

			doc["MainSplitterSize"].Value = Utilities.SizeToString(settings.MainSplitterSize);
			doc["MainSplitterExpanded"].Value = settings.MainSplitterSizeExpanded.ToString();

			doc["CallhandlingPaneSize"].Value = Utilities.SizeToString(settings.CallhandlingPaneSize);

			doc["MainSplitterLocation"].Value = Utilities.PointToString(settings.MainSplitterLocation);

			// Only each item's Text and IsFixed survive a round trip, because the loader never
			// reads the stored search type.
			doc["DefaultSearchTypes"].Value = KeyValueItemToString(settings.DefaultSearchTypes);

			//Culture settings
			doc["ApplicationCulture"].Value = settings.ApplicationCulture;

			return doc;
		}
		internal static string KeyValueItemToString(List<KeyValueItem> items)
		{
			// Each item becomes "Text^SearchType^IsFixed|", so two items give
			// "A^s1^True|B^s2^False|", with a trailing separator. An empty list gives "".
			return items.Aggregate("", (current, it) => current + (it.Text + "^" + it.SearchType + "^" + it.IsFixed + "|"));
		}
		internal static List<KeyValueItem> KeyValueItemFromString(string data)
		{
			if (string.IsNullOrEmpty(data))
				return new List<KeyValueItem>();

			List<KeyValueItem> items = new List<KeyValueItem>();
			// RemoveEmptyEntries drops the empty piece after the trailing "|".
			string[] itemstr = data.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			
			foreach (string s in itemstr)
			{
				// sp[0] becomes the item text, and sp[1] is ignored.
				string[] sp = s.Split("^".ToCharArray());
				bool isVisible;
				// Entries without a "^" are skipped. With exactly three parts, the third decides
				// visibility, ignoring case. With any other count, the item is visible only if it
				// is the sole entry, so "A^s" alone is visible while "A^s|B^t" gives two hidden
				// items.
				if (sp.Length > 1)
				{
				    if(sp.Length == 3)
                        isVisible = sp[2].ToUpper() == "TRUE";
                    else
                        isVisible = itemstr.Length == 1;             
				}
				else
					continue;
				//Since the searchtypes are not in sync with the plugins at this point
				//we need to allow unknown types. Plugin sync will sync to the right type later on
				items.Add(new KeyValueItem(sp[0], (isVisible ? WellKnownSearchType.Internal : 0), isVisible));
				
			}
			return items;
		}

		public static ApplicationSettings FromSettingsDocument(SettingsDocument document)
		{
			// A null document, or one without elements, yields an instance holding only
			// initializer defaults.
			if (document == null || document.Elements == null || document.Elements.Length == 0)
				return new ApplicationSettings();

			// A null or empty DefaultPAMTab becomes String.Empty rather than the initializer
			// value. The sizes and window position are converted without checks here, and only
			// WindowSize is range-checked later.
			var settings = new ApplicationSettings
			{
				DefaultPAMTab = string.IsNullOrEmpty(document["DefaultPAMTab"].Value)? String.Empty: document["DefaultPAMTab"].Value, 
				
				BLFSplitterSize = Utilities.StringToSize(document["BLFSplitterSize"].Value),
				
				LeftSplitterSize = Utilities.StringToSize(document["LeftSplitterSize"].Value),
				
				MainSplitterSize = Utilities.StringToSize(document["MainSplitterSize"].Value),
				
				WindowPosition = Utilities.StringToPoint(document["WindowPosition"].Value),
				
				WindowSize = Utilities.StringToSize(document["WindowSize"].Value)
			};

			// The pane size and the culture keep their initializer defaults when the stored text
			// is null or empty.
			if (!String.IsNullOrEmpty(document["CallhandlingPaneSize"].Value))
				settings.CallhandlingPaneSize = Utilities.StringToSize(document["CallhandlingPaneSize"].Value);

			//Culture settings
			if(!String.IsNullOrEmpty(document["ApplicationCulture"].Value)) settings.ApplicationCulture = document["ApplicationCulture"].Value;

			// Enum.Parse throws on null, empty or unrecognised text, and the catch turns any such
			// failure into Normal.
			try
			{
				settings.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), document["WindowState"].Value);
			}
			catch
			{
				settings.WindowState = FormWindowState.Normal;
			}
			bool val;
			// TryParse fails on null or non-boolean text. The three splitters then default to
			// expanded, while BLFEnabled below defaults to false.
			if(!bool.TryParse(document["LeftSplitterExpanded"].Value, out  val))
				val = true;
			settings.LeftSplitterExpanded = val;

			if (!bool.TryParse(document["BLFSplitterExpanded"].Value, out val))
				val = true;
			settings.BLFSplitterExpanded = val;

			if (!bool.TryParse(document["MainSplitterExpanded"].Value, out  val))
				val = true;
			settings.MainSplitterSizeExpanded = val;

			if (!bool.TryParse(document["BLFEnabled"].Value, out  val))
				val = false;
			settings.BLFEnabled = val;

			// A stored size with a non-positive side, such as 0x0, becomes 640x480, not the
			// 974x718 field default.
			if (settings.WindowSize.Width <= 0 || settings.WindowSize.Height <= 0)
				settings.WindowSize = new Size(640, 480);

			Point loc = Utilities.StringToPoint(document["MainSplitterLocation"].Value);
			


			settings.MainSplitterLocation = loc;

			// A missing or empty entry gives an empty list.
			settings.DefaultSearchTypes = KeyValueItemFromString(document["DefaultSearchTypes"].Value);

			return settings;
		}

	}
}
