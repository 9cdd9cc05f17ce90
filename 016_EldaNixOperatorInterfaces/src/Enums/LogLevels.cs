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
        VeryVerbose
    }    
}
