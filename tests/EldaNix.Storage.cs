using EldaNix.Storage;
using Xunit;

namespace EldaNix.Tests
{
    public class StorageTests
    {
        // As 021 saves and reads its settings: documents with their elements to XML and back.
        [Fact]
        public void SettingsDocumentsWrittenAndReadBackTheSame()
        {
            var presence = new SettingsDocument("Presence", new[]
            {
                new SettingsElement("Server", "127.0.0.1:8080"),
                new SettingsElement("Query", "a < b & \"c\"", false),
            }, true);
            // Indexing a name the document does not yet hold adds it, after the given ones: it
            // reads back as the third element.
            presence["Enabled"].Value = "True";
            var empty = new SettingsDocument("Empty", null, true);

            // Three documents go out: one with elements, one with none, and a second one under the
            // same name.
            string xml = SettingsDocument.DocumentsToXMLString(new[] { presence, empty, new SettingsDocument("Presence", presence.Elements, true) }, true);
            SettingsDocument[] back = SettingsDocument.DocumentsFromXML(xml);

            // Only one document comes back. The element-less document and the repeat of the name
            // do not survive the round trip.
            SettingsDocument doc = Assert.Single(back);
            Assert.Equal("Presence", doc.Name);
            Assert.Equal(new[] { "Server", "Query", "Enabled" }, System.Array.ConvertAll(doc.Elements, e => e.Name));
            Assert.Equal("127.0.0.1:8080", doc["Server"].Value);
            Assert.Equal("a < b & \"c\"", doc["Query"].Value);
            Assert.Equal("True", doc["Enabled"].Value);
            Assert.False(doc.Contains("Missing"));

            // Unclosed XML reads back as null, not as an exception.
            Assert.Null(SettingsDocument.DocumentsFromXML("<EldaNixStorage"));
        }
    }
}
