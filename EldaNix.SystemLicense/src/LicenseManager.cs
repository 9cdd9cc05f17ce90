/*
 * Static helpers that find, write and parse license files and compute the machine key a license is
 * bound to. GenerateLicense first stamps License.GenerateHashKey into ValidationKey and then emits
 * XML. ParseLicense reads that XML back into a License, whose State compares both the hash and the
 * machine key. GenerateUniqueCustomerKey builds that key by hashing a product ID or vendor string,
 * the machine name and the C: volume serial. TryReadFileContent locates the license text to feed
 * ParseLicense.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using EldaNix.Cryptography;
using EldaNix.Common;

namespace EldaNix.SystemLicense
{
    public abstract class LicenseManager
    {
        /// <summary>
        /// Win32 call used by GetVolumeSerial to read a volume's serial number through the ref
        /// parameter.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern long GetVolumeInformation(
            string PathName,
            StringBuilder VolumeNameBuffer,
            uint VolumeNameSize,
            ref uint VolumeSerialNumber,
            ref uint MaximumComponentLength,
            ref uint FileSystemFlags,
            StringBuilder FileSystemNameBuffer,
            uint FileSystemNameSize);

        protected LicenseManager()
        {
        }

        /// <summary>
        /// Reads one license file from the top level of path. A single match is returned as is.
        /// With several matches, they are tried newest first by last write time, and the first with
        /// non-whitespace text wins. Returns false with error set when the directory is missing,
        /// nothing matches, or every match is empty or unreadable. Any other exception lands in
        /// error as its full text.
        /// </summary>
        public static bool TryReadFileContent(
            string path,
            out string content,
            out string error,
            string searchPattern = "*.licx")
        {
            content = string.Empty;
            error = string.Empty;

            try
            {
                if (!Directory.Exists(path))
                {
                    error = $"Directory '{path}' doesn't exist.";
                    return false;
                }
                
                var fileList = Directory.GetFiles(path, searchPattern, SearchOption.TopDirectoryOnly).ToList();
                
                if (!fileList.Any())
                {
                    error = "No license found";
                    return false;
                }
                
                if (fileList.Count == 1)
                {
                    content = ReadFile(fileList[0]);
                    // ReadFile returns an empty string on read errors, so an unreadable file is
                    // reported here as No content.
                    if (string.IsNullOrEmpty(content.Trim()))
                    {
                        error = "No content";
                        return false;
                    }
                    return true;          
                }
                
                var sortedFiilList = new List<FileInfo>(fileList.Count);
                fileList.ForEach(f => sortedFiilList.Add(new FileInfo(f)));
                
                sortedFiilList.Sort(SortByModifiedDate);
                 
                foreach (var fileInfo in sortedFiilList)
                {
                    try
                    {
                        content = ReadFile(fileInfo.FullName);
                        if (string.IsNullOrEmpty(content.Trim()))
                            continue;
                        return true;
                    }
                    catch
                    {
                        // read failed for some reason, continue with the next one
                    }
                }
                
                error = "No content";
                return false;
            }
            catch (Exception e)
            {
                error = e.ToString();
            }

            return false;
        }

        /// <summary>
        /// True when any General, Features or Plugins entry has an expiry after MinValue's day;
        /// null lists and a null license count as having none.
        /// </summary>
        public static bool HasExpiringSets(License license)
        {
            if (license == null)
                return false;
            
            bool result = license.General?.Any(x => x.Expires.Date.CompareTo(DateTime.MinValue.Date) > 0) == true;
            if (result)
                return true;
            
            result = license.Features?.Any(x => x.Expires.Date.CompareTo(DateTime.MinValue.Date) > 0) == true;
            if (result)
                return true;

            result = license.Plugins?.Any(x => x.Expires.Date.CompareTo(DateTime.MinValue.Date) > 0) == true;

            return result;
        }

        /// <summary>
        /// Returns false only for a null license. Otherwise ValidationKey is overwritten with a
        /// fresh hash before writing, so the output matches the fields as they are now. Customer
        /// must be set.
        /// </summary>
        public static bool GenerateLicense(License license, out string licenseData)
        {
            licenseData = "";

            if (license == null)
                return false;

            license.ValidationKey = license.GenerateHashKey();

            var licenseHead = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + Environment.NewLine);

            // ExpirationDate is written as the ToBinary long of its UTC day, the same form the
            // hash uses; ParseLicense reads it back with DateTime.FromBinary.
            licenseHead.AppendFormat("<License Version=\"{0}\" ExpirationDate=\"{1}\" Demo=\"{2}\" Subscription=\"{3}\">" + Environment.NewLine, license.Version,
                license.ExpirationDate.ToUniversalTime().Date.ToBinary().ToString(""), license.IsDemo, license.IsSubscription);
            // Customer.ID is written as WID and is the value State compares with the machine key;
            // the customer name goes through HtmlEncode before entering the attribute.
            licenseHead.AppendFormat("  <CustomerInfo WID=\"{0}\" CID=\"{1}\" Name=\"{2}\" />" + Environment.NewLine, license.Customer.ID, license.Customer.CustomerId, Utilities.HtmlEncode(license.Customer.Name));
            licenseHead.Append("  <General>" + Environment.NewLine);

            foreach (SetInfo setInfo in license.General)
            {
                // Set expiries are written as the ToBinary of the full DateTime, not reduced to a
                // UTC day like the header date.
                licenseHead.AppendFormat("    <General Name=\"{0}\" Identifier=\"{1}\" Rtl=\"{2}\" Value=\"{3}\" Expires=\"{4}\" />" + Environment.NewLine,
                    setInfo.Name, setInfo.Identifier, setInfo.Rtl, setInfo.Value, setInfo.Expires.ToBinary());
            }

            licenseHead.Append("  </General>" + Environment.NewLine);
            licenseHead.Append("  <Features>" + Environment.NewLine);

            foreach (SetInfo setInfo in license.Features)
            {
                licenseHead.AppendFormat("    <Feature Name=\"{0}\" Identifier=\"{1}\" Rtl=\"{2}\" Value=\"{3}\" Expires=\"{4}\"/>" + Environment.NewLine,
                    setInfo.Name, setInfo.Identifier, setInfo.Rtl, setInfo.Value, setInfo.Expires.ToBinary());
            }

            licenseHead.Append("  </Features>" + Environment.NewLine);
            licenseHead.Append("  <Plugins>" + Environment.NewLine);

            foreach (SetInfo setInfo in license.Plugins)
            {
                licenseHead.AppendFormat("    <Plugin Name=\"{0}\" Identifier=\"{1}\" Rtl=\"{2}\" Value=\"{3}\" Expires=\"{4}\"/>" + Environment.NewLine,
                    setInfo.Name, setInfo.Identifier, setInfo.Rtl, setInfo.Value, setInfo.Expires.ToBinary());
            }

            licenseHead.Append("  </Plugins>" + Environment.NewLine);
            licenseHead.Append("  <Validation>" + Environment.NewLine);
            licenseHead.AppendFormat("    <Key Value=\"{0}\" />" + Environment.NewLine, license.ValidationKey);
            licenseHead.Append("  </Validation>" + Environment.NewLine);
            licenseHead.Append("</License>" + Environment.NewLine);

            licenseData = licenseHead.ToString();

            return true;
        }

        /// <summary>
        /// Returns null for null or empty input, for a root without a Version attribute, or for any
        /// exception while parsing, which is traced. Top-level elements are walked in document
        /// order, and unrecognised names are skipped.
        /// </summary>
        public static License ParseLicense(string licenceData)
        {
            try
            {
                if (string.IsNullOrEmpty(licenceData))
                    return null;
                
                // Strip everything before the first '<', e.g. a byte order mark
                var firstElement = licenceData.IndexOf('<');
                if (firstElement > 0)
                    licenceData = licenceData.Remove(0, firstElement);

                XDocument license = XDocument.Parse(licenceData);

                if (license.Root?.Attribute("Version") == null)
                    return null;

                var myLicense = new License()
                                {
                                    Version = license.Root.Attribute("Version")?.Value.Trim()
                };

                long binaryDate;
                
                // A missing or non-numeric ExpirationDate becomes 0, which FromBinary turns into
                // DateTime.MinValue; a number FromBinary rejects falls back to DateTime.MaxValue.
                if (!long.TryParse(license.Root.Attribute("ExpirationDate")?.Value ?? string.Empty, out binaryDate))
                    binaryDate = 0;
                
                try
                {
                    myLicense.ExpirationDate = DateTime.FromBinary(binaryDate);
                }
                catch
                {
                    myLicense.ExpirationDate = DateTime.MaxValue;
                }

                // A missing or unparseable Demo attribute makes the license a demo.
                if (!bool.TryParse(license.Root.Attribute("Demo")?.Value ?? string.Empty, out myLicense.IsDemo))
                {
                    myLicense.IsDemo = true;
                }


                // Subscription is not read for version 0.1 files, and it is left false when absent
                // or unparseable.
                if (myLicense.Version != "0.1" && license.Root.Attribute("Subscription") != null)
                {
                    if (!bool.TryParse(license.Root.Attribute("Subscription")?.Value ?? string.Empty, out myLicense.IsSubscription))
                    {
                        myLicense.IsSubscription = false;
                    }
                }

                // The cursor is passed by ref to CustomerInfo.Parse, and the loop then advances
                // from whatever node it holds afterwards.
                var firstNode = (XElement)license.Root.FirstNode;

                while (firstNode != null)
                {
                    switch (firstNode.Name.LocalName)
                    {
                        case "CustomerInfo":
                            myLicense.Customer = CustomerInfo.Parse(ref firstNode);
                            break;
                        case "Features":
                        case "Plugins":
                        case "General":

                            var setName = string.Empty;

                            if (firstNode.Name.LocalName == "Features")
                                setName = "Feature";
                            else
                                setName = firstNode.Name.LocalName == "Plugins" ? "Plugin" : "General";

                            // Only child elements with the singular name (Feature, Plugin or
                            // General) and an Identifier attribute become sets. A missing Expires
                            // yields MinValue. A non-numeric Expires or non-boolean Rtl throws,
                            // failing the whole parse.
                            var setInfo = (from c in firstNode.Nodes()
                                           where c is XElement && ((XElement)c).Name == setName && ((XElement)c).Attribute("Identifier") != null
                                           select new SetInfo
                                           {
                                               Name = ((XElement)c).Attribute("Name")?.Value ?? string.Empty,
                                               Identifier = ((XElement)c).Attribute("Identifier")?.Value ?? string.Empty,
                                               Rtl = ((XElement)c).Attribute("Rtl") != null && Convert.ToBoolean(((XElement)c).Attribute("Rtl")?.Value ?? "False"),
                                               Value = ((XElement)c).Attribute("Value")?.Value ?? string.Empty,
                                               Expires = DateTime.FromBinary(Convert.ToInt64(((XElement)c).Attribute("Expires")?.Value ?? DateTime.MinValue.ToBinary().ToString()))
                                           }).ToArray();

                            if (firstNode.Name.LocalName == "Features")
                                myLicense.Features.AddRange(setInfo);
                            else if (firstNode.Name.LocalName == "Plugins")
                                myLicense.Plugins.AddRange(setInfo);
                            else
                                myLicense.General.AddRange(setInfo);

                            break;
                        case "Validation":
                            // Only the first child of Validation is read; without a Value
                            // attribute, ValidationKey keeps the constructor's empty string.
                            var xElement = (XElement)firstNode.FirstNode;
                            if (xElement != null && xElement.Attribute("Value") != null)
                            {
                                myLicense.ValidationKey = xElement.Attribute("Value")?.Value ?? string.Empty;
                            }
                            break;
                    }

                    firstNode = (XElement)firstNode.NextNode;
                }

                return myLicense;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
            }

            return null;
        }

        /// <summary>
        /// Returns the Windows ProductId registry value, or an empty string when the key or value
        /// is missing or access fails; the key is closed either way.
        /// </summary>
        private static string ReadWindowsProductId()
        {
            RegistryKey subkey = null;
            try
            {
                subkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion");

                return subkey?.GetValue("ProductId", string.Empty)?.ToString() ?? string.Empty;
            }
            catch
            {
            }
            finally
            {
                subkey?.Close();
            }

            return string.Empty;
        }

        /// <summary>
        /// Hashes productId$machineName$volumeSerial with SHA-256. productId is the Windows product
        /// ID when includeProductId is true, and vendor otherwise. Renaming the machine or changing
        /// the C: volume serial therefore changes the key.
        /// </summary>
        public static string GenerateUniqueCustomerKey(bool includeProductId = false, string vendor = "EldaNix")
        {
            string key1, key2, key3, key4;
            int x1, x2, x3, x4;

            key1 = key2 = key3 = key4 = string.Empty;

            var productId = includeProductId ? ReadWindowsProductId() : vendor;

            var machineName = Environment.MachineName;

            var hardDisk = GetVolumeSerial("C");

            var hash = Crypto.GetSHA256Hash(string.Format("{0}${1}${2}", productId, machineName, hardDisk));
            x1 = 0;
            x2 = 7;
            x3 = hash.Length;
            x4 = hash.Length / 2;

            // Each pass adds one character to each group: group one reads forward from 0, group
            // two every other character from 7, group three every other character back from the
            // end, group four backward from the middle. For a 64-character hash that is 0..7,
            // 7,9..21, 63,61..49 and 31 down to 24. The hash therefore needs at least 22
            // characters.
            for (; x1 < 8; ++x1, x2 += 2, x3 -= 2, x4--)
            {
                key1 += hash[x1].ToString();
                key2 += hash[x2].ToString();
                key3 += hash[x3 - 1].ToString();
                key4 += hash[x4 - 1].ToString();
            }

            return string.Format("{0}-{1}-{2}-{3}", key1, key2, key3, key4);
        }

        /// <summary>
        /// Pass just the letter, such as C, since :\ is appended here. If the call fails the serial
        /// stays 0. The value is formatted as at least two upper-case hex digits, so 0 gives 00.
        /// </summary>
        public static string GetVolumeSerial(string driveLetter)
        {
            uint serialNo = 0, maxLength = 0, flags = 0;
            var volname = new StringBuilder(256);
            var fsname = new StringBuilder(256);
            driveLetter += @":\";
            long result = GetVolumeInformation(driveLetter, volname, (uint)volname.Capacity, ref serialNo, ref maxLength, ref flags, fsname, (uint)fsname.Capacity);
            return serialNo.ToString("x2").ToUpper();
        }

        /// <summary>
        /// Returns the whole file text, or an empty string if opening or reading throws.
        /// </summary>
        private static string ReadFile(string path)
        {
            try
            {
                string s = string.Empty;

                using (var sr = new StreamReader(path))
                {
                    s = sr.ReadToEnd();
                }

                return s;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Compares b to a so List.Sort orders files by last write time, newest first.
        /// </summary>
        private static int SortByModifiedDate(FileInfo a, FileInfo b)
        {
            return b.LastWriteTime.CompareTo(a.LastWriteTime);
        }
    }
}
