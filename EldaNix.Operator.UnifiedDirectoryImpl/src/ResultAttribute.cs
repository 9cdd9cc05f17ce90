/*
 * Plain data holder for one attribute of a search result, either a column header or a cell, with
 * optional text, displayed text and image.
 */
using System.Drawing;
using EldaNix.Operator.ContactCard.Enums;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.UnifiedDirectoryImpl
{
    public class ResultAttribute : IResultAttribute
    {
        public ResultAttributeType AttributeType { get; set; }

        public WellKnownSearchType SearchType { get; set; }

        public string Text { get; set; }

        public string DisplayedText { get; set; }

        public Image Image { get; set; }
    }
}
