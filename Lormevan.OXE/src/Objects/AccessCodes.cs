/*
 * Holds four dialing access-code strings (international, country, area and trunk) as a plain
 * settable object behind IAccessCodes. The setters do no checks, and the backing fields are hidden
 * from the debugger so that only the properties show.
 */
using System.Diagnostics;
using EldaNix.Operator.Interfaces;

namespace Lormevan.OXE.Objects
{
    public class AccessCodes : IAccessCodes
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _international;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _country;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _area;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _trunk;

        public string International { get { return _international; } set { _international = value; } }
        public string Country { get { return _country; } set { _country = value; } }
        public string Area { get { return _area; } set { _area = value; } }
        public string Trunk { get { return _trunk; } set { _trunk = value; } }

    }
}
