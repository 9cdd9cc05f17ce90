/*
 * Builds named color themes and applies them to WinForms and DotNetBar controls. The constructor
 * fills a twenty-step gray table and one accent color, then copies those values into every role
 * property. The Light, Rainbow, RainbowDark and HighContrast builders then overwrite roles on top
 * of that Dark base. ApplyProfile for a form or container stores the profile as the shared static
 * active profile, styles the container and passes each child to a recursive walker that dispatches
 * by control type. Tool strips read colors through the ProfessionalColorTable overrides, which
 * UpdateToolstripControls wires up from the active profile, so it must run after ApplyProfile.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.Editors;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Schedule;
using EldaNix.Windows.Forms.BLF;
using TabControl = DevComponents.DotNetBar.TabControl;

namespace EldaNix.Windows.Forms.Rendering
{
    /// <summary>
    /// Holds one named color scheme and serves it in three ways. It is a ProfessionalColorTable for
    /// ToolStrip rendering, it provides DotNetBar tab schemes, and it supplies the role colors read
    /// by the ApplyProfile methods and IColorProfile controls. All predefined profiles start from
    /// the Dark defaults and override roles.
    /// </summary>
    public class ColorProfile : ProfessionalColorTable
    {
        #region Constants

        /// <summary>
        /// Each predefined builder passes one of these five names to the constructor. The
        /// parameterless constructor passes the literal "Dark", which has the same value as
        /// ColorProfileDark.
        /// </summary>
        public const string ColorProfileDark = "Dark";
        public const string ColorProfileLight = "Light";
        public const string ColorProfileRainbow = "Rainbow";
        public const string ColorProfileRainbowDark = "RainbowDark";
        /// <summary>
        /// Name is only a label. No code in this class compares a profile's Name with these
        /// constants, so a profile is chosen by reading Dark, Light, Rainbow, RainbowDark or
        /// HighContrast, not by its name.
        /// </summary>
        public const string ColorProfileHighContrast = "HighContrast";

        #endregion


        #region Private fields

        /// <summary>
        /// Backing store for ActiveProfile, shared by every form and control in the process. The
        /// form, BLFControl and UserControl overloads of ApplyProfile overwrite it. The leaf
        /// overloads, such as ApplyProfile(Button), leave it alone, so calling one of those with
        /// another profile does not change what UpdateToolstripControls paints.
        /// </summary>
        private static ColorProfile _activeProfile;

        #endregion


        #region Constructors

        /// <summary>
        /// The parameterless constructor gives the Dark profile.
        /// </summary>
        public ColorProfile() : this("Dark")
        {


        }

        /// <summary>
        /// The base table must be filled before ApplyDefaultColors. The defaults copy BaseColorN by
        /// value, since Color is a struct. Changing a BaseColorN later does not update roles
        /// already assigned from it.
        /// </summary>
        public ColorProfile(string name)
        {
            // SetupBaseColorTable and ApplyDefaultColors never read the name. Every name therefore
            // gets the same Dark colors until a builder overrides them: new ColorProfile("Light")
            // on its own still looks like Dark.
            Name = name;
            // If this call ran after ApplyDefaultColors, every role copied from a base color or
            // from SelectedColor would hold Color.Empty, because those properties are still unset
            // at that point.
            SetupBaseColorTable();
            ApplyDefaultColors();


        }

        #endregion


        #region Util functions

        /// <summary>
        /// A free-form label set by the constructor. Changing it later recolors nothing.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// This is expression-bodied, so each read goes to SystemFonts.MessageBoxFont again instead
        /// of returning a font stored in the profile.
        /// </summary>
        public Font DefaultFont => SystemFonts.MessageBoxFont;
        

        /// <summary>
        /// This is a gradient stop as a fraction of the gradient length: the second color starts
        /// about 74.6 percent along.
        /// </summary>
        public float FadedPanelColor2Position => 0.7459999918937683f;

        /// <summary>
        /// Header labels use the same font as everything else. No bold or larger size is derived
        /// here.
        /// </summary>
        public Font KeyValueContainerHeaderLabelFont => DefaultFont;
        /// <summary>
        /// Holds the same stop as FadedPanelColor2Position, so the second color of this gradient
        /// also starts about three quarters of the way along.
        /// </summary>
        public float CallWindowColor2Position => 0.7459999918937683f;

        /// <summary>
        /// These are getter-only and fixed at 1. Neither the predefined builders nor callers can
        /// change the schema grid and item border widths for a profile.
        /// </summary>
        public int SchemaHorizontalGridWidth => 1;
        public int SchemaVerticalGridWidth => 1;
        public int SchemaItemBorderWidth => 1;


        /// <summary>
        /// Writes the same table whatever the profile name. No predefined builder reassigns
        /// SelectedColor or any BaseColorN, so these values are identical in all five profiles, and
        /// a builder line that reads profile.BaseColorN gets these Dark grays.
        /// </summary>
        private void SetupBaseColorTable()
        {
            // The only non-gray entry of the table. Roles such as CalendarSelection,
            // CalendarPickerTodayBackground and ResultGridCellSelectionBackColor copy it, and
            // ApplyProfile(CalendarView) writes it directly into month view slot 10.
            SelectedColor = Color.FromArgb(103, 198, 250); //from Consumer palette


            //Creates the base color table
            BaseColor1 = Color.FromArgb(40, 40, 40); //#282828
            // Each gray has equal red, green and blue, so a single number names it in the comments
            // below. From BaseColor1 to BaseColor17 the value is 30 plus 10 times the index. For
            // example, BaseColor12 is 30 + 120 = 150.
            BaseColor2 = Color.FromArgb(50, 50, 50); //#323232
            BaseColor3 = Color.FromArgb(60, 60, 60); //#3C3C3C
            BaseColor4 = Color.FromArgb(70, 70, 70); //#464646
            BaseColor5 = Color.FromArgb(80, 80, 80); //#505050
            BaseColor6 = Color.FromArgb(90, 90, 90); //#5A5A5A
            BaseColor7 = Color.FromArgb(100, 100, 100); //#646464
            BaseColor8 = Color.FromArgb(110, 110, 110); //#6E6E6E
            BaseColor9 = Color.FromArgb(120, 120, 120); //#787878
            BaseColor10 = Color.FromArgb(130, 130, 130); //#828282
            BaseColor11 = Color.FromArgb(140, 140, 140); //#8C8C8C
            BaseColor12 = Color.FromArgb(150, 150, 150); //#969696
            BaseColor13 = Color.FromArgb(160, 160, 160); //#A0A0A0
            BaseColor14 = Color.FromArgb(170, 170, 170); //#AAAAAA
            BaseColor15 = Color.FromArgb(180, 180, 180); //#B4B4B4
            BaseColor16 = Color.FromArgb(190, 190, 190); //#BEBEBE
            BaseColor17 = Color.FromArgb(200, 200, 200); //#C8C8C8
            // The step widens to 20 here: BaseColor18 is 220 and BaseColor19 is 240. BaseColor20
            // returns to a step of 10 at 250, so the 30 + 10n rule stops holding from this entry
            // on.
            BaseColor18 = Color.FromArgb(220, 220, 220); //#DCDCDC
            BaseColor19 = Color.FromArgb(240, 240, 240); //#F0F0F0
            BaseColor20 = Color.FromArgb(250, 250, 250); //#FAFAFA



        }

        /// <summary>
        /// Fills every role from the Dark base table. The order matters where a role copies another
        /// role. PresenceBusyColor copies AbsenceActiveForeColor, and the ResultGridCell colors
        /// copy ResultGridFore and ResultGridBack. The source role must be assigned before the role
        /// that copies it.
        /// </summary>
        private void ApplyDefaultColors()
        {
            // Defines the defaults

            AboutDialogLogoBackGroundColor = BaseColor5;

            // A fixed red of 200,0,0 rather than a table entry. PresenceBusyColor copies it below,
            // and CallQueueBarColor3 and CallQueueListForeColorVip repeat the same literal.
            AbsenceActiveForeColor = Color.FromArgb(200, 0, 0);
            // Upcoming absences get 150 and expired absences get 180.
            AbsenceUpcomingForeColor = BaseColor12;
            AbsenceExpiredForeColor = BaseColor15;

            // In Dark the BLF panel and its selected tab are both 70. CreateTabColorSchemeForBlf
            // puts both into the presence tab scheme, so the selected presence tab has the same
            // fill as the panel under it.
            BlfControlBackGroundColor = BaseColor4;

            BlfSelectedTabBackColor = BaseColor4;
            BlfSelectedTabTextColor = BaseColor19;

            // The hover border, 70, matches the BLF panel color. The items fill with 150 from both
            // gradient roles and draw their text in 240.
            BlfItemHoverBorderColor = BaseColor4;
            BlfItemGradientBgOne = BaseColor12;
            BlfItemGradientBgTwo = BaseColor12;
            BlfItemForeColor = BaseColor19;

            // Tooltips are 110 with 240 text. The plain sidebar is 90, and the calendar sidebar
            // takes the accent color.
            BlfToolTipBackground = BaseColor8;
            BlfToolTipForeground = BaseColor19;
            BlfToolTipCalendarBackground = BaseColor10;
            BlfToolTipCalendarSidebar = SelectedColor;
            BlfToolTipSidebar = BaseColor6;


            // Button item text is 150 at rest and 240 when selected or hot.
            ButtonItemForeColor = BaseColor12;
            ButtonItemSelectedForeColor = BaseColor19;
            ButtonItemHotForeColor = BaseColor19;


            // Plain buttons in Dark have a 130 fill, 240 text and a 40 border.
            ButtonBackGround = BaseColor10;
            ButtonForeGround = BaseColor19;
            ButtonBorder = BaseColor1;
            ButtonCheckedBorder = BaseColor1;
            // ButtonHotBackGround feeds the ButtonSelected overrides that tool strip buttons use.
            // ButtonHotBackGround2 is the hover color of flat buttons in ApplyProfile(Button).
            // Both are 180 here.
            ButtonHotBackGround = BaseColor15;

            ButtonHotBackGround2 = BaseColor15;
            // The pressed fill, 200, serves both the ButtonPressed overrides and the
            // MouseDownBackColor of flat buttons.
            ButtonPressedBackGround = BaseColor17;


            // The calendar body is 70 with 240 text and a 130 border. CalendarBorder goes to day
            // and week view slot 0 and to month view slot 9.
            CalendarBackground = BaseColor4;
            CalendarForeground = BaseColor19;
            CalendarBorder = BaseColor10;

            // These five fill day and week view slots 4 to 8. Working hours are 240 and off hours
            // are 220, so off hours read slightly darker. Hour lines are 180 and half-hour lines
            // are 200.
            CalendarDayViewBackgroundDuringWork = BaseColor19;
            CalendarDayViewBackgroundOffWork = BaseColor18;
            CalendarDayViewHalfHourLine = BaseColor17;
            CalendarDayViewHourLine = BaseColor15;
            CalendarDayViewNextDay = BaseColor17;

            // Header text and header border are both 130 on a 220 background.
            CalendarHeaderBorder = BaseColor10;
            CalendarHeaderForeground = BaseColor10;
            CalendarHeaderBackground = BaseColor18;


            // The day-of-week header inverts the normal header: 220 text on 130. In
            // ApplyProfile(CalendarView) only the month view reads these three, in slots 0 to 2.
            CalendarDayOfWeekHeaderBorder = BaseColor10;
            CalendarDayOfWeekHeaderForeground = BaseColor18;
            CalendarDayOfWeekHeaderBackground = BaseColor10;

            // The time line uses the accent for both its background and its bottom border. They go
            // to day and week slots 20 and 21, and to month slots 4 and 3.
            CalendarTimeLineBackground = SelectedColor;
            CalendarTimeLineBottomBorder = SelectedColor;

            // The ruler background is 70, its text and indicator are 150, and its borders are 70.
            CalendarRulerBackground = BaseColor4;
            CalendarRulerForeground = BaseColor12;
            CalendarRulerIndicator = BaseColor12;
            CalendarRulerIndicatorBorder = BaseColor4;
            CalendarRulerTickBorder = BaseColor4;

            // Selection uses the accent color and is written to day and week slot 9.
            CalendarSelection = SelectedColor;

            // The current day header is accent with 220 text, and its border is also accent.
            CalendarCurrentDayHeaderBackground = SelectedColor;
            CalendarCurrentDayHeaderForeground = BaseColor18;
            CalendarCurrentDayBorder = SelectedColor;


            // Appointments are 190 with 40 text. The busy marker, 190,0,0, is one step darker than
            // the 200,0,0 absence red, and free time shows as 250.
            CalendarAppointmentBackground = BaseColor16;
            CalendarAppointmentForeground = BaseColor1;
            CalendarAppointmentBorder = BaseColor16;
            CalendarAppointmentTimeMarkerFree = BaseColor20;
            CalendarAppointmentTimeMarkerBusy = Color.FromArgb(190, 0, 0);
            CalendarAppointmentTimeMarkerOutOfOffice = Color.Purple;


            // The picker roles use only BaseColor3, 7, 8, 10, 15, 18 and 19 and the accent.
            // Markers, borders and most foregrounds are 60. Every predefined builder assigns these
            // same picker values again, so the picker looks alike in all five profiles.
            CalendarPickerAnnualMarkerBackground = BaseColor3;
            CalendarPickerAnnualMarkerBorder = BaseColor3;
            CalendarPickerAnnualMarkerForeground = BaseColor3;

            CalendarPickerDayBackground = BaseColor19;
            CalendarPickerDayBorder = BaseColor3;
            CalendarPickerDayForeground = BaseColor3;

            CalendarPickerDayLabelBackground = BaseColor8;
            CalendarPickerDayLabelBorder = BaseColor3;
            CalendarPickerDayLabelForeground = BaseColor19;

            CalendarPickerDayMarkerBackground = BaseColor3;
            CalendarPickerDayMarkerBorder = BaseColor3;
            CalendarPickerDayMarkerForeground = BaseColor3;


            CalendarPickerHeaderBackground = BaseColor15;
            CalendarPickerHeaderForeground = BaseColor3;

            CalendarPickerMonthlyMarkerBackground = BaseColor3;
            CalendarPickerMonthlyMarkerBorder = BaseColor3;
            CalendarPickerMonthlyMarkerForeground = BaseColor3;

            CalendarPickerNavigationBackground = BaseColor10;
            CalendarPickerNavigationForeground = BaseColor3;

            CalendarPickerSelectionBackground = BaseColor18;
            CalendarPickerSelectionBorder = BaseColor3;
            CalendarPickerSelectionForeground = BaseColor3;

            // Today is the only picker cell that uses the accent color, with 240 text.
            CalendarPickerTodayBackground = SelectedColor;
            CalendarPickerTodayBorder = SelectedColor;
            CalendarPickerTodayForeground = BaseColor19;

            CalendarPickerTrailingDayBackground = BaseColor18;
            CalendarPickerTrailingDayBorder = BaseColor3;
            CalendarPickerTrailingDayForeground = BaseColor3;

            CalendarPickerTrailingWeekendBackground = BaseColor7;
            CalendarPickerTrailingWeekendBorder = BaseColor3;
            CalendarPickerTrailingWeekendForeground = BaseColor19;

            CalendarPickerWeekOfYearBackground = BaseColor10;
            CalendarPickerWeekOfYearBorder = BaseColor3;
            CalendarPickerWeekOfYearForeground = BaseColor19;

            CalendarPickerWeekendBackground = BaseColor8;
            CalendarPickerWeekendBorder = BaseColor3;
            CalendarPickerWeekendForeground = BaseColor19;


            CalendarPickerWeeklyMarkerBackground = BaseColor10;
            CalendarPickerWeeklyMarkerBorder = BaseColor3;
            CalendarPickerWeeklyMarkerForeground = BaseColor19;


            // Call alerts use 80 for both background roles, 240 text, a 150 hot button and a 40
            // border.
            CallAlertBackColor1 = BaseColor5;
            CallAlertBackColor2 = BaseColor5
                       ;
            CallAlertForeColor = BaseColor19;
            CallAlertHotButtonColor = BaseColor12;
            CallAlertBorderColor = BaseColor1;


            // The bar is 70 with 220 text. ApplyProfile(Button) paints its two named buttons with
            // these same roles so they blend into the bar.
            CallAndSearchBarBackColor = BaseColor4;
            CallAndSearchBarForeColor = BaseColor18; //#dcdcdc

            // Three fixed queue colors: green, orange and the 200,0,0 red. The four other builders
            // assign these same three values again.
            CallQueueBarColor1 = Color.LimeGreen;
            CallQueueBarColor2 = Color.DarkOrange;
            CallQueueBarColor3 = Color.FromArgb(200, 0, 0);




            CallQueueHeaderBgColor = BaseColor8;
            CallQueueHeaderForeColor = BaseColor18;

            // Queue rows are 220 with 40 text, and selected rows are 170 with 40 text. Disabled
            // rows are 240 with 150 text.
            CallQueueListBackColor = BaseColor18; //#dcdcdc
            CallQueueListBackColorDisabled = BaseColor19;
            CallQueueListBackSelectedColor = BaseColor14; //#aaaaaa
            CallQueueListForeColor = BaseColor1;

            CallQueueListSelectedForeColor = BaseColor1;
            CallQueueListDisabledItemForeColor = BaseColor12;
            // VIP entries use the 200,0,0 red, or PaleVioletRed when disabled. Every builder
            // repeats these two values.
            CallQueueListForeColorVip = Color.FromArgb(200, 0, 0);
            CallQueueListDisabledItemForeColorVip = Color.PaleVioletRed;


            // All three call window background roles are 70, so the window is flat, with 220 text
            // and a 40 border.
            CallWindowBgColor = BaseColor4;
            CallWindowBgColor2 = BaseColor4;
            CallWindowBgColor3 = BaseColor4;
            CallWindowForeColor = BaseColor18;
            CallWindowBorderColor = BaseColor1;


            // Contact cards are 250 with 40 text. IsPredefinedContactCardForeColor matches this 40
            // text color through the Light and Rainbow profiles.
            ContactCardItemBackColor = BaseColor20; //#FAFAFA
            ContactCardItemForeColor = BaseColor1; //#282828
            ContactCardEditToolBarBackColor = BaseColor17; //#c8c8c8
            // Edit mode uses the accent color.
            ContactCardEditModeColor = SelectedColor;



            // Dialogs are 80 with 240 text. ApplyProfile(RadioButton) reads DialogForeColor.
            DialogBackColor = BaseColor5;
            DialogForeColor = BaseColor19; //#f0f0f0


            // Label cells are 150 with 40 text and a 40 border, and alternate rows are 120. No
            // predefined builder assigns these four, so all five profiles share these values.
            KeyValueContainerLabelBgColor = BaseColor12;
            KeyValueContainerItemAlternateBgColor = BaseColor9;
            KeyValueContainerLabelForeColor = BaseColor1;
            KeyValueContainerLabelBorderColor = BaseColor1;



            // Alternate list rows are 240. No predefined builder assigns this role either, so it
            // stays 240 in every profile.
            ListControlItemAlternateBgColor = BaseColor19; // #f0f0f0;


            // The menu strip is 40 with 240 text, while its drop-down items invert that to 40 text
            // on 240. MenuItemBackColor reaches the renderer as ToolStripDropDownBackground.
            MenuStripBgColor = BaseColor1; //#282828
            MenuStripBgColor2 = BaseColor1; //#282828
            MenuStripForeColor = BaseColor19; //#f0f0f0;
            MenuBorderColor = BaseColor1; // #282828

            MenuItemForeColor = BaseColor1; //#282828
            MenuItemBackColor = BaseColor19; //#f0f0f0
            MenuItemBorderColor = BaseColor1; //#282828


            // Highlighted items are 150 in both selected roles. MenuItemSelected, the solid fill,
            // reads only the first role.
            MenuItemSelectedColor = BaseColor12; //#969696
            MenuItemSelectedColor2 = BaseColor12; //#969696


            // Pressed items are 70 at all three gradient stops.
            MenuItemPressedColor = BaseColor4; //#464646
            MenuItemPressedColor2 = BaseColor4; //#464646
            MenuItemPressedColor3 = BaseColor4; //#464646

            // The image margin column is 150 at all three stops, in both the normal and the
            // revealed state, and so are the check backgrounds.
            MenuItemImageMargin = BaseColor12; //#969696
            MenuItemImageMargin2 = BaseColor12; //#969696
            MenuItemImageMargin3 = BaseColor12; //#969696


            MenuItemImageMarginRevealed = BaseColor12; //#969696
            MenuItemImageMarginRevealed2 = BaseColor12; //#969696
            MenuItemImageMarginRevealed3 = BaseColor12; //#969696


            MenuItemCheckBackColor = BaseColor12;
            MenuItemCheckPressedBackColor = BaseColor12;
            MenuItemCheckSelectedBackColor = BaseColor12;

            // This is 40, and both separator overrides read it.
            MenuItemSeparatorColor = BaseColor1;


            // Panels are 150 with 40 text and border. Form, UserControl, BLFControl, PanelEx and
            // PopupControl take PanelBackgroundColor1 as their background, and GroupPanel also
            // takes PanelBackgroundColor2.
            PanelBackgroundColor1 = BaseColor12; //#969696
            PanelBackgroundColor2 = BaseColor12; //#969696
            PanelBackgroundColor3 = BaseColor12; //#969696

            PanelForeColor = BaseColor1; //#282828
            PanelBorderColor = BaseColor1; //#282828


            // Idle is LimeGreen and away is 255,197,18. No predefined builder assigns a presence
            // color, so all five profiles share these values.
            PresenceIdleColor = Color.LimeGreen;
            PresenceAwayColor = Color.FromArgb(255, 197, 18);
            // Forwarding shows the same amber as away.
            PresenceFwdColor = PresenceAwayColor;
            // This copies the value, so a later change to AbsenceActiveForeColor does not follow
            // here.
            PresenceBusyColor = AbsenceActiveForeColor;


            // The queue bar is 70 with a 40 border and 220 text.
            QueueBarBackColor = BaseColor4;
            QueueBarBorderColor = BaseColor1;
            QueueBarForeColor = BaseColor18; //#dcdcdc

            // Grid rows are 40 on 250 with 180 grid lines, and headers are 40 on 150.
            ResultGridForeColor = BaseColor1; //#282828;
            ResultGridBackColor = BaseColor20; //#FAFAFA;
            ResultGridGridLineColor = BaseColor15; //#B4B4B4;
            ResultGridHeaderBackColor = BaseColor12; //#969696;
            ResultGridHeaderForeColor = BaseColor1; //#282828
            // These copy the grid colors already set above. Moving them above those lines would
            // copy Color.Empty.
            ResultGridCellForeColor = ResultGridForeColor;
            ResultGridCellBackColor = ResultGridBackColor;
            // The alternate-row pair copies the cell pair. In Dark, alternate rows are therefore
            // also 40 on 250 and show no striping.
            ResultGridCellForeAltColor = ResultGridCellForeColor;
            ResultGridCellBackAltColor = ResultGridCellBackColor;
            // Selected cells draw 40 text on the accent color.
            ResultGridCellSelectionForeColor = BaseColor1; //#282828;
            ResultGridCellSelectionBackColor = SelectedColor; //#67c6fa

            // Schema backgrounds are 150 with a 40 border and 60 grid lines. No predefined builder
            // assigns any Schema role, so these values, like the fixed widths of 1, are the same
            // in every profile.
            SchemaBackColorOne = BaseColor12; //#969696
            SchemaBackColorTwo = BaseColor12; //#969696
            SchemaBorderColor = BaseColor1; //#282828
            SchemaHorizontalGridColor = BaseColor3; //#3c3c3c
            SchemaVerticalGridColor = BaseColor3; //#3c3c3c

            // Titles, time line text and time marks are 80, item borders are 60, and the default
            // work time is 120.
            SchemaTitleColor = BaseColor5; //#505050
            SchemaTimeLineTextColor = BaseColor5; //#505050
            SchemaTimeMarkColor = BaseColor5; //#505050
            SchemaItemBorderColor = BaseColor3; //#3c3c3c
            SchemaItemDefaultWorkTimeColor = BaseColor9; //#787878
            

            // The settings header is 150 with 40 text and a 40 border.
            SettingsTopPanelBackColor = BaseColor12; //#969696
            SettingsTopPanelForeColor = BaseColor1; //#282828
            SettingsTopPanelBorderColor = BaseColor1; //#282828


            // The splitter background is 60 both normal and hot, and the grips and expand lines
            // are 150 in both states. Only the expand fill changes on hover, from 60 to 150.
            SplitterBackColor = BaseColor3; //#3c3c3c
            SplitterHotBackColor = BaseColor3; //#3c3c3c
            SplitterGripColor = BaseColor12; //#969696;
            SplitterHotGripColor = BaseColor12; //#969696;
            SplitterExpandLineColor = BaseColor12; //#969696;
            SplitterHotExpandLineColor = BaseColor12; //#969696;
            SplitterExpandFillColor = BaseColor3; //#3c3c3c;
            SplitterHotExpandFillColor = BaseColor12; //#969696;

            // The status bar is 70 at every stop with 240 text. StatusStripGradientBegin and
            // StatusStripGradientEnd read the first two roles.
            StatusBarBgColor = BaseColor4; //#464646
            StatusBarBgColor2 = BaseColor4; //#464646
            StatusBarBgColor3 = BaseColor4; //#464646
            StatusBarForeColor = BaseColor19; //#f0f0f0


            // Pages of a general TabControl fill with TabControlBackground, 150, through
            // ApplyProfile(TabControl). The tab strip behind the tabs is 110.
            TabControlBackground = BaseColor12; //#969696
            TabBackground = BaseColor8; //#6E6E6E
            TabBackground2 = BaseColor8; //#6E6E6E

            TabBorder = BaseColor1; //#282828

            // Idle tabs are 130 with a 110 border and 40 text. Hover keeps the 130 fill but
            // changes the border to 130 and the text to 240.
            TabItemBackground = BaseColor10; //#828282;
            TabItemBackground2 = BaseColor10; //#828282;
            TabItemBorder = BaseColor8; //#6E6E6E;
            TabItemBorderLight = BaseColor10; //#828282;
            TabItemBorderDark = BaseColor10; //#828282;
            TabItemHotBackground = BaseColor10; //#828282
            TabItemHotBackground2 = BaseColor10; //#828282
            TabItemHotBorder = BaseColor10; //#828282
            TabItemHotBorderLight = BaseColor10; //#828282
            TabItemHotBorderDark = BaseColor10; //#828282
            TabItemHotText = BaseColor19; //#f0f0f0
            // The selected tab is 150 with 40 text. That matches the 150 tab panel, so the
            // selected tab joins the panel below it.
            TabItemSelectedBackground = BaseColor12; //#969696
            TabItemSelectedBackground2 = BaseColor12; //#969696
            TabItemSelectedBorder = BaseColor12; //#969696
            TabItemSelectedBorderLight = BaseColor12; //#969696
            TabItemSelectedBorderDark = BaseColor12; //#969696
            TabItemSelectedText = BaseColor1; //#282828
            TabItemText = BaseColor1; //#282828

            TabPanelBackGround = BaseColor12; //#969696
            TabPanelBackGround2 = BaseColor12; //#969696
            TabPanelBorder = BaseColor1; //#282828


            // Text boxes are 240 with 40 text and an 80 border. The ComboBoxEx, ComboBox and
            // ListBox overloads use the same fill and text roles.
            TextBoxBackGround = BaseColor19; //#f0f0f0
            TextBoxForeGround = BaseColor1; //#282828;
            TextBoxBorder = BaseColor5; //#505050
            TextBoxHighlightColor1 = BaseColor1; //#282828
            TextBoxHighlightColor2 = BaseColor1; //#282828
            TextBoxHighlightColor3 = BaseColor1; //#282828

            // Tool strips have a 70 fill, a 40 border and 240 text. ToolStripBgColor2 reaches the
            // end stops of the panel, content panel and rafting gradients. All three fill roles
            // are 70 here.
            ToolStripBorderColor = BaseColor1; //#282828
            ToolStripBgColor = BaseColor4; //#464646
            ToolStripBgColor2 = BaseColor4; //#464646;
            ToolStripBgColor3 = BaseColor4; //#464646;
            ToolStripForeColor = BaseColor19; //#f0f0f0


            // The tree background is 220, with 60 lines and a 60 border.
            TreeViewBackColor = BaseColor18; //#dcdcdc
            TreeViewBorderColor = BaseColor3; //#3c3c3c;
            TreeViewLineColor = BaseColor3; //#3c3c3c;
            // User nodes are 40 on 220, and 40 on 180 when selected.
            TreeViewItemForeColor1 = BaseColor1; //#282828
            TreeViewItemForeColor2 = BaseColor5; //#505050
            TreeViewUserNodeBackColor = BaseColor18; //#dcdcdc
            TreeViewUserNodeForeColor = BaseColor1; //#282828
            TreeViewUserNodeBackColorExpanded = BaseColor18; //#dcdcdc
            TreeViewUserNodeForeColorExpanded = BaseColor1; //#282828
            TreeViewUserNodeBackColorSelected = BaseColor15; //#b4b4b4
            TreeViewUserNodeForeColorSelected = BaseColor1; //#282828
            TreeViewSystemNodeBackColor = BaseColor18; //#dcdcdc
            // System nodes use 100 text, lighter than the 40 of user nodes, and keep that color
            // when selected.
            TreeViewSystemNodeForeColor = BaseColor7; //#646464
            TreeViewSystemNodeBackColorExpanded = BaseColor18; //#dcdcdc
            TreeViewSystemNodeForeColorExpanded = BaseColor7; //#646464
            TreeViewSystemNodeBackColorSelected = BaseColor15; //#b4b4b4
            TreeViewSystemNodeForeColorSelected = BaseColor7;


            // The directory view is 220 with 90 text and a 200 border. Its list header inverts
            // that to 240 text on 130.
            UnifiedDirBackground = BaseColor18; //#dcdcdc
            UnifiedDirForeground = BaseColor6; //#5a5a5a
            UnifiedDirBorder = BaseColor17; //#c8c8c8
            UnifiedDirListHeaderBackground = BaseColor10; //#828282
            UnifiedDirListHeaderForeground = BaseColor19; //#f0f0f0

        }
        #endregion
        #region Override color table
        /// <summary>
        /// The overrides below map the ProfessionalColorTable gradient and border slots onto the
        /// profile roles. The stock renderer asks for begin, middle and end colors, and most of
        /// them get the same role here, which gives flat fills.
        /// </summary>
        public override Color MenuBorder => MenuBorderColor;
        /// <summary>
        /// Drop-down menus and their items take their borders from separate roles. Both are 40 in
        /// Dark.
        /// </summary>
        public override Color MenuItemBorder => MenuItemBorderColor;

        /// <summary>
        /// Begin and end come from separate roles. Every predefined profile sets them equal, so the
        /// menu bar never shows a gradient.
        /// </summary>
        public override Color MenuStripGradientBegin => MenuStripBgColor;
        public override Color MenuStripGradientEnd => MenuStripBgColor2;

        public override Color MenuItemSelectedGradientBegin => MenuItemSelectedColor;
        public override Color MenuItemSelectedGradientEnd => MenuItemSelectedColor2;
        /// <summary>
        /// The solid selected fill reads only MenuItemSelectedColor. MenuItemSelectedColor2 affects
        /// just the end of the gradient.
        /// </summary>
        public override Color MenuItemSelected => MenuItemSelectedColor;

        /// <summary>
        /// Each of the three pressed stops has its own role, and every predefined profile sets all
        /// three equal.
        /// </summary>
        public override Color MenuItemPressedGradientBegin => MenuItemPressedColor;
        public override Color MenuItemPressedGradientMiddle => MenuItemPressedColor2;
        public override Color MenuItemPressedGradientEnd => MenuItemPressedColor3;


        /// <summary>
        /// Each normal image margin stop comes from its own role. All five profiles set the three
        /// roles equal: 150 in Dark and 179 in Light.
        /// </summary>
        public override Color ImageMarginGradientBegin => MenuItemImageMargin;
        public override Color ImageMarginGradientMiddle => MenuItemImageMargin2;
        public override Color ImageMarginGradientEnd => MenuItemImageMargin3;

        /// <summary>
        /// The revealed margin follows the same pattern and has the same values as the normal
        /// margin in every predefined profile.
        /// </summary>
        public override Color ImageMarginRevealedGradientBegin => MenuItemImageMarginRevealed;
        public override Color ImageMarginRevealedGradientMiddle => MenuItemImageMarginRevealed2;
        public override Color ImageMarginRevealedGradientEnd => MenuItemImageMarginRevealed3;


        /// <summary>
        /// These are check mark backgrounds. RainbowDark is the only profile that gives the three
        /// states different colors.
        /// </summary>
        public override Color CheckBackground => MenuItemCheckBackColor;
        public override Color CheckPressedBackground => MenuItemCheckPressedBackColor;
        public override Color CheckSelectedBackground => MenuItemCheckSelectedBackColor;


        public override Color GripDark => GripDarkColor;
        public override Color GripLight => GripLightkColor;


        public override Color ToolStripGradientBegin => ToolStripBgColor;
        /// <summary>
        /// Tool strip gradient begin, middle and end all return ToolStripBgColor, so
        /// ToolStripBgColor2 and ToolStripBgColor3 have no effect on the strip body.
        /// </summary>
        public override Color ToolStripGradientEnd => ToolStripBgColor;
        public override Color ToolStripGradientMiddle => ToolStripBgColor;
        /// <summary>
        /// The border around tool strips, 40 in Dark.
        /// </summary>
        public override Color ToolStripBorder => ToolStripBorderColor;


        public override Color SeparatorDark => MenuItemSeparatorColor;


        /// <summary>
        /// Both separator lines use one color, so separators draw as a single solid line.
        /// </summary>
        public override Color SeparatorLight => MenuItemSeparatorColor;
        /// <summary>
        /// The panel behind tool strips and the content panel use a two-color gradient from
        /// ToolStripBgColor to ToolStripBgColor2. Every predefined profile sets the two equal, so
        /// the fill is flat.
        /// </summary>
        public override Color ToolStripPanelGradientBegin => ToolStripBgColor;
        public override Color ToolStripPanelGradientEnd => ToolStripBgColor2;

        public override Color ToolStripContentPanelGradientBegin => ToolStripBgColor;
        public override Color ToolStripContentPanelGradientEnd => ToolStripBgColor2;

        /// <summary>
        /// Status strips use a gradient from StatusBarBgColor to StatusBarBgColor2. The two are
        /// equal in every predefined profile.
        /// </summary>
        public override Color StatusStripGradientBegin => StatusBarBgColor;
        public override Color StatusStripGradientEnd => StatusBarBgColor2;


        /// <summary>
        /// The background of drop-down menus behind their items, taken from MenuItemBackColor: 240
        /// in Dark and 250 in Light.
        /// </summary>
        public override Color ToolStripDropDownBackground => MenuItemBackColor;
        /// <summary>
        /// Rafting containers use the same two stops as the tool strip panels.
        /// </summary>
        public override Color RaftingContainerGradientBegin => ToolStripBgColor;
        public override Color RaftingContainerGradientEnd => ToolStripBgColor2;

        /// <summary>
        /// The overflow button fills flat with ButtonBackGround at all three stops, which is 130 in
        /// Dark.
        /// </summary>
        public override Color OverflowButtonGradientBegin => ButtonBackGround;
        public override Color OverflowButtonGradientMiddle => ButtonBackGround;
        public override Color OverflowButtonGradientEnd => ButtonBackGround;

        /// <summary>
        /// A hovered tool strip button fills flat with ButtonHotBackGround, 180 in Dark, and its
        /// highlight uses the same color.
        /// </summary>
        public override Color ButtonSelectedGradientBegin => ButtonHotBackGround;
        public override Color ButtonSelectedGradientMiddle => ButtonHotBackGround;
        public override Color ButtonSelectedGradientEnd => ButtonHotBackGround;
        /// <summary>
        /// Every button border slot of this table reads ButtonCheckedBorder. ButtonBorder is read
        /// only by ApplyProfile(Button).
        /// </summary>
        public override Color ButtonSelectedBorder => ButtonCheckedBorder;
        public override Color ButtonSelectedHighlight => ButtonHotBackGround;
        public override Color ButtonSelectedHighlightBorder => ButtonCheckedBorder;
        public override Color ButtonPressedBorder => ButtonCheckedBorder;


        /// <summary>
        /// A checked button fills with the plain ButtonBackGround at begin, middle and end, so in
        /// Dark it is 130, like the overflow button.
        /// </summary>
        public override Color ButtonCheckedGradientBegin => ButtonBackGround;
        public override Color ButtonCheckedGradientEnd => ButtonBackGround;
        /// <summary>
        /// The pressed begin and end stops and the pressed highlight read ButtonPressedBackGround,
        /// which is 200 in Dark.
        /// </summary>
        public override Color ButtonPressedGradientBegin => ButtonPressedBackGround;
        public override Color ButtonPressedGradientEnd => ButtonPressedBackGround;

        public override Color ButtonPressedHighlight => ButtonPressedBackGround;
        public override Color ButtonPressedHighlightBorder => ButtonCheckedBorder;

        public override Color ButtonCheckedGradientMiddle => ButtonBackGround;
        public override Color ButtonPressedGradientMiddle => ButtonBackGround;
        public override Color ButtonCheckedHighlight => ButtonBackGround;
        public override Color ButtonCheckedHighlightBorder => ButtonCheckedBorder;

        #endregion

        #region Create color sets for DevComponents

        /// <summary>
        /// Returns a DotNetBar ColorScheme with library defaults. No profile colors are copied into
        /// it.
        /// </summary>
        private ColorScheme CreateColorScheme()
        {
            var scheme = new ColorScheme();

            return scheme;
        }



        /// <summary>
        /// Tab scheme for general tab controls. Selected border dark and light both take
        /// TabItemSelectedBorder, so TabItemSelectedBorderDark and TabItemSelectedBorderLight are
        /// not read here.
        /// </summary>
        private TabColorScheme CreateTabColorScheme()
        {
            // Both tab schemes use the Office2007Document style. The other values are copies of
            // the profile roles taken when this runs, so a later change to a role only takes
            // effect after TabColorScheme is read again.
            return new TabColorScheme
            {
                Style = eTabStripStyle.Office2007Document,


                TabBorder = TabBorder,
                TabItemBorder = TabItemBorder,
                TabItemBorderDark = TabItemBorderDark,
                TabItemBorderLight = TabItemBorderLight,
                TabItemSelectedBorder = TabItemSelectedBorder,
                TabItemSelectedBorderDark = TabItemSelectedBorder,
                TabItemSelectedBorderLight = TabItemSelectedBorder,
                TabItemHotBorder = TabItemHotBorder,

                TabBackground = TabBackground,
                TabBackground2 = TabBackground2,
                TabItemBackground = TabItemBackground,
                TabItemBackground2 = TabItemBackground2,
                TabItemHotBackground = TabItemHotBackground,
                TabItemHotBackground2 = TabItemHotBackground2,
                TabItemSelectedBackground = TabItemSelectedBackground,
                TabItemSelectedBackground2 = TabItemSelectedBackground2,
                TabItemText = TabItemText,
                TabItemSelectedText = TabItemSelectedText,
                TabItemHotText = TabItemHotText,
                TabPanelBackground = TabPanelBackGround,
                TabPanelBackground2 = TabPanelBackGround2,
                TabPanelBorder = TabPanelBorder,


            };
        }
        /// <summary>
        /// Same as the general tab scheme, except that the selected tab and the panel take the BLF
        /// colors. This is used for the presence tabs chosen in ApplyProfile(TabControl).
        /// </summary>
        private TabColorScheme CreateTabColorSchemeForBlf()
        {
            // This differs from CreateTabColorScheme in five values. Both selected backgrounds,
            // the selected text and both panel backgrounds come from the BLF roles. All borders
            // and the idle and hot tab colors are shared with the general scheme.
            return new TabColorScheme
            {
                Style = eTabStripStyle.Office2007Document,


                TabBorder = TabBorder,
                TabItemBorder = TabItemBorder,
                TabItemBorderDark = TabItemBorderDark,
                TabItemBorderLight = TabItemBorderLight,
                TabItemSelectedBorder = TabItemSelectedBorder,
                TabItemSelectedBorderDark = TabItemSelectedBorder,
                TabItemSelectedBorderLight = TabItemSelectedBorder,
                TabItemHotBorder = TabItemHotBorder,

                TabBackground = TabBackground,
                TabBackground2 = TabBackground2,
                TabItemBackground = TabItemBackground,
                TabItemBackground2 = TabItemBackground2,
                TabItemHotBackground = TabItemHotBackground,
                TabItemHotBackground2 = TabItemHotBackground2,
                TabItemSelectedBackground = BlfSelectedTabBackColor,
                TabItemSelectedBackground2 = BlfSelectedTabBackColor,
                TabItemText = TabItemText,
                TabItemSelectedText = BlfSelectedTabTextColor,
                TabItemHotText = TabItemHotText,
                TabPanelBackground = BlfControlBackGroundColor,
                TabPanelBackground2 = BlfControlBackGroundColor,
                TabPanelBorder = TabPanelBorder,


            };
        }

        #endregion
        #region Util functions

        /// <summary>
        /// Each read builds a new scheme object from the current property values.
        /// </summary>
        public ColorScheme ColorScheme => CreateColorScheme();
        public TabColorScheme TabColorSchemeForBlf => CreateTabColorSchemeForBlf();
        public TabColorScheme TabColorScheme => CreateTabColorScheme();
        #endregion
        #region Properties

        /// <summary>
        /// SetupBaseColorTable sets this once. Month view slot 10 reads it directly, so every
        /// predefined profile shows the same accent there.
        /// </summary>
        public Color SelectedColor { get; set; }
        // Base colors
        public Color BaseColor1 { get; set; }
        public Color BaseColor2 { get; set; }
        public Color BaseColor3 { get; set; }
        public Color BaseColor4 { get; set; }
        public Color BaseColor5 { get; set; }
        public Color BaseColor6 { get; set; }
        public Color BaseColor7 { get; set; }
        public Color BaseColor8 { get; set; }
        public Color BaseColor9 { get; set; }
        public Color BaseColor10 { get; set; }
        public Color BaseColor11 { get; set; }
        public Color BaseColor12 { get; set; }
        public Color BaseColor13 { get; set; }
        public Color BaseColor14 { get; set; }
        public Color BaseColor15 { get; set; }
        public Color BaseColor16 { get; set; }
        public Color BaseColor17 { get; set; }
        public Color BaseColor18 { get; set; }
        public Color BaseColor19 { get; set; }
        public Color BaseColor20 { get; set; }
        public Color AboutDialogLogoBackGroundColor { get; set; }
        /// <summary>
        /// Read only by ApplyProfile(Button), as the flat border color of normal buttons.
        /// </summary>
        public Color ButtonBorder { get; set; }
        /// <summary>
        /// The border color for every tool strip button state in the ProfessionalColorTable
        /// overrides.
        /// </summary>
        public Color ButtonCheckedBorder { get; set; }
        /// <summary>
        /// The fill of Button and ButtonX, and of the tool strip overflow and checked buttons.
        /// </summary>
        public Color ButtonBackGround { get; set; }
        public Color ButtonForeGround { get; set; }
        /// <summary>
        /// The tool strip hover fill, read by the ButtonSelected overrides.
        /// </summary>
        public Color ButtonHotBackGround { get; set; }
        /// <summary>
        /// The hover fill of flat Buttons outside the bar in ApplyProfile(Button). HighContrast is
        /// the only builder that sets it, so the other profiles keep the Dark value of 180.
        /// </summary>
        public Color ButtonHotBackGround2 { get; set; }

        /// <summary>
        /// Shared by the tool strip pressed stops and by the MouseDownBackColor of flat Buttons.
        /// </summary>
        public Color ButtonPressedBackGround { get; set; }

        public Color ButtonItemForeColor { get; set; }

        public Color ButtonItemSelectedForeColor { get; set; }

        public Color ButtonItemHotForeColor { get; set; }

        public Color CallAlertBackColor1 { get; set; }

        public Color CallAlertBackColor2 { get; set; }


        public Color CallAlertForeColor { get; set; }
        public Color CallAlertBorderColor { get; set; }
        public Color CallAlertHotButtonColor { get; set; }

        public Color CallQueueBarColor1 { get; set; }

        public Color CallQueueBarColor2 { get; set; }

        public Color CallQueueBarColor3 { get; set; }

        /// <summary>
        /// Read by ApplyProfile(RadioButton).
        /// </summary>
        public Color DialogForeColor { get; set; }

        public Color DialogBackColor { get; set; }

        public Color QueueBarBackColor { get; set; }

        public Color QueueBarBorderColor { get; set; }

        public Color QueueBarForeColor { get; set; }

        /// <summary>
        /// IsPredefinedContactCardForeColor compares a color against this role on the active
        /// profile and on the predefined profiles.
        /// </summary>
        public Color ContactCardItemForeColor { get; set; }

        public Color ContactCardItemBackColor { get; set; }

        public Color ContactCardEditModeColor { get; set; }

        public Color ContactCardEditToolBarBackColor { get; set; }

        /// <summary>
        /// The TextBox, ComboBox, ComboBoxEx and ListBox overloads read this together with
        /// TextBoxForeGround.
        /// </summary>
        public Color TextBoxBackGround { get; set; }

        public Color TextBoxForeGround { get; set; }

        public Color TextBoxBorder { get; set; }

        public Color TextBoxHighlightColor1 { get; set; }

        public Color TextBoxHighlightColor2 { get; set; }

        public Color TextBoxHighlightColor3 { get; set; }


        /// <summary>
        /// The tab roles from here to TabPanelBorder are copied into a new TabColorScheme each time
        /// TabColorScheme or TabColorSchemeForBlf is read.
        /// </summary>
        public Color TabBorder { get; set; }
        public Color TabItemBorder { get; set; }
        public Color TabItemBorderLight { get; set; }
        public Color TabItemBorderDark { get; set; }
        /// <summary>
        /// Feeds the selected border and both its dark and light slots in both tab schemes.
        /// </summary>
        public Color TabItemSelectedBorder { get; set; }
        public Color TabItemSelectedBorderLight { get; set; }
        public Color TabItemSelectedBorderDark { get; set; }
        public Color TabItemHotBorder { get; set; }
        public Color TabItemHotBorderLight { get; set; }
        public Color TabItemHotBorderDark { get; set; }
        /// <summary>
        /// Not part of either tab scheme. ApplyProfile(TabControl) writes it into both background
        /// colors of each general TabControlPanel page.
        /// </summary>
        public Color TabControlBackground { get; set; }
        public Color TabBackground { get; set; }
        public Color TabBackground2 { get; set; }
        public Color TabItemBackground { get; set; }
        public Color TabItemBackground2 { get; set; }
        public Color TabItemHotBackground { get; set; }
        public Color TabItemHotBackground2 { get; set; }
        public Color TabItemSelectedBackground { get; set; }
        public Color TabItemSelectedBackground2 { get; set; }
        public Color TabItemText { get; set; }
        public Color TabItemSelectedText { get; set; }
        public Color TabItemHotText { get; set; }
        /// <summary>
        /// Maps to the scheme's TabPanelBackground. In the BLF scheme, BlfControlBackGroundColor
        /// takes its place.
        /// </summary>
        public Color TabPanelBackGround { get; set; }
        public Color TabPanelBackGround2 { get; set; }
        public Color TabPanelBorder { get; set; }

        /// <summary>
        /// The begin stop of the menu bar gradient. MenuStripBgColor2 is the end stop.
        /// </summary>
        public Color MenuStripBgColor { get; set; }

        public Color MenuStripBgColor2 { get; set; }

        public Color MenuStripForeColor { get; set; }

        /// <summary>
        /// The border drawn around drop-down menus, through the MenuBorder override.
        /// </summary>
        public Color MenuBorderColor { get; set; }
        public Color MenuItemForeColor { get; set; }

        /// <summary>
        /// The drop-down menu background, through ToolStripDropDownBackground.
        /// </summary>
        public Color MenuItemBackColor { get; set; }
        public Color MenuItemBorderColor { get; set; }

        public Color MenuItemSelectedColor { get; set; }

        public Color MenuItemSelectedColor2 { get; set; }


        public Color MenuItemPressedColor { get; set; }

        public Color MenuItemPressedColor2 { get; set; }

        public Color MenuItemPressedColor3 { get; set; }

        public Color MenuItemImageMargin { get; set; }

        public Color MenuItemImageMargin2 { get; set; }

        public Color MenuItemImageMargin3 { get; set; }


        public Color MenuItemImageMarginRevealed { get; set; }

        public Color MenuItemImageMarginRevealed2 { get; set; }

        public Color MenuItemImageMarginRevealed3 { get; set; }

        public Color MenuItemCheckBackColor { get; set; }
        public Color MenuItemCheckPressedBackColor { get; set; }
        public Color MenuItemCheckSelectedBackColor { get; set; }

        /// <summary>
        /// Both separator lines read this one role.
        /// </summary>
        public Color MenuItemSeparatorColor { get; set; }

        /// <summary>
        /// ApplyProfile(ExpandableSplitter) writes it to both BackColor and BackColor2, so the
        /// splitter fills flat.
        /// </summary>
        public Color SplitterBackColor { get; set; }

        public Color SplitterHotBackColor { get; set; }

        /// <summary>
        /// Written to all four grip slots: normal and hot, dark and light.
        /// </summary>
        public Color SplitterGripColor { get; set; }

        public Color SplitterHotGripColor { get; set; }


        public Color SplitterExpandLineColor { get; set; }

        public Color SplitterHotExpandLineColor { get; set; }

        public Color SplitterExpandFillColor { get; set; }

        public Color SplitterHotExpandFillColor { get; set; }

        public Color ToolStripBorderColor { get; set; }
        /// <summary>
        /// The begin stop of the tool strip, panel, content panel and rafting gradients. It is also
        /// the middle and end stop of the strip itself.
        /// </summary>
        public Color ToolStripBgColor { get; set; }
        /// <summary>
        /// The end stop of the panel, content panel and rafting gradients.
        /// </summary>
        public Color ToolStripBgColor2 { get; set; }

        public Color ToolStripBgColor3 { get; set; }

        /// <summary>
        /// UpdateToolstripControls sets this as the ForeColor of each ToolStrip.
        /// </summary>
        public Color ToolStripForeColor { get; set; }

        public Color TreeViewBackColor { get; set; }

        public Color TreeViewItemForeColor1 { get; set; }

        public Color TreeViewItemForeColor2 { get; set; }

        public Color TreeViewBorderColor { get; set; }

        public Color TreeViewLineColor { get; set; }

        public Color TreeViewSystemNodeBackColor { get; set; }

        public Color TreeViewSystemNodeForeColor { get; set; }

        public Color TreeViewSystemNodeBackColorSelected { get; set; }

        public Color TreeViewSystemNodeForeColorSelected { get; set; }

        public Color TreeViewSystemNodeBackColorExpanded { get; set; }

        public Color TreeViewSystemNodeForeColorExpanded { get; set; }

        public Color TreeViewUserNodeBackColor { get; set; }

        public Color TreeViewUserNodeForeColor { get; set; }

        public Color TreeViewUserNodeBackColorSelected { get; set; }

        public Color TreeViewUserNodeForeColorSelected { get; set; }

        public Color TreeViewUserNodeBackColorExpanded { get; set; }

        public Color TreeViewUserNodeForeColorExpanded { get; set; }

        /// <summary>
        /// Read as StatusStripGradientBegin. StatusBarBgColor2 is the end stop.
        /// </summary>
        public Color StatusBarBgColor { get; set; }

        public Color StatusBarBgColor2 { get; set; }

        public Color StatusBarBgColor3 { get; set; }


        public Color StatusBarForeColor { get; set; }

        /// <summary>
        /// The back color of the two named bar buttons in ApplyProfile(Button). When those buttons
        /// are flat, it is also their hover and pressed color.
        /// </summary>
        public Color CallAndSearchBarBackColor { get; set; }

        public Color CallAndSearchBarForeColor { get; set; }

        /// <summary>
        /// The background of forms, UserControls, BLFControls, PanelEx and PopupControl, and the
        /// first GroupPanel background color.
        /// </summary>
        public Color PanelBackgroundColor1 { get; set; }

        /// <summary>
        /// The second GroupPanel background color.
        /// </summary>
        public Color PanelBackgroundColor2 { get; set; }

        public Color PanelBackgroundColor3 { get; set; }

        /// <summary>
        /// The text color for containers, labels, check boxes, IntegerInput, ItemPanel and
        /// GroupPanel.
        /// </summary>
        public Color PanelForeColor { get; set; }

        /// <summary>
        /// The PopupControl border and both GroupPanel border colors.
        /// </summary>
        public Color PanelBorderColor { get; set; }

        public Color SettingsTopPanelBackColor { get; set; }


        public Color SettingsTopPanelForeColor { get; set; }

        public Color SettingsTopPanelBorderColor { get; set; }
        public Color KeyValueContainerLabelBgColor { get; set; }


        public Color KeyValueContainerLabelForeColor { get; set; }

        public Color KeyValueContainerLabelBorderColor { get; set; }

        public Color KeyValueContainerItemAlternateBgColor { get; set; }
        public Color ListControlItemAlternateBgColor { get; set; }

        public Color CallQueueHeaderBgColor { get; set; }

        public Color CallQueueHeaderForeColor { get; set; }

        public Color CallQueueListForeColor { get; set; }
        public Color CallQueueListForeColorVip { get; set; }

        public Color CallQueueListBackColor { get; set; }

        public Color CallQueueListBackColorDisabled { get; set; }


        public Color CallQueueListBackSelectedColor { get; set; }
        public Color CallQueueListSelectedForeColor { get; set; }

        public Color CallQueueListDisabledItemForeColor { get; set; }

        public Color CallQueueListDisabledItemForeColorVip { get; set; }

        public Color CallWindowBgColor { get; set; }

        public Color CallWindowBgColor2 { get; set; }

        public Color CallWindowBgColor3 { get; set; }

        public Color CallWindowForeColor { get; set; }

        public Color CallWindowBorderColor { get; set; }

        public Color BlfItemHoverBorderColor { get; set; }

        public Color BlfItemGradientBgOne { get; set; }

        public Color BlfItemGradientBgTwo { get; set; }

        public Color BlfItemForeColor { get; set; }

        /// <summary>
        /// The panel color of the presence tabs. It is the BLF scheme's panel background and the
        /// page fill that ApplyProfile(TabControl) uses for those tabs.
        /// </summary>
        public Color BlfControlBackGroundColor { get; set; }

        /// <summary>
        /// The fill of the selected presence tab, at both stops, in the BLF tab scheme.
        /// </summary>
        public Color BlfSelectedTabBackColor { get; set; }

        /// <summary>
        /// The text of the selected presence tab in the BLF tab scheme.
        /// </summary>
        public Color BlfSelectedTabTextColor { get; set; }

        public Color BlfToolTipBackground { get; set; }
        public Color BlfToolTipCalendarBackground { get; set; }

        public Color BlfToolTipForeground { get; set; }
        public Color BlfToolTipSidebar { get; set; }
        public Color BlfToolTipPresenceSidebar { get; set; }
        public Color BlfToolTipCalendarSidebar { get; set; }
        public Color SchemaBackColorOne { get; set; }

        public Color SchemaBackColorTwo { get; set; }

        public Color SchemaBorderColor { get; set; }

        public Color SchemaHorizontalGridColor { get; set; }

        public Color SchemaVerticalGridColor { get; set; }

        public Color SchemaTitleColor { get; set; }


        public Color SchemaTimeLineTextColor { get; set; }

        public Color SchemaTimeMarkColor { get; set; }

        public Color SchemaItemBorderColor { get; set; }

        public Color SchemaItemDefaultWorkTimeColor { get; set; }


        public Color AbsenceActiveForeColor { get; set; }

        public Color AbsenceUpcomingForeColor { get; set; }

        public Color AbsenceExpiredForeColor { get; set; }

        public Color ResultGridBackColor { get; set; }

        public Color ResultGridForeColor { get; set; }

        public Color ResultGridGridLineColor { get; set; }

        public Color ResultGridCellBackColor { get; set; }

        public Color ResultGridCellBackAltColor { get; set; }

        public Color ResultGridCellForeAltColor { get; set; }

        public Color ResultGridCellForeColor { get; set; }

        public Color ResultGridCellSelectionBackColor { get; set; }

        public Color ResultGridCellSelectionForeColor { get; set; }

        public Color ResultGridHeaderForeColor { get; set; }

        public Color ResultGridHeaderBackColor { get; set; }
        public Color UnifiedDirBackground { get; set; }
        public Color UnifiedDirForeground { get; set; }
        public Color UnifiedDirBorder { get; set; }
        public Color UnifiedDirListHeaderBackground { get; set; }
        public Color UnifiedDirListHeaderForeground { get; set; }

        //Calendar View colors:
        public Color CalendarBackground { get; set; }

        /// <summary>
        /// In ApplyProfile(CalendarView), this reaches month view slot 5 and nothing else.
        /// </summary>
        public Color CalendarForeground { get; set; }

        /// <summary>
        /// Day and week view slot 0, and month view slot 9.
        /// </summary>
        public Color CalendarBorder { get; set; }

        /// <summary>
        /// Day and week view slot 9.
        /// </summary>
        public Color CalendarSelection { get; set; }

        /// <summary>
        /// Day and week view slot 19, and month view slot 21.
        /// </summary>
        public Color CalendarCurrentDayHeaderBackground { get; set; }

        public Color CalendarCurrentDayHeaderForeground { get; set; }

        /// <summary>
        /// Day and week view slot 17, and month view slot 19.
        /// </summary>
        public Color CalendarCurrentDayBorder { get; set; }


        /// <summary>
        /// Day and week view slot 20, and month view slot 4.
        /// </summary>
        public Color CalendarTimeLineBackground { get; set; }

        /// <summary>
        /// Day and week view slot 21, and month view slot 3.
        /// </summary>
        public Color CalendarTimeLineBottomBorder { get; set; }


        /// <summary>
        /// Day and week view slot 2, and month view slot 7.
        /// </summary>
        public Color CalendarHeaderBackground { get; set; }

        /// <summary>
        /// Day and week view slot 1, and month view slot 8.
        /// </summary>
        public Color CalendarHeaderForeground { get; set; }

        /// <summary>
        /// Day and week view slot 3, and month view slot 6.
        /// </summary>
        public Color CalendarHeaderBorder { get; set; }


        /// <summary>
        /// Month view slot 1.
        /// </summary>
        public Color CalendarDayOfWeekHeaderBackground { get; set; }

        /// <summary>
        /// Month view slot 2.
        /// </summary>
        public Color CalendarDayOfWeekHeaderForeground { get; set; }

        /// <summary>
        /// Month view slot 0.
        /// </summary>
        public Color CalendarDayOfWeekHeaderBorder { get; set; }

        /// <summary>
        /// Day and week view slot 4, and month view slot 11.
        /// </summary>
        public Color CalendarDayViewBackgroundDuringWork { get; set; }

        /// <summary>
        /// Day and week view slot 6.
        /// </summary>
        public Color CalendarDayViewBackgroundOffWork { get; set; }
        /// <summary>
        /// Day and week view slot 7.
        /// </summary>
        public Color CalendarDayViewHourLine { get; set; }
        /// <summary>
        /// Day and week view slot 8.
        /// </summary>
        public Color CalendarDayViewHalfHourLine { get; set; }
        /// <summary>
        /// Day and week view slot 5, and month view slots 12 and 16.
        /// </summary>
        public Color CalendarDayViewNextDay { get; set; }

        //Calendar Date time ruler (left hand side)
        public Color CalendarRulerBackground { get; set; }

        public Color CalendarRulerForeground { get; set; }
        public Color CalendarRulerBorder { get; set; }
        public Color CalendarRulerIndicator { get; set; }
        public Color CalendarRulerIndicatorBorder { get; set; }
        public Color CalendarRulerTickBorder { get; set; }

        //Calendar appointment colors ( for appointment items )
        public Color CalendarAppointmentBackground { get; set; }

        public Color CalendarAppointmentForeground { get; set; }
        public Color CalendarAppointmentBorder { get; set; }
        public Color CalendarAppointmentTimeMarkerFree { get; set; }
        public Color CalendarAppointmentTimeMarkerBusy { get; set; }
        public Color CalendarAppointmentTimeMarkerOutOfOffice { get; set; }

        //Calendar date picker info
        public Color CalendarPickerHeaderBackground { get; set; }

        public Color CalendarPickerHeaderForeground { get; set; }
        public Color CalendarPickerNavigationBackground { get; set; }


        public Color CalendarPickerNavigationForeground { get; set; }

        public Color CalendarPickerAnnualMarkerBackground { get; set; }

        public Color CalendarPickerAnnualMarkerForeground { get; set; }

        public Color CalendarPickerAnnualMarkerBorder { get; set; }

        public Color CalendarPickerDayBackground { get; set; }

        public Color CalendarPickerDayForeground { get; set; }

        public Color CalendarPickerDayBorder { get; set; }

        public Color CalendarPickerDayLabelBackground { get; set; }

        public Color CalendarPickerDayLabelForeground { get; set; }

        public Color CalendarPickerDayLabelBorder { get; set; }

        public Color CalendarPickerDayMarkerBackground { get; set; }

        public Color CalendarPickerDayMarkerForeground { get; set; }

        public Color CalendarPickerDayMarkerBorder { get; set; }


        public Color CalendarPickerMonthlyMarkerBackground { get; set; }

        public Color CalendarPickerMonthlyMarkerForeground { get; set; }

        public Color CalendarPickerMonthlyMarkerBorder { get; set; }

        public Color CalendarPickerSelectionBackground { get; set; }

        public Color CalendarPickerSelectionForeground { get; set; }

        public Color CalendarPickerSelectionBorder { get; set; }

        public Color CalendarPickerTodayBackground { get; set; }

        public Color CalendarPickerTodayForeground { get; set; }

        public Color CalendarPickerTodayBorder { get; set; }

        public Color CalendarPickerTrailingDayBackground { get; set; }

        public Color CalendarPickerTrailingDayForeground { get; set; }
        public Color CalendarPickerTrailingDayBorder { get; set; }

        public Color CalendarPickerTrailingWeekendBackground { get; set; }

        public Color CalendarPickerTrailingWeekendForeground { get; set; }
        public Color CalendarPickerTrailingWeekendBorder { get; set; }

        public Color CalendarPickerWeekendBackground { get; set; }

        public Color CalendarPickerWeekendForeground { get; set; }
        public Color CalendarPickerWeekendBorder { get; set; }


        public Color CalendarPickerWeeklyMarkerBackground { get; set; }

        public Color CalendarPickerWeeklyMarkerForeground { get; set; }

        public Color CalendarPickerWeeklyMarkerBorder { get; set; }

        public Color CalendarPickerWeekOfYearBackground { get; set; }

        public Color CalendarPickerWeekOfYearForeground { get; set; }

        public Color CalendarPickerWeekOfYearBorder { get; set; }


        public Color GripDarkColor { get; set; }
        public Color GripLightkColor { get; set; }

        public Color PresenceIdleColor { get; set; }

        public Color PresenceAwayColor { get; set; }

        public Color PresenceBusyColor { get; set; }

        public Color PresenceFwdColor { get; set; }

        #endregion

        /// <summary>
        /// The Dark profile is created lazily on first read if ApplyProfile has not set one yet.
        /// The first ApplyProfile call replaces it.
        /// </summary>
        public static ColorProfile ActiveProfile => _activeProfile ?? (_activeProfile = new ColorProfile(ColorProfileDark));

        /// <summary>
        /// Applies a profile to a whole form: the form's own colors and font first, then every
        /// child control through ControlTraverser. The profile becomes the active one before
        /// anything is painted. Controls that read ActiveProfile while they restyle therefore
        /// already see the new colors.
        /// </summary>
        public static void ApplyProfile(Form form, ref ColorProfile profile)
        {
            // This must stay before the traversal. IColorProfile controls and
            // UpdateToolstripControls read ActiveProfile rather than the profile passed in.
            _activeProfile = profile;

            // Layout is suspended so that the many color and font assignments below lay out once,
            // in ResumeLayout(true), rather than once per property.
            form.SuspendLayout();
            // The form gets the panel roles. In Dark that is 150 background with 40 text, and in
            // Light it is 234 with 40.
            form.BackColor = profile.PanelBackgroundColor1;
            form.ForeColor = profile.PanelForeColor;
            // DefaultFont is SystemFonts.MessageBoxFont. Every surface themed here therefore uses
            // the system message box font, not a per-profile font.
            form.Font = profile.DefaultFont;

            // Only direct children are listed here. ControlTraverser recurses into deeper levels
            // itself.
            foreach (Control c in form.Controls)
            {
                // The profile is handed on by ref, and the overloads shown here only read it.
                ControlTraverser(c, ref profile);
            }

            form.ResumeLayout(true);
        }

        /// <summary>
        /// Overload for BLFControl&lt;T&gt;. It is the same as the form version, but it also passes
        /// the profile to the control's own context menu when that menu implements IColorProfile.
        /// The form and UserControl overloads leave that to ControlTraverser, which only visits
        /// children.
        /// </summary>
        public static void ApplyProfile<T>(BLFControl<T> control, ref ColorProfile profile)
        {
            // Like the form overload, this replaces the shared active profile. Styling a single
            // BLF control therefore switches ActiveProfile for the whole application.
            _activeProfile = profile;

            control.SuspendLayout();
            control.BackColor = profile.PanelBackgroundColor1;
            control.ForeColor = profile.PanelForeColor;
            control.Font = profile.DefaultFont;

            // The is test is false when ContextMenuStrip is null, so a control without a context
            // menu needs no separate null check.
            if (control.ContextMenuStrip is IColorProfile)
            {
                var colorProfileControl = (IColorProfile) control.ContextMenuStrip;
                // Controls that set IgnoreProfileChanges keep their own colors and are skipped.
                if (!colorProfileControl.IgnoreProfileChanges)
                {
                    colorProfileControl.ColorProfileChanged(profile);
                }
            }

            // As in the form overload, only direct children are listed, and ControlTraverser
            // handles deeper levels.
            foreach (Control c in control.Controls)
            {
                ControlTraverser(c, ref profile);
            }

            control.ResumeLayout(true);
        }

        /// <summary>
        /// Overload for a plain UserControl. It sets the active profile, colors the control itself
        /// and walks its children. Its own context menu is not visited here.
        /// </summary>
        public static void ApplyProfile(UserControl control, ref ColorProfile profile)
        {
            // This also replaces the shared active profile, so any UserControl styled this way
            // decides what later UpdateToolstripControls calls paint.
            _activeProfile = profile;


            control.SuspendLayout();
            control.BackColor = profile.PanelBackgroundColor1;
            control.ForeColor = profile.PanelForeColor;
            control.Font = profile.DefaultFont;

            foreach (Control c in control.Controls)
            {
                ControlTraverser(c, ref profile);
            }
            control.ResumeLayout(true);

        }

        /// <summary>
        /// ComboBoxEx is switched to VS2005 style before the colors are set, so the DotNetBar style
        /// does not paint over BackColor and ForeColor.
        /// </summary>
        public static void ApplyProfile(ComboBoxEx box, ref ColorProfile profile)
        {
            box.SuspendLayout();

            box.Style = eDotNetBarStyle.VS2005;
            // Both combo overloads and the list box overload take the text box roles. In Light, a
            // combo therefore shows 40 text on 250.
            box.BackColor = profile.TextBoxBackGround;
            box.ForeColor = profile.TextBoxForeGround;
            box.Font = profile.DefaultFont;
            box.ResumeLayout(true);
        }

        /// <summary>
        /// A plain WinForms combo needs no style switch, so only its colors and font are set.
        /// </summary>
        public static void ApplyProfile(ComboBox box, ref ColorProfile profile)
        {
            box.SuspendLayout();

            box.BackColor = profile.TextBoxBackGround;
            box.ForeColor = profile.TextBoxForeGround;
            box.Font = profile.DefaultFont;
            box.ResumeLayout(true);
        }

        /// <summary>
        /// List boxes get the same fill, text and font as combo boxes.
        /// </summary>
        public static void ApplyProfile(ListBox box, ref ColorProfile profile)
        {
            box.SuspendLayout();

            box.BackColor = profile.TextBoxBackGround;
            box.ForeColor = profile.TextBoxForeGround;
            box.Font = profile.DefaultFont;
            box.ResumeLayout(true);
        }

        /// <summary>
        /// TextBox gets only colors. Its font is left as is, unlike the combo and list box
        /// overloads.
        /// </summary>
        public static void ApplyProfile(TextBox box, ref ColorProfile profile)
        {
            box.SuspendLayout();
            box.BackColor = profile.TextBoxBackGround;
            box.ForeColor = profile.TextBoxForeGround;
            box.ResumeLayout(true);
        }

        /// <summary>
        /// PopupControl takes a two-color background. Both ends get PanelBackgroundColor1, which
        /// gives a flat fill.
        /// </summary>
        public static void ApplyProfile(PopupControl popup, ref ColorProfile profile)
        {
            popup.SuspendLayout();
            // ControlTraverser has no PopupControl branch, so a popup is only styled when this
            // overload is called for it directly.
            popup.BorderColor = profile.PanelBorderColor;
            popup.BackColor = profile.PanelBackgroundColor1;
            popup.BackColor2 = profile.PanelBackgroundColor1;
            popup.ForeColor = profile.PanelForeColor;
            popup.Font = profile.DefaultFont;
            popup.ResumeLayout(true);
        }


        /// <summary>
        /// Styles a WinForms Button. Two buttons, found by their Name, are styled to merge into the
        /// call-and-search bar instead of using the normal button colors. Renaming those controls
        /// moves them back to the default button look.
        /// </summary>
        public static void ApplyProfile(Button btn, ref ColorProfile profile)
        {
            btn.SuspendLayout();

            // This compares Name with ordinal, case-sensitive string equality. Any other name
            // takes the normal button branch.
            var isCallAndSearchBarButton = btn.Name == "CallAndSearchBarAddButton"
                                           || btn.Name == "CallAndSearchBarSaveButton";
            if (isCallAndSearchBarButton)
            {
                // Bar buttons: in Dark this is 220 text on 70, and in Rainbow it is 40 text on
                // 250.
                btn.ForeColor = profile.CallAndSearchBarForeColor;
                btn.BackColor = profile.CallAndSearchBarBackColor;
            }
            else
            {
                // Normal buttons: in Dark this is 240 text on 130.
                btn.ForeColor = profile.ButtonForeGround;
                btn.BackColor = profile.ButtonBackGround;
            }
            // FlatAppearance colors only take effect for FlatStyle.Flat, so other styles are left
            // with just the fore and back colors.
            if (btn.FlatStyle == FlatStyle.Flat)
            {
                // The bar buttons get no border, and their hover and press colors equal the bar
                // color. They show no visual change on mouse over or mouse down.
                if (isCallAndSearchBarButton)
                {
                    btn.FlatAppearance.BorderSize = 0;
                    btn.FlatAppearance.MouseOverBackColor = profile.CallAndSearchBarBackColor;
                    btn.FlatAppearance.MouseDownBackColor = profile.CallAndSearchBarBackColor;
                }
                else
                {
                    // In Dark the border is 40, the hover fill is 180 and the pressed fill is 200.
                    // The border width is left as the designer set it.
                    btn.FlatAppearance.BorderColor = profile.ButtonBorder;
                    btn.FlatAppearance.MouseOverBackColor = profile.ButtonHotBackGround2;
                    btn.FlatAppearance.MouseDownBackColor = profile.ButtonPressedBackGround;
                }
            }

            // The font is set for both kinds of button and for every FlatStyle.
            btn.Font = profile.DefaultFont;

            btn.ResumeLayout(true);
        }

        /// <summary>
        /// Styles a DotNetBar ButtonX. A button with sub items (a split or drop-down button) gets
        /// the orange color table, and a plain button gets the Office 2007 one.
        /// </summary>
        public static void ApplyProfile(ButtonX btn, ref ColorProfile profile)
        {
            btn.SuspendLayout();
            // StyleManagerControlled lets the DotNetBar style manager draw the button. TextColor
            // and BackColor set below still apply on top of it.
            btn.Style = eDotNetBarStyle.StyleManagerControlled;
            btn.ColorTable = btn.SubItems.Count > 0 ? eButtonColor.OrangeWithBackground : eButtonColor.Office2007WithBackground;
            // The caption color goes to TextColor and the fill to BackColor. In Dark that is 240
            // on 130.
            btn.TextColor = profile.ButtonForeGround;
            btn.BackColor = profile.ButtonBackGround;
            btn.Font = profile.DefaultFont;

            // Every sub item gets the hand cursor, so drop-down entries read as clickable.
            foreach (BaseItem item in btn.SubItems)
            {
                item.Cursor = Cursors.Hand;
            }

            btn.ResumeLayout(true);
        }

        /// <summary>
        /// Writes the profile into the CalendarView color tables by fixed slot index. The meaning
        /// of each index is given by the comments on the DayView lines and by the DotNetBar table
        /// layout. A table shorter than 22 entries is left untouched. Each view's writes sit in a
        /// try block so that a failure in one view does not stop the others or the final
        /// ResumeLayout.
        /// </summary>
        public static void ApplyProfile(CalendarView cal, ref ColorProfile profile)
        {
            cal.SuspendLayout();


            // Only the font is set on the control itself. Every color goes through the per-view
            // tables below.
            cal.Font = profile.DefaultFont;



            //Day View Colors
            if (cal.DayView != null) if (cal.DayView.CalendarColorTable.ColorTable.Length >= 22)
            {
                    // The guard checks only the length of the table. Each slot's Colors is
                    // replaced with a new one-element array, so the slot holds a single color and
                    // any colors the slot had before are dropped.
                    try
                    {

                        // A Dark example: slot 0, the outer border, gets 130; slot 4, working
                        // hours, gets 240; slot 6, off hours, gets 220.
                        cal.DayView.CalendarColorTable.ColorTable[0].Colors = new Color[1] { profile.CalendarBorder }; //Outer Border
                        cal.DayView.CalendarColorTable.ColorTable[1].Colors = new Color[1] { profile.CalendarHeaderForeground }; //Header Foreground
                        cal.DayView.CalendarColorTable.ColorTable[2].Colors = new Color[1] { profile.CalendarHeaderBackground }; //Header Background
                        cal.DayView.CalendarColorTable.ColorTable[3].Colors = new Color[1] { profile.CalendarHeaderBorder }; //Header Border
                        cal.DayView.CalendarColorTable.ColorTable[4].Colors = new Color[1] { profile.CalendarDayViewBackgroundDuringWork }; //Day View Background  During Office Hours
                        cal.DayView.CalendarColorTable.ColorTable[5].Colors = new Color[1] { profile.CalendarDayViewNextDay }; //Day View next day gap 
                        cal.DayView.CalendarColorTable.ColorTable[6].Colors = new Color[1] { profile.CalendarDayViewBackgroundOffWork }; //Day View Background  After Office Hours
                        cal.DayView.CalendarColorTable.ColorTable[7].Colors = new Color[1] { profile.CalendarDayViewHourLine }; //Hour Line Color
                        cal.DayView.CalendarColorTable.ColorTable[8].Colors = new Color[1] { profile.CalendarDayViewHalfHourLine }; //Half Hour Line Color
                        cal.DayView.CalendarColorTable.ColorTable[9].Colors = new Color[1] { profile.CalendarSelection }; //Day View Selection Rectangle
                        cal.DayView.CalendarColorTable.ColorTable[17].Colors = new Color[1] { profile.CalendarCurrentDayBorder }; //Day View Current Day Border
                        cal.DayView.CalendarColorTable.ColorTable[18].Colors = new Color[1] { profile.CalendarCurrentDayHeaderForeground }; //Day View Current Header Foreground
                        cal.DayView.CalendarColorTable.ColorTable[19].Colors = new Color[1] { profile.CalendarCurrentDayHeaderBackground }; //Day View Current Header Background
                        cal.DayView.CalendarColorTable.ColorTable[20].Colors = new Color[1] { profile.CalendarTimeLineBackground }; //Day View Time Background
                        cal.DayView.CalendarColorTable.ColorTable[21].Colors = new Color[1] { profile.CalendarTimeLineBottomBorder }; //Day View Time Bottom Border
                        // The day view event indicator slots 10 to 16 are all set to black,
                        // whatever the profile.
                        cal.DayView.CalendarColorTable.ColorTable[10].Colors = new Color[1] { Color.Black }; //Event Indicator 1
                        cal.DayView.CalendarColorTable.ColorTable[11].Colors = new Color[1] { Color.Black }; //Event Indicator 2
                        cal.DayView.CalendarColorTable.ColorTable[12].Colors = new Color[1] { Color.Black }; //Event Indicator 3
                        cal.DayView.CalendarColorTable.ColorTable[13].Colors = new Color[1] { Color.Black }; //Event Indicator 4
                        cal.DayView.CalendarColorTable.ColorTable[14].Colors = new Color[1] { Color.Black }; //Event Indicator 5
                        cal.DayView.CalendarColorTable.ColorTable[15].Colors = new Color[1] { Color.Black }; //Event Indicator 6
                        cal.DayView.CalendarColorTable.ColorTable[16].Colors = new Color[1] { Color.Black }; //Event Indicator 7
                    }
                    catch (Exception ex)
                    {
                        // Only the exception message goes to the trace listeners, and the method
                        // goes on to the week view.
                        System.Diagnostics.Trace.WriteLine("Exception thrown in ApplyProfile colors for CalendarView:" + ex.Message);
                    }
                }



            //Week View Colors
            if (cal.WeekView != null) if (cal.WeekView.CalendarColorTable.ColorTable.Length >= 22)
                {
                    // The week view uses the same slot layout and the same profile roles as the
                    // day view. Slots 18 and 19 are written in the other order, which has no
                    // effect because they are separate entries.
                    try
                    {
                        cal.WeekView.CalendarColorTable.ColorTable[0].Colors = new Color[1] { profile.CalendarBorder }; //Outer Border
                        cal.WeekView.CalendarColorTable.ColorTable[1].Colors = new Color[1] { profile.CalendarHeaderForeground }; //Header Foreground
                        cal.WeekView.CalendarColorTable.ColorTable[2].Colors = new Color[1] { profile.CalendarHeaderBackground }; //Header Background
                        cal.WeekView.CalendarColorTable.ColorTable[3].Colors = new Color[1] { profile.CalendarHeaderBorder }; //Header Border
                        cal.WeekView.CalendarColorTable.ColorTable[4].Colors = new Color[1] { profile.CalendarDayViewBackgroundDuringWork }; //Day View Background  During Office Hours
                        cal.WeekView.CalendarColorTable.ColorTable[5].Colors = new Color[1] { profile.CalendarDayViewNextDay }; //Day View next day gap 
                        cal.WeekView.CalendarColorTable.ColorTable[6].Colors = new Color[1] { profile.CalendarDayViewBackgroundOffWork }; //Day View Background  After Office Hours
                        cal.WeekView.CalendarColorTable.ColorTable[7].Colors = new Color[1] { profile.CalendarDayViewHourLine }; //Hour Line Color
                        cal.WeekView.CalendarColorTable.ColorTable[8].Colors = new Color[1] { profile.CalendarDayViewHalfHourLine }; //Half Hour Line Color
                        cal.WeekView.CalendarColorTable.ColorTable[9].Colors = new Color[1] { profile.CalendarSelection }; //Day View Selection Rectangle
                        cal.WeekView.CalendarColorTable.ColorTable[17].Colors = new Color[1] { profile.CalendarCurrentDayBorder }; //Day View Current Day Border
                        cal.WeekView.CalendarColorTable.ColorTable[19].Colors = new Color[1] { profile.CalendarCurrentDayHeaderBackground }; //Day View Current Header Background
                        cal.WeekView.CalendarColorTable.ColorTable[18].Colors = new Color[1] { profile.CalendarCurrentDayHeaderForeground }; //Day View Current Header Foreground
                        cal.WeekView.CalendarColorTable.ColorTable[20].Colors = new Color[1] { profile.CalendarTimeLineBackground }; //Day View Time Background
                        cal.WeekView.CalendarColorTable.ColorTable[21].Colors = new Color[1] { profile.CalendarTimeLineBottomBorder }; //Day View Time Bottom Border
                        // Here slots 10 to 16 get seven different fixed colors instead of the day
                        // view's black, and they do not change with the profile.
                        cal.WeekView.CalendarColorTable.ColorTable[10].Colors = new Color[1] { Color.GreenYellow }; //Event Indicator 1
                        cal.WeekView.CalendarColorTable.ColorTable[11].Colors = new Color[1] { Color.Blue }; //Event Indicator 2
                        cal.WeekView.CalendarColorTable.ColorTable[12].Colors = new Color[1] { Color.Red }; //Event Indicator 3
                        cal.WeekView.CalendarColorTable.ColorTable[13].Colors = new Color[1] { Color.Orange }; //Event Indicator 4
                        cal.WeekView.CalendarColorTable.ColorTable[14].Colors = new Color[1] { Color.DarkGreen }; //Event Indicator 5
                        cal.WeekView.CalendarColorTable.ColorTable[15].Colors = new Color[1] { Color.White }; //Event Indicator 6
                        cal.WeekView.CalendarColorTable.ColorTable[16].Colors = new Color[1] { Color.Purple }; //Event Indicator 7 
                    }
                    catch
                    {
                    }
                }

            // Month View Colors
            if (cal.MonthView != null) if (cal.MonthView.CalendarColorTable.ColorTable.Length >= 22)
                {
                    // The month view has its own slot layout, so the same role sits at other
                    // indexes. CalendarBorder goes to slot 9 here but to slot 0 in the day view,
                    // and the day-of-week header roles, which the day and week views do not read,
                    // fill slots 0 to 2.
                    try
                    {
                        cal.MonthView.CalendarColorTable.ColorTable[0].Colors = new Color[1] { profile.CalendarDayOfWeekHeaderBorder };
                        cal.MonthView.CalendarColorTable.ColorTable[1].Colors = new Color[1] { profile.CalendarDayOfWeekHeaderBackground };
                        cal.MonthView.CalendarColorTable.ColorTable[2].Colors = new Color[1] { profile.CalendarDayOfWeekHeaderForeground };
                        cal.MonthView.CalendarColorTable.ColorTable[3].Colors = new Color[1] { profile.CalendarTimeLineBottomBorder };
                        cal.MonthView.CalendarColorTable.ColorTable[4].Colors = new Color[1] { profile.CalendarTimeLineBackground };
                        cal.MonthView.CalendarColorTable.ColorTable[5].Colors = new Color[1] { profile.CalendarForeground };
                        cal.MonthView.CalendarColorTable.ColorTable[6].Colors = new Color[1] { profile.CalendarHeaderBorder };
                        cal.MonthView.CalendarColorTable.ColorTable[7].Colors = new Color[1] { profile.CalendarHeaderBackground };
                        cal.MonthView.CalendarColorTable.ColorTable[8].Colors = new Color[1] { profile.CalendarHeaderForeground };
                        cal.MonthView.CalendarColorTable.ColorTable[9].Colors = new Color[1] { profile.CalendarBorder };
                        // Slot 20 gets a fixed color whatever the profile, as do slots 13 to 15,
                        // 17, 18, 22 and 23.
                        cal.MonthView.CalendarColorTable.ColorTable[20].Colors = new Color[1] { Color.Yellow };
                        cal.MonthView.CalendarColorTable.ColorTable[21].Colors = new Color[1] { profile.CalendarCurrentDayHeaderBackground };
                        // Slot 10 reads SelectedColor directly rather than a Calendar role, so it
                        // is 103,198,250 in every predefined profile.
                        cal.MonthView.CalendarColorTable.ColorTable[10].Colors = new Color[1] { profile.SelectedColor };
                        cal.MonthView.CalendarColorTable.ColorTable[11].Colors = new Color[1] { profile.CalendarDayViewBackgroundDuringWork };
                        cal.MonthView.CalendarColorTable.ColorTable[12].Colors = new Color[1] { profile.CalendarDayViewNextDay };
                        cal.MonthView.CalendarColorTable.ColorTable[13].Colors = new Color[1] { Color.Red };
                        cal.MonthView.CalendarColorTable.ColorTable[14].Colors = new Color[1] { Color.Green };
                        cal.MonthView.CalendarColorTable.ColorTable[15].Colors = new Color[1] { Color.Yellow };
                        cal.MonthView.CalendarColorTable.ColorTable[16].Colors = new Color[1] { profile.CalendarDayViewNextDay };
                        cal.MonthView.CalendarColorTable.ColorTable[17].Colors = new Color[1] { Color.LightGreen };
                        cal.MonthView.CalendarColorTable.ColorTable[18].Colors = new Color[1] { Color.Aqua };
                        cal.MonthView.CalendarColorTable.ColorTable[19].Colors = new Color[1] { profile.CalendarCurrentDayBorder };
                        cal.MonthView.CalendarColorTable.ColorTable[22].Colors = new Color[1] { Color.DarkRed };
                        cal.MonthView.CalendarColorTable.ColorTable[23].Colors = new Color[1] { Color.AliceBlue };

                    }
                    catch
                    {
                    }
                }

            cal.ResumeLayout(true);

        }

        /// <summary>
        /// LabelX is put under the style manager and gets only the panel text color. Its background
        /// is left to its parent.
        /// </summary>
        public static void ApplyProfile(LabelX label, ref ColorProfile profile)
        {
            // ControlTraverser has no LabelX branch, so a label inside a form is only restyled
            // when this overload is called for it.
            label.SuspendLayout();
            label.Style = eDotNetBarStyle.StyleManagerControlled;
            label.ForeColor = profile.PanelForeColor;
            label.Font = profile.DefaultFont;
            label.ResumeLayout(true);
        }


        /// <summary>
        /// ItemPanel background uses BaseColor18 directly rather than a named role. Light and other
        /// profiles do not change BaseColor18, so this background is the same in every profile.
        /// </summary>
        public static void ApplyProfile(ItemPanel panel, ref ColorProfile profile)
        {
            panel.SuspendLayout();
            panel.BackgroundStyle.BackColor = profile.BaseColor18;
            panel.BackgroundStyle.BackColor2 = profile.BaseColor18;
            panel.BackgroundStyle.TextColor = profile.PanelForeColor;
            panel.Font = profile.DefaultFont;
            panel.ResumeLayout(true);
        }

        /// <summary>
        /// IntegerInput has a transparent background so the parent panel shows through. The
        /// highlight color is cleared to Color.Empty, which hands it back to the control's default.
        /// </summary>
        public static void ApplyProfile(IntegerInput input, ref ColorProfile profile)
        {
            input.SuspendLayout();

            input.Colors.Highlight = Color.Empty;
            input.Colors.HighlightText = profile.PanelForeColor;

            input.ForeColor = profile.PanelForeColor;
            input.BackColor = Color.Transparent;
            input.Font = profile.DefaultFont;

            input.ResumeLayout(true);
        }

        /// <summary>
        /// PanelEx gets the same three values that the form itself gets, so a PanelEx blends into a
        /// form styled with the same profile.
        /// </summary>
        public static void ApplyProfile(PanelEx panel, ref ColorProfile profile)
        {
            panel.SuspendLayout();
            panel.BackColor = profile.PanelBackgroundColor1;
            panel.ForeColor = profile.PanelForeColor;
            panel.Font = profile.DefaultFont;
            panel.ResumeLayout(true);
        }

        /// <summary>
        /// Only the caption color and the font are set. No background is assigned here.
        /// </summary>
        public static void ApplyProfile(CheckBoxX box, ref ColorProfile profile)
        {
            box.SuspendLayout();

            box.TextColor = profile.PanelForeColor;
            box.Font = profile.DefaultFont;

            box.ResumeLayout(true);
        }

        /// <summary>
        /// Radio buttons take the dialog text color, not the panel text color. A profile whose
        /// dialog and panel colors differ will show that difference here.
        /// </summary>
        public static void ApplyProfile(RadioButton button, ref ColorProfile profile)
        {
            button.SuspendLayout();
            button.ForeColor = profile.DialogForeColor;
            button.Font = profile.DefaultFont;
            button.ResumeLayout(true);
        }

        /// <summary>
        /// The GroupPanel style gets a two-color background from PanelBackgroundColor1 and
        /// PanelBackgroundColor2, plus a matching pair of border colors. All five profiles set the
        /// two background roles equal, so the fill is flat.
        /// </summary>
        public static void ApplyProfile(GroupPanel panel, ref ColorProfile profile)
        {
            panel.SuspendLayout();
            panel.Style.BorderColor = profile.PanelBorderColor;
            panel.Style.BorderColor2 = profile.PanelBorderColor;
            panel.Style.BackColor = profile.PanelBackgroundColor1;
            panel.Style.BackColor2 = profile.PanelBackgroundColor2;
            panel.Style.TextColor = profile.PanelForeColor;
            panel.Font = profile.DefaultFont;
            panel.ResumeLayout(true);
        }

        /// <summary>
        /// Styles a DotNetBar TabControl. Tabs whose parent is named "Presence Container" get the
        /// BLF tab scheme and background. All other tabs get the general tab scheme. The check
        /// reads tabControl.Parent, so the control must already be parented when this runs.
        /// </summary>
        public static void ApplyProfile(TabControl tabControl, ref ColorProfile profile)
        {
            tabControl.SuspendLayout();

            bool isBlfPresenceTabs = tabControl.Parent.Name == "Presence Container";

            // TabColorScheme and TabColorSchemeForBlf build a new scheme object on every read, so
            // each tab control gets its own instance.
            tabControl.ColorScheme = isBlfPresenceTabs ? profile.TabColorSchemeForBlf : profile.TabColorScheme;

            foreach (TabItem item in tabControl.Tabs)
            {
                // Only TabControlPanel pages are recolored. Other attached controls keep their
                // colors, but ControlTraverser still reaches them as children.
                if (item.AttachedControl is TabControlPanel)
                {
                    var g = (TabControlPanel)item.AttachedControl;
                    // Both ends get the same color, so pages fill flat. In Dark that is 150 for
                    // general tabs and 70 for presence tabs.
                    g.Style.BackColor1.Color = isBlfPresenceTabs
                        ? profile.BlfControlBackGroundColor
                        : profile.TabControlBackground;
                    g.Style.BackColor2.Color = isBlfPresenceTabs
                        ? profile.BlfControlBackGroundColor
                        : profile.TabControlBackground;
                    g.Font = profile.DefaultFont;
                }
            }
            tabControl.ResumeLayout(true);
        }

        /// <summary>
        /// Splitter grip dark and light colors, normal and hot, all get SplitterGripColor.
        /// SplitterHotGripColor is not read here.
        /// </summary>
        public static void ApplyProfile(ExpandableSplitter splitter, ref ColorProfile profile)
        {
            splitter.SuspendLayout();
            splitter.BackColor = profile.SplitterBackColor;
            splitter.BackColor2 = profile.SplitterBackColor;
            // In Dark, SplitterBackColor and SplitterHotBackColor are both 60, so hovering changes
            // only the expand fill, from 60 to 150.
            splitter.HotBackColor = profile.SplitterHotBackColor;
            splitter.HotBackColor2 = profile.SplitterHotBackColor;
            splitter.GripDarkColor = profile.SplitterGripColor;
            splitter.GripLightColor = profile.SplitterGripColor;
            splitter.HotGripDarkColor = profile.SplitterGripColor;
            splitter.HotGripLightColor = profile.SplitterGripColor;
            splitter.ExpandLineColor = profile.SplitterExpandLineColor;
            splitter.HotExpandLineColor = profile.SplitterHotExpandLineColor;
            splitter.ExpandFillColor = profile.SplitterExpandFillColor;
            splitter.HotExpandFillColor = profile.SplitterHotExpandFillColor;

            splitter.ResumeLayout(true);
        }
        


        /// <summary>
        /// Recursive walk behind the public ApplyProfile overloads. A control that implements
        /// IColorProfile restyles itself. Any other control is matched by type and sent to its
        /// ApplyProfile overload. In both cases the walk continues into the children and then into
        /// the control's context menu.
        /// </summary>
        private static void ControlTraverser(Control ctrl, ref ColorProfile profile)
        {
            // The interface test runs first. A control that is both IColorProfile and one of the
            // types below, such as a TabControl subclass, only gets its own ColorProfileChanged
            // and none of the type overloads.
            if (ctrl is IColorProfile)
            {
                var colorProfileControl = (IColorProfile) ctrl;
                // IgnoreProfileChanges only skips this control's own restyle. Its children are
                // still walked below.
                if (!colorProfileControl.IgnoreProfileChanges)
                {
                    colorProfileControl.ColorProfileChanged(profile);
                }
            }
            else
            {
                // This check is a separate if, not part of the chain below. A TabControl is styled
                // here and still falls through the else-if chain, which it does not match.
                if (ctrl is TabControl)
                {
                    var c = (TabControl)ctrl;
                    ApplyProfile(c, ref profile);
                }
                // This is an else-if chain, so only the first matching test runs. A type that
                // derives from another listed type must be tested before its base, or it reaches
                // the base's overload instead of its own.
                if (ctrl is CalendarView)
                {
                    var c3 = (CalendarView)ctrl;
                    ApplyProfile(c3, ref profile);
                }
                else if (ctrl is GroupPanel)
                {
                    var c2 = (GroupPanel)ctrl;
                    ApplyProfile(c2, ref profile);
                }
                else if (ctrl is ItemPanel)
                {
                    var c2 = (ItemPanel)ctrl;
                    ApplyProfile(c2, ref profile);
                }
                else if (ctrl is Button)
                {
                    var c4 = (Button)ctrl;
                    ApplyProfile(c4, ref profile);
                }
                else if (ctrl is ButtonX)
                {
                    var c5 = (ButtonX)ctrl;
                    ApplyProfile(c5, ref profile);
                }
                else if (ctrl is ComboBoxEx)
                {
                    // ComboBoxEx is tested before ComboBox. If the order were reversed, a
                    // ComboBoxEx that is also a ComboBox would take the plain overload and miss
                    // the VS2005 style switch.
                    var c50 = (ComboBoxEx)ctrl;
                    ApplyProfile(c50, ref profile);
                }
                else if (ctrl is ComboBox)
                {
                    var c6 = (ComboBox)ctrl;
                    ApplyProfile(c6, ref profile);
                }
                else if (ctrl is ListBox)
                {
                    var c60 = (ListBox)ctrl;
                    ApplyProfile(c60, ref profile);
                }
                else if (ctrl is TextBox)
                {
                    var c7 = (TextBox)ctrl;
                    ApplyProfile(c7, ref profile);
                }
                else if (ctrl is CheckBoxX)
                {
                    var c8 = (CheckBoxX)ctrl;
                    ApplyProfile(c8, ref profile);
                }
                else if (ctrl is RadioButton)
                {
                    var c9 = (RadioButton)ctrl;
                    ApplyProfile(c9, ref profile);
                }
                else if (ctrl is IntegerInput)
                {
                    var c0 = (IntegerInput)ctrl;
                    ApplyProfile(c0, ref profile);
                }
                else if (ctrl is PanelEx)
                {
                    var c1 = (PanelEx)ctrl;
                    ApplyProfile(c1, ref profile);
                }
                else if (ctrl is ExpandableSplitter)
                {
                    var c2 = (ExpandableSplitter)ctrl;
                    ApplyProfile(c2, ref profile);
                }
            }
            // Children are visited even after an IColorProfile control has handled itself. The
            // control's own ColorProfileChanged does not need to style its nested controls.
            if (ctrl.Controls.Count > 0)
            {
                // The walk recurses once per nesting level of the control tree and visits each
                // child in Controls order.
                foreach (Control p in ctrl.Controls)
                {
                    ControlTraverser(p,ref profile);
                }
            }
            else
            {
                // ToolStrip items are not Controls, so they are checked here one by one. This
                // branch is only reached when the strip has no child controls.
                if (ctrl is ToolStrip)
                {
                    var c55 = (ToolStrip)ctrl;

                    // Items holds ToolStripItem objects. Only the items that implement
                    // IColorProfile are told about the new profile. The other items get their look
                    // from the renderer that UpdateToolstripControls installs.
                    foreach (var item in c55.Items)
                    {
                        if (item is IColorProfile)
                        {
                            var colorProfileControl = (IColorProfile) item;
                            if (!colorProfileControl.IgnoreProfileChanges)
                            {
                                colorProfileControl.ColorProfileChanged(profile);
                            }
                        }
                    }

                   
                }
            }

            // The context menu is handled after the children, and only if it implements
            // IColorProfile. Other context menus get their renderer from UpdateToolstripControls.
            if (ctrl.ContextMenuStrip is IColorProfile)
            {
                var colorProfileControl = (IColorProfile) ctrl.ContextMenuStrip;
                if (!colorProfileControl.IgnoreProfileChanges)
                {
                    colorProfileControl.ColorProfileChanged(profile);
                }
            }

        }

        /// <summary>
        /// Sets the professional renderer on tool strips and context menus, using ActiveProfile.
        /// Call it after ApplyProfile, or it paints with the previous profile. A new renderer is
        /// created for every strip and context menu it meets. Pass recursive as true to reach
        /// strips nested below c.
        /// </summary>
        public static void UpdateToolstripControls(Control c, bool recursive)
        {

            // The is test also matches subclasses of ToolStrip, such as MenuStrip, StatusStrip and
            // ContextMenuStrip.
            if (c is ToolStrip)
            {
                var strip = (ToolStrip)c;
                strip.RenderMode = ToolStripRenderMode.Professional;
                // The profile is passed as the ProfessionalColorTable, so the overrides in this
                // class decide the gradients of the strip, its buttons and its menus.
                strip.Renderer = new ToolStripProfessionalRenderer(ActiveProfile);
                // The strip's text color comes from ActiveProfile, not from a parameter. In Dark
                // it is 240, and in Light it is 40.
                strip.ForeColor = ActiveProfile.ToolStripForeColor;
            }

            // This runs for every control c, strips included, so a strip's own context menu is
            // also given a renderer.
            if (c.ContextMenuStrip != null)
            {
                c.ContextMenuStrip.RenderMode = ToolStripRenderMode.Professional;
                // Context menus use CustomMenuStripRenderer instead of the standard professional
                // renderer.
                c.ContextMenuStrip.Renderer = new CustomMenuStripRenderer(ActiveProfile);
            }

            // When recursive is false, only c itself and its context menu are handled.
            if (recursive)
            {
                foreach (Control subctrl in c.Controls)
                {
                    UpdateToolstripControls(subctrl, true);
                }
            }
        }

        #region Predefined colorprofiles 

       

        /// <summary>
        /// Each read builds a new profile. Changing a property on the returned object does not
        /// affect the next read.
        /// </summary>
        public static ColorProfile Dark => DarkProfile();
        public static ColorProfile Light => LightProfile();
        public static ColorProfile Rainbow => RainbowProfile();
        public static ColorProfile RainbowDark => RainbowDarkProfile();

        public static ColorProfile HighContrast => HighContrastProfile();
        #endregion

        #region Color profiel functions

        /// <summary>
        /// The Dark profile is just the constructor defaults.
        /// </summary>
        private static ColorProfile DarkProfile()
        {
            // by default the Dark profile is applied
            return new ColorProfile(ColorProfileDark);
        }

        /// <summary>
        /// Builds the Light profile by starting from the Dark defaults and overriding most roles.
        /// Any role not assigned here keeps its Dark value.
        /// </summary>
        private static ColorProfile LightProfile() //Light
        {
            // ColorProfileLight only sets Name. The Light colors come from the assignments below,
            // which overwrite the Dark values.
            var profile = new ColorProfile(ColorProfileLight);

            // aliases to keep it readable
            var baseColor3 = Color.FromArgb(234, 234, 234);
            // These aliases reuse base names but hold other values. baseColor3 is 234 while
            // profile.BaseColor3 stays 60, and baseColor5 is 179 while profile.BaseColor5 is 80,
            // so check whether a line reads the alias or the profile property before changing it.
            var baseColor5 = Color.FromArgb(179, 179, 179);
            // baseColor19 here is 150, darker than profile.BaseColor19, which is 240.
            // CallQueueListDisabledItemForeColor uses the alias, while
            // CallQueueListBackColorDisabled uses the profile value.
            var baseColor19 = Color.FromArgb(150, 150, 150);
            // baseColor1 equals profile.BaseColor1, both 40. baseColor18 is 250, while
            // profile.BaseColor18 is 220.
            var baseColor1 = Color.FromArgb(40, 40, 40);
            var baseColor18 = Color.FromArgb(250, 250, 250);
            

            profile.AboutDialogLogoBackGroundColor = baseColor5;

            // The BLF panel and the selected tab are both 234, with 40 text.
            profile.BlfControlBackGroundColor = baseColor3;
            profile.BlfSelectedTabBackColor = baseColor3;
            profile.BlfSelectedTabTextColor = baseColor1;

            // BLF items are 234 with 40 text and a 179 hover border.
            profile.BlfItemHoverBorderColor = baseColor5;
            profile.BlfItemGradientBgOne = baseColor3;
            profile.BlfItemGradientBgTwo = baseColor3;
            profile.BlfItemForeColor = baseColor1;


            // Tooltips are 234 with 40 text. The calendar tooltip is 179 with an accent sidebar,
            // and the plain sidebar is 179.
            profile.BlfToolTipBackground = baseColor3;
            profile.BlfToolTipForeground = baseColor1;
            profile.BlfToolTipCalendarBackground = baseColor5;
            profile.BlfToolTipCalendarSidebar = profile.SelectedColor;
            profile.BlfToolTipSidebar = baseColor5;


            // Button item text is 179 at rest and 40 when selected or hot.
            profile.ButtonItemForeColor = baseColor5;
            profile.ButtonItemSelectedForeColor = baseColor1;
            profile.ButtonItemHotForeColor = baseColor1;
            // Plain buttons have a 234 fill, 40 text and a 40 border, with a 179 tool strip hover.
            // ButtonHotBackGround2 is not assigned, so the flat-button hover color from
            // ApplyProfile(Button) stays the Dark 180.
            profile.ButtonBackGround = baseColor3;
            
            
            profile.ButtonForeGround = baseColor1;
            profile.ButtonBorder = baseColor1;
            profile.ButtonCheckedBorder = baseColor1;
            profile.ButtonHotBackGround = baseColor5;

            profile.ButtonHotBackGround = baseColor5;
            // The pressed fill equals the normal fill, 234.
            profile.ButtonPressedBackGround = baseColor3;


            // Calendar roles use the profile's inherited BaseColorN, not the local aliases above.
            // Most of them therefore match the Dark profile.
            profile.CalendarBackground = profile.BaseColor10;
            // CalendarForeground is the alias 234, while CalendarBackground is
            // profile.BaseColor10, 130. The month view reads the foreground in slot 5.
            profile.CalendarForeground = baseColor3;
            profile.CalendarBorder = profile.BaseColor10;

            // The day view lines reassign the Dark values, 240, 220, 200, 180 and 200, so the day
            // grid looks as it does in Dark.
            profile.CalendarDayViewBackgroundDuringWork = profile.BaseColor19;
            profile.CalendarDayViewBackgroundOffWork = profile.BaseColor18;
            profile.CalendarDayViewHalfHourLine = profile.BaseColor17;
            profile.CalendarDayViewHourLine = profile.BaseColor15;
            profile.CalendarDayViewNextDay = profile.BaseColor17;

            profile.CalendarHeaderBorder = profile.BaseColor10;
            profile.CalendarHeaderForeground = profile.BaseColor10;
            profile.CalendarHeaderBackground = profile.BaseColor18;


            profile.CalendarDayOfWeekHeaderBorder = profile.BaseColor10;
            // The day-of-week header swaps the Dark pair: 130 text on a 220 background.
            profile.CalendarDayOfWeekHeaderForeground = profile.BaseColor10;
            profile.CalendarDayOfWeekHeaderBackground = profile.BaseColor18;

            profile.CalendarTimeLineBackground = profile.SelectedColor;
            profile.CalendarTimeLineBottomBorder = profile.SelectedColor;

            // The ruler is 179 with 234 text and indicator, and 179 borders.
            profile.CalendarRulerBackground = baseColor5;
            profile.CalendarRulerForeground = baseColor3;
            profile.CalendarRulerIndicator = baseColor3;
            profile.CalendarRulerIndicatorBorder = baseColor5;
            profile.CalendarRulerTickBorder = baseColor5;

            profile.CalendarSelection = profile.SelectedColor;

            profile.CalendarCurrentDayHeaderBackground = profile.SelectedColor;
            profile.CalendarCurrentDayHeaderForeground = profile.BaseColor18;
            profile.CalendarCurrentDayBorder = profile.SelectedColor;


            profile.CalendarAppointmentBackground = profile.BaseColor16;
            profile.CalendarAppointmentForeground = profile.BaseColor1;
            profile.CalendarAppointmentBorder = profile.BaseColor16;
            profile.CalendarAppointmentTimeMarkerFree = profile.BaseColor20;
            profile.CalendarAppointmentTimeMarkerBusy = Color.FromArgb(190, 0, 0);
            profile.CalendarAppointmentTimeMarkerOutOfOffice = Color.Purple;


            // The picker block repeats the defaults exactly, so the Light picker keeps the Dark
            // grays, such as its 60 borders.
            profile.CalendarPickerAnnualMarkerBackground = profile.BaseColor3;
            profile.CalendarPickerAnnualMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerAnnualMarkerForeground = profile.BaseColor3;

            profile.CalendarPickerDayBackground = profile.BaseColor19;
            profile.CalendarPickerDayBorder = profile.BaseColor3;
            profile.CalendarPickerDayForeground = profile.BaseColor3;

            profile.CalendarPickerDayLabelBackground = profile.BaseColor8;
            profile.CalendarPickerDayLabelBorder = profile.BaseColor3;
            profile.CalendarPickerDayLabelForeground = profile.BaseColor19;

            profile.CalendarPickerDayMarkerBackground = profile.BaseColor3;
            profile.CalendarPickerDayMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerDayMarkerForeground = profile.BaseColor3;


            profile.CalendarPickerHeaderBackground = profile.BaseColor15;
            profile.CalendarPickerHeaderForeground = profile.BaseColor3;

            profile.CalendarPickerMonthlyMarkerBackground = profile.BaseColor3;
            profile.CalendarPickerMonthlyMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerMonthlyMarkerForeground = profile.BaseColor3;

            profile.CalendarPickerNavigationBackground = profile.BaseColor10;
            profile.CalendarPickerNavigationForeground = profile.BaseColor3;

            profile.CalendarPickerSelectionBackground = profile.BaseColor18;
            profile.CalendarPickerSelectionBorder = profile.BaseColor3;
            profile.CalendarPickerSelectionForeground = profile.BaseColor3;

            profile.CalendarPickerTodayBackground = profile.SelectedColor;
            profile.CalendarPickerTodayBorder = profile.SelectedColor;
            profile.CalendarPickerTodayForeground = profile.BaseColor19;

            profile.CalendarPickerTrailingDayBackground = profile.BaseColor18;
            profile.CalendarPickerTrailingDayBorder = profile.BaseColor3;
            profile.CalendarPickerTrailingDayForeground = profile.BaseColor3;

            profile.CalendarPickerTrailingWeekendBackground = profile.BaseColor7;
            profile.CalendarPickerTrailingWeekendBorder = profile.BaseColor3;
            profile.CalendarPickerTrailingWeekendForeground = profile.BaseColor19;

            profile.CalendarPickerWeekOfYearBackground = profile.BaseColor10;
            profile.CalendarPickerWeekOfYearBorder = profile.BaseColor3;
            profile.CalendarPickerWeekOfYearForeground = profile.BaseColor19;

            profile.CalendarPickerWeekendBackground = profile.BaseColor8;
            profile.CalendarPickerWeekendBorder = profile.BaseColor3;
            profile.CalendarPickerWeekendForeground = profile.BaseColor19;


            profile.CalendarPickerWeeklyMarkerBackground = profile.BaseColor10;
            profile.CalendarPickerWeeklyMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerWeeklyMarkerForeground = profile.BaseColor19;


            // Call alerts are 234 with 40 text and a 40 border, and a 179 hot button.
            profile.CallAlertBackColor1 = baseColor3;
            profile.CallAlertBackColor2 = baseColor3;
            profile.CallAlertForeColor = baseColor1;
            profile.CallAlertHotButtonColor = baseColor5;
            profile.CallAlertBorderColor = baseColor1;


            // The bar is 234 with 40 text, so the two named bar buttons get those colors too.
            profile.CallAndSearchBarBackColor = baseColor3;
            profile.CallAndSearchBarForeColor = baseColor1;

            profile.CallQueueBarColor1 = Color.LimeGreen;
            profile.CallQueueBarColor2 = Color.DarkOrange;
            profile.CallQueueBarColor3 = Color.FromArgb(200, 0, 0);




            // The queue header is 234 with 40 text.
            profile.CallQueueHeaderBgColor = baseColor3;
            profile.CallQueueHeaderForeColor = baseColor1;

            // Queue rows are 250 with 40 text, and selected rows are 234. Disabled rows take a 240
            // background from the profile and 150 text from the alias.
            profile.CallQueueListBackColor = baseColor18;
            profile.CallQueueListBackColorDisabled = profile.BaseColor19;
            profile.CallQueueListBackSelectedColor = baseColor3;
            profile.CallQueueListSelectedForeColor = baseColor1;
            profile.CallQueueListForeColor = baseColor1;
            profile.CallQueueListDisabledItemForeColor = baseColor19;
            profile.CallQueueListForeColorVip = Color.FromArgb(200, 0, 0);
            profile.CallQueueListDisabledItemForeColorVip = Color.PaleVioletRed;


            // The call window is 234 at all three background roles, with 40 text and a 179 border.
            profile.CallWindowBgColor = baseColor3;
            profile.CallWindowBgColor2 = baseColor3;
            profile.CallWindowBgColor3 = baseColor3;
            profile.CallWindowForeColor = baseColor1;
            profile.CallWindowBorderColor = baseColor5;


            // Contact cards are 250 with 40 text, the same text color as Dark. The edit toolbar is
            // 179.
            profile.ContactCardItemBackColor = baseColor18;
            profile.ContactCardItemForeColor = baseColor1;
            profile.ContactCardEditToolBarBackColor = baseColor5;
            profile.ContactCardEditModeColor = profile.SelectedColor;



            // Dialogs are 179 with 40 text, so radio buttons draw in 40.
            profile.DialogBackColor = baseColor5;
            profile.DialogForeColor = baseColor1;

            // The menu strip is 179 with 40 text and a 40 border. Light is the only builder that
            // sets MenuBorderColor, so Rainbow, RainbowDark and HighContrast keep the Dark 40.
            profile.MenuStripBgColor = baseColor5;
            profile.MenuStripBgColor2 = baseColor5;
            profile.MenuStripForeColor = baseColor1;
            profile.MenuBorderColor = baseColor1;

            // Drop-down items are 250 with 40 text and border. Selected and pressed items are 234.
            profile.MenuItemForeColor = baseColor1;
            profile.MenuItemBackColor = baseColor18;
            profile.MenuItemBorderColor = baseColor1;
            profile.MenuItemSelectedColor = baseColor3;

            profile.MenuItemSelectedColor2 = baseColor3;

            profile.MenuItemPressedColor = baseColor3;

            profile.MenuItemPressedColor2 = baseColor3;

            profile.MenuItemPressedColor3 = baseColor3;
            // Margins, checks and the separator are all 179.
            profile.MenuItemImageMargin = baseColor5;

            profile.MenuItemImageMargin2 = baseColor5;

            profile.MenuItemImageMargin3 = baseColor5;

            profile.MenuItemImageMarginRevealed = baseColor5;
            profile.MenuItemImageMarginRevealed2 = baseColor5;
            profile.MenuItemImageMarginRevealed3 = baseColor5;

            profile.MenuItemCheckBackColor = baseColor5;
            profile.MenuItemCheckPressedBackColor = baseColor5;
            profile.MenuItemCheckSelectedBackColor = baseColor5;

            profile.MenuItemSeparatorColor = baseColor5;

            // Panels are 234 with 40 text and border. The queue bar is 234 with a 179 border and
            // 40 text.
            profile.PanelBackgroundColor1 = baseColor3;
            profile.PanelBackgroundColor2 = baseColor3;
            profile.PanelBackgroundColor3 = baseColor3;
            profile.PanelForeColor = baseColor1;
            profile.PanelBorderColor = baseColor1;
            profile.QueueBarBackColor = baseColor3;
            profile.QueueBarBorderColor = baseColor5;
            profile.QueueBarForeColor = baseColor1;
            // Grid rows are 40 on 250 with 234 lines, and headers are 40 on 179. The alternate
            // pair is set explicitly, to the same 40 on 250.
            profile.ResultGridForeColor = baseColor1;
            profile.ResultGridBackColor = baseColor18;
            profile.ResultGridGridLineColor = baseColor3;
            profile.ResultGridHeaderBackColor = baseColor5;
            profile.ResultGridHeaderForeColor = baseColor1;
            profile.ResultGridCellForeColor = baseColor1;
            profile.ResultGridCellBackColor = baseColor18;
            profile.ResultGridCellForeAltColor = baseColor1;
            profile.ResultGridCellBackAltColor = baseColor18;
            profile.ResultGridCellSelectionForeColor = baseColor1;
            profile.ResultGridCellSelectionBackColor = profile.SelectedColor;


            // The settings header is 234 with 40 text and a 40 border.
            profile.SettingsTopPanelBackColor = baseColor3;
            profile.SettingsTopPanelForeColor = baseColor1;
            profile.SettingsTopPanelBorderColor = baseColor1;


            // The splitter is 179 both normal and hot, and its grips and lines are 250. Only the
            // expand fill changes on hover, from 179 to 250.
            profile.SplitterBackColor = baseColor5;
            profile.SplitterHotBackColor = baseColor5;
            profile.SplitterGripColor = baseColor18;
            profile.SplitterExpandLineColor = baseColor18;
            profile.SplitterHotExpandLineColor = baseColor18;
            profile.SplitterExpandFillColor = baseColor5;
            profile.SplitterHotExpandFillColor = baseColor18;

            // The status bar is 234 at every stop with 40 text.
            profile.StatusBarBgColor = baseColor3;
            profile.StatusBarBgColor2 = baseColor3;
            profile.StatusBarBgColor3 = baseColor3;
            profile.StatusBarForeColor = baseColor1;


            // Tab pages are 234 and the tab strip is 179. Idle tabs are 179 with 40 text, and
            // hover changes their border from 234 to 179 and their text to 250.
            profile.TabControlBackground = baseColor3;
            profile.TabBackground = baseColor5;
            profile.TabBackground2 = baseColor5;

            profile.TabBorder = baseColor3;
            profile.TabItemBackground = baseColor5;
            profile.TabItemBackground2 = baseColor5;
            profile.TabItemBorder = baseColor3;
            profile.TabItemBorderLight = baseColor5;
            profile.TabItemBorderDark = baseColor5;
            profile.TabItemHotBackground = baseColor5;
            profile.TabItemHotBackground2 = baseColor5;
            profile.TabItemHotBorder = baseColor5;
            profile.TabItemHotBorderLight = baseColor5;
            profile.TabItemHotBorderDark = baseColor5;
            profile.TabItemHotText = baseColor18;
            // The selected tab is 234 with 40 text, the same as the 234 page, so it merges into
            // the page.
            profile.TabItemSelectedBackground = baseColor3;
            profile.TabItemSelectedBackground2 = baseColor3;
            profile.TabItemSelectedBorder = baseColor3;
            profile.TabItemSelectedBorderLight = baseColor3;
            profile.TabItemSelectedBorderDark = baseColor3;
            profile.TabItemSelectedText = baseColor1;
            profile.TabItemText = baseColor1;

            profile.TabPanelBackGround = baseColor3;
            profile.TabPanelBackGround2 = baseColor3;
            profile.TabPanelBorder = baseColor3;


            // Text boxes, combos and list boxes are 250 with 40 text. The border and highlights
            // are 179.
            profile.TextBoxBackGround = baseColor18;
            profile.TextBoxForeGround = baseColor1;
            profile.TextBoxBorder = baseColor5;
            profile.TextBoxHighlightColor1 = baseColor5;
            profile.TextBoxHighlightColor2 = baseColor5;
            profile.TextBoxHighlightColor3 = baseColor5;

            // Tool strips are 234 at every stop with 40 text and a 179 border.
            profile.ToolStripBorderColor = baseColor5;
            profile.ToolStripBgColor = baseColor3;
            profile.ToolStripBgColor2 = baseColor3;
            profile.ToolStripBgColor3 = baseColor3;
            profile.ToolStripForeColor = baseColor1;
            // The tree is 234 with a 40 border, and selected nodes are 179. TreeViewLineColor is
            // not assigned, so tree lines keep the Dark 60.
            profile.TreeViewBackColor = baseColor3;
            profile.TreeViewBorderColor = baseColor1;
            profile.TreeViewItemForeColor1 = baseColor1;
            profile.TreeViewItemForeColor2 = baseColor5;
            profile.TreeViewUserNodeBackColor = baseColor3;
            profile.TreeViewUserNodeForeColor = baseColor1;
            profile.TreeViewUserNodeBackColorExpanded = baseColor3;
            profile.TreeViewUserNodeForeColorExpanded = baseColor1;
            profile.TreeViewUserNodeBackColorSelected = baseColor5;
            profile.TreeViewUserNodeForeColorSelected = baseColor1;
            profile.TreeViewSystemNodeBackColor = baseColor3;
            profile.TreeViewSystemNodeForeColor = baseColor1;
            profile.TreeViewSystemNodeBackColorExpanded = baseColor3;
            profile.TreeViewSystemNodeForeColorExpanded = baseColor1;
            profile.TreeViewSystemNodeBackColorSelected = baseColor5;
            profile.TreeViewSystemNodeForeColorSelected = baseColor1;


            // The directory view is 234 with 40 text and border. Its list header is 234 with 179
            // text.
            profile.UnifiedDirBackground = baseColor3;
            profile.UnifiedDirForeground = baseColor1;
            profile.UnifiedDirBorder = baseColor1;
            profile.UnifiedDirListHeaderBackground = baseColor3;
            profile.UnifiedDirListHeaderForeground = baseColor5;


            return profile;
        }

        /// <summary>
        /// Builds the Rainbow profile on the Dark defaults. low and high are the inherited
        /// BaseColor20 (250) and BaseColor1 (40), so here "low" is the light background and "high"
        /// the dark text. cln1 and cln2 are the blue accents.
        /// </summary>
        private static ColorProfile RainbowProfile()
        {
            // ColorProfileRainbow only sets Name, and the assignments below recolor the Dark base.
            var profile = new ColorProfile(ColorProfileRainbow);
            // aliases to keep it readable
            var cln1 = Color.FromArgb(75, 115, 220);
            var cln2 = Color.FromArgb(89, 143, 249);
            // low is 250 and high is 40 in this profile.
            var low = profile.BaseColor20;
            var high = profile.BaseColor1;
            // baseColor18 copies the profile's 220. It is used here for tooltip sidebars, hover
            // fills, grid headers and tab backgrounds.
            var baseColor18 = profile.BaseColor18;
            // This alias and the next both copy BaseColor12, which is 150,150,150.
            var baseColor15 = profile.BaseColor12;
            var baseColor12 = profile.BaseColor12;



            // The about dialog logo background is 150.
            profile.AboutDialogLogoBackGroundColor = baseColor15;

            // The BLF panel and the selected tab are 250, and the selected tab text is cln1.
            profile.BlfControlBackGroundColor = low;
            profile.BlfSelectedTabBackColor = low;
            profile.BlfSelectedTabTextColor = cln1;

            // BLF items are 250 with 40 text and a 250 hover border.
            profile.BlfItemHoverBorderColor = low;
            profile.BlfItemGradientBgOne = low;
            profile.BlfItemGradientBgTwo = low;
            profile.BlfItemForeColor = high;


            // Tooltips are 250 with 40 text. The calendar tooltip is 220 with a cln1 sidebar, and
            // the plain sidebar is 220.
            profile.BlfToolTipBackground = low;
            profile.BlfToolTipForeground = high;
            profile.BlfToolTipCalendarBackground = baseColor18;
            profile.BlfToolTipCalendarSidebar = cln1;
            profile.BlfToolTipSidebar = baseColor18;


            // Button item text is 150 at rest and 40 when selected or hot.
            profile.ButtonItemForeColor = baseColor15;
            profile.ButtonItemSelectedForeColor = high;
            profile.ButtonItemHotForeColor = high;


            // Plain buttons are 250 with 40 text and a cln1 border. The tool strip hover is 220,
            // and the pressed fill is cln1.
            profile.ButtonBackGround = low;
            profile.ButtonForeGround = high;
            profile.ButtonBorder = cln1;
            // ButtonCheckedBorder is 250. Tool strip button borders therefore blend into the 250
            // fill, while flat Buttons keep the cln1 border from ButtonBorder.
            profile.ButtonCheckedBorder = low;
            profile.ButtonHotBackGround = baseColor18;
            profile.ButtonHotBackGround = baseColor18;
            profile.ButtonPressedBackGround = cln1;

            // The calendar body is cln1 with 250 text and a 40 border.
            profile.CalendarBackground = cln1;
            profile.CalendarForeground = low;
            profile.CalendarBorder = high;

            // Working hours are 250 and off hours are 220. The hour and half-hour lines keep the
            // Dark 180 and 200.
            profile.CalendarDayViewBackgroundDuringWork = low;
            profile.CalendarDayViewBackgroundOffWork = baseColor18;
            profile.CalendarDayViewHalfHourLine = profile.BaseColor17;
            profile.CalendarDayViewHourLine = profile.BaseColor15;
            profile.CalendarDayViewNextDay = baseColor18;

            // The header keeps the Dark values: 130 text and border on 220.
            profile.CalendarHeaderBorder = profile.BaseColor10;
            profile.CalendarHeaderForeground = profile.BaseColor10;
            profile.CalendarHeaderBackground = profile.BaseColor18;


            // The day-of-week header has cln1 text on 250 with a 250 border.
            profile.CalendarDayOfWeekHeaderBorder = low;
            profile.CalendarDayOfWeekHeaderForeground = cln1;
            profile.CalendarDayOfWeekHeaderBackground = low;

            profile.CalendarTimeLineBackground = profile.SelectedColor;
            profile.CalendarTimeLineBottomBorder = profile.SelectedColor;

            // The ruler is cln1 with 250 text and indicator, and cln1 borders.
            profile.CalendarRulerBackground = cln1;
            profile.CalendarRulerForeground = low;
            profile.CalendarRulerIndicator = low;
            profile.CalendarRulerIndicatorBorder = cln1;
            profile.CalendarRulerTickBorder = cln1;

            profile.CalendarSelection = profile.SelectedColor;

            profile.CalendarCurrentDayHeaderBackground = profile.SelectedColor;
            profile.CalendarCurrentDayHeaderForeground = profile.BaseColor18;
            profile.CalendarCurrentDayBorder = profile.SelectedColor;


            // The appointment and time marker colors match Dark.
            profile.CalendarAppointmentBackground = profile.BaseColor16;
            profile.CalendarAppointmentForeground = profile.BaseColor1;
            profile.CalendarAppointmentBorder = profile.BaseColor16;
            profile.CalendarAppointmentTimeMarkerFree = profile.BaseColor20;
            profile.CalendarAppointmentTimeMarkerBusy = Color.FromArgb(190, 0, 0);
            profile.CalendarAppointmentTimeMarkerOutOfOffice = Color.Purple;


            // The picker block repeats the Dark defaults exactly.
            profile.CalendarPickerAnnualMarkerBackground = profile.BaseColor3;
            profile.CalendarPickerAnnualMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerAnnualMarkerForeground = profile.BaseColor3;

            profile.CalendarPickerDayBackground = profile.BaseColor19;
            profile.CalendarPickerDayBorder = profile.BaseColor3;
            profile.CalendarPickerDayForeground = profile.BaseColor3;

            profile.CalendarPickerDayLabelBackground = profile.BaseColor8;
            profile.CalendarPickerDayLabelBorder = profile.BaseColor3;
            profile.CalendarPickerDayLabelForeground = profile.BaseColor19;

            profile.CalendarPickerDayMarkerBackground = profile.BaseColor3;
            profile.CalendarPickerDayMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerDayMarkerForeground = profile.BaseColor3;


            profile.CalendarPickerHeaderBackground = profile.BaseColor15;
            profile.CalendarPickerHeaderForeground = profile.BaseColor3;

            profile.CalendarPickerMonthlyMarkerBackground = profile.BaseColor3;
            profile.CalendarPickerMonthlyMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerMonthlyMarkerForeground = profile.BaseColor3;

            profile.CalendarPickerNavigationBackground = profile.BaseColor10;
            profile.CalendarPickerNavigationForeground = profile.BaseColor3;

            profile.CalendarPickerSelectionBackground = profile.BaseColor18;
            profile.CalendarPickerSelectionBorder = profile.BaseColor3;
            profile.CalendarPickerSelectionForeground = profile.BaseColor3;

            profile.CalendarPickerTodayBackground = profile.SelectedColor;
            profile.CalendarPickerTodayBorder = profile.SelectedColor;
            profile.CalendarPickerTodayForeground = profile.BaseColor19;

            profile.CalendarPickerTrailingDayBackground = profile.BaseColor18;
            profile.CalendarPickerTrailingDayBorder = profile.BaseColor3;
            profile.CalendarPickerTrailingDayForeground = profile.BaseColor3;

            profile.CalendarPickerTrailingWeekendBackground = profile.BaseColor7;
            profile.CalendarPickerTrailingWeekendBorder = profile.BaseColor3;
            profile.CalendarPickerTrailingWeekendForeground = profile.BaseColor19;

            profile.CalendarPickerWeekOfYearBackground = profile.BaseColor10;
            profile.CalendarPickerWeekOfYearBorder = profile.BaseColor3;
            profile.CalendarPickerWeekOfYearForeground = profile.BaseColor19;

            profile.CalendarPickerWeekendBackground = profile.BaseColor8;
            profile.CalendarPickerWeekendBorder = profile.BaseColor3;
            profile.CalendarPickerWeekendForeground = profile.BaseColor19;


            profile.CalendarPickerWeeklyMarkerBackground = profile.BaseColor10;
            profile.CalendarPickerWeeklyMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerWeeklyMarkerForeground = profile.BaseColor19;


            // Call alerts are 250 with 40 text, and a cln1 hot button and border.
            profile.CallAlertBackColor1 = low;
            profile.CallAlertBackColor2 = low;
            profile.CallAlertForeColor = high;
            profile.CallAlertHotButtonColor = cln1;
            profile.CallAlertBorderColor = cln1;



            // The bar is 250 with 40 text.
            profile.CallAndSearchBarBackColor = low;
            profile.CallAndSearchBarForeColor = high;


            profile.CallQueueBarColor1 = Color.LimeGreen;
            profile.CallQueueBarColor2 = Color.DarkOrange;
            profile.CallQueueBarColor3 = Color.FromArgb(200, 0, 0);


            // The queue header is 220 with 40 text.
            profile.CallQueueHeaderBgColor = baseColor18;
            profile.CallQueueHeaderForeColor = high;

            // Queue rows are 250 with 40 text. Disabled rows take a 240 background from the
            // profile and 150 text.
            profile.CallQueueListBackColor = low;
            profile.CallQueueListBackColorDisabled = profile.BaseColor19;
            // Selected rows invert to 250 text on cln1.
            profile.CallQueueListSelectedForeColor = low;
            profile.CallQueueListBackSelectedColor = cln1;
            profile.CallQueueListForeColor = high;
            profile.CallQueueListDisabledItemForeColor = baseColor12;
            profile.CallQueueListForeColorVip = Color.FromArgb(200, 0, 0);
            profile.CallQueueListDisabledItemForeColorVip = Color.PaleVioletRed;


            // The call window is 250 at all three background roles, with 40 text and a 220 border.
            profile.CallWindowBgColor = low;
            profile.CallWindowBgColor2 = low;
            profile.CallWindowBgColor3 = low;
            profile.CallWindowForeColor = high;
            profile.CallWindowBorderColor = baseColor18;


            // Contact cards are 250 with 40 text, the same text color as Dark and Light. The
            // toolbar is 220, and edit mode is cln1.
            profile.ContactCardItemBackColor = low;
            profile.ContactCardItemForeColor = high;
            profile.ContactCardEditToolBarBackColor = baseColor18;
            profile.ContactCardEditModeColor = cln1;


            // Dialogs are 220 with 40 text.
            profile.DialogBackColor = baseColor18;
            profile.DialogForeColor = high;

            // The menu strip is 250 with 40 text. MenuBorderColor keeps the Dark 40.
            profile.MenuStripBgColor = low;
            profile.MenuStripBgColor2 = low;
            profile.MenuStripForeColor = high;


            // The item border is 220, and the drop-down is 250 with 40 text. Every highlight,
            // margin and check is cln2, so the image margin column shows blue.
            profile.MenuItemBorderColor = baseColor18;
            profile.MenuItemForeColor = high;
            profile.MenuItemBackColor = low;
            profile.MenuItemSelectedColor = cln2;

            profile.MenuItemSelectedColor2 = cln2;

            profile.MenuItemPressedColor = cln2;

            profile.MenuItemPressedColor2 = cln2;

            profile.MenuItemPressedColor3 = cln2;
            profile.MenuItemImageMargin = cln2;

            profile.MenuItemImageMargin2 = cln2;

            profile.MenuItemImageMargin3 = cln2;

            profile.MenuItemImageMarginRevealed = cln2;
            profile.MenuItemImageMarginRevealed2 = cln2;
            profile.MenuItemImageMarginRevealed3 = cln2;

            profile.MenuItemCheckBackColor = cln2;
            profile.MenuItemCheckPressedBackColor = cln2;
            profile.MenuItemCheckSelectedBackColor = cln2;

            // The separator is 40.
            profile.MenuItemSeparatorColor = high;

            // Panels are 250 with 40 text and border.
            profile.PanelBackgroundColor1 = low;
            profile.PanelBackgroundColor2 = low;
            profile.PanelBackgroundColor3 = low;
            profile.PanelForeColor = high;
            profile.PanelBorderColor = high;
            // The queue bar is cln1 with 250 text.
            profile.QueueBarBackColor = cln1;
            profile.QueueBarBorderColor = cln1;
            profile.QueueBarForeColor = low;
            // Grid rows are 40 on 250, and the lines and headers are 220. The alternate pair is
            // the same as the normal rows.
            profile.ResultGridForeColor = high;
            profile.ResultGridBackColor = low;
            profile.ResultGridGridLineColor = baseColor18;
            profile.ResultGridHeaderBackColor = baseColor18;
            profile.ResultGridHeaderForeColor = high;
            profile.ResultGridCellForeColor = high;
            profile.ResultGridCellBackColor = low;
            profile.ResultGridCellForeAltColor = high;
            profile.ResultGridCellBackAltColor = low;
            // Selected cells are 220 text on cln1.
            profile.ResultGridCellSelectionForeColor = baseColor18;
            profile.ResultGridCellSelectionBackColor = cln1;


            // The settings header is cln1 with 250 text.
            profile.SettingsTopPanelBackColor = cln1;
            profile.SettingsTopPanelForeColor = low;
            profile.SettingsTopPanelBorderColor = cln1;


            // The splitter is 220 both normal and hot, with cln1 grips and lines. Only the expand
            // fill changes on hover, from 220 to cln1.
            profile.SplitterBackColor = baseColor18;
            profile.SplitterHotBackColor = baseColor18;
            profile.SplitterGripColor = cln1;
            profile.SplitterExpandLineColor = cln1;
            profile.SplitterHotExpandLineColor = cln1;
            profile.SplitterExpandFillColor = baseColor18;
            profile.SplitterHotExpandFillColor = cln1;

            // The status bar is 250 at every stop with cln1 text.
            profile.StatusBarBgColor = low;
            profile.StatusBarBgColor2 = low;
            profile.StatusBarBgColor3 = low;
            profile.StatusBarForeColor = cln1;


            // Tab pages filled by ApplyProfile(TabControl) are 250, while the scheme's tab panel
            // is 220. Idle tabs are 220 with 40 text, and hover changes only the text, to cln1.
            profile.TabControlBackground = low;
            profile.TabBackground = baseColor18;
            profile.TabBackground2 = baseColor18;
            profile.TabBorder = low;
            profile.TabItemBackground = baseColor18;
            profile.TabItemBackground2 = baseColor18;
            profile.TabItemBorder = baseColor18;
            profile.TabItemBorderLight = low;
            profile.TabItemBorderDark = low;
            profile.TabItemHotBackground = baseColor18;
            profile.TabItemHotBackground2 = baseColor18;
            profile.TabItemHotBorder = baseColor18;
            profile.TabItemHotBorderLight = low;
            profile.TabItemHotBorderDark = low;
            profile.TabItemHotText = cln1;
            // The selected tab is 250 with cln1 text.
            profile.TabItemSelectedBackground = low;
            profile.TabItemSelectedBackground2 = low;
            profile.TabItemSelectedBorder = low;
            profile.TabItemSelectedBorderLight = low;
            profile.TabItemSelectedBorderDark = low;
            profile.TabItemSelectedText = cln1;
            profile.TabItemText = high;

            profile.TabPanelBackGround = baseColor18;
            profile.TabPanelBackGround2 = baseColor18;
            profile.TabPanelBorder = low;


            // Text boxes are 250 with 40 text and a 250 border, so the border blends into the
            // fill. The highlights are cln1.
            profile.TextBoxBackGround = low;
            profile.TextBoxForeGround = high;
            profile.TextBoxBorder = low;
            profile.TextBoxHighlightColor1 = cln1;
            profile.TextBoxHighlightColor2 = cln1;
            profile.TextBoxHighlightColor3 = cln1;

            // Tool strips are 250 at every stop with 40 text and a 220 border.
            profile.ToolStripBorderColor = baseColor18;
            profile.ToolStripBgColor = low;
            profile.ToolStripBgColor2 = low;
            profile.ToolStripBgColor3 = low;
            profile.ToolStripForeColor = high;
            // The tree is 250 with a 40 border. TreeViewLineColor keeps the Dark 60.
            profile.TreeViewBackColor = low;
            profile.TreeViewBorderColor = high;
            profile.TreeViewItemForeColor1 = high;
            profile.TreeViewItemForeColor2 = baseColor18;
            profile.TreeViewUserNodeBackColor = low;
            profile.TreeViewUserNodeForeColor = high;
            profile.TreeViewUserNodeBackColorExpanded = low;
            profile.TreeViewUserNodeForeColorExpanded = high;
            // Selected nodes keep the 250 background and show selection only through cln1 text.
            profile.TreeViewUserNodeBackColorSelected = low;
            profile.TreeViewUserNodeForeColorSelected = cln1;
            profile.TreeViewSystemNodeBackColor = low;
            profile.TreeViewSystemNodeForeColor = high;
            profile.TreeViewSystemNodeBackColorExpanded = low;
            profile.TreeViewSystemNodeForeColorExpanded = high;
            profile.TreeViewSystemNodeBackColorSelected = low;
            profile.TreeViewSystemNodeForeColorSelected = cln1;


            // The directory view is 250 with 40 text. Its border and header text are cln1.
            profile.UnifiedDirBackground = low;
            profile.UnifiedDirForeground = high;
            profile.UnifiedDirBorder = cln1;
            profile.UnifiedDirListHeaderBackground = low;
            profile.UnifiedDirListHeaderForeground = cln1;


            return profile;
        }
        /// <summary>
        /// Builds the RainbowDark profile on the Dark defaults. All its aliases are new colors
        /// except baseColor12. The calendar picker roles are left on the inherited BaseColorN
        /// values.
        /// </summary>
        private static ColorProfile RainbowDarkProfile()
        {
            // ColorProfileRainbowDark only sets Name, and the assignments below recolor the Dark
            // base.
            var profile = new ColorProfile(ColorProfileRainbowDark);

            // aliases to keep it readable
            var high = Color.FromArgb(214, 229, 234);
            // high, 214,229,234, is the near-white text color. cln1, cln2 and cln3 are blues from
            // brightest to darkest.
            var cln1 = Color.FromArgb(28, 140, 253);
            var cln2 = Color.FromArgb(37, 112, 224);
            var cln3 = Color.FromArgb(26, 89, 183);
            // The dark grays from lightest to darkest are low (75,78,83), low2_1 (59,62,69), low3
            // (52,54,61) and low2 (38,40,44).
            var low = Color.FromArgb(75, 78, 83);
            var low2 = Color.FromArgb(38, 40, 44);
            var low2_1 = Color.FromArgb(59, 62, 69);
            var low3 = Color.FromArgb(52, 54, 61);
            // The alias is 150. It is used for the off-hours background, and
            // CallQueueListDisabledItemForeColor reads the same value directly from the profile.
            var baseColor12 = profile.BaseColor12;




            // The about dialog logo background is low3.
            profile.AboutDialogLogoBackGroundColor = low3;

            // The BLF panel is low3. The selected presence tab stands out as cln1 with high text.
            profile.BlfControlBackGroundColor = low3;
            profile.BlfSelectedTabBackColor = cln1;
            profile.BlfSelectedTabTextColor = high;

            // BLF items are low2_1 with high text and a low2 hover border.
            profile.BlfItemHoverBorderColor = low2;
            profile.BlfItemGradientBgOne = low2_1;
            profile.BlfItemGradientBgTwo = low2_1;
            profile.BlfItemForeColor = high;


            // Tooltips are low2_1 with high text. The calendar sidebar is cln3 and the plain
            // sidebar is cln2.
            profile.BlfToolTipBackground = low2_1;
            profile.BlfToolTipForeground = high;
            profile.BlfToolTipCalendarBackground = low2_1;
            profile.BlfToolTipCalendarSidebar = cln3;
            profile.BlfToolTipSidebar = cln2;


            // Button item text is high at rest, cln1 when selected and cln3 when hot.
            profile.ButtonItemForeColor = high;
            profile.ButtonItemSelectedForeColor = cln1;
            profile.ButtonItemHotForeColor = cln3;


            // Plain buttons are cln2 with high text and a low2 border. The tool strip hover is
            // cln3, the pressed fill is high, and the tool strip button border is high.
            profile.ButtonBackGround = cln2;
            profile.ButtonForeGround = high;
            profile.ButtonBorder = low2;
            profile.ButtonCheckedBorder = high;
            profile.ButtonHotBackGround = cln3;
            profile.ButtonHotBackGround = cln3;
            profile.ButtonPressedBackGround = high;


            // The calendar body is low3 with high text and a low2 border.
            profile.CalendarBackground = low3;
            profile.CalendarForeground = high;
            profile.CalendarBorder = low2;

            // Working hours are high, off hours are 150, hour lines are cln1 and half-hour lines
            // are low2.
            profile.CalendarDayViewBackgroundDuringWork = high;
            profile.CalendarDayViewBackgroundOffWork = baseColor12;
            profile.CalendarDayViewHalfHourLine = low2;
            profile.CalendarDayViewHourLine = cln1;
            profile.CalendarDayViewNextDay = low3;

            // The header is low2 with high text and a low2 border.
            profile.CalendarHeaderBorder = low2;
            profile.CalendarHeaderForeground = high;
            profile.CalendarHeaderBackground = low2;


            // The day-of-week header inverts the header: low2 text on high.
            profile.CalendarDayOfWeekHeaderBorder = high;
            profile.CalendarDayOfWeekHeaderForeground = low2;
            profile.CalendarDayOfWeekHeaderBackground = high;

            profile.CalendarTimeLineBackground = cln1;
            profile.CalendarTimeLineBottomBorder = cln1;

            // The ruler is low2 with high text, indicator and ticks.
            profile.CalendarRulerBackground = low2;
            profile.CalendarRulerForeground = high;
            profile.CalendarRulerIndicator = high;
            profile.CalendarRulerIndicatorBorder = low2;
            profile.CalendarRulerTickBorder = high;

            profile.CalendarSelection = cln1;

            profile.CalendarCurrentDayHeaderBackground = cln1;
            profile.CalendarCurrentDayHeaderForeground = high;
            profile.CalendarCurrentDayBorder = cln1;


            // Appointments are low3 with high text and a low2 border. The free marker is 250.
            profile.CalendarAppointmentBackground = low3;
            profile.CalendarAppointmentForeground = high;
            profile.CalendarAppointmentBorder = low2;
            profile.CalendarAppointmentTimeMarkerFree = profile.BaseColor20;
            profile.CalendarAppointmentTimeMarkerBusy = Color.FromArgb(190, 0, 0);
            profile.CalendarAppointmentTimeMarkerOutOfOffice = Color.Purple;


            // The picker block repeats the Dark defaults exactly, so the picker keeps the Dark
            // grays and does not follow this palette.
            profile.CalendarPickerAnnualMarkerBackground = profile.BaseColor3;
            profile.CalendarPickerAnnualMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerAnnualMarkerForeground = profile.BaseColor3;

            profile.CalendarPickerDayBackground = profile.BaseColor19;
            profile.CalendarPickerDayBorder = profile.BaseColor3;
            profile.CalendarPickerDayForeground = profile.BaseColor3;

            profile.CalendarPickerDayLabelBackground = profile.BaseColor8;
            profile.CalendarPickerDayLabelBorder = profile.BaseColor3;
            profile.CalendarPickerDayLabelForeground = profile.BaseColor19;

            profile.CalendarPickerDayMarkerBackground = profile.BaseColor3;
            profile.CalendarPickerDayMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerDayMarkerForeground = profile.BaseColor3;


            profile.CalendarPickerHeaderBackground = profile.BaseColor15;
            profile.CalendarPickerHeaderForeground = profile.BaseColor3;

            profile.CalendarPickerMonthlyMarkerBackground = profile.BaseColor3;
            profile.CalendarPickerMonthlyMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerMonthlyMarkerForeground = profile.BaseColor3;

            profile.CalendarPickerNavigationBackground = profile.BaseColor10;
            profile.CalendarPickerNavigationForeground = profile.BaseColor3;

            profile.CalendarPickerSelectionBackground = profile.BaseColor18;
            profile.CalendarPickerSelectionBorder = profile.BaseColor3;
            profile.CalendarPickerSelectionForeground = profile.BaseColor3;

            profile.CalendarPickerTodayBackground = profile.SelectedColor;
            profile.CalendarPickerTodayBorder = profile.SelectedColor;
            profile.CalendarPickerTodayForeground = profile.BaseColor19;

            profile.CalendarPickerTrailingDayBackground = profile.BaseColor18;
            profile.CalendarPickerTrailingDayBorder = profile.BaseColor3;
            profile.CalendarPickerTrailingDayForeground = profile.BaseColor3;

            profile.CalendarPickerTrailingWeekendBackground = profile.BaseColor7;
            profile.CalendarPickerTrailingWeekendBorder = profile.BaseColor3;
            profile.CalendarPickerTrailingWeekendForeground = profile.BaseColor19;

            profile.CalendarPickerWeekOfYearBackground = profile.BaseColor10;
            profile.CalendarPickerWeekOfYearBorder = profile.BaseColor3;
            profile.CalendarPickerWeekOfYearForeground = profile.BaseColor19;

            profile.CalendarPickerWeekendBackground = profile.BaseColor8;
            profile.CalendarPickerWeekendBorder = profile.BaseColor3;
            profile.CalendarPickerWeekendForeground = profile.BaseColor19;


            profile.CalendarPickerWeeklyMarkerBackground = profile.BaseColor10;
            profile.CalendarPickerWeeklyMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerWeeklyMarkerForeground = profile.BaseColor19;




            // Call alerts are low2 with high text, a cln1 hot button and a low3 border.
            profile.CallAlertBackColor1 = low2;
            profile.CallAlertBackColor2 = low2;
            profile.CallAlertForeColor = high;
            profile.CallAlertHotButtonColor = cln1;
            profile.CallAlertBorderColor = low3;



            // The bar is low3 with high text.
            profile.CallAndSearchBarBackColor = low3;
            profile.CallAndSearchBarForeColor = high;


            profile.CallQueueBarColor1 = Color.LimeGreen;
            profile.CallQueueBarColor2 = Color.DarkOrange;
            profile.CallQueueBarColor3 = Color.FromArgb(200, 0, 0);


            // The queue header is low2 with high text.
            profile.CallQueueHeaderBgColor = low2;
            profile.CallQueueHeaderForeColor = high;

            // Queue rows are low3 with high text, and disabled rows are low2. Selected rows are
            // cln1 with high text.
            profile.CallQueueListBackColor = low3;
            profile.CallQueueListBackColorDisabled = low2;
            profile.CallQueueListSelectedForeColor = high;
            profile.CallQueueListBackSelectedColor = cln1;
            profile.CallQueueListForeColor = high;
            profile.CallQueueListDisabledItemForeColor = profile.BaseColor12;
            profile.CallQueueListForeColorVip = Color.FromArgb(200, 0, 0);
            profile.CallQueueListDisabledItemForeColorVip = Color.PaleVioletRed;


            // The call window is low3 at all three background roles, with high text and a low2
            // border.
            profile.CallWindowBgColor = low3;
            profile.CallWindowBgColor2 = low3;
            profile.CallWindowBgColor3 = low3;
            profile.CallWindowForeColor = high;
            profile.CallWindowBorderColor = low2;


            // Contact cards are low3 with high text. This text value is the RainbowDark entry that
            // IsPredefinedContactCardForeColor matches.
            profile.ContactCardItemBackColor = low3;
            profile.ContactCardItemForeColor = high;
            profile.ContactCardEditToolBarBackColor = low2_1;
            profile.ContactCardEditModeColor = cln1;


            // Dialogs are low2_1 with high text.
            profile.DialogBackColor = low2_1;
            profile.DialogForeColor = high;

            // The menu strip is low2 with high text. MenuBorderColor keeps the Dark 40.
            profile.MenuStripBgColor = low2;
            profile.MenuStripBgColor2 = low2;
            profile.MenuStripForeColor = high;


            // Drop-down items are low2_1 with high text and a low2 border. Selected items are cln1
            // and pressed items are cln3, and the margins are low3.
            profile.MenuItemBorderColor = low2;
            profile.MenuItemForeColor = high;
            profile.MenuItemBackColor = low2_1;
            profile.MenuItemSelectedColor = cln1;

            profile.MenuItemSelectedColor2 = cln1;

            profile.MenuItemPressedColor = cln3;

            profile.MenuItemPressedColor2 = cln3;

            profile.MenuItemPressedColor3 = cln3;
            profile.MenuItemImageMargin = low3;

            profile.MenuItemImageMargin2 = low3;

            profile.MenuItemImageMargin3 = low3;

            profile.MenuItemImageMarginRevealed = low3;
            profile.MenuItemImageMarginRevealed2 = low3;
            profile.MenuItemImageMarginRevealed3 = low3;

            // Checks are cln2 when normal, cln3 when pressed and cln1 when selected, the only
            // predefined profile where these three differ.
            profile.MenuItemCheckBackColor = cln2;
            profile.MenuItemCheckPressedBackColor = cln3;
            profile.MenuItemCheckSelectedBackColor = cln1;

            profile.MenuItemSeparatorColor = high;

            // Panels are low3 with high text. The border is also low3, so PopupControl and
            // GroupPanel borders blend into the fill.
            profile.PanelBackgroundColor1 = low3;
            profile.PanelBackgroundColor2 = low3;
            profile.PanelBackgroundColor3 = low3;
            profile.PanelForeColor = high;
            profile.PanelBorderColor = low3;
            // The queue bar is low2_1 with a low2 border and high text.
            profile.QueueBarBackColor = low2_1;
            profile.QueueBarBorderColor = low2;
            profile.QueueBarForeColor = high;
            // Grid rows are high on low3, and the headers and lines are low2. Selected cells are
            // high text on cln1.
            profile.ResultGridForeColor = high;
            profile.ResultGridBackColor = low3;
            profile.ResultGridGridLineColor = low2;
            profile.ResultGridHeaderBackColor = low2;
            profile.ResultGridHeaderForeColor = high;
            profile.ResultGridCellForeColor = high;
            profile.ResultGridCellBackColor = low3;
            profile.ResultGridCellForeAltColor = high;
            profile.ResultGridCellBackAltColor = low3;
            profile.ResultGridCellSelectionForeColor = high;
            profile.ResultGridCellSelectionBackColor = cln1;


            // The settings header is low2 with high text.
            profile.SettingsTopPanelBackColor = low2;
            profile.SettingsTopPanelForeColor = high;
            profile.SettingsTopPanelBorderColor = low2;


            // The splitter is low2 and becomes cln1 on hover. Its grips and lines are high, and
            // the hot line and hot fill are cln1.
            profile.SplitterBackColor = low2;
            profile.SplitterHotBackColor = cln1;
            profile.SplitterGripColor = high;
            profile.SplitterExpandLineColor = high;
            profile.SplitterHotExpandLineColor = cln1;
            profile.SplitterExpandFillColor = low2;
            profile.SplitterHotExpandFillColor = cln1;

            // The status bar is low2 at every stop with high text.
            profile.StatusBarBgColor = low2;
            profile.StatusBarBgColor2 = low2;
            profile.StatusBarBgColor3 = low2;
            profile.StatusBarForeColor = high;


            // Pages are low3 and the strip is low2. Idle tabs are low2 with a high border and high
            // text, and the hot values are the same, so hovering a tab shows no change.
            profile.TabControlBackground = low3;
            profile.TabBackground = low2;
            profile.TabBackground2 = low2;
            profile.TabBorder = high;
            profile.TabItemBackground = low2;
            profile.TabItemBackground2 = low2;
            profile.TabItemBorder = high;
            profile.TabItemBorderLight = low2;
            profile.TabItemBorderDark = low2;
            profile.TabItemHotBackground = low2;
            profile.TabItemHotBackground2 = low2;
            profile.TabItemHotBorder = high;
            profile.TabItemHotBorderLight = low2;
            profile.TabItemHotBorderDark = low2;
            profile.TabItemHotText = high;
            // The selected tab is cln1 with high text and a cln1 border.
            profile.TabItemSelectedBackground = cln1;
            profile.TabItemSelectedBackground2 = cln1;
            profile.TabItemSelectedBorder = cln1;
            profile.TabItemSelectedBorderLight = cln1;
            profile.TabItemSelectedBorderDark = cln1;
            profile.TabItemSelectedText = high;
            profile.TabItemText = high;

            profile.TabPanelBackGround = low3;
            profile.TabPanelBackGround2 = low3;
            profile.TabPanelBorder = low2;


            // Text boxes are low, the lightest gray of this palette, with high text and a low2
            // border.
            profile.TextBoxBackGround = low;
            profile.TextBoxForeGround = high;
            profile.TextBoxBorder = low2;
            profile.TextBoxHighlightColor1 = high;
            profile.TextBoxHighlightColor2 = high;
            profile.TextBoxHighlightColor3 = high;

            // Tool strips are low2 at every stop, with a low2 border and high text.
            profile.ToolStripBorderColor = low2;
            profile.ToolStripBgColor = low2;
            profile.ToolStripBgColor2 = low2;
            profile.ToolStripBgColor3 = low2;
            profile.ToolStripForeColor = high;
            // The tree is low2_1 with high lines and text. Selected nodes keep the background and
            // show selection only through cln1 text.
            profile.TreeViewBackColor = low2_1;
            profile.TreeViewBorderColor = low2;
            profile.TreeViewLineColor = high;
            profile.TreeViewItemForeColor1 = high;
            profile.TreeViewItemForeColor2 = high;
            profile.TreeViewUserNodeBackColor = low2_1;
            profile.TreeViewUserNodeForeColor = high;
            profile.TreeViewUserNodeBackColorExpanded = low2_1;
            profile.TreeViewUserNodeForeColorExpanded = high;
            profile.TreeViewUserNodeBackColorSelected = low2_1;
            profile.TreeViewUserNodeForeColorSelected = cln1;
            profile.TreeViewSystemNodeBackColor = low2_1;
            profile.TreeViewSystemNodeForeColor = high;
            profile.TreeViewSystemNodeBackColorExpanded = low2_1;
            profile.TreeViewSystemNodeForeColorExpanded = high;
            profile.TreeViewSystemNodeBackColorSelected = low2_1;
            profile.TreeViewSystemNodeForeColorSelected = cln1;


            // The directory view is low3 with high text and header text, and a low2 border.
            profile.UnifiedDirBackground = low3;
            profile.UnifiedDirForeground = high;
            profile.UnifiedDirBorder = low2;
            profile.UnifiedDirListHeaderBackground = low3;
            profile.UnifiedDirListHeaderForeground = high;


            return profile;
        }
        /// <summary>
        /// Builds the HighContrast profile on the Dark defaults. low is BaseColor20 (250,250,250)
        /// and high is BaseColor1 (40,40,40). Most roles use one of the two, so foreground and
        /// background are always the pair 40 and 250.
        /// </summary>
        private static ColorProfile HighContrastProfile()
        {
            // ColorProfileHighContrast only sets Name, and the assignments below recolor the Dark
            // base.
            var profile = new ColorProfile(ColorProfileHighContrast);

            // aliases to keep it readable
            var low = profile.BaseColor20;
            var high = profile.BaseColor1;
            // baseColor18, 220, is used only for ButtonHotBackGround2.
            var baseColor18 = profile.BaseColor18;


            // The about dialog logo background is 40.
            profile.AboutDialogLogoBackGroundColor = high;

            // The BLF panel is 40. The selected presence tab inverts that to 250 with 40 text, and
            // items are 40 with 250 text.
            profile.BlfControlBackGroundColor = high;
            profile.BlfSelectedTabBackColor = low;
            profile.BlfSelectedTabTextColor = high;

            profile.BlfItemHoverBorderColor = low;
            profile.BlfItemGradientBgOne = high;
            profile.BlfItemGradientBgTwo = high;
            profile.BlfItemForeColor = low;


            // Tooltips are 250 with 40 text, and both sidebars are 250.
            profile.BlfToolTipBackground = low;
            profile.BlfToolTipForeground = high;
            profile.BlfToolTipCalendarBackground = low;
            profile.BlfToolTipCalendarSidebar = low;
            profile.BlfToolTipSidebar = low;


            // Button item text is 250 in every state.
            profile.ButtonItemForeColor = low;
            profile.ButtonItemSelectedForeColor = low;
            profile.ButtonItemHotForeColor = low;


            // Plain buttons are 250 with 40 text and 250 borders. The tool strip hover is 40, the
            // flat-button hover is 220 and the pressed fill is 250.
            profile.ButtonBackGround = low;
            profile.ButtonForeGround = high;
            profile.ButtonBorder = low;
            profile.ButtonCheckedBorder = low;
            profile.ButtonHotBackGround = high;
            profile.ButtonHotBackGround2 = baseColor18;
            profile.ButtonPressedBackGround = low;

            // The calendar body is 40 with 250 text and border.
            profile.CalendarBackground = high;
            profile.CalendarForeground = low;
            profile.CalendarBorder = low;

            // Working and off hours are both 250, and the hour, half-hour and next-day lines are
            // 40.
            profile.CalendarDayViewBackgroundDuringWork = low;
            profile.CalendarDayViewBackgroundOffWork = low;
            profile.CalendarDayViewHalfHourLine = high;
            profile.CalendarDayViewHourLine = high;
            profile.CalendarDayViewNextDay = high;

            // Both headers are 250 text and border on 40.
            profile.CalendarHeaderBorder = low;
            profile.CalendarHeaderForeground = low;
            profile.CalendarHeaderBackground = high;


            profile.CalendarDayOfWeekHeaderBorder = low;
            profile.CalendarDayOfWeekHeaderForeground = low;
            profile.CalendarDayOfWeekHeaderBackground = high;

            // The time line background is 40 and its bottom border is 250.
            profile.CalendarTimeLineBackground = high;
            profile.CalendarTimeLineBottomBorder = low;

            // The ruler is 40 with 250 text and borders.
            profile.CalendarRulerBackground = high;
            profile.CalendarRulerForeground = low;
            profile.CalendarRulerIndicator = high;
            profile.CalendarRulerIndicatorBorder = low;
            profile.CalendarRulerTickBorder = low;

            profile.CalendarSelection = low;

            profile.CalendarCurrentDayHeaderBackground = high;
            profile.CalendarCurrentDayHeaderForeground = low;
            profile.CalendarCurrentDayBorder = low;


            profile.CalendarAppointmentBackground = high;
            profile.CalendarAppointmentForeground = low;
            profile.CalendarAppointmentBorder = low;
            profile.CalendarAppointmentTimeMarkerFree = low;
            profile.CalendarAppointmentTimeMarkerBusy = Color.FromArgb(190, 0, 0);
            profile.CalendarAppointmentTimeMarkerOutOfOffice = Color.Purple;


            // The picker block repeats the Dark defaults exactly, so the picker uses the Dark
            // grays rather than the 40 and 250 pair.
            profile.CalendarPickerAnnualMarkerBackground = profile.BaseColor3;
            profile.CalendarPickerAnnualMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerAnnualMarkerForeground = profile.BaseColor3;

            profile.CalendarPickerDayBackground = profile.BaseColor19;
            profile.CalendarPickerDayBorder = profile.BaseColor3;
            profile.CalendarPickerDayForeground = profile.BaseColor3;

            profile.CalendarPickerDayLabelBackground = profile.BaseColor8;
            profile.CalendarPickerDayLabelBorder = profile.BaseColor3;
            profile.CalendarPickerDayLabelForeground = profile.BaseColor19;

            profile.CalendarPickerDayMarkerBackground = profile.BaseColor3;
            profile.CalendarPickerDayMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerDayMarkerForeground = profile.BaseColor3;


            profile.CalendarPickerHeaderBackground = profile.BaseColor15;
            profile.CalendarPickerHeaderForeground = profile.BaseColor3;

            profile.CalendarPickerMonthlyMarkerBackground = profile.BaseColor3;
            profile.CalendarPickerMonthlyMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerMonthlyMarkerForeground = profile.BaseColor3;

            profile.CalendarPickerNavigationBackground = profile.BaseColor10;
            profile.CalendarPickerNavigationForeground = profile.BaseColor3;

            profile.CalendarPickerSelectionBackground = profile.BaseColor18;
            profile.CalendarPickerSelectionBorder = profile.BaseColor3;
            profile.CalendarPickerSelectionForeground = profile.BaseColor3;

            profile.CalendarPickerTodayBackground = profile.SelectedColor;
            profile.CalendarPickerTodayBorder = profile.SelectedColor;
            profile.CalendarPickerTodayForeground = profile.BaseColor19;

            profile.CalendarPickerTrailingDayBackground = profile.BaseColor18;
            profile.CalendarPickerTrailingDayBorder = profile.BaseColor3;
            profile.CalendarPickerTrailingDayForeground = profile.BaseColor3;

            profile.CalendarPickerTrailingWeekendBackground = profile.BaseColor7;
            profile.CalendarPickerTrailingWeekendBorder = profile.BaseColor3;
            profile.CalendarPickerTrailingWeekendForeground = profile.BaseColor19;

            profile.CalendarPickerWeekOfYearBackground = profile.BaseColor10;
            profile.CalendarPickerWeekOfYearBorder = profile.BaseColor3;
            profile.CalendarPickerWeekOfYearForeground = profile.BaseColor19;

            profile.CalendarPickerWeekendBackground = profile.BaseColor8;
            profile.CalendarPickerWeekendBorder = profile.BaseColor3;
            profile.CalendarPickerWeekendForeground = profile.BaseColor19;


            profile.CalendarPickerWeeklyMarkerBackground = profile.BaseColor10;
            profile.CalendarPickerWeeklyMarkerBorder = profile.BaseColor3;
            profile.CalendarPickerWeeklyMarkerForeground = profile.BaseColor19;




            // Call alerts are 40 with 250 text, hot button and border.
            profile.CallAlertBackColor1 = high;
            profile.CallAlertBackColor2 = high;
            profile.CallAlertForeColor = low;
            profile.CallAlertHotButtonColor = low;
            profile.CallAlertBorderColor = low;



            // The bar is 40 with 250 text.
            profile.CallAndSearchBarBackColor = high;
            profile.CallAndSearchBarForeColor = low;


            profile.CallQueueBarColor1 = Color.LimeGreen;
            profile.CallQueueBarColor2 = Color.DarkOrange;
            profile.CallQueueBarColor3 = Color.FromArgb(200, 0, 0);


            // The queue header is 250 with 40 text, the opposite of the rows below it.
            profile.CallQueueHeaderBgColor = low;
            profile.CallQueueHeaderForeColor = high;

            // Queue rows, disabled rows included, are 40 with 250 text. Selected rows invert to 40
            // text on 250.
            profile.CallQueueListBackColor = high;
            profile.CallQueueListBackColorDisabled = high;
            profile.CallQueueListSelectedForeColor = high;
            profile.CallQueueListBackSelectedColor = low;
            profile.CallQueueListForeColor = low;
            profile.CallQueueListDisabledItemForeColor = low;
            profile.CallQueueListForeColorVip = Color.FromArgb(200, 0, 0);
            profile.CallQueueListDisabledItemForeColorVip = Color.PaleVioletRed;


            // The call window is 40 at all three background roles, with 250 text and border.
            profile.CallWindowBgColor = high;
            profile.CallWindowBgColor2 = high;
            profile.CallWindowBgColor3 = high;
            profile.CallWindowForeColor = low;
            profile.CallWindowBorderColor = low;


            // Contact cards are 40 with 250 text. The 250 text value is the HighContrast entry
            // that IsPredefinedContactCardForeColor matches.
            profile.ContactCardItemBackColor = high;
            profile.ContactCardItemForeColor = low;
            profile.ContactCardEditToolBarBackColor = high;
            profile.ContactCardEditModeColor = low;


            // Dialogs are 40 with 250 text.
            profile.DialogBackColor = high;
            profile.DialogForeColor = low;

            // The menu strip is 40 with 250 text. MenuBorderColor keeps the Dark 40.
            profile.MenuStripBgColor = high;
            profile.MenuStripBgColor2 = high;
            profile.MenuStripForeColor = low;


            // Drop-down items are 40 with 250 text and border. Selected and pressed items keep the
            // same 40 fill as idle items.
            profile.MenuItemBorderColor = low;
            profile.MenuItemForeColor = low;
            profile.MenuItemBackColor = high;
            profile.MenuItemSelectedColor = high;
            profile.MenuItemSelectedColor2 = high;
            profile.MenuItemPressedColor = high;

            profile.MenuItemPressedColor2 = high;

            profile.MenuItemPressedColor3 = high;
            profile.MenuItemImageMargin = high;

            profile.MenuItemImageMargin2 = high;

            profile.MenuItemImageMargin3 = high;

            profile.MenuItemImageMarginRevealed = high;
            profile.MenuItemImageMarginRevealed2 = high;
            profile.MenuItemImageMarginRevealed3 = high;

            // Checks and the separator are 250.
            profile.MenuItemCheckBackColor = low;
            profile.MenuItemCheckPressedBackColor = low;
            profile.MenuItemCheckSelectedBackColor = low;

            profile.MenuItemSeparatorColor = low;

            // Panels are 40 with 250 text and border. The queue bar is 40 with 250 text.
            profile.PanelBackgroundColor1 = high;
            profile.PanelBackgroundColor2 = high;
            profile.PanelBackgroundColor3 = high;
            profile.PanelForeColor = low;
            profile.PanelBorderColor = low;
            profile.QueueBarBackColor = high;
            profile.QueueBarBorderColor = high;
            profile.QueueBarForeColor = low;
            // Grid rows are 250 on 40 with 250 lines. Headers invert to 40 on 250, and selected
            // cells are 40 on 250.
            profile.ResultGridForeColor = low;
            profile.ResultGridBackColor = high;
            profile.ResultGridGridLineColor = low;
            profile.ResultGridHeaderBackColor = low;
            profile.ResultGridHeaderForeColor = high;
            profile.ResultGridCellForeColor = low;
            profile.ResultGridCellBackColor = high;
            profile.ResultGridCellForeAltColor = low;
            profile.ResultGridCellBackAltColor = high;
            profile.ResultGridCellSelectionForeColor = high;
            profile.ResultGridCellSelectionBackColor = low;


            // The settings header is 40 with 250 text and border.
            profile.SettingsTopPanelBackColor = high;
            profile.SettingsTopPanelForeColor = low;
            profile.SettingsTopPanelBorderColor = low;


            // The splitter is 250 and turns 40 on hover. Its grips, lines and fills are 40 in both
            // states.
            profile.SplitterBackColor = low;
            profile.SplitterHotBackColor = high;
            profile.SplitterGripColor = high;
            profile.SplitterExpandLineColor = high;
            profile.SplitterHotExpandLineColor = high;
            profile.SplitterExpandFillColor = high;
            profile.SplitterHotExpandFillColor = high;

            // The status bar is 40 at every stop with 250 text.
            profile.StatusBarBgColor = high;
            profile.StatusBarBgColor2 = high;
            profile.StatusBarBgColor3 = high;
            profile.StatusBarForeColor = low;


            // Idle tabs, pages and the strip are 40 with 250 text. Hot and selected tabs switch to
            // 250 with 40 text.
            profile.TabControlBackground = high;
            profile.TabBackground = high;
            profile.TabBackground2 = high;
            profile.TabBorder = low;
            profile.TabItemBackground = high;
            profile.TabItemBackground2 = high;
            // The light and dark border slots are split between 250 and 40 within each tab state.
            profile.TabItemBorder = low;
            profile.TabItemBorderLight = low;
            profile.TabItemBorderDark = high;
            profile.TabItemHotBackground = low;
            profile.TabItemHotBackground2 = low;
            profile.TabItemHotBorder = high;
            profile.TabItemHotBorderLight = high;
            profile.TabItemHotBorderDark = low;
            profile.TabItemHotText = high;
            profile.TabItemSelectedBackground = low;
            profile.TabItemSelectedBackground2 = low;
            profile.TabItemSelectedBorder = high;
            profile.TabItemSelectedBorderLight = high;
            profile.TabItemSelectedBorderDark = low;
            profile.TabItemSelectedText = high;
            profile.TabItemText = low;

            profile.TabPanelBackGround = high;
            profile.TabPanelBackGround2 = high;
            profile.TabPanelBorder = low;


            // Text boxes are 250 with 40 text, the opposite of the 40 panels around them. The
            // border is 250 and the highlights are 40.
            profile.TextBoxBackGround = low;
            profile.TextBoxForeGround = high;
            profile.TextBoxBorder = low;
            profile.TextBoxHighlightColor1 = high;
            profile.TextBoxHighlightColor2 = high;
            profile.TextBoxHighlightColor3 = high;

            // Tool strips are 40 at every stop with 250 text and border.
            profile.ToolStripBorderColor = low;
            profile.ToolStripBgColor = high;
            profile.ToolStripBgColor2 = high;
            profile.ToolStripBgColor3 = high;
            profile.ToolStripForeColor = low;
            // The tree is 40 with 250 lines, border and text. Selected nodes invert to 40 on 250.
            profile.TreeViewBackColor = high;
            profile.TreeViewBorderColor = low;
            profile.TreeViewLineColor = low;
            profile.TreeViewItemForeColor1 = low;
            profile.TreeViewItemForeColor2 = low;
            profile.TreeViewUserNodeBackColor = high;
            profile.TreeViewUserNodeForeColor = low;
            profile.TreeViewUserNodeBackColorExpanded = high;
            profile.TreeViewUserNodeForeColorExpanded = low;
            profile.TreeViewUserNodeBackColorSelected = low;
            profile.TreeViewUserNodeForeColorSelected = high;
            profile.TreeViewSystemNodeBackColor = high;
            profile.TreeViewSystemNodeForeColor = low;
            profile.TreeViewSystemNodeBackColorExpanded = high;
            profile.TreeViewSystemNodeForeColorExpanded = low;
            profile.TreeViewSystemNodeBackColorSelected = low;
            profile.TreeViewSystemNodeForeColorSelected = high;


            // The directory view is 40 with 250 text and border. Its list header inverts to 40
            // text on 250.
            profile.UnifiedDirBackground = high;
            profile.UnifiedDirForeground = low;
            profile.UnifiedDirBorder = low;
            profile.UnifiedDirListHeaderBackground = low;
            profile.UnifiedDirListHeaderForeground = high;

            return profile;
        }

        #endregion

        #region Private methods

        #endregion

        /// <summary>
        /// Returns true if the color equals the contact card text color of the active profile or of
        /// any predefined profile except Dark. Each call builds four new profiles. Color equality
        /// compares the ARGB value and the known-color name, so a named color and an equal FromArgb
        /// value are not treated as equal.
        /// </summary>
        public static bool IsPredefinedContactCardForeColor(Color color)
        {
            // The five values compared are the active profile's value, Light 40, Rainbow 40,
            // RainbowDark 214,229,234 and HighContrast 250. The Dark value of 40 is still matched
            // through Light and Rainbow. If no profile has been applied yet, reading ActiveProfile
            // here creates and stores the Dark profile.
            return (color == ActiveProfile.ContactCardItemForeColor
                        || color == Light.ContactCardItemForeColor
                        || color == Rainbow.ContactCardItemForeColor
                        || color == RainbowDark.ContactCardItemForeColor
                        || color == HighContrast.ContactCardItemForeColor);
        }
    }
}
