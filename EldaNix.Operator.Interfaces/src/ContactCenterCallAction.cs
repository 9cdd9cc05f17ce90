using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.Interfaces
{
   /// <summary>
   /// A call action the feature set hands to the contact-center plugin through
   /// IOperatorEngine.InvokeCallAction.
   /// </summary>
   public class ContactCenterCallAction : ICallAction
   {
      #region ICallAction Members
      public CallAction Action { get; set; }
      public bool CallIsReserved { get; set; }
      public string TransferDestination { get; set; }
      #endregion
   }
}
