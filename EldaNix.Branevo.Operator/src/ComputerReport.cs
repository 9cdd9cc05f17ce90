/*
 * Gathers a machine inventory into two parallel strings: an XML document and a plain-text report.
 * CollectComputerInfo runs five collectors in a fixed order: environment, feature and plugin
 * files, processors, peripheral classes and running processes. Each collector builds its own XML
 * fragment and text block, then returns a success flag. Only fragments from collectors that return
 * true are placed inside the root element. Each collector catches its own exceptions, so a failing
 * section is dropped or left partial instead of aborting the whole report.
 */
using System;
using System.Linq;
using System.Text;
using System.Management;
using System.IO;
using System.Xml.XPath;
using System.Diagnostics;
using System.Security;

namespace EldaNix.Branevo.Operator
{
    /// <summary>
    /// Declared abstract so it cannot be instantiated; every member is static.
    /// </summary>
    public abstract class ComputerReport
    {
        /// <summary>
        /// Returns true in every case; a section whose collector returns false is left out of both
        /// outputs, so the XML may be just the header and an empty root element.
        /// </summary>
        public static bool CollectComputerInfo(out string xmlData, out string readableData)
        {
            StringBuilder consoleOut = new StringBuilder();
            StringBuilder xmlOut = new StringBuilder();

            //XML Out Header
            xmlOut.Append("<?xml version=\"1.0\" ?>");
            // The root element opened here is closed at the end of the method, and every section
            // fragment must be appended between the two.
            xmlOut.Append("<EldaNix.MachineInfoDump>");

            string readOut;
            string buildData;

            //Data Collection
            if (CollectEnvironmentInfo(out readOut, out buildData))
            {
                consoleOut.AppendLine();
                consoleOut.AppendLine(buildData);
                xmlOut.Append(readOut);
            }
            if (CollectFeatureInfo(out readOut, out buildData))
            {
                consoleOut.AppendLine();
                consoleOut.AppendLine(buildData);
                xmlOut.Append(readOut);
            }
            // The heading is written here because CollectProcessorInfo writes none of its own;
            // since that method returns true even when the query fails, this heading can appear
            // above an empty list.
            if (CollectProcessorInfo(out readOut, out buildData))
            {
                consoleOut.AppendLine();
                consoleOut.AppendLine("-----------------------------------------");
                consoleOut.AppendLine("Processor Information");
                consoleOut.AppendLine("-----------------------------------------");
                // Append rather than AppendLine, because each processor line already ends with a
                // line break.
                consoleOut.Append(buildData);
                xmlOut.Append(readOut);
            }
            if (CollectPeripheralInfo(out readOut, out buildData))
            {
                consoleOut.AppendLine();
                consoleOut.AppendLine(buildData);
                // AppendLine only adds a line break between elements in the XML, which is
                // whitespace and does not change the document's structure.
                xmlOut.AppendLine(readOut);
            }
            if (CollectProcessInfo(out readOut, out buildData))
            {
                consoleOut.AppendLine();
                consoleOut.AppendLine(buildData);
                xmlOut.AppendLine(readOut);
            }

            xmlOut.Append("</EldaNix.MachineInfoDump>");

            xmlData = xmlOut.ToString();
            readableData = consoleOut.ToString();

            return true;
        }

        /// <summary>
        /// Queries every instance of one WMI class and wraps the results in an element named
        /// clazzName. Each non-empty property of each instance becomes a child element and a "Name:
        /// value" text line. There is no wrapper per instance, so two memory modules give two runs
        /// of sibling elements under one parent. An error on a single property skips only that
        /// property. An error while querying or enumerating returns false with empty outputs.
        /// </summary>
        static bool CollectPeripheralInfo(string clazzName, string clazz, out string xmlData, out string readableData)
        {
            StringBuilder xmlOut = new StringBuilder();
            StringBuilder consoleOut = new StringBuilder();

            xmlOut.Append("<" + clazzName.Trim() + ">");

            try
            {
            ManagementClass wmi = new ManagementClass(clazz);
            ManagementObjectCollection inst = wmi.GetInstances();

            foreach (ManagementObject service in inst)
            {
                foreach (PropertyData p in service.Properties)
                {
                    try
                    {
                        // Skips properties with an empty name, a null value or a value that prints
                        // as an empty string.
                        if (p.Name.Length <= 0 || p.Value == null || p.Value.ToString().Length <= 0)
                            continue;

                        // Double quotes are removed only from the XML value; the text line keeps
                        // the original value.
                        string strRemovedQ = p.Value.ToString().Replace("\"", "");

                        xmlOut.Append("<" + p.Name + ">");
                        xmlOut.AppendLine(WrapInCDATA(strRemovedQ));
                        xmlOut.Append("</" + p.Name + ">");

                        consoleOut.AppendLine(p.Name + ": " + p.Value);
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
            }
            catch
            {
                // Drops any partial output, so the caller appends nothing for this class.
                xmlData = readableData = string.Empty;
                return false;
            }

            xmlOut.Append("</" + clazzName.Trim() + ">");

            xmlData = xmlOut.ToString();
            readableData = consoleOut.ToString();

            return true;
        }

        /// <summary>
        /// Writes the current user and machine name; an exception while reading them returns false,
        /// and the section is omitted.
        /// </summary>
        static bool CollectEnvironmentInfo(out string xmlData, out string readableData)
        {
            StringBuilder xmlOut = new StringBuilder();
            StringBuilder consoleOut = new StringBuilder();

            xmlOut.Append("<Environment>");

            consoleOut.AppendLine("------------------------------------------------------------");
            consoleOut.AppendLine("Environment");
            consoleOut.AppendLine("------------------------------------------------------------");

            try
            {
                var userString = string.IsNullOrEmpty(Environment.UserDomainName) ? Environment.UserName : $"{Environment.UserDomainName}\\{Environment.UserName}";
                xmlOut.Append($"<User>{WrapInCDATA(userString)}</User>");
                consoleOut.Append($"User: {userString}" + Environment.NewLine);

                consoleOut.Append("Machine: " + Environment.MachineName + Environment.NewLine);
                consoleOut.AppendLine("-------------------------------------------");
                xmlOut.Append($"<Machine>{WrapInCDATA(Environment.MachineName)}</Machine>");

            }
            catch
            {
                xmlData = readableData = string.Empty;
                return false;
            }

            xmlOut.Append("</Environment>");

            xmlData = xmlOut.ToString();
            readableData = consoleOut.ToString();

            return true;
        }

        /// <summary>
        /// Scans a fixed subfolder of the common application data folder. If that folder is
        /// missing, it returns false with empty outputs and the section is skipped. Otherwise it
        /// lists every *.feature file under Features and every *.plugin file under Plugins,
        /// searching all levels below each. Each file becomes an empty element holding its file
        /// name and file version. A list block is written only when at least one file is found.
        /// Errors inside either scan are swallowed. The method returns true even when both
        /// subfolders are missing, giving empty strings.
        /// </summary>
        static bool CollectFeatureInfo(out string xmlData, out string readableData)
        {
            // Both outputs are set before any early return because out parameters must be assigned
            // on every path.
            xmlData = string.Empty;
            readableData = string.Empty;

            StringBuilder xmlOut = new StringBuilder();
            StringBuilder consoleOut = new StringBuilder();

            try
            {
                string commonVarPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"EvvaTix\4059EE");

                if (!Directory.Exists(commonVarPath))
                    return false;

                string featurePath = Path.Combine(commonVarPath, "Features");

                if (Directory.Exists(featurePath))
                {
                    try
                    {
                        // AllDirectories also picks up files in nested folders; only the file name
                        // is kept, so files with the same name in different folders show up as
                        // separate entries with the same name.
                        string[] features = Directory.GetFiles(featurePath, "*.feature", SearchOption.AllDirectories);


                        if (features != null && features.Length > 0)
                        {
                            xmlOut.Append("<Features>");
                            consoleOut.AppendLine("------------------------------------------------------------");
                            consoleOut.AppendLine("Features");
                            consoleOut.AppendLine("------------------------------------------------------------");
                            foreach (string item in features)
                            {
                                string fileName, versionNumber;

                                // Files whose version cannot be read are left out of the list.
                                if (GetVersionInfo(item, out fileName, out versionNumber))
                                {
                                    xmlOut.AppendFormat("<Feature name =\"{0}\" version=\"{1}\" />", fileName, versionNumber);
                                    consoleOut.AppendFormat("Feature: {0}, Version={1}{2}", fileName, versionNumber, Environment.NewLine);
                                }
                            }
                            xmlOut.Append("</Features>");
                        }

                    }
                    catch
                    {
                        // ignored
                    }
                }

                // Try to get plugins info

                string pluginPath = Path.Combine(commonVarPath, "Plugins");
                if (Directory.Exists(pluginPath))
                {
                    try
                    {
                        string[] plugins = Directory.GetFiles(pluginPath, "*.plugin", SearchOption.AllDirectories);

                        if (plugins != null && plugins.Length > 0)
                        {
                            xmlOut.Append("<Plugins>");
                            consoleOut.AppendLine("------------------------------------------------------------");
                            consoleOut.AppendLine("Plugins");
                            consoleOut.AppendLine("------------------------------------------------------------");
                            foreach (string item in plugins)
                            {
                                string fileName, versionNumber;

                                if (GetVersionInfo(item, out fileName, out versionNumber))
                                {
                                    xmlOut.AppendFormat("<Plugin name =\"{0}\" version=\"{1}\" />", fileName, versionNumber);
                                    consoleOut.AppendFormat("Plugin: {0}, Version={1}{2}", fileName, versionNumber, Environment.NewLine);
                                }
                            }
                            xmlOut.Append("</Plugins>");
                        }

                    }
                    catch
                    {
                        // ignored
                    }
                }

            }
            catch
            {
                return false;
            }

            xmlData = xmlOut.ToString();
            readableData = consoleOut.ToString();

            return true;
        }

        /// <summary>
        /// Returns false when the file does not exist or reading its version throws. A file with no
        /// version resource still returns true, but FileVersion is null and shows up as an empty
        /// version.
        /// </summary>
        private static bool GetVersionInfo(string item, out string fileName, out string versionNumber)
        {
            fileName =  string.Empty;
            versionNumber =  string.Empty;

            if (!File.Exists(item))
                return false;

            try
            {
                fileName = Path.GetFileName(item);

                versionNumber = FileVersionInfo.GetVersionInfo(item).FileVersion;
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Runs the single-class collector over a fixed list of WMI classes. The text after the
        /// underscore becomes the element name and heading: "Win32_PhysicalMemory" splits into
        /// "Win32" and "PhysicalMemory", giving a PhysicalMemory element. A class whose query fails
        /// is simply omitted. Returns true in every case.
        /// </summary>
        static bool CollectPeripheralInfo(out string xmlData, out string readableData)
        {
            StringBuilder xmlOut = new StringBuilder();
            StringBuilder consoleOut = new StringBuilder();

            string[] WMI = { "Win32_PhysicalMemory", "Win32_DeviceMemoryAddress", "Win32_VideoConfiguration", "Win32_VideoController", "Win32_VideoSettings", "Win32_DisplayConfiguration", "Win32_DisplayControllerConfiguration" };

            foreach (string clazz in WMI)
            {
                string[] parts = clazz.Split("_".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // Guards against a name without an underscore, which would give no second part to
                // use as the element name.
                if (parts.Length >= 2)
                {
                    string xmlPart;
                    string consolePart;

                    if (CollectPeripheralInfo(  parts[1], clazz ,out xmlPart,out consolePart))
                    {
                        xmlOut.Append(xmlPart);

                        consoleOut.AppendLine();
                        consoleOut.AppendLine("-----------------------------------------");
                        consoleOut.AppendLine(parts[1]);
                        consoleOut.AppendLine("-----------------------------------------");
                        consoleOut.AppendLine(consolePart);
                    }
                }
            }

            xmlData = xmlOut.ToString();
            readableData = consoleOut.ToString();

            return true;
        }

        /// <summary>
        /// Writes one numbered Processor element per Win32_Processor instance, with five properties
        /// as Value attributes. A property that is null appears as an empty value. If the query
        /// itself fails, the result is an empty Processors element.
        /// </summary>
        static bool CollectProcessorInfo(out string xmlData, out string readableData)
        {
            StringBuilder xmlOut = new StringBuilder();
            StringBuilder consoleOut = new StringBuilder();

            xmlOut.Append("<Processors>");

            try
            {
                ManagementClass WMI = new ManagementClass("Win32_Processor");
                ManagementObjectCollection processors = WMI.GetInstances();

                int intCount = 0;

                foreach (ManagementObject processor in processors)
                {
                    try
                    {
                        // The counter only advances when the __GENUS system property is present;
                        // with two processors this gives numbers 1 and 2, and a processor without
                        // it repeats the previous number.
                        if (processor["__GENUS"] != null)
                            intCount++;

                        xmlOut.Append("<Processor Number=\"" + intCount.ToString() + "\">");

                        xmlOut.Append("<Name Value=\"" + processor["Name"]?.ToString() + "\"/>");
                        xmlOut.Append("<Caption Value=\"" + processor["Caption"]?.ToString() + "\"/>");
                        xmlOut.Append("<Architecture Value=\"" + processor["Architecture"]?.ToString() + "\"/>");
                        xmlOut.Append("<CurrentClockSpeed Value=\"" + processor["CurrentClockSpeed"]?.ToString() + "\"/>");
                        xmlOut.Append("<AddressWidth Value=\"" + processor["AddressWidth"]?.ToString() + "\"/>");

                        xmlOut.Append("</Processor>");

                        consoleOut.Append("Processor Number: \t\t\t" + intCount.ToString() + Environment.NewLine);
                        consoleOut.Append("Name: \t\t\t" + processor["Name"]?.ToString() + Environment.NewLine);
                        consoleOut.Append("Caption: \t\t\t" + processor["Caption"]?.ToString() + Environment.NewLine);
                        consoleOut.Append("Architecture: \t\t\t" + processor["Architecture"]?.ToString() + Environment.NewLine);
                        consoleOut.Append("CurrentClockSpeed: \t\t\t" + processor["CurrentClockSpeed"]?.ToString() + Environment.NewLine);
                        consoleOut.Append("AddressWidth: \t\t\t" + processor["AddressWidth"]?.ToString() + Environment.NewLine);
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
            catch
            {
                // ignored
            }

            xmlOut.Append("</Processors>");

            xmlData = xmlOut.ToString();
            readableData = consoleOut.ToString();

            return true;
        }

        /// <summary>
        /// Lists running processes with the main module's name, product version and path. All XML
        /// values are escaped with SecurityElement.Escape. A failure to get the process list is
        /// logged and returns false, leaving the empty outputs set at the start.
        /// </summary>
        static bool CollectProcessInfo(out string xmlData, out string readableData)
        {
            xmlData = readableData = string.Empty;

            StringBuilder xmlOut = new StringBuilder();
            StringBuilder consoleOut = new StringBuilder();

            try
            {
                xmlOut.Append("<Processes>");
                consoleOut.AppendLine("------------------------------------------------------------");
                consoleOut.AppendLine("Running Processes");
                consoleOut.AppendLine("------------------------------------------------------------");

                Process[] integrations = Process.GetProcesses();
                foreach (Process P in integrations)
                {
                    try
                    {
                        // Each process's XML and text are built in local strings and appended only
                        // after every part has been read, so a process whose MainModule cannot be
                        // accessed leaves nothing half-written.
                        string outTextConsole = $"Process: {Environment.NewLine}";
                        outTextConsole += "-------------------------------------------" + Environment.NewLine;

                        string outTextXML = $"<Process Name=\"{SecurityElement.Escape(P.ProcessName)}\">" + Environment.NewLine;
                       
                        outTextXML += $"<ModuleInfo Name=\"{SecurityElement.Escape(P.MainModule.ModuleName)}\" Version=\"{SecurityElement.Escape(P.MainModule.FileVersionInfo.ProductVersion)}\" Filename=\"{SecurityElement.Escape(P.MainModule.FileName)}\" />" + Environment.NewLine;
                       
                        outTextConsole += $"Module info: \r\n\t{P.MainModule.ModuleName}, {P.MainModule.FileVersionInfo.ProductVersion}, {P.MainModule.FileName}";
                        
                        outTextXML += "</Process>";

                        xmlOut.AppendLine(outTextXML);
                        consoleOut.AppendLine(outTextConsole);
                    }
                    catch (Exception ex)
                    {
                        // Processes that cannot be inspected, for example because access is
                        // denied, are logged by name and skipped.
                        Trace.WriteLine($"[{P.ProcessName}] {ex.Message}");
                    }
                }

                xmlOut.Append("</Processes>");

                xmlData = xmlOut.ToString();
                readableData = consoleOut.ToString();
            }
            catch(Exception ex)
            {
                Trace.WriteLine(ex);
                return false;
            }


            return true;
        }

        /// <summary>
        /// A CDATA section lets the value contain characters such as &lt; and &amp; without
        /// escaping them.
        /// </summary>
        static string WrapInCDATA(string inout)
        {
            return $"<![CDATA[{inout}]]>";
        }
    }
}
