/*
 * One attribute of a result item or header: its ResultAttributeType, a WellKnownSearchType, its
 * Text alongside a separate DisplayedText, and an image.
 */
using System.Drawing;
using EldaNix.Operator.ContactCard.Enums;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IResultAttribute
    {
        ResultAttributeType AttributeType { get; set; }
        WellKnownSearchType SearchType { get; set; }
        string Text { get; set; }
        string DisplayedText { get; set; }
        Image Image { get; set; }
    }
}
