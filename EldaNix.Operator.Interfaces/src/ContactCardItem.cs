using EldaNix.Operator.Interfaces.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Linq;

namespace EldaNix.Operator.Interfaces
{
    /// <summary>
    /// Defines the item position inside the contact card (custom form)
    /// </summary>
    public interface IContactCardItemPosition
    {
        /// <summary>
        /// Column (zero-based) in the custom contact card entry list view
        /// </summary>
        int Column { get; set; }

        /// <summary>
        /// Row (zero-based) in the custom contact card entry list view
        /// </summary>
        int Row { get; set; }

        /// <summary>
        /// View (X) in the custom contact card entry list view that contains this item
        /// </summary>
        int View { get; set; }
    }


    /// <summary>
    /// Represents an contact card entry that should be visible in a contact card
    /// </summary>
    public interface IContactCardItem: ICloneable
    {
        /// <summary>
        /// Gets or sets an optional, media-service defined identifier for the contact card item. 
        /// </summary>
        long Id { get; set; }

        /// <summary>
        /// Gets or sets an optional, media-service defined identifier for the contact card item. 
        /// The ContactCards plugins parses a SettingsString containing one or more 
        /// key/value pairs in the form %%type%%key1:value1%%,%%key2:value2%%
        /// The value with the key 'type' defines the identifier (e.P. TM_LIST, INCOMING_CALL, Contact_Information or Contact_Card)
        /// </summary>
        string Identifier { get; set; }

        /// <summary>
        /// Gets or sets the subject for this itme. For example, a Contact Math-entry type would be a subject.
        /// </summary>
        string Subject { get; set; }

        /// <summary>
        /// Gets or sets the description for this item. For example, the matched phone number would be the description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the delimiter text if Subject and Description should be combinde (if not set it will be used as SPACE (" ") char)
        /// </summary>
        string TextDelimiter { get; set; }

        /// <summary>
        /// Gets or sets the date that indicates when this item starts
        /// </summary>
        DateTime StartTime { get; set; }

        /// <summary>
        /// Gets or sets the date that indicates when this item be completed. Defaults to the "empty" date
        /// </summary>
        DateTime EndTime { get; set; }

        /// <summary>
        /// Gets or sets the date that indicates when this item will automatically return if it was put on hold
        /// </summary>
        DateTime ReturnTime { get; set; }

        /// <summary>
        /// Gets or sets a image for this item (optional)
        /// </summary>
        Image Image { get; set; }

        /// <summary>
        /// Gets or sets the default fore-color for this item 
        /// </summary>
        Color ForeColor { get; set; }

        /// <summary>
        /// Gets or sets the fore-color for this item item while the task is in progress 
        /// </summary>
        Color ActiveForeColor { get; set; }

        /// <summary>
        /// Gets or sets the fore-color for this item item after the task has expired
        /// </summary>
        Color ExpiredForeColor { get; set; }

        /// <summary>
        /// Gets or sets the fore-color for this item item before the task has started
        /// </summary>
        Color UpcomingForeColor { get; set; }

        /// <summary>
        /// Gets or sets the back-color for this item while the mouse is over it
        /// </summary>
        Color MouseOverBackColor { get; set; }

        /// <summary>
        /// Gets or sets the back-color for this item while the mouse button is pressed
        /// </summary>
        Color MouseDownBackColor { get; set; }

        /// <summary>
        /// Gets or sets the font (size and style) that is shown for the item in the contact card subject
        /// </summary>
        Font SubjectFont { get; set; }

        /// <summary>
        /// Gets or sets the font (size and style) that is shown if the item (Subject or Description) is an URI
        /// </summary>
        Font DescriptionFont { get; set; }

        /// <summary>
        /// Gets or sets the type of information this item contains
        /// </summary>
        ContactCardInformationType InformationType { get; set; }

        /// <summary>
        /// Gets or sets the type of search the Action should trigger (if the InformationType is Command)
        /// </summary>
        WellKnownSearchType SearchType { get; set; }

        /// <summary>
        /// Gets or sets the search or command name this entry should use
        /// </summary>
        string DisplayAs { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this contact card item should be show in the details list view in the contact card
        /// </summary>
        bool IsDisplayedInDetails { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this contact card item should be show in the ContactCard results list or when it was invoked by phone (AddContactCard event triggered by CNF/Action)
        /// </summary>
        bool IsDisplayedInResults { get; set; }

        /// <summary>
        /// Gets or sets the optional image index if the contact card should show the image inside the results list. Requires the IsDisplayedInResults flag to be true. In the phones Web Search tab, only the icon would be visible, otherwise the subject.
        /// </summary>
        int ImageIndex { get; set; }

        /// <summary>
        /// Gets a reference to the position where the item should be placed inside the contact card (only for ContactCard_Custom because the row/column is dynamically calculated in ContactCardStandard
        /// </summary>
        IContactCardItemPosition DetailsPosition { get; set; }

    }

    /// <summary>
    /// Where an item sits in the contact card. (-1, -1, 0) means not placed.
    /// </summary>
    public class ContactCardItemPosition : IContactCardItemPosition
    {
        public ContactCardItemPosition(int column, int row, int view)
        {
            Column = column;
            Row = row;
            View = view;
        }

        public int Column { get; set; }
        public int Row { get; set; }
        public int View { get; set; }
    }

    /// <summary>
    /// One contact card entry. The machine settings keep one per search type; ToXml and FromXml
    /// store their layout and style (search type, information type, caption, visibility, image,
    /// position, colour and fonts).
    /// </summary>
    public class ContactCardItem : IContactCardItem
    {
        public ContactCardItem()
        {
            Identifier = string.Empty;
            Subject = string.Empty;
            Description = string.Empty;
            DisplayAs = string.Empty;
            TextDelimiter = " ";
            ImageIndex = -1;
            DetailsPosition = new ContactCardItemPosition(-1, -1, 0);
        }

        public long Id { get; set; }
        public string Identifier { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public string TextDelimiter { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime ReturnTime { get; set; }
        public Image Image { get; set; }
        public Color ForeColor { get; set; }
        public Color ActiveForeColor { get; set; }
        public Color ExpiredForeColor { get; set; }
        public Color UpcomingForeColor { get; set; }
        public Color MouseOverBackColor { get; set; }
        public Color MouseDownBackColor { get; set; }
        public Font SubjectFont { get; set; }
        public Font DescriptionFont { get; set; }
        public ContactCardInformationType InformationType { get; set; }
        public WellKnownSearchType SearchType { get; set; }
        public string DisplayAs { get; set; }
        public bool IsDisplayedInDetails { get; set; }
        public bool IsDisplayedInResults { get; set; }
        public int ImageIndex { get; set; }
        public IContactCardItemPosition DetailsPosition { get; set; }

        public object Clone()
        {
            var clone = (ContactCardItem)MemberwiseClone();
            if (DetailsPosition != null)
                clone.DetailsPosition = new ContactCardItemPosition(DetailsPosition.Column, DetailsPosition.Row, DetailsPosition.View);
            return clone;
        }

        /// <summary>
        /// The layout of a new installation: the organisation in the first column and the numbers
        /// in the second, so columns 2 to 4 stay free for further items.
        /// </summary>
        public static List<IContactCardItem> CreateDefaultContactItems()
        {
            var columns = new[]
            {
                new[] { WellKnownSearchType.Title, WellKnownSearchType.Company, WellKnownSearchType.Department, WellKnownSearchType.Email, WellKnownSearchType.City },
                new[] { WellKnownSearchType.Phone, WellKnownSearchType.Mobile, WellKnownSearchType.HomePhone, WellKnownSearchType.Fax }
            };

            var items = new List<IContactCardItem>();
            for (int column = 0; column < columns.Length; column++)
            {
                for (int row = 0; row < columns[column].Length; row++)
                {
                    items.Add(new ContactCardItem
                    {
                        SearchType = columns[column][row],
                        InformationType = ContactCardInformationType.Details,
                        DetailsPosition = new ContactCardItemPosition(column, row, 0),
                        IsDisplayedInDetails = true,
                        IsDisplayedInResults = true
                    });
                }
            }
            return items;
        }

        public static string ToXml(List<IContactCardItem> items)
        {
            var fonts = TypeDescriptor.GetConverter(typeof(Font));
            var root = new XElement("ContactCardItems");
            foreach (var item in items ?? new List<IContactCardItem>())
            {
                var element = new XElement("Item",
                    new XAttribute("SearchType", item.SearchType),
                    new XAttribute("InformationType", item.InformationType),
                    new XAttribute("DisplayAs", item.DisplayAs ?? string.Empty),
                    new XAttribute("InDetails", item.IsDisplayedInDetails),
                    new XAttribute("InResults", item.IsDisplayedInResults),
                    new XAttribute("ImageIndex", item.ImageIndex));
                if (item.DetailsPosition != null)
                {
                    element.Add(new XAttribute("Column", item.DetailsPosition.Column),
                        new XAttribute("Row", item.DetailsPosition.Row),
                        new XAttribute("View", item.DetailsPosition.View));
                }
                if (!item.ForeColor.IsEmpty)
                    element.Add(new XAttribute("ForeColor", item.ForeColor.ToArgb()));
                if (item.SubjectFont != null)
                    element.Add(new XAttribute("SubjectFont", fonts.ConvertToInvariantString(item.SubjectFont)));
                if (item.DescriptionFont != null)
                    element.Add(new XAttribute("DescriptionFont", fonts.ConvertToInvariantString(item.DescriptionFont)));
                root.Add(element);
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Reads what ToXml wrote. Items whose search type no longer exists are left out.
        /// </summary>
        public static List<IContactCardItem> FromXml(string xml)
        {
            var fonts = TypeDescriptor.GetConverter(typeof(Font));
            var items = new List<IContactCardItem>();
            foreach (var element in XElement.Parse(xml).Elements("Item"))
            {
                if (!Enum.TryParse((string)element.Attribute("SearchType"), out WellKnownSearchType searchType))
                    continue;

                Enum.TryParse((string)element.Attribute("InformationType"), out ContactCardInformationType informationType);
                var item = new ContactCardItem
                {
                    SearchType = searchType,
                    InformationType = informationType,
                    DisplayAs = (string)element.Attribute("DisplayAs") ?? string.Empty,
                    IsDisplayedInDetails = (bool?)element.Attribute("InDetails") ?? false,
                    IsDisplayedInResults = (bool?)element.Attribute("InResults") ?? false,
                    ImageIndex = (int?)element.Attribute("ImageIndex") ?? -1,
                    DetailsPosition = new ContactCardItemPosition(
                        (int?)element.Attribute("Column") ?? -1,
                        (int?)element.Attribute("Row") ?? -1,
                        (int?)element.Attribute("View") ?? 0)
                };
                if (element.Attribute("ForeColor") != null)
                    item.ForeColor = Color.FromArgb((int)element.Attribute("ForeColor"));
                if (element.Attribute("SubjectFont") != null)
                    item.SubjectFont = (Font)fonts.ConvertFromInvariantString((string)element.Attribute("SubjectFont"));
                if (element.Attribute("DescriptionFont") != null)
                    item.DescriptionFont = (Font)fonts.ConvertFromInvariantString((string)element.Attribute("DescriptionFont"));
                items.Add(item);
            }
            return items;
        }
    }
}
