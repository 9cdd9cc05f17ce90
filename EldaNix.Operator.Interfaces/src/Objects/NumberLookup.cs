/*
 * Tracks one number lookup: the phone number, call id, tag, callback and the result object. The
 * number is stored inside that result, so PhoneNumber and Result.Number are always the same value.
 * Shorter constructors use call id 0 and a new result.
 */
using System.Linq;

namespace EldaNix.Operator.Interfaces.Objects
{
   public class NumberLookup
   {
      private NumberLookupInfo _result;

      public NumberLookup(string phoneNumber, NumberLookupCallback callback)
          : this(phoneNumber, callback, 0, null)
      {
      }

      public NumberLookup(string phoneNumber, NumberLookupCallback callback, int callId)
          : this(phoneNumber, callback, callId, null)
      {
      }

      public NumberLookup(string phoneNumber, NumberLookupCallback callback, int callId, NumberLookupInfo result)
      {
         NameLookupCallback = callback;
         CallId = callId;

         _result = result;
         if (result == null)
         {
            _result = new NumberLookupInfo(phoneNumber, "", null);
         }
         else
         {
            // A caller-supplied result is used by reference, not copied, so this also overwrites
            // Number on the caller's object.
            _result.Number = phoneNumber; //we want to change the number from now on ...
         }
      }

      public string PhoneNumber
      {
         get
         {
            // Every constructor sets _result, so this branch and the one in the setter are
            // fallbacks.
            if (_result == null)
               return "";

            return _result.Number;
         }
         set
         {
            if (_result == null)
               _result = new NumberLookupInfo();

            _result.Number = value;
         }
      }

      public bool IsPublicDevice
      {
         get;
         set;
      }

      public int CallId
      {
         get;
         set;
      }

      public object Tag
      {
         get;
         set;
      }

      public NumberLookupCallback NameLookupCallback
      {
         get;
         set;
      }

      public NumberLookupInfo Result
      {
         get
         {
            return _result;
         }
      }
   }
}
