using EldaNix.Operator.Interfaces.Enums;
using System;
using System.Drawing;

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
}
