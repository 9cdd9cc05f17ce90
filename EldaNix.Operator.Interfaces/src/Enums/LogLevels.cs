namespace EldaNix.Operator.Interfaces.Enums
{
    public enum LogLevels : int
    {
        /// <summary>
        /// The level-taking WriteToLog logs a message only when its level is higher than the
        /// configured LogLevel. For example, with LogLevel set to Intermediate (2), a High (3)
        /// message is written. The single-message overloads log at High.
        /// </summary>
        None = -1,
        
        /// <summary>
        /// Out of memory, crashes and very unstable situations
        /// </summary>
        Low = 1,     
        
        /// <summary>
        /// Warnings and alerts
        /// </summary>
        Intermediate = 2,       
        
        /// <summary>
        /// Function calls, main information about message flows in and out of Operator Engine.
        /// </summary>
        High = 3,     
        
        /// <summary>
        /// Detailed information about message flows in and out of the Operator Engine.
        /// </summary>
        Verbose,
        
        /// <summary>
        /// Complete information about all events in the engine
        /// </summary>
        VeryVerbose,

        /// <summary>
        /// VeryVerbose, and each trace line also names its calling method.
        /// </summary>
        TraceCaller,

        /// <summary>
        /// No level chosen yet, as in new machine settings.
        /// </summary>
        NotSet = 0,

        // The other names the parts use, each the same value as the level it stands for.
        none = None,
        NoLogging = None,
        Disabled = None,
        Fatal = Low,
        Error = Low,
        error = Low,
        Errors = Low,
        LOGLEVEL_ERROR = Low,
        Warning = Intermediate,
        LogWarning = Intermediate,
        Normal = High,
        Info = High,
        Information = High,
        information = High,
        INFORMATION = High,
        Debug = Verbose,
        DEBUG = Verbose,
        LogDebug = Verbose,
        DebugNonCrit = Verbose,
        Trace = VeryVerbose,
        HighVerbose = VeryVerbose,
        LOGLEVEL_DEBUG_VERBOSE = VeryVerbose
    }    
}
