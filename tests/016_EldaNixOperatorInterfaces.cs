using System.Drawing;
using System.Linq;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using Xunit;

namespace EldaNix.Tests
{
    public class OperatorInterfacesTests
    {
        [Fact]
        public void ContactCardItemsSurviveTheirXml()
        {
            var items = ContactCardItem.CreateDefaultContactItems();
            items[0].ForeColor = Color.Red;
            items[0].SubjectFont = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold);
            items[1].DisplayAs = "Firma";
            items[1].DetailsPosition = new ContactCardItemPosition(3, 2, 1);

            string xml = ContactCardItem.ToXml(items);
            // An item of a search type that no longer exists is left out.
            var read = ContactCardItem.FromXml(xml.Replace("</ContactCardItems>", "<Item SearchType=\"Gone\" /></ContactCardItems>"));

            Assert.Equal(items.Select(i => i.SearchType), read.Select(i => i.SearchType));
            Assert.Equal(Color.Red.ToArgb(), read[0].ForeColor.ToArgb());
            Assert.Equal(11f, read[0].SubjectFont.Size);
            Assert.True(read[0].SubjectFont.Bold);
            Assert.Equal("Firma", read[1].DisplayAs);
            Assert.Equal(new[] { 3, 2, 1 }, new[] { read[1].DetailsPosition.Column, read[1].DetailsPosition.Row, read[1].DetailsPosition.View });
            Assert.True(read.All(i => i.IsDisplayedInDetails && i.InformationType == ContactCardInformationType.Details));
            Assert.True(read[2].ForeColor.IsEmpty);
        }
    }
}
