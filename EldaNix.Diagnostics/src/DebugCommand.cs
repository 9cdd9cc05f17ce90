using System;
using System.Text;                  // Stringbuilder
using System.Xml.Serialization;     // Xml Serialization support

namespace EldaNix.Diagnostics
{
	/// <summary>
	/// Summary description for DebugCommand.
	/// </summary>
    [Serializable]
    public class DebugCommand
    {
        #region Fields

        /// <summary>
        /// A command is its words, a usage text and a description, plus either a local delegate or
        /// a client delegate to run it.
        /// </summary>
        private String[] commandText;
        private String usage;
        private String description;

        private Int32 authLevel = 0;
        private String targetApp = String.Empty;
        
        /// <summary>
        /// Neither delegate is serialized. After a round trip both are null, and Invoke returns an
        /// empty array until CommandMethod is set.
        /// </summary>
        [NonSerialized]
        private ExecuteCommand commandMethod;
        [NonSerialized]
        private ExecuteClientCommand clientCommand;

        #endregion

        #region Constructors

        public DebugCommand(string[] text, string usage, string description, ExecuteCommand method) : this (text, usage, description, method, 0, String.Empty) {}

        public DebugCommand(string[] text, string usage, string description, ExecuteCommand method, Int32 authLevel, String targetApplication) 
        {
            this.targetApp = targetApplication;
            this.authLevel = authLevel;
            this.commandMethod = method;
            this.commandText = text;
            this.clientCommand = null;

            // An empty or null usage falls back to the command words joined with single spaces.
            if (usage == null || usage == String.Empty)
                this.usage = String.Join(" ", text);
            else
                this.usage = usage;

            this.description = description;
        }
        
        
        public DebugCommand(String text, String usage, String description, ExecuteCommand method) : this (text, usage, description, method, 0, String.Empty) {}

        public DebugCommand(String text, String usage, String description, ExecuteCommand method, Int32 authLevel, String targetApplication) 
        {
            this.targetApp = targetApplication;
            this.authLevel = authLevel;
            this.commandMethod = method;
            // An empty separator array splits on whitespace, so "set level 3" becomes
            // {"set","level","3"}.
            this.commandText = text.Split(new Char[] {});
            this.clientCommand = null;

            if (usage == null || usage == String.Empty)
                this.usage = text;
            else
                this.usage = usage;
            
            this.description = description;
        }
        
        /// <summary>
        /// This leaves commandText as an array holding one empty string, and there is no handler.
        /// </summary>
        public DebugCommand() : this(String.Empty, String.Empty, String.Empty, null) {}

        #endregion

        #region Properties

        /// <summary>
        /// Property to hold the Command Method 
        /// </summary>
        public ExecuteClientCommand CommandMethod 
        {
            set { clientCommand = value; }
        }

        /// <summary>
        /// Property to hold the targerted application for this command.
        /// </summary>
        public string TargetApplication
        {
            get { return targetApp; }
            set { targetApp = value; }
        }

        /// <summary>
        /// Property to hold the authorization level to run this command.
        /// </summary>
        public Int32 AuthLevel
        {
            get { return authLevel; }
            set { authLevel = value; }
        }

        /// <summary>
        /// Property to hold the command text.
        /// </summary>
        public string[] Command
        {
            get { return commandText; }           
            set { commandText = value; }
        }

        /// <summary>
        /// Property to hold the description of the command.
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Propery to hold the Usage instructions for the debug command.
        /// </summary>
        public string Usage
        {
            get { return usage; }
            set { usage = value; }
        }

        #endregion
        

        /// <summary>
        /// Join the command text into a single string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Join(" ", commandText);
        }

        /// <summary>
        /// Method to invoke the command.
        /// </summary>
        /// <param name="parameters">The parameters needed to run the command.</param>
        /// <returns>The bytes of the return string.</returns>
        public Byte[] Invoke(params String[] parameters)
        {
            // The client delegate takes precedence, and it receives the first command word as the
            // command name.
            if (clientCommand != null)          // invoke the client method
                return clientCommand(commandText[0], parameters);

            if (commandMethod != null)
                return commandMethod(parameters);

            // With no handler the reply is an empty array, never null.
            return new byte[0];
        }

        /// <summary>
        /// Converts the given debug command object to a string.
        /// </summary>
        /// <param name="cmd1">The DebugCommand to convert.</param>
        /// <returns>The string value of the debug command.</returns>
        public static String ConvertToString(DebugCommand cmd1)
        {
            if (cmd1 == null)
                return String.Empty;
            
            return cmd1.ToString();
        }

        /// <summary>
        /// Compares two DebugCommands
        /// </summary>
        /// <param name="cmd1">DebugCommand 1 to check</param>
        /// <param name="cmd2">DebugCommand 2 to check</param>
        /// <returns>0 if equal, less than 0 if cmd1 &lt; cmd2, and greater than 0 if cmd1 &gt; cmd2</returns>
        public static int Compare(DebugCommand cmd1, DebugCommand cmd2)
        {
            // Null commands sort before any non-null command.
            if (cmd1 == null && cmd2 == null) return 0;

            if (cmd1 == null)
                return -1;
            if (cmd2 == null)
                return 1;

            // The joined text is compared with String.CompareTo, which is culture-sensitive.
            return String.Join(" ",cmd1.Command).CompareTo(String.Join(" ",cmd2.Command)); 
        }
    }
}
