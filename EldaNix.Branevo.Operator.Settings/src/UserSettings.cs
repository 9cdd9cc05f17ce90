/*
 * Holds per-user window layout, search, message template and display preferences.
 * CreateSettingsDocument flattens any IUserSettings into string values of a SettingsDocument,
 * keyed by property name. FromSettingsDocument starts from the constructor defaults and overwrites
 * a property only where its stored value is non-empty, except for Theme and DefaultTemplate.
 * Result columns, search types and templates travel as small XML fragments, and their parse
 * helpers return empty lists or null instead of throwing. Clone gives a shallow copy that shares
 * the collections with the original.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using EldaNix.Common;
using EldaNix.Operator.ContactCard;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.UnifiedDirectoryExtension;

namespace EldaNix.Branevo.Operator.Settings
{
    public class UserSettings : IUserSettings, ICloneable
    {
        /// <summary>
        /// Set as the Name of every document CreateSettingsDocument builds.
        /// </summary>
        public static readonly string DocumentName = @"841F85C2-7BBA-4313-A583-9F9E56EDAA37";

        public System.Drawing.Size WindowSize { get; set; }
        public System.Drawing.Point WindowPosition { get; set; }
        public System.Windows.Forms.FormWindowState WindowState { get; set; }
        public System.Drawing.Size LeftSplitterSize { get; set; }
        public bool LeftSplitterExpanded { get; set; }
        public bool BlfEnabled { get; set; }
        public System.Drawing.Size BlfSplitterSize { get; set; }
        public bool BlfSplitterExpanded { get; set; }
        public System.Drawing.Size MainSplitterSize { get; set; }
        public System.Drawing.Point MainSplitterLocation { get; set; }
        public bool MainSplitterExpanded { get; set; }
        public System.Drawing.Size CallHandlingPanelSize { get; set; }
        public System.Globalization.CultureInfo ApplicationCulture { get; set; }
        public string PamUserName { get; set; }
        public bool SearchByFirstName { get; set; }
        /// <summary>
        /// The constructor leaves this unset, so it stays null until FromSettingsDocument finds a
        /// stored value.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, int> UdColumnsWidth { get; set; }
        public System.Collections.Generic.List<EldaNix.Operator.Interfaces.IMessageTemplate> MessageTemplates { get; set; }
        public System.Collections.Generic.List<EldaNix.Operator.Interfaces.KeyValueItem> DefaultSearchTypes { get; set; }
        public string PinnedPamTab { get; set; }
        public bool AutoStart { get; set; }
        public System.Collections.Generic.List<EldaNix.Operator.Interfaces.IResultColumn> ResultColumns { get; set; }
        public string Theme { get; set; }

        public ViewSelection CalendarView { get; set; }

        public int SearchTimeout { get; set; }

        public float FontSize { get; set; }

        public string DefaultTemplate { get; set; }
        
        /// <summary>
        /// These defaults are also the fallbacks for every key that FromSettingsDocument finds
        /// empty. The default column list starts with a hidden, 50-wide status column, the same
        /// shape FromSettingsDocument inserts when no status column is loaded.
        /// </summary>
        public UserSettings()
        {
            WindowSize = new Size(974, 718);
            WindowPosition = new Point(50, 50);
            WindowState = FormWindowState.Normal;
            BlfEnabled = false;
            BlfSplitterSize = new Size(110, 100);
            LeftSplitterSize = new Size(110, 100);
            LeftSplitterExpanded = true;
            MainSplitterSize = new Size(958, 248);
            MainSplitterExpanded = true;
            MainSplitterLocation = new Point(0, 298);
            CallHandlingPanelSize = new Size(958, 298);
            DefaultSearchTypes = new List<KeyValueItem>();
            MessageTemplates = new List<IMessageTemplate>();
            ResultColumns = new List<IResultColumn> 
      { 
        new ResultColumn { SearchType = WellKnownSearchType.None, Visible = false,IsStatus = true,Width = 50},
        new ResultColumn { SearchType = WellKnownSearchType.LastName, Visible = true, Width = 100},
        new ResultColumn { SearchType = WellKnownSearchType.Extension, Visible = true, Width = 100} 
      };

            ApplicationCulture = System.Globalization.CultureInfo.CurrentCulture;
            AutoStart = false;
            Theme = string.Empty;
            CalendarView = ViewSelection.Day;
            SearchTimeout = 3;
            FontSize = 12f;
            DefaultTemplate = string.Empty;
            
        }

        #region "Create settings document"

        /// <summary>
        /// Each key written here must match the key FromSettingsDocument reads, or the value falls
        /// back to its default on load.
        /// </summary>
        public static SettingsDocument CreateSettingsDocument(IUserSettings settings)
        {
            var doc = new SettingsDocument { Name = DocumentName };

            doc["WindowSize"].Value = EldaNix.Common.Utilities.SizeToString(settings.WindowSize);
            doc["WindowPosition"].Value = EldaNix.Common.Utilities.PointToString(settings.WindowPosition);
            doc["WindowState"].Value = settings.WindowState.ToString();
            doc["MainSplitterSize"].Value = EldaNix.Common.Utilities.SizeToString(settings.MainSplitterSize);
            doc["MainSplitterExpanded"].Value = settings.MainSplitterExpanded.ToString();
            doc["MainSplitterLocation"].Value = EldaNix.Common.Utilities.PointToString(settings.MainSplitterLocation);
            doc["LeftSplitterSize"].Value = EldaNix.Common.Utilities.SizeToString(settings.LeftSplitterSize);
            doc["LeftSplitterExpanded"].Value = settings.LeftSplitterExpanded.ToString();
            doc["BlfEnabled"].Value = settings.BlfEnabled.ToString();
            doc["BlfSplitterSize"].Value = EldaNix.Common.Utilities.SizeToString(settings.BlfSplitterSize);
            doc["BlfSplitterExpanded"].Value = settings.BlfSplitterExpanded.ToString();
            doc["CallHandlingPanelSize"].Value = EldaNix.Common.Utilities.SizeToString(settings.CallHandlingPanelSize);
            doc["DefaultSearchTypes"].Value = KeyValueItemsToString(settings.DefaultSearchTypes);
            // Stores only the culture name, which FromSettingsDocument turns back into a culture
            // with CultureInfo.GetCultureInfo.
            doc["ApplicationCulture"].Value = settings.ApplicationCulture.Name;
            doc["PamUserName"].Value = settings.PamUserName;
            doc["SearchByFirstName"].Value = settings.SearchByFirstName.ToString();
            // TemplatesToXml also resets IsDefault on the caller's template objects so that
            // exactly one is marked.
            doc["MessageTemplates"].Value = MessageTemplate.TemplatesToXml(settings.MessageTemplates);
            doc["UdColumnsWidth"].Value = UnifiedDirectoryFactory.Instance.GetUdResultColumsSettingsToXml(settings.UdColumnsWidth);
            doc["PinnedPamTab"].Value = settings.PinnedPamTab;
            // Invariant formatting keeps the stored text the same under every current culture.
            doc["AutoStart"].Value = settings.AutoStart.ToString(CultureInfo.InvariantCulture);
            doc["ResultColumns"].Value = ResultColumnsToString(settings.ResultColumns);
            doc["Theme"].Value = settings.Theme;
            doc["CalendarView"].Value = settings.CalendarView.ToString();
            doc["SearchTimeout"].Value = settings.SearchTimeout.ToString();
            // Written with the invariant culture because it is read back with the invariant
            // culture, so 12.5 is stored as "12.5" even where the user's culture uses a decimal
            // comma.
            doc["FontSize"].Value = settings.FontSize.ToString(CultureInfo.InvariantCulture);
            doc["DefaultTemplate"].Value = settings.DefaultTemplate;
            
            return doc;
        }

        /// <summary>
        /// Writes booleans as "True"/"False" and the search type as its enum name, the forms
        /// ResultColumnsFromString reads back. For example, the default status column becomes
        /// &lt;ResultColumn isStatus="True" type="None" width="50" visible="False" /&gt;.
        /// </summary>
        private static string ResultColumnsToString(List<IResultColumn> colums)
        {
            var resultValue = new System.Text.StringBuilder("<ResultColumns>");

            foreach (var column in colums)
            {
                resultValue.AppendFormat("<ResultColumn isStatus=\"{0}\" type=\"{1}\" width=\"{2}\" visible=\"{3}\" />",
                    column.IsStatus,
                    column.SearchType,
                    column.Width,
                    column.Visible);
            }

            resultValue.Append("</ResultColumns>");

            return resultValue.ToString();
        }

        /// <summary>
        /// Any failure, such as malformed XML, an unknown type name or a non-numeric width, drops
        /// all columns and returns an empty list. Elements with no attributes are skipped. Missing
        /// attributes default to isStatus False, type None, width 0 and visible True.
        /// </summary>
        private static List<IResultColumn> ResultColumnsFromString(string xml)
        {
            try
            {
                var data = XDocument.Parse(xml);

                return data.Root?
                    .Descendants("ResultColumn")
                    .Where(column => column.HasAttributes)
                    .Select(column => new ResultColumn
                    {
                        IsStatus = Convert.ToBoolean(column.Attribute("isStatus")?.Value ?? "False"),
                        SearchType = (WellKnownSearchType)Enum.Parse(typeof(WellKnownSearchType), column.Attribute("type")?.Value ?? "None"),
                        Width =  Convert.ToInt32(column.Attribute("width")?.Value ?? "0"),
                        Visible = Convert.ToBoolean(column.Attribute("visible")?.Value ?? "True")
                    }).Cast<IResultColumn>().ToList();
            }
            catch
            {
                return new List<IResultColumn>();
            }

        }

        #endregion

        #region "Load settings"

        /// <summary>
        /// A null document, or one with no elements, gives plain defaults.
        /// </summary>
        public static UserSettings FromSettingsDocument(SettingsDocument doc)
        {
            if (doc?.Elements == null || doc.Elements.Length == 0) return new UserSettings();

            var result = new UserSettings();

            // An unknown culture name falls back to the current culture instead of failing the
            // load.
            if (!string.IsNullOrEmpty(doc["ApplicationCulture"].Value))
            {
                try
                {
                    result.ApplicationCulture = CultureInfo.GetCultureInfo(doc["ApplicationCulture"].Value);
                }
                catch
                {
                    result.ApplicationCulture = CultureInfo.CurrentCulture;
                }
            }

            if (!string.IsNullOrEmpty(doc["CallHandlingPanelSize"].Value))
                result.CallHandlingPanelSize = EldaNix.Common.Utilities.StringToSize(doc["CallHandlingPanelSize"].Value);

            if (!string.IsNullOrEmpty(doc["BlfEnabled"].Value)) result.BlfEnabled = Convert.ToBoolean(doc["BlfEnabled"].Value);

            if (!string.IsNullOrEmpty(doc["BlfSplitterSize"].Value))
                result.BlfSplitterSize = EldaNix.Common.Utilities.StringToSize(doc["BlfSplitterSize"].Value);

            if (!string.IsNullOrEmpty(doc["BlfSplitterExpanded"].Value))
                result.BlfSplitterExpanded = Convert.ToBoolean(doc["BlfSplitterExpanded"].Value);

            if (!string.IsNullOrEmpty(doc["LeftSplitterSize"].Value))
                result.LeftSplitterSize = EldaNix.Common.Utilities.StringToSize(doc["LeftSplitterSize"].Value);

            if (!string.IsNullOrEmpty(doc["LeftSplitterExpanded"].Value))
                result.LeftSplitterExpanded = Convert.ToBoolean(doc["LeftSplitterExpanded"].Value);

            if (!string.IsNullOrEmpty(doc["MainSplitterSize"].Value))
                result.MainSplitterSize = EldaNix.Common.Utilities.StringToSize(doc["MainSplitterSize"].Value);

            if (!string.IsNullOrEmpty(doc["MainSplitterLocation"].Value))
                result.MainSplitterLocation = EldaNix.Common.Utilities.StringToPoint(doc["MainSplitterLocation"].Value);

            if (!string.IsNullOrEmpty(doc["MainSplitterExpanded"].Value))
                result.MainSplitterExpanded = Convert.ToBoolean(doc["MainSplitterExpanded"].Value);

            if (!string.IsNullOrEmpty(doc["WindowSize"].Value))
                result.WindowSize = EldaNix.Common.Utilities.StringToSize(doc["WindowSize"].Value);

            if (!string.IsNullOrEmpty(doc["WindowPosition"].Value))
                result.WindowPosition = EldaNix.Common.Utilities.StringToPoint(doc["WindowPosition"].Value);

            // An unrecognised state name falls back to Normal.
            if (!string.IsNullOrEmpty(doc["WindowState"].Value))
            {
                try
                {
                    result.WindowState =
                        (FormWindowState)Enum.Parse(typeof(FormWindowState), doc["WindowState"].Value);
                }
                catch
                {
                    result.WindowState = FormWindowState.Normal;
                }
            }

            if (!string.IsNullOrEmpty(doc["DefaultSearchTypes"].Value))
                result.DefaultSearchTypes = KeyValueItemsFromString(doc["DefaultSearchTypes"].Value);

            if (!string.IsNullOrEmpty(doc["PamUserName"].Value)) result.PamUserName = doc["PamUserName"].Value;

            if (!string.IsNullOrEmpty(doc["SearchByFirstName"].Value))
                result.SearchByFirstName = Convert.ToBoolean(doc["SearchByFirstName"].Value);

            if (!string.IsNullOrEmpty(doc["UdColumnsWidth"].Value))
            {
                result.UdColumnsWidth = UnifiedDirectoryFactory.Instance
                    .GetUdResultColumnSettingsFromXml(doc["UdColumnsWidth"].Value);
            }

            // Loaded templates are appended to the constructor's empty list. A parse failure
            // (null) or an empty result leaves no templates.
            if (!string.IsNullOrEmpty(doc["MessageTemplates"].Value))
            {
                var mt = MessageTemplate.XmlToTemplates(doc["MessageTemplates"].Value);
                if (mt != null && mt.Count > 0)
                {
                    foreach (var messageTemplate in mt)
                    {
                        result.MessageTemplates.Add(messageTemplate);
                    }
                }
            }

            if (!string.IsNullOrEmpty(doc["PinnedPamTab"].Value)) result.PinnedPamTab = doc["PinnedPamTab"].Value;

            if (!string.IsNullOrEmpty(doc["AutoStart"].Value)) result.AutoStart = Convert.ToBoolean(doc["AutoStart"].Value);
            
            // If every loaded column is hidden, the first one is made visible so the result list
            // still shows something. For example, [status hidden, LastName hidden] becomes [status
            // visible, LastName hidden].
            if (!string.IsNullOrEmpty(doc["ResultColumns"].Value))
            {
                result.ResultColumns = ResultColumnsFromString(doc["ResultColumns"].Value);
                if (result.ResultColumns.Any() && result.ResultColumns.TrueForAll(x => !x.Visible))
                {
                    result.ResultColumns.FirstOrDefault().Visible = true;
                }
            }

            // Runs after the visibility check, so a status column inserted here stays hidden. This
            // also restores the status column after ResultColumnsFromString returns an empty list,
            // giving a single hidden status column at index 0.
            if (!result.ResultColumns.Any(x => x.IsStatus))
            {
                result.ResultColumns.Insert(0, new ResultColumn { Visible = false, IsStatus = true, Width = 50 });
            }

            // Assigned without an emptiness check, so an empty stored value replaces the
            // constructor's empty-string default with whatever the document holds.
            result.Theme = doc["Theme"].Value;

            if (!string.IsNullOrEmpty(doc["CalendarView"].Value))
            {
                result.CalendarView = ParseCalendarView(doc["CalendarView"].Value);
            }

            // Parsed with the current culture. Text that is not an integer is not caught here.
            if (!string.IsNullOrEmpty(doc["SearchTimeout"].Value) )
            {
                result.SearchTimeout = Convert.ToInt32(doc["SearchTimeout"].Value);
            }

            // Matches the invariant-culture formatting used in CreateSettingsDocument.
            if (!string.IsNullOrEmpty(doc["FontSize"].Value))
            {
                result.FontSize = Convert.ToSingle(doc["FontSize"].Value, CultureInfo.InvariantCulture);
            }

            // Like Theme, this is copied even when empty.
            result.DefaultTemplate = doc["DefaultTemplate"].Value;
            
            return result;
        }

        /// <summary>
        /// Matching ignores case, so "day" gives Day, and any text that is not a member name also
        /// gives Day.
        /// </summary>
        private static ViewSelection ParseCalendarView(string view)
        {
            if (!Enum.TryParse(view, true, out ViewSelection viewType))
            {
                viewType = ViewSelection.Day;
            }
            return viewType;
        }

        /// <summary>
        /// Wraps each item's ToXml output in one &lt;items&gt; root, so the result parses as a
        /// single document.
        /// </summary>
        private static string KeyValueItemsToString(IEnumerable<KeyValueItem> items)
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("<items>");
            foreach (var item in items) sb.Append(item.ToXml());
            sb.Append("</items>");

            return sb.ToString();
        }

        /// <summary>
        /// Empty input, a parse error or a failing KeyValueItem.FromXml all give an empty list.
        /// </summary>
        private static List<KeyValueItem> KeyValueItemsFromString(string data)
        {
            if (String.IsNullOrEmpty(data)) return new List<KeyValueItem>();

            try
            {
                var doc = System.Xml.Linq.XDocument.Parse(data);

                if (doc.Root == null) return new List<KeyValueItem>();

                // Descendants() yields every element under the root at any depth, and each one is
                // passed to KeyValueItem.FromXml as its own XML string.
                return doc.Root.Descendants().Select(e => KeyValueItem.FromXml(e.ToString())).ToList();
            }
            catch
            {
                return new List<KeyValueItem>();
            }
        }

        #endregion

        /// <summary>
        /// The explicit ICloneable implementation returns the typed copy from Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// MemberwiseClone copies only references, so the copy and the original share
        /// MessageTemplates, ResultColumns, DefaultSearchTypes and UdColumnsWidth. Editing an item
        /// or list through either object affects both, unless the list is replaced on one of them.
        /// </summary>
        public UserSettings Clone()
        {
            return (UserSettings)this.MemberwiseClone();
        }
    }
}
