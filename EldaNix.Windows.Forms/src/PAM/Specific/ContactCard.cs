/*
 * Shows one contact as a card: a caption panel holding the contact's name above a details panel
 * where each non-empty field becomes a row with a localized title on the left and its value on the
 * right. PopulateContact walks the fields in a fixed order and calls AddRow for each one. AddRow
 * places the new controls at the shared vertical cursor yPos, then moves the cursor down and
 * updates totalHeight. Phone-type links are passed to OnMakeCall subscribers, while e-mail and
 * homepage links are opened through Process.Start. globalResources and the contact must both be
 * set before PopulateContact runs, because every row title is looked up through globalResources.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System.Resources;
using System.ComponentModel;

namespace EldaNix.Windows.Forms.PAM.Specific
{
    /// <summary>
    /// Describes a contact visually as a card.
    /// </summary>
    public class ContactCard : System.Windows.Forms.UserControl 
    {
        #region Private fields
        /// <summary>
        ///     The y position where the contact GUI starts
        /// </summary>
        private int yPos;
        /// <summary>
        ///     The total height of the contact GUI.
        /// </summary>
        private int totalHeight;
        /// <summary>
        ///     Object containing the properties to describe the contact.
        /// </summary>
        private ContactProperties contactProps;
        /// <summary>
        /// Global resources used to perform localization
        /// </summary>
        System.ComponentModel.ComponentResourceManager globalResources;
        #endregion 

        #region Contactproperties
        /// <summary>
        /// Describes a contact
        /// </summary>
        public class ContactProperties
        {
            /// <summary>
            /// Name of contact
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// Companys name
            /// </summary>
            public string Organisation { get; set; }
            /// <summary>
            /// Phonenumber to dial if you want to talk to this person.
            /// </summary>
            public string PhoneNumber { get; set; }
            /// <summary>
            /// Number to send a Fax to this person.
            /// </summary>
            public string FaxNumber { get; set; }
            /// <summary>
            /// Cell phone number.
            /// </summary>
            public string MobileNumber { get; set; }
            /// <summary>
            /// The contact's abbreviated number.
            /// </summary>
            public string AbbreviatedNumber { get; set; }
            /// <summary>
            /// Email address. Writing this wrong will result in nasty mails if you try to 
            /// send email to this contact.
            /// </summary>
            public string Email { get; set; }
            /// <summary>
            /// The Companys URL to open when user click on it.
            /// </summary>
            public string Homepage { get; set; }
            /// <summary>
            /// Streetaddress of the contact.
            /// </summary>
            public string Street { get; set; }
            /// <summary>
            /// As you might think this is the persons zipocde.
            /// </summary>
            public string Zipcode { get; set; }
            /// <summary>
            /// Contacts current state
            /// </summary>
            public string State { get; set; }
            /// <summary>
            /// Ditto, but for the country.
            /// </summary>
            public string Country { get; set; }
            /// <summary>
            /// Notes to describe the contact.
            /// </summary>
            public string Notes { get; set; }

            /// <summary>
            /// Returns Name when it has text; otherwise falls back to object's default, the full
            /// type name.
            /// </summary>
            public override string ToString()
            {
                if (!string.IsNullOrEmpty(Name))
                    return Name;

                return base.ToString();
            }
        }
        #endregion 

        #region MakeCallHandler and MakeCallInfo

        /// <summary>
        ///     Event handler when user wants to make a phone call
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void MakeCallHandler(object sender, MakeCallInfo e);

        /// <summary>
        ///  Describes what info to provide when making a call.
        /// </summary>
        public class MakeCallInfo
        {
            /// <summary>
            /// Type of number that is dialed.
            /// </summary>
            public enum PhoneNumberType
            {
                /// <summary>
                /// None is the type used by the parameterless MakeCallInfo constructor.
                /// </summary>
                None,
                PhoneNr,
                MobileNr,
                AbbreviatedNr,
            }
            /// <summary>
            /// New instance of the MakeCallInfo class
            /// </summary>
            public MakeCallInfo() : this(string.Empty, PhoneNumberType.None)
            {
            }
            /// <summary>
            /// Creates a new instance of the MakeCallInfo class
            /// </summary>
            /// <param name="number"></param>
            /// <param name="type"></param>
            public MakeCallInfo(string number,PhoneNumberType type)
            {
                // No validation is done here, so the number can be empty or null; the link handler
                // passes a trimmed, lower-cased value.
                Phonenumber = number;
                NumberType = type;
            }
            /// <summary>
            /// Phonenumber to dial
            /// </summary>
            public string Phonenumber { get; set; }

            /// <summary>
            /// Type of number
            /// </summary>
            public PhoneNumberType NumberType { get; set; }

            public override string ToString()
            {
                // Returns the number itself, which may be null if the property was set to null.
                return Phonenumber;
            }
        }
        /// <summary>
        /// Stored in each LinkLabel's link Tag so the click handler knows which action a link
        /// should take.
        /// </summary>
        private enum LinkType
        {
            None,
            PhoneNr,
            MobileNr,
            AbbreviatedNr,
            Email,
            Url,
        }
        #endregion

        #region Public events

        /// <summary>
        /// Raised only for phone, mobile and abbreviated-number links; if nothing is subscribed,
        /// those clicks do nothing.
        /// </summary>
        public event MakeCallHandler OnMakeCall;

        #endregion 

        /// <summary>
        /// Chooses the row layout in AddRow: a plain label, a clickable link, or a bold title with
        /// a wrapped note block beneath it.
        /// </summary>
        private enum ContactPropertyType
        {
            Normal,
            Link,
            Note,
        }

        #region Constructors

        /// <summary>
        /// Creates a new instance of the ContactCard class.
        /// </summary>
        public ContactCard() : this(null, null) { }

        /// <summary>
        /// Creates a new instance of the ContactCard class.
        /// </summary>
        /// <param name="contact"></param>
        public ContactCard(ContactProperties contact, ComponentResourceManager globalResources)
        {
            // Must run first, because PopulateContact writes into panelCaption and panelDetails,
            // which are created here.
            InitializeComponent();

            this.globalResources = globalResources;
            // Rows start 5 pixels below the top of panelDetails; AddRow moves this cursor down
            // after each row.
            yPos = 5;
            this.Dock = DockStyle.Fill;
            BorderStyle = BorderStyle.None;
            totalHeight = 0;
            
            contactProps = contact;
            // The parameterless constructor passes null, so its card keeps the designer caption
            // and has no rows until a contact is supplied some other way.
            if (contact != null)
                PopulateContact();
            
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Describes what the contact contains
        /// </summary>
        public ContactProperties ContactProps
        {
            get { return contactProps; }
        }

        /// <summary>
        /// Height of the Contact GUI.
        /// </summary>
        public int TotalHeight
        {
            // Value is 0 until the first row is added; after that it is the bottom of the last row
            // plus 5-pixel spacing and the caption height.
            get { return totalHeight; }
        }

        #endregion

        #region Public methods

        /// <summary>
        ///     Populate the contact page with contact values
        /// </summary>
        public void PopulateContact()
        {
            // A null or empty Name leaves an empty caption, and ToString then returns "Void".
            panelCaption.Text = contactProps.Name;
            // Removes the rows from any earlier run; yPos and totalHeight are not reset here.
            panelDetails.Controls.Clear();

            // Rows are added in this order, so it decides the top-to-bottom order on the card; an
            // empty or null field adds no row and takes no vertical space.
            if (!string.IsNullOrEmpty(contactProps.Organisation))
                AddRow(contactProps.Organisation, globalResources.GetString("TellusAPI.ExtCatIdentifier.Organisation"), ContactPropertyType.Normal);

            // Only phone, abbreviated, mobile, e-mail and homepage become links; the fax number is
            // shown as plain text.
            if (!string.IsNullOrEmpty(contactProps.PhoneNumber))
                AddRow(contactProps.PhoneNumber, globalResources.GetString("TellusAPI.ExtCatIdentifier.PhoneNumber"), ContactPropertyType.Link, LinkType.PhoneNr);

            if (!string.IsNullOrEmpty(contactProps.FaxNumber))
                AddRow(contactProps.FaxNumber, globalResources.GetString("TellusAPI.ExtCatIdentifier.FaxNumber"), ContactPropertyType.Normal);

            if (!string.IsNullOrEmpty(contactProps.AbbreviatedNumber))
                AddRow(contactProps.AbbreviatedNumber, globalResources.GetString("TellusAPI.ExtCatIdentifier.AbbreviatedNumber"), ContactPropertyType.Link, LinkType.AbbreviatedNr);

            if (!string.IsNullOrEmpty(contactProps.MobileNumber))
                AddRow(contactProps.MobileNumber, globalResources.GetString("TellusAPI.ExtCatIdentifier.CellPhoneNumber"), ContactPropertyType.Link, LinkType.MobileNr);

            if (!string.IsNullOrEmpty(contactProps.Email))
                AddRow(contactProps.Email, globalResources.GetString("TellusAPI.ExtCatIdentifier.Email"), ContactPropertyType.Link, LinkType.Email);

            if (!string.IsNullOrEmpty(contactProps.Homepage))
                AddRow(contactProps.Homepage, globalResources.GetString("TellusAPI.ExtCatIdentifier.HomePage"), ContactPropertyType.Link, LinkType.Url);

            if (!string.IsNullOrEmpty(contactProps.Street))
                AddRow(contactProps.Street, globalResources.GetString("TellusAPI.ExtCatIdentifier.Street"), ContactPropertyType.Normal);

            if (!string.IsNullOrEmpty(contactProps.Zipcode))
                AddRow(contactProps.Zipcode, globalResources.GetString("TellusAPI.ExtCatIdentifier.ZipCode"), ContactPropertyType.Normal);

            if (!string.IsNullOrEmpty(contactProps.State))
                AddRow(contactProps.State, globalResources.GetString("TellusAPI.ExtCatIdentifier.State"), ContactPropertyType.Normal);

            if (!string.IsNullOrEmpty(contactProps.Country))
                AddRow(contactProps.Country, globalResources.GetString("TellusAPI.ExtCatIdentifier.Country"), ContactPropertyType.Normal);

            // Notes go last, and their row uses the taller Note layout.
            if (!string.IsNullOrEmpty(contactProps.Notes))
                AddRow(contactProps.Notes, globalResources.GetString("TellusAPI.ExtCatIdentifier.Notes"), ContactPropertyType.Note);

        }

        private void AddRow(string text, string title, ContactPropertyType cType)
        {
            // Rows that are not links get LinkType.None, which the click handler never acts on.
            AddRow(text, title, cType, LinkType.None);
        }

        private void AddRow(string text, string title, ContactPropertyType cType, LinkType linkType)
        {
            // Layout is fixed in pixels: titles sit at x 10 and are 130 wide, values sit at x 150
            // and are 200 wide, and each single-line control is 13 high.
            int titleX = 10;
            int textX = 150;
            // y1 starts at the current cursor and is moved down by each control added, and becomes
            // the next row's yPos.
            int y1 = yPos;
            int valueWidth = 200;
            int height = 13;
            int titleWidth = 130;
            int multiLineHeight = height;
            int y = 5; // vertical spacing between rows


            switch (cType)
            {
                // Example: with yPos 5, the label goes at y 5 and y1 becomes 5 + 13 + 5 = 23, so
                // the next row starts at 23.
                case ContactPropertyType.Normal:
                    LabelX lbl = new LabelX();
                    lbl.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                    lbl.AutoSize = false;
                    lbl.Size = new System.Drawing.Size(valueWidth, height);
                    lbl.Text = text;
                    lbl.Location = new Point(textX, yPos);
                    y1 += lbl.Height + y;
                    panelDetails.Controls.Add(lbl);
                    break;
                case ContactPropertyType.Link:
                    LinkLabel linkLabel = new LinkLabel();
                    linkLabel.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                    linkLabel.AutoSize = false;
                    linkLabel.Size = new System.Drawing.Size(valueWidth, height);
                    linkLabel.Text = text;
                    // The link is placed 3 pixels left of the plain value column.
                    linkLabel.Location = new Point(textX - 3, yPos);
                    // Setting Text gives the LinkLabel one link covering the whole text, so
                    // Links[0] exists; it stores the trimmed value and the link kind for the click
                    // handler.
                    linkLabel.Links[0].LinkData = text.Trim();
                    linkLabel.Links[0].Tag = linkType;
                    // All link rows share one handler, which tells them apart by the link Tag, not
                    // by the sender.
                    linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel_LinkClicked);
                    linkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
                    y1 += linkLabel.Height + y;

                    panelDetails.Controls.Add(linkLabel);
                    break;
                // Example: with yPos 23, the bold title goes at y 23, y1 becomes 41, the note text
                // goes at y 41 with height 65, and y1 ends at 41 + 65 + 5 = 111.
                case ContactPropertyType.Note:
                    LabelX noteTitle = new LabelX();
                    noteTitle.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                    noteTitle.AutoSize = false;
                    // Title and note text both span the full current width of panelDetails, not
                    // the fixed value width.
                    noteTitle.Size = new System.Drawing.Size(panelDetails.Width, multiLineHeight);
                    noteTitle.Text = title;
                    noteTitle.Font = new System.Drawing.Font(panelDetails.Font, FontStyle.Bold);
                    noteTitle.TextAlignment = StringAlignment.Near;
                    noteTitle.Location = new Point(titleX, yPos);
                    y1 += noteTitle.Height + y;

                    LabelX noteText = new LabelX();
                    noteText.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                    noteText.AutoSize = false;
                    // The note block is always 65 pixels high; longer text wraps but is not given
                    // more room.
                    noteText.Size = new System.Drawing.Size(panelDetails.Width, 65);
                    noteText.Text = text;
                    noteText.WordWrap = true;
                    noteText.TextAlignment = StringAlignment.Near;
                    noteText.TextLineAlignment = StringAlignment.Near;
                    noteText.Location = new Point(titleX, y1);
                    y1 += noteText.Height + y;

                    panelDetails.Controls.Add(noteTitle);
                    panelDetails.Controls.Add(noteText);

                    break;
            }

            // Skip for Notes
            if (cType != ContactPropertyType.Note)
            {
                // For Normal and Link rows the title label is added at the row's original yPos, so
                // it lines up with the value; the note row already drew its own title.
                LabelX titleLabel = new LabelX();
                titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                titleLabel.AutoSize = false;
                titleLabel.Size = new System.Drawing.Size(titleWidth, multiLineHeight);
                titleLabel.Text = title;
                titleLabel.Location = new Point(titleX, yPos);
                panelDetails.Controls.Add(titleLabel);
            }

            // Moves the shared cursor so the next AddRow call starts below this row.
            yPos = y1;
            // Example: after one normal row, y1 is 23 and the caption is 27 high, so TotalHeight
            // is 23 + 5 + 27 = 55.
            totalHeight = y1 + y + panelCaption.Height;
        }

        /// <summary>
        /// Text describing this object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The caption holds the designer text until PopulateContact puts the contact's name in
            // it.
            if (!string.IsNullOrEmpty(panelCaption.Text))
                return panelCaption.Text;

            return "Void";
        }

        #endregion

        #region Events
        /// <summary>
        ///     Handler for link clicked
        ///     
        ///     Tag:
        ///         Url
        ///         Email
        ///         PhoneNr
        ///         MobileNr
        ///         AbbreviatedNr
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Any exception raised here, such as a failure inside Process.Start or inside an
            // OnMakeCall handler, is caught and ignored, so a click can fail without any message.
            try
            {
                // The value is lower-cased before use, which also changes the case of e-mail
                // addresses, URLs and any letters in a number.
                string sLink = ((string)e.Link.LinkData).ToLower();

                // A value made only of whitespace becomes empty after the trim in AddRow, so
                // clicking it does nothing.
                if (string.IsNullOrEmpty(sLink))
                    return;
                
                if (e.Link.Tag == null)
                    return;

                // Unboxes the LinkType stored by AddRow; LinkType.None falls through the switch
                // without any action.
                LinkType tag = (LinkType)e.Link.Tag;

                switch (tag)
                {
                    case LinkType.Email:
                        // A value with no "@" is ignored; a valid one gets a "mailto:" prefix
                        // unless it already has one, and is then handed to the system's default
                        // mail handler.
                        if (sLink.Contains("@"))
                        {
                            if (!sLink.StartsWith("mailto:"))
                                sLink = "mailto:" + sLink;

                            System.Diagnostics.Process.Start(sLink);
                        }
                        break;
                    case LinkType.Url:
                        if (!sLink.StartsWith("http://") && !sLink.StartsWith("https://"))
                            sLink = "http://" + sLink;

                        System.Diagnostics.Process.Start(sLink);
                        break;
                    // Each number kind is passed on with its matching PhoneNumberType; placing the
                    // call is left to whoever subscribes to OnMakeCall.
                    case LinkType.PhoneNr:
                        if(OnMakeCall != null)
                            OnMakeCall(this, new MakeCallInfo(sLink,MakeCallInfo.PhoneNumberType.PhoneNr));
                        break;
                    case LinkType.AbbreviatedNr:
                        if (OnMakeCall != null)
                            OnMakeCall(this, new MakeCallInfo(sLink, MakeCallInfo.PhoneNumberType.AbbreviatedNr));
                        break;
                    case LinkType.MobileNr:
                        if (OnMakeCall != null)
                            OnMakeCall(this, new MakeCallInfo(sLink, MakeCallInfo.PhoneNumberType.MobileNr));
                        break;
                }

            }
            catch { }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when it exists, then lets the base class dispose the
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Created by InitializeComponent; the caption is docked at the top, and the details panel
        /// fills the rest and holds every row added by AddRow.
        /// </summary>
        private DevComponents.DotNetBar.PanelEx panelCaption;
        private DevComponents.DotNetBar.PanelEx panelDetails;
        private IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelCaption = new DevComponents.DotNetBar.PanelEx();
            this.panelDetails = new DevComponents.DotNetBar.PanelEx();
            this.SuspendLayout();
            // 
            // panelCaption
            // 
            this.panelCaption.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelCaption.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCaption.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont, System.Drawing.FontStyle.Bold);
            this.panelCaption.Location = new System.Drawing.Point(0, 0);
            this.panelCaption.Name = "panelCaption";
            this.panelCaption.Size = new System.Drawing.Size(361, 27);
            this.panelCaption.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelCaption.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelCaption.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelCaption.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelCaption.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelCaption.Style.GradientAngle = 90;
            this.panelCaption.Style.MarginLeft = 5;
            this.panelCaption.Style.MarginRight = 5;
            this.panelCaption.TabIndex = 0;
            this.panelCaption.Text = "EldaNix AB";
            // 
            // panelDetails
            // 
            this.panelDetails.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelDetails.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDetails.Location = new System.Drawing.Point(0, 27);
            this.panelDetails.Name = "panelDetails";
            this.panelDetails.Size = new System.Drawing.Size(361, 366);
            this.panelDetails.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDetails.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelDetails.Style.BackColor2.Color = System.Drawing.Color.White;
            this.panelDetails.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelDetails.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelDetails.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelDetails.Style.GradientAngle = 360;
            this.panelDetails.TabIndex = 1;
            // 
            // ContactCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelDetails);
            this.Controls.Add(this.panelCaption);
            this.Name = "ContactDetails";
            this.Size = new System.Drawing.Size(361, 393);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
