/*
 * Holds one phone list entry: number, name, entity, timestamp, call type, tag, image index and
 * background colour. Every convenience constructor passes its values on to the six-argument
 * constructor, which fills in the rest with empty strings, DateTime.MinValue, None and null.
 * Setters raise PropertiesChanged so that an owner holding the item can redraw it. The ListItem
 * field lets other code link the item to a ListViewItem.
 */
using System;
using System.Drawing;

namespace EldaNix.Windows.Forms.Lists
{
    public class PhoneListItem
    {
        #region Enums
        /// <summary>
        /// IncomingCall, MissedCall and OutgoingCall share the values of Incoming, Missed and
        /// Outgoing, so each pair compares equal. Converting one of those values to a string may
        /// give either name.
        /// </summary>
        public enum PhoneListCallType
        {
            None = 0,
            InboundAnswered = 1,
            InboundNotAnswered = 2,
            OutboundAnswered = 3,
            OutboundNotAnswered = 4,
            Cleared = 5,
            Unknown = 6,
            Call = 7,
            Idle = 8,
            Incoming = 9,
            IncomingCall = Incoming,
            Missed = 10,
            MissedCall = Missed,
            Outgoing = 11,
            OutgoingCall = Outgoing,
            Push = 12,
            Queued = 13,
            Reserved = 14
        }
        #endregion

        #region Fields

        private string _number;
        private string _name;
        private string _entity;
        private DateTime _date;
        private object _tag;
        private int _imageIndex;
        /// <summary>
        /// Color.Empty is the default, so an item starts with no background colour of its own.
        /// </summary>
        private Color _backColor = Color.Empty;

        #endregion

        #region Internal
        /// <summary>
        /// Starts null and is set only by other code in this assembly.
        /// </summary>
        internal System.Windows.Forms.ListViewItem ListItem = null;
        #endregion

        /// <summary>
        /// Raised by the setters of Number, Name, Entity, Date, Tag, ImageIndex and BackColor. The
        /// auto-property CallType does not raise it.
        /// </summary>
        internal event EventHandler PropertiesChanged;

        #region CTORs

        public PhoneListItem()
            : this(string.Empty)
        {
        }

        public PhoneListItem(string number)
            : this(number, PhoneListCallType.None)
        {
        }

        public PhoneListItem(string number, PhoneListCallType callType)
            : this(number, string.Empty, string.Empty, DateTime.MinValue, callType, null)
        {
        }

        public PhoneListItem(string number, string name)
            : this(number, name, string.Empty, DateTime.MinValue, PhoneListCallType.None, null)
        {
        }

        public PhoneListItem(string number, string name, PhoneListCallType callType)
            : this(number, name, string.Empty, DateTime.MinValue, callType, null)
        {
        }

        /// <summary>
        /// Fields are written directly rather than through the property setters, so building an
        /// item raises no PropertiesChanged.
        /// </summary>
        public PhoneListItem(string number, string name, string entity, DateTime date, PhoneListCallType callType, object tag)
        {
            _number = number;
            _name = name;
            _entity = entity;
            _date = date;
            this.CallType = callType;
            _tag = tag;
            // The image index starts at -1 rather than the default 0.
            _imageIndex = -1;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Null strings print as empty, so an item built from only the number "123" gives
            // "Number: 123, Name: , Entity: , Timestamp: " followed by DateTime.MinValue in the
            // current culture's format.
            return string.Format(@"Number: {0}, Name: {1}, Entity: {2}, Timestamp: {3}",
                Number ?? string.Empty,
                Name ?? string.Empty,
                Entity ?? string.Empty,
                Date); ;
        }
        #endregion


        #region Properties

        public string Number
        {
            get { return _number; }
            set
            {
                _number = value;
                if (this.PropertiesChanged != null)
                    this.PropertiesChanged(this, EventArgs.Empty);
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                if (this.PropertiesChanged != null)
                    this.PropertiesChanged(this, EventArgs.Empty);
            }
        }

        public string Entity
        {
            get { return _entity; }
            set
            {
                _entity = value;
                if (this.PropertiesChanged != null)
                    this.PropertiesChanged(this, EventArgs.Empty);
            }
        }

        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                if (this.PropertiesChanged != null)
                    this.PropertiesChanged(this, EventArgs.Empty);
            }
        }

        public object Tag
        {
            get { return _tag; }
            set
            {
                _tag = value;
                if (this.PropertiesChanged != null)
                    this.PropertiesChanged(this, EventArgs.Empty);
            }
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set
            {
                _imageIndex = value;
                if (this.PropertiesChanged != null)
                    this.PropertiesChanged(this, EventArgs.Empty);
            }
        }

        public Color BackColor
        {
            get { return _backColor; }
            set
            {
                _backColor = value;
                if (this.PropertiesChanged != null)
                    this.PropertiesChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Changing the call type raises no event, so an owner will not see this change through
        /// PropertiesChanged.
        /// </summary>
        public PhoneListCallType CallType { get; set; }
        #endregion

    }

    /// <summary>
    /// Carries the activated item to event handlers.
    /// </summary>
    public class PhoneListItemActivatedArgs : EventArgs
    {
        public PhoneListItem Item;

        public PhoneListItemActivatedArgs(PhoneListItem item)
        {
            this.Item = item;
        }
    }
}
