using System;
using System.IO;
using EldaNix.SystemLicense;
using Xunit;

namespace EldaNix.Tests
{
    public class SystemLicenseTests
    {
        /// <summary>
        /// Each test gets its own new folder under temp, so a licence file written by one test is
        /// never read by another.
        /// </summary>
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "licx" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // As the program's start does it: no licence file, so the embedded licence (built on this
        // machine's fingerprint, through kernel32 GetVolumeInformation) is used and is valid.
        [Fact]
        public void WithoutLicenceFileTheEmbeddedLicenceIsUsed()
        {
            string dir = NewFolder();
            // An empty folder has no licence file. Reading fails and reports this exact message.
            Assert.False(LicenseManager.TryReadFileContent(dir, out string content, out string error));
            Assert.Equal("No license found", error);

            var embedded = new License()
            {
                Customer = new CustomerInfo(LicenseManager.GenerateUniqueCustomerKey(false, "4059EE"), "Example Telecom Generic", string.Empty),
                IsDemo = false,
                IsBRAVOTEC = true
            };
            // The key is four groups of eight lowercase hex digits joined by hyphens.
            Assert.Matches("^[0-9a-f]{8}(-[0-9a-f]{8}){3}$", embedded.Customer.ID);
            // The same arguments give the same key again, so the key can be rebuilt and compared.
            Assert.Equal(embedded.Customer.ID, LicenseManager.GenerateUniqueCustomerKey(false, "4059EE"));
            Assert.Equal(License.LicenseState.Valid, embedded.State("", "4059EE"));
            Assert.Empty(embedded.Plugins);
            Directory.Delete(dir, true);
        }

        // A licence file whose key does not match its content is refused as tampered; one that is
        // not a licence at all does not parse.
        [Fact]
        public void DamagedLicenceFileIsRefused()
        {
            string dir = NewFolder();
            string id = LicenseManager.GenerateUniqueCustomerKey(false, "4059EE");
            // The file name carries the same code that the key and State calls get, and
            // TryReadFileContent finds it in the folder.
            File.WriteAllText(Path.Combine(dir, "4059EE.licx"),
                "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n<License Version=\"0.3\" ExpirationDate=\"0\" Demo=\"False\" Subscription=\"False\">\n" +
                "  <CustomerInfo WID=\"" + id + "\" CID=\"1\" Name=\"Example\" />\n  <General />\n  <Features />\n" +
                "  <Plugins>\n    <Plugin Name=\"All\" Identifier=\"*\" Rtl=\"False\" Value=\"\" Expires=\"0\"/>\n  </Plugins>\n" +
                "  <Validation>\n    <Key Value=\"" + new string('0', 64) + "\" />\n  </Validation>\n</License>\n");

            Assert.True(LicenseManager.TryReadFileContent(dir, out string content, out string error));
            // Parsing does not check the key: customer and plugin are read in full, and only State
            // reports the mismatch.
            License license = LicenseManager.ParseLicense(content);
            Assert.Equal(id, license.Customer.ID);
            Assert.Single(license.Plugins);
            Assert.Equal(License.LicenseState.Tampered, license.State("", "4059EE"));

            // Half the text leaves the XML unclosed, and ParseLicense then returns null rather
            // than throwing.
            Assert.Null(LicenseManager.ParseLicense(content.Substring(0, content.Length / 2)));
            Directory.Delete(dir, true);
        }
    }
}
