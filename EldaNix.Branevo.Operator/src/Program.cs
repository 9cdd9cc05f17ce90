using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Security;
using System.Linq;

using Web = System.Web;

using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Branevo.Operator.Dialogs;
using EldaNix.Branevo.Operator.Settings;
using EldaNix.Windows.Forms.Dialogs;


namespace EldaNix.Branevo.Operator
{
	/// <summary>
	/// 4059EE Main Startup Class
	/// </summary>
	public static class Program
	{
		private const int MaxNrOfInstances = 120;

		/// <summary>
		/// A Reference to the Main Form
		/// </summary>
		private static MainForm _mainForm;

		#region Public static Variables
		public static string CallTo = "";

		public static string PamTo = "";
		#endregion


		/// <summary>
		/// Main Application Entry Point
		/// </summary>
		/// <param name="args"></param>
		[STAThread]
		public static void Main(string[] args)
		{
			// Reset so a value left from an earlier run in the same domain cannot be mistaken for
			// a new argument.
			CallTo = PamTo = string.Empty;

			// Set Compatibility Flags for their Major Release
			AppDomain currentDomain = Thread.GetDomain();
			AppDomainSetup appDomainInfo = currentDomain.SetupInformation;

			//Load bytecodes non Multi Domain
			appDomainInfo.LoaderOptimization = LoaderOptimization.SingleDomain;

			//Add Unhandled Exception Handler (This one is triggered on delegates)
			AppDomain.CurrentDomain.UnhandledException += program_unhandledException;
			Application.ThreadException += program_threadException;

			//Set Unhandled Exceptions to throw exception dialog
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.VisualStyleState = System.Windows.Forms.VisualStyles.VisualStyleState.ClientAndNonClientAreasEnabled;

			Trace.WriteLine("Startup OS culture: " + CultureInfo.CurrentCulture);

			List<SettingsDocument> settings;

			CultureInfo culture = loadUserSelectedLanguage(out settings);
			// The default thread cultures are set too, so threads started later also use the
			// chosen language.
			if (!Equals(culture, CultureInfo.CurrentUICulture))
			{
				Trace.WriteLine("Applying user culture: " + culture);
				CultureInfo.CurrentCulture = culture;
				CultureInfo.CurrentUICulture = culture;
				CultureInfo.DefaultThreadCurrentCulture = culture;
				CultureInfo.DefaultThreadCurrentUICulture = culture;
			}

			// Only the first callto:/tel: and the first pamto: argument are kept; later ones are
			// ignored.
			getArguments(ref args, out CallTo, out PamTo);
			bool hasArguments = CallTo.Length > 0 || PamTo.Length > 0;

			Process currentInstance;
			Process[] otherInstances;
			int instanceCount = doInstanceCount(out currentInstance, out otherInstances);

			// The count is of every process with this name, across all users, not only this user's
			// copies.
			if (instanceCount >= MaxNrOfInstances)
			{
				Trace.WriteLine("Max nr of instances reached, exiting...");
				Application.Exit();
				return;
			}

			Trace.WriteLine("InstanceCount is " + instanceCount);
			Trace.WriteLine("CurrentDomain is " + AppDomain.CurrentDomain);

			//hasArguments == true ? single instance (as set on operator (args appear in second parameter (Message)
			//hasArguments == false ? multiple instances (as set on operator)
			if (hasArguments)
			{
				// Exactly two copies for this user means one other copy is running, and that copy
				// gets the data. Otherwise this copy just exits and the arguments are dropped.
				if (otherInstances.Length == 2 && currentInstance != null)
				{
					sendDataToRunningInstance(currentInstance, CallTo, PamTo);
				}

				Application.Exit();
				return;
			}

			bool allowMultiInstance;
			bool allowMultiUserInstance;
			getProgramInfo(ref args, out allowMultiInstance, out allowMultiUserInstance);

			Trace.WriteLine("AllowMultiInstance() returned " + allowMultiInstance);
			Trace.WriteLine("AllowMultiUserInstance() returned " + allowMultiUserInstance);

			//bool allowMultiInstance == false ? single instance (as set on operator)
			//bool allowMultiInstance == true  ? multiple instances (as set on operator)
			if (allowMultiInstance == false)
			{
				// With single instance set, any second process of this name on the machine,
				// whoever runs it, stops this one.
				if (instanceCount > 1)
				{
					Trace.WriteLine("Another instance is already running, exiting...");
					Application.Exit();
					return;
				}
			}
			else
			{
				//bool allowMultiUserInstance == false ? single instance per user
				//bool allowMultiUserInstance == true  ? multipe users - multiple instances
				if (otherInstances.Length > 1 && allowMultiUserInstance == false)
				{	//By Default EE is allowing multiple instances on one and only one user (the user currently logged on to Operator)
					Trace.WriteLine(String.Format("Another EE instance for user '{0}' is already running, exiting...", Environment.UserName));
					Application.Exit();
					return;
				}
			}
			MainForm operatorForm = null;
			try
			{
				if (!Settings.SettingsHelper.SetForegroundLockTimeout(true))
				{
					Trace.WriteLine("Error completing Settings.SettingsHelper.SetForegroundLockTimeout() : Action has been denied.");
				}

				LogLevels logLevel = getLogLevelFrom(args);

				// settings may be null when loading the user settings failed.
				operatorForm = _mainForm = new MainForm(CallTo, PamTo, logLevel, settings, allowMultiInstance);
				operatorForm.Show();
				Application.Run(operatorForm);
			}
			catch (Exception e)
			{
				handleUnhandledException(e);
			}
			finally
			{
				if (operatorForm != null)
				{
					operatorForm.Close();
					operatorForm.Dispose();
				}
			}
		}

		static CultureInfo loadUserSelectedLanguage(out List<SettingsDocument> settings)
		{
			try
			{
				List<SettingsDocument> settingsDocuments;
				// If loading throws, settings is null and the current UI culture is kept.
				settingsDocuments = SettingsHelper.LoadAllUserSettings(false).ToList();
				settings = settingsDocuments;

				if (settingsDocuments != null)
				{
					SettingsDocument settingsDoc = settingsDocuments.FirstOrDefault(e => e.Name.Equals(UserSettings.DocumentName));

					if (settingsDoc != null)
					{
						UserSettings userSettings = UserSettings.FromSettingsDocument(settingsDoc);

						// A settings document without a culture falls back to the current UI
						// culture.
						return userSettings?.ApplicationCulture ?? CultureInfo.CurrentUICulture;
					}
				}
				return CultureInfo.CurrentUICulture;
			}
			catch
			{
				settings = null;
				return CultureInfo.CurrentUICulture;
			}
		}

		static LogLevels getLogLevelFrom(string[] arguments)
		{
			foreach (string word in arguments)
			{
				string argument = word.ToLower().Trim();
				if (argument.StartsWith("/loglevel:"))
				{
					// Splitting on ':' and taking the last part means "/loglevel:debug" gives
					// "debug". An unknown value falls back to Error.
					string[] keyValuePair = argument.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

					if (keyValuePair.Length > 1)
					{
						string value = keyValuePair[keyValuePair.Length - 1];
						try
						{
							return (LogLevels)Enum.Parse(typeof(LogLevels), value, true);
						}
						catch
						{
							//keep default
						}
					}
				}
			}
			return LogLevels.Error;
		}

		/// <summary>
		/// Program Application Threads Level Exception Handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="eventArgs"></param>
		private static void program_threadException(object sender, ThreadExceptionEventArgs eventArgs)
		{
			Exception e = eventArgs.Exception;
			handleUnhandledException(e);
		}

		/// <summary>
		/// Program Application AppDomain Level Exception Handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="eventArgs"></param>
		private static void program_unhandledException(object sender, UnhandledExceptionEventArgs eventArgs)
		{
			bool isSecurityException = eventArgs.ExceptionObject is SecurityException;

			if (isSecurityException)
			{
				SecurityException securityException = (SecurityException) eventArgs.ExceptionObject;

				MsgBox.Show(
					String.Format("You can't run this application from the current location: {0}{1}{2}", Application.StartupPath,
						Environment.NewLine, securityException.Message), "Security error", MessageBoxButtons.OK, MessageBoxIcon.Error);

				// Exits at once without the crash report, since the message box has already told
				// the user.
				Environment.Exit(-1);
				return;
			}

			object exceptionObject = eventArgs.ExceptionObject;

			string exceptionText;

			if (exceptionObject != null)
			{
				exceptionText = exceptionObject.ToString();
			}
			else
			{
				//Handle when the dialogProvider.ExceptionObjct is null
				exceptionText = "Unknown exception state.";
			}

			// The object is wrapped as an Exception because ExceptionObject need not be one.
			handleUnhandledException(new Exception(exceptionText));
		}

		/// <summary>
		/// Handles Unhandled program exceptions
		/// </summary>
		/// <param name="e"></param>
		private static void handleUnhandledException(Exception e)
		{
			try
			{
				// The crash report is built in en-US, whatever language the user chose.
				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			}
			catch
			{
				// ignored
			}

			try
			{
				using (ApplicationCrashReport reportDialog = new ApplicationCrashReport(_mainForm, e))
				{
					reportDialog.ShowDialog();
				}
			}
			finally
			{
				Trace.WriteLine("UnhandledException: ");
				Trace.WriteLine(e);

				// Runs even when the dialog throws, so the application always exits after an
				// unhandled error.
				Application.Exit();
			}
		}


		/// <summary>
		/// Retrieves Hhe program Args
		/// </summary>
		/// <param name="args"></param>
		/// <param name="allowMultiInstance"></param>
		/// <param name="allowMultiUserInstance"></param>
		static void getProgramInfo(ref string[] args, out bool allowMultiInstance, out bool allowMultiUserInstance)
		{
			// Substring match, so any argument containing "/mui" also contains "/mi".
			allowMultiUserInstance = args.Any(e => e.ToLower().Trim().Contains("/mui"));

			// Multi user implies multi instance.
			allowMultiInstance = Properties.Settings.Default.MultiInstance | allowMultiUserInstance || args.Any(e => e.ToLower().Trim().Contains("/mi"));
		}


		/// <summary>
		/// Retrieves the program call to or pam to arguments
		/// </summary>
		/// <param name="args"></param>
		/// <param name="callTo"></param>
		/// <param name="pamTo"></param>
		static void getArguments(ref string[] args, out string callTo, out string pamTo)
		{
			callTo = pamTo = string.Empty;

			if (args != null && args.Length >= 1)
			{
				foreach (String argument in args)
				{
					Trace.WriteLine("Found argument: " + argument);
					string argumentValue = argument.ToLower();

					if (argumentValue.StartsWith("callto:") || argumentValue.StartsWith("tel:"))
					{
						if (String.IsNullOrEmpty(callTo))
							callTo = getCallToDest(argumentValue);
					}
					else
					{
						if (argumentValue.StartsWith("pamto:"))
						{
							if (String.IsNullOrEmpty(pamTo))
								pamTo = ParsePamToUri(argumentValue);
						}
					}
				}
			}
		}

		/// <summary>
		/// Parse PamTo Argument and return UserName
		/// </summary>
		/// <param name="pamUrl"></param>
		/// <returns></returns>
		static string ParsePamToUri(string pamUrl)
		{
			// Decoding comes before quotes are stripped, so encoded quote characters are removed
			// too.
			pamUrl = System.Web.HttpUtility.UrlDecode(pamUrl);

			while (pamUrl.StartsWith("\""))
			{
				pamUrl = pamUrl.Substring(1);
			}
			while (pamUrl.EndsWith("\""))
			{
				pamUrl = pamUrl.Substring(0, pamUrl.Length-1);
			}
			pamUrl = pamUrl.Trim();

			string[] keyValuePair = pamUrl.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

			return keyValuePair.Length == 2 ? keyValuePair[1].Replace("/", string.Empty) : string.Empty;
		}

		static string getCallToDest(string callToUri)
		{
			// A destination that holds ':' splits into three or more parts and yields empty.
			string[] keyValue = callToUri.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

			if (keyValue.Length != 2)
			{
				return string.Empty;
			}

			string dest = keyValue[1].Replace("/", string.Empty).Trim();

			if (String.IsNullOrEmpty(dest))
			{
				return string.Empty;
			}

			if (keyValue[0] == "tel")
			{
				return parseTelUri(dest);
			}

			return dest;
		}

		/// <summary>
		/// Tel URI should be parsed in accordance with RFC3966
		/// http://tools.ietf.org/html/rfc3966#section-3
		/// http://tools.ietf.org/html/rfc3966#section-5.1.3
		/// </summary>
		/// <param name="telUri"></param>
		/// <returns></returns>
		static string parseTelUri(string telUri)
		{
			if (String.IsNullOrWhiteSpace(telUri))
			{
				return string.Empty;
			}

			// Splitting "1234;phone-context=+44" gives number "1234" and the context "+44", which
			// is put in front, giving "+441234".
			string[] main = telUri.Split(";".ToCharArray(), StringSplitOptions.None);

			if (main.Length == 1)
			{
				return telUri;
			}

			string number = main[0];
			for (int u = 0; u < main.Length; u++)
			{
				string[] kv = main[u].Split("=".ToCharArray(), StringSplitOptions.None);
				if (kv.Length == 2)
				{
					string key = kv[0];
					string value = kv[1];

					if (key == "phone-context")
					{
						if (String.IsNullOrWhiteSpace(value))
						{
							continue;
						}

						// A context that starts with neither '+' nor a digit, such as a domain
						// name, is not added.
						if (value[0] == '+' || Char.IsDigit(value[0]))
						{
							number = value + number;
						}
					}
				}
			}

			return number;
		}

		/// <summary>
		/// Sends a Message to a running instance
		/// </summary>
		/// <param name="targetProcess"></param>
		/// <param name="callTo"></param>
		/// <param name="pamTo"></param>
		static void sendDataToRunningInstance(Process targetProcess, string callTo, string pamTo)
		{
			Trace.WriteLine("SendDataToRunningInstance()");

			// Create data
			if (callTo.Length > 0)
			{
				//Convert the Data to bytes
				Byte[] b = Encoding.Default.GetBytes(callTo);
				int cnt = b.Length;

				Win32.COPYDATASTRUCT stData;    // data struct
				stData.dwData = (IntPtr)100;    // just a number to identify the data type
				stData.lpData = callTo;         // the data to be passed
				stData.cbData = cnt + 1;        // number of chars

				// wParam 1124 marks a call destination and 1125 a pamto user name, so the receiver
				// can tell the two apart.
				Win32.SendMessage(targetProcess.MainWindowHandle.ToInt32(), Win32.WM_COPYDATA, 1124, ref stData);
			}

			// Create data
			if (pamTo.Length > 0)
			{
				//Convert the Data to bytes
				Byte[] b = Encoding.Default.GetBytes(pamTo);
				int cnt = b.Length;

				Win32.COPYDATASTRUCT stData;    // data struct
				stData.dwData = (IntPtr)100;    // just a number to identify the data type
				stData.lpData = pamTo;			// the data to be passed
				stData.cbData = cnt + 1;        // number of chars

				Win32.SendMessage(targetProcess.MainWindowHandle.ToInt32(), Win32.WM_COPYDATA, 1125, ref stData);
			}

			int targetWnd = targetProcess.MainWindowHandle.ToInt32();

			//Restore if it is Iconic
			Win32.ShowWindow(targetWnd, 1);

			int forgroundId = Win32.GetForegroundWindow();
			int thisApp = Win32.GetCurrentThreadId();

			if (forgroundId != thisApp)
			{
				// The input queues are attached so SetForegroundWindow can move focus away from
				// the window that currently holds it.
				Win32.AttachThreadInput(forgroundId, thisApp, 1);
				Win32.SetForegroundWindow(targetWnd);
				Win32.AttachThreadInput(forgroundId, thisApp, 0);
			}
			else
			{
				Win32.SetForegroundWindow(targetWnd);
			}
		}

		/// <summary>
		/// Gets the Running Instance Information
		/// </summary>
		/// <param name="otherInstance"></param>
		/// <param name="instances"></param>
		/// <returns></returns>
		static int doInstanceCount(out Process otherInstance, out Process[] instances)
		{
			Process[] multiInstances;

			for (; ; )
			{
				//limbo on initial program startup
				//attempt to workaround or avoid the processes to be locked
				Thread.Sleep(1500);	//but wait a bit before going on 

				otherInstance = null;

				Process thisProcess = Process.GetCurrentProcess();

				getUserName(thisProcess);

				multiInstances = Process.GetProcessesByName(thisProcess.ProcessName);

				foreach (Process p in multiInstances)
				{
					getUserName(p);
				}

				// getUserName fills in StartInfo.UserName for each process. Processes whose owner
				// could not be read are compared by an empty name.
				instances = multiInstances.Where(e => e.StartInfo.UserName.Equals(thisProcess.StartInfo.UserName)).ToArray();

				if (instances.Length == 2)
				{
					foreach (Process instanceProcess in instances)
					{
						if (instanceProcess.Id != thisProcess.Id)
						{
							otherInstance = instanceProcess;
						}
					}
					break;
				}
				// The loop always runs once; both paths leave after the first pass.
				break;
			}

			// Returns the total for every user, while instances holds only the copies run by this
			// user.
			return multiInstances.Length;
		}

		/// <summary>
		/// Gets the User Name of a running instance
		/// </summary>
		/// <param name="process"></param>
		static void getUserName(Process process)
		{
			try
			{
				if (String.IsNullOrEmpty(process.StartInfo.UserName))
				{
					//Attention: Will raise a Exception if Security is denied to reflect Win32_Process
					System.Management.ObjectQuery oObjQuery = new System.Management.ObjectQuery("SELECT * FROM Win32_Process WHERE ProcessID = '" + process.Id + "'");
					System.Management.ManagementObjectSearcher oManagementObjectSearcher = new System.Management.ManagementObjectSearcher(oObjQuery);

					foreach (System.Management.ManagementBaseObject oProcess in oManagementObjectSearcher.Get())
					{
						if (oProcess is System.Management.ManagementObject)
						{
							System.Management.ManagementObject mo = (System.Management.ManagementObject) oProcess;
							string[] ownerInfo = new string[2];
							mo.InvokeMethod("GetOwner", ownerInfo);
							string userName = ownerInfo[0];
							string domainName = ownerInfo[1];
							if (String.IsNullOrEmpty(userName))
							{
								continue;
							}
							process.StartInfo.UserName = userName;

							//Set the Startup Info (No Comparissson between StartInfo (default value 'new ProcessStartInfo()' and our running Process)
							process.StartInfo.Domain = domainName;

							break;
						}
					}
				}
			}
			catch
			{
			}
		}
	}
}
