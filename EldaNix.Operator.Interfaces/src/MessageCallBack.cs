/*
 * Pairs a success flag with message text, starting as false and empty.
 */
namespace EldaNix.Operator.Interfaces
{
   public class MessageCallBack
   {
      public bool Success { get; set; }
      public string Message { get; set; }

      public MessageCallBack()
      {
         Success = false;
         Message = string.Empty;
      }
   }
}
