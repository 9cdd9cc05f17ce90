using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.Interfaces
{
    /// <summary>
    /// This interface contains supported properties that regards user settings in the backend.
    /// </summary>
    public interface IUserSettings : ICloneable
    {
        #region "User Panel Properties"

        /// <summary>
        /// Window size
        /// </summary>
        System.Drawing.Size WindowSize { get; set; }

        /// <summary>
        /// Window position
        /// </summary>
        System.Drawing.Point WindowPosition { get; set; }

        /// <summary>
        /// Gets or sets the state of the window when the engine is closed/hidden.
        /// </summary>
        /// <value>The state of the window.</value>
        System.Windows.Forms.FormWindowState WindowState { get; set; }

        /// <summary>
        /// Last registred left splitter size
        /// </summary>
        System.Drawing.Size LeftSplitterSize { get; set; }

        /// <summary>
        /// Used for the left hand side action nodes panel
        /// </summary>
        Boolean LeftSplitterExpanded { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [BLF enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [BLF enabled]; otherwise, <c>false</c>.
        /// </value>
        Boolean BlfEnabled { get; set; }

        /// <summary>
        /// Last registred Bottom BLF splitter size (will be split in horizontal order)
        /// </summary>
        System.Drawing.Size BlfSplitterSize { get; set; }
        /// <summary>
        /// Used for the BLF panel
        /// </summary>
        Boolean BlfSplitterExpanded { get; set; }

        /// <summary>
        /// Last registred main splitter size
        /// </summary>
        System.Drawing.Size MainSplitterSize { get; set; }
        /// <summary>
        /// Last registred main splitter location
        /// </summary>
        System.Drawing.Point MainSplitterLocation { get; set; }
        /// <summary>
        /// Used for the right hand side add-in Panel
        /// </summary>
        Boolean MainSplitterExpanded { get; set; }

        /// <summary>
        /// Last registred call handling panel size
        /// </summary>
        System.Drawing.Size CallHandlingPanelSize { get; set; }
        /// <summary>
        /// Application culture
        /// </summary>
        CultureInfo ApplicationCulture { get; set; }
		
		/// <summary>
        /// Gets or sets the pam user name.
        /// </summary>
        /// <value>The name of the PAM user.</value>
        String PamUserName { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether UD should do a FirstName-Family search or
        /// a Family-FirstName search.
        /// </summary>
        /// <value><c>true</c> if [search by first name]; otherwise, <c>false</c>.</value>
        Boolean SearchByFirstName { get; set; }

        /// <summary>
        /// Stores the column width for the UD list view
        /// </summary>
        Dictionary<int, int> UdColumnsWidth { get; set; }
        /// <summary>
        /// Local storage of message templates
        /// </summary>
        /// <value>The message templates.</value>
        List<IMessageTemplate> MessageTemplates { get; set;}

        /// <summary>
        /// Gets or sets the default search types.
        /// </summary>
        /// <value>The default search types.</value>
        List<KeyValueItem> DefaultSearchTypes { get; set; }

        /// <summary>
        /// Gets or sets the pinned pam tab.
        /// </summary>
        /// <value>The pinned pam tab.</value>
        String PinnedPamTab { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this Operator application is to be started automatically
        /// after Windows logs on.
        /// </summary>
        /// <value><c>true</c> if [auto start]; otherwise, <c>false</c>.</value>
        Boolean AutoStart { get; set; }

        /// <summary>
        /// Gets or sets the visable result columns.
        /// </summary>
        /// <value>The result columns.</value>
        /// <remarks>
        /// Contains enumerations on which columns should be displayed in the search result list.
        /// </remarks>
        List<IResultColumn> ResultColumns { get; set; }

        /// <summary>
        /// Gets or sets the theme.
        /// </summary>
        /// <value>The theme.</value>
        String Theme { get; set; }

        /// <summary>
        /// Gets or sets the calendar view.
        /// </summary>
        /// <value>The calendar view.</value>
        ViewSelection CalendarView { get; set; }

        /// <summary>
        /// The value carries no unit, so check what the engine reads it as before changing it.
        /// </summary>
        int SearchTimeout { get; set; }

        float FontSize { get; set; }

        string DefaultTemplate { get; set; }

        #endregion
    }

    /// <summary>
    /// This interface describes settings that the user can change and affect the way
    /// the backend works.
    /// </summary>
    public interface IResultColumn
    {
        /// <summary>
        /// One column of the search result list. Its content is chosen by SearchType.
        /// </summary>
        WellKnownSearchType SearchType { get; set; }
        bool Visible { get; set; }
        int Width { get; set; }
        bool IsStatus { get; set; }
    }
}
