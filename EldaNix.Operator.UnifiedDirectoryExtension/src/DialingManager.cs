/*
 * Places an outgoing call for a directory phone number through the operator engine and decides
 * from the directory type whether the number is to be formatted.
 */
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.Interfaces;

namespace EldaNix.Operator.UnifiedDirectoryExtension
{
    public class DialingManager : IDialingManager
    {
        private readonly IOperatorEngine _operatorEngine;
        
        public DialingManager(IOperatorEngine operatorEngine)
        {
            _operatorEngine = operatorEngine;
        }
        
        public void MakeCall(UnifiedDirectoryPhone phone, UnifiedDirectoryType directoryType)
        {
            _operatorEngine.ExternalMakeCall(phone.Number, ShouldFormat(directoryType), out _, false);
        }

        /// <summary>
        /// Directory2 is the only type that yields false; every other type asks for formatting.
        /// </summary>
        private bool ShouldFormat(UnifiedDirectoryType directoryType)
        {
            return !(directoryType == UnifiedDirectoryType.Directory2);
        }
    }
}
