/*
 * Turns user settings and a call-handling message into the details for starting an external
 * program, then starts it. ValidateCallCondition decides from the message ID, the device status
 * and the device type whether a call qualifies. CreateLauncher builds a LauncherDetails holding
 * the path and named arguments taken from the called device, the called username and the entity.
 * Launch hands the details to a thread-pool worker, which checks that the file exists, serializes
 * the arguments with the chosen delimiter and starts the process through the shell.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using static Lormevan.OXE.Abca.Abca;
using static Lormevan.OXE.OXELib;
using EldaNix.Extensions;
using Trace = System.Diagnostics.Trace;

namespace Lormevan.OXE.Objects
{
    public class LauncherDetails
    {
        /// <summary>
        /// Pairs a delimiter value with display text. ToString returns that text, so anything that
        /// formats the wrapper as a string shows the translated text instead of the enum name.
        /// </summary>
        public class DelimiterWrapper
        {
            readonly ArgumentDelimiter _delimiter;
            readonly string _translated;
            public ArgumentDelimiter Delimiter => _delimiter;

            public DelimiterWrapper(ArgumentDelimiter delimiter, string translated)
            {
                _delimiter = delimiter;
                _translated = translated;
            }

            public override string ToString()
            {
                return _translated;
            }
        }

        /// <summary>
        /// None maps to no delimiter character, and SerializeArgs then returns an empty string.
        /// </summary>
        public enum ArgumentDelimiter
        {
            None,
            Space,
            Comma,
            Colon,
            SemiColon
        }

        public string Path { get; set; }
        public ArgumentDelimiter Delimiter { get; set; }
        public List<Tuple<string, string>> Arguments { get; set; }
        public bool AllowEmptyArgument { get; set; }

        /// <summary>
        /// Defaults: empty path, comma delimiter, no arguments, and AllowEmptyArgument false.
        /// </summary>
        public LauncherDetails()
        {
            Path = string.Empty;
            Delimiter = ArgumentDelimiter.Comma;
            Arguments = new List<Tuple<string, string>>();
        }

        /// <summary>
        /// Each named tuple is written as name=value, and an unnamed tuple is written as its bare
        /// value. For example, ("num","123") followed by ("","x") with Comma gives "num=123,x".
        /// </summary>
        public string SerializeArgs()
        {
            var builder = new StringBuilder();
            // Despite its name, this becomes true once something has been written. A delimiter is
            // therefore only placed before later items, and an unwritten leading tuple adds none.
            var first = false;

            var delimiter = string.Empty;

            switch (Delimiter)
            {
                case ArgumentDelimiter.Comma:
                    delimiter = ",";
                    break;
                case ArgumentDelimiter.Colon:
                    delimiter = ":";
                    break;
                case ArgumentDelimiter.SemiColon:
                    delimiter = ";";
                    break;
                case ArgumentDelimiter.Space:
                    delimiter = " ";
                    break;
            }

            // With None, or any value outside the switch, nothing is serialized and the arguments
            // are ignored.
            if (string.IsNullOrEmpty(delimiter))
                return builder.ToString();

            foreach (var tuple in Arguments)
            {
                if (first)
                {
                    builder.Append(delimiter);
                }
                if (!string.IsNullOrEmpty(tuple.Item1))
                {
                    builder.AppendFormat("{0}={1}", tuple.Item1, tuple.Item2);
                    first = true;
                }
                else if (!string.IsNullOrEmpty(tuple.Item2) || AllowEmptyArgument)
                {
                    builder.Append(tuple.Item2);
                    first = true;
                }

            }

            return builder.ToString();
        }

        /// <summary>
        /// An internal call needs OptAppLaunchInternalCalls and a PcxExtension device. It qualifies
        /// when it is established with status E_DS_SS_CONN_OPER, or when it is a reservation event
        /// whose status is none of the three ring statuses listed. An external call needs
        /// OptAppLaunchExternalCalls, a Public device, an established event and E_DS_SS_CONN_OPER.
        /// Every other combination returns false.
        /// </summary>
        public static bool ValidateCallCondition(OxeUserSettings settings, AbcaCallHandlingMessage callData, DeviceType deviceType)
        {
            var internalCall = settings.OptAppLaunchInternalCalls;
            if (internalCall)
            {
                var isInternal = deviceType == DeviceType.PcxExtension;
                if (isInternal)
                {
                    if (callData.MessageId == TABCA_MESSAGES.M_CALL_ESTAB_EVT)
                    {
                        if (callData.DeviceStatus == T_DS_STATUS.E_DS_SS_CONN_OPER)
                            return true;
                    }

                    if (callData.MessageId == TABCA_MESSAGES.M_CALL_RESERV_EVT)
                    {
                        switch (callData.DeviceStatus)
                        {
                            case T_DS_STATUS.E_DS_SS_EXT_RING:
                            case T_DS_STATUS.E_DS_TL_RING_OPERATOR:
                            case T_DS_STATUS.E_DS_SS_RING_DND:
                                return false;
                            default:
                                return true;
                        }
                    }
                }
            }
            // An internal device that failed the checks above reaches this point too, but it
            // cannot pass because this test requires Public.
            var externalCall = settings.OptAppLaunchExternalCalls && deviceType == DeviceType.Public;

            if (externalCall)
                if (callData.MessageId == TABCA_MESSAGES.M_CALL_ESTAB_EVT)
                {
                    if (callData.DeviceStatus == T_DS_STATUS.E_DS_SS_CONN_OPER)
                        return true;
                }
            return false;
        }

        /// <summary>
        /// Returns null when no launch path is set or when no argument was added. Each argument is
        /// keyed by the name configured in settings, and its value goes through Escape.
        /// </summary>
        public static LauncherDetails CreateLauncher(OxeUserSettings settings, AbcaCallHandlingMessage callData)
        {
            if (!string.IsNullOrEmpty(settings.AppLaunchPath))
            {
                var launcher = new LauncherDetails();
                launcher.Delimiter = settings.AppLaunchArgumentDelimiter;
                launcher.Path = settings.AppLaunchPath;
                launcher.AllowEmptyArgument = settings.OptAppLaunchAllowEmptyArgs;
                if (settings.OptAppLaunchArgTypeNumber)
                {
                    // Prefers a numeric called device, then a numeric called username, and
                    // otherwise uses empty. For example, device "1234" with username "Alice" gives
                    // "1234".
                    var number = callData.CalledDevice.IsNumeric() ? callData.CalledDevice : (callData.CalledUsername.IsNumeric() ? callData.CalledUsername : string.Empty);
                    if (!string.IsNullOrEmpty(number) || settings.OptAppLaunchAllowEmptyArgs)
                    {
                        launcher.Arguments.Add(new Tuple<string, string>(settings.AppLaunchArgNumber, number.Escape()));
                    }
                }
                if (settings.OptAppLaunchArgTypeName)
                {
                    // Prefers a non-empty, non-numeric called device, then a non-numeric username,
                    // and otherwise uses empty. The same "1234"/"Alice" example gives "Alice".
                    var name = !string.IsNullOrEmpty(callData.CalledDevice) && !callData.CalledDevice.IsNumeric() ? callData.CalledDevice : !callData.CalledUsername.IsNumeric() ? callData.CalledUsername : string.Empty;
                    if (!string.IsNullOrEmpty(name) || settings.OptAppLaunchAllowEmptyArgs)
                    {
                        launcher.Arguments.Add(new Tuple<string, string>(settings.AppLaunchArgName, name.Escape()));
                    }

                }
                if (settings.OptAppLaunchArgTypeEntity && (!string.IsNullOrEmpty(callData.Entity) || settings.OptAppLaunchAllowEmptyArgs))
                {
                    launcher.Arguments.Add(new Tuple<string, string>(settings.AppLaunchArgEntity, callData.Entity.Escape()));
                }

                // A path with nothing to pass produces no launcher.
                return launcher.Arguments.Any() ? launcher : null;
            }

            return null;
        }

        /// <summary>
        /// Returns at once. The start happens on a pool thread, and failures there are only traced.
        /// </summary>
        public static void Launch(LauncherDetails details)
        {
            ThreadPool.QueueUserWorkItem(LauncherThread, details);
        }

        private static void LauncherThread(object state)
        {
            try
            {
                var launcher = (LauncherDetails)state;
                // A missing file is skipped without any trace output.
                if (File.Exists(launcher.Path))
                {
                    var argument = launcher.SerializeArgs();
                    var info = new ProcessStartInfo(launcher.Path, argument) { UseShellExecute = true };
                    Trace.WriteLine("LauncherThread()::Launching:" + info.FileName + " " + info.Arguments);
                    // With UseShellExecute set, Process.Start may return null when no new process
                    // is started, so the PID is only logged when a process object comes back.
                    var proc = Process.Start(info);
                    if (proc != null)
                    {
                        Trace.WriteLine("LauncherThread()::Pid:" + proc.Id);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed after tracing, because an unhandled exception on a
                // thread-pool thread would end the whole process.
                Trace.WriteLine("LauncherThread()::" + ex.Message);
            }

        }
    }
}
