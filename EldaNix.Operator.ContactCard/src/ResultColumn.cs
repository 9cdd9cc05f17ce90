/*
 * Plain settings holder for one result column: its search type, visibility, width and status flag.
 */
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.ContactCard
{
    public class ResultColumn : IResultColumn
    {
        public WellKnownSearchType SearchType { get; set; }
        public bool Visible { get; set; }
        public int Width { get; set; }
        public bool IsStatus { get; set; }
    }
}
