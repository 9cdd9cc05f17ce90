using EldaNix.Operator.Interfaces.EventSink.Callhandling;

namespace EldaNix.Operator.Interfaces
{
   /// <summary>
   /// This class is handed back to EldaNix Operator from the API. It contains all needed informations about the
   /// current callstate of both call parts A and B
   /// </summary>
   public class CallStateSnapshot
   {
      /// <summary>
      /// Both call parts start as null.
      /// </summary>
      public CallStateSnapshot()
          : this(null, null)
      {
      }

      /// <summary>
      /// Either part may be null. Readers must check APart and BPart before use.
      /// </summary>
      public CallStateSnapshot(ICallInfo aPart, ICallInfo bPart)
      {
         APart = aPart;
         BPart = bPart;
      }

      public ICallInfo APart;
      public ICallInfo BPart;
   }
}
