/*
 * Defines serializable statistics records: an abstract base that carries the record type, operator
 * id and a UTC timestamp, and three concrete kinds for OXE call queue, OXE call and OXE
 * maintenance events. Each concrete constructor passes its fixed StatType to the base, then sets
 * each of its own string fields to empty and each enum to None, so only a null operator id can
 * leave a field null. Callers fill in the properties afterwards. ToString renders a queue or
 * maintenance record as one line and a call record as a framed multi-line block.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace EldaNix.Operator.Interfaces.Objects
{
   [Serializable]
   public abstract class Statistics
   {
      /// <summary>
      /// Parameterless form gives StatType.None and an empty operator id.
      /// </summary>
      public Statistics()
          : this(StatType.None, string.Empty)
      {
      }

      /// <summary>
      /// operatorId is stored as given, including null.
      /// </summary>
      public Statistics(StatType type, string operatorId)
      {
         StatisticType = type;
         _operatorId = operatorId;
         // Stamped once in UTC at construction; the subclasses' ToString methods print it without
         // converting to local time.
         TimeStamp = DateTime.UtcNow;
      }

      private string _operatorId;
      public string OperatorId
      {
         get { return _operatorId; }
         set { _operatorId = value; }
      }

      /// <summary>
      /// The values are explicit, so a StatType stored as its number keeps its meaning; renumbering
      /// a member changes how previously serialized records read back.
      /// </summary>
      public enum StatType
      {
         None = 0,
         OXECalls = 1,
         OXOCalls = 2,
         OXECallQueue = 3,
         OXOCallQueue = 4,
         OXEMaintenance = 5,
         Presence = 6,
         Messaging = 7,
      }

      public StatType StatisticType
      {
         get;
         set;
      }

      public DateTime TimeStamp
      {
         get;
         set;
      }
   }


   [Serializable]
   public class OXECallQueueStatistics : Statistics
   {
      /// <summary>
      /// Members after None are numbered implicitly: Inserted is 1, Removed 2 and Added 3, so a
      /// member inserted before Added shifts Added's value.
      /// </summary>
      public enum CallQueueAction
      {
         None = 0,
         Inserted,
         Removed,
         Added
      }

      /// <summary>
      /// Implicit numbering runs from Next = 1 to AutoRouting = 8; new members added at the end
      /// leave the existing values unchanged.
      /// </summary>
      public enum CallQueueType
      {
         None = 0,
         Next,
         Camped,
         Held,
         CampedAndHeld,
         NextCall,
         CampOn,
         OnHold,
         AutoRouting
      }

      public OXECallQueueStatistics()
          : this(string.Empty)
      {
      }

      public OXECallQueueStatistics(string operatorId)
          : base(StatType.OXECallQueue, operatorId)
      {
         Action = CallQueueAction.None;
         QueueType = CallQueueType.None;
         Entity = string.Empty;
         PartyA = string.Empty;
         PartyB = string.Empty;
      }

      public string Entity
      {
         get;
         set;
      }

      public string PartyA
      {
         get;
         set;
      }

      public string PartyB
      {
         get;
         set;
      }

      public CallQueueAction Action
      {
         get;
         set;
      }

      public CallQueueType QueueType
      {
         get;
         set;
      }

      public override string ToString()
      {
         // Example: a fresh record for operator op1 prints Time:, its timestamp, then : OpId:op1,
         // Type:OXECallQueue, Queue:None, Action:None, Entity:, PartyA:, PartyB:, all on one line.
         return
             string.Format(
                 "Time:{0}: OpId:{1}, " +
                  "Type:{2}, " +
                  "Queue:{3}, " +
                  "Action:{4}, " +
                  "Entity:{5}, " +
                  "PartyA:{6}, " +
                  "PartyB:{7}",
                 TimeStamp,
                 OperatorId,
                 StatisticType,
                 QueueType,
                 Action,
                 Entity,
                 PartyA,
                 PartyB);
      }
   }

   [Serializable]
   public class OXECallStatistics : Statistics
   {
      /// <summary>
      /// The parameterless constructors of all three record kinds chain with an empty operator id.
      /// </summary>
      public OXECallStatistics()
          : this(string.Empty)
      {
      }

      public OXECallStatistics(string operatorId)
          : base(StatType.OXECalls, operatorId)
      {
         MessageType = string.Empty;
         AccessCode = string.Empty;
         // BarringCategory starts at -1 rather than 0, while every string field starts empty and
         // the base sets StatType.OXECalls.
         BarringCategory = -1;
         CallCharacteristics = string.Empty;
         CallCondition = string.Empty;
         CalledDevice = string.Empty;
         CalledGroupNumber = string.Empty;
         CalledUserName = string.Empty;
         CallType = string.Empty;
         CallId = string.Empty;
         Cause = string.Empty;
         DeviceStatus = string.Empty;
         DeviceType = string.Empty;
         Entity = string.Empty;
         FirstRedirectedName = string.Empty;
         FirstRedirectedNumber = string.Empty;
         LastRedirectedName = string.Empty;
         LastRedirectedNumber = string.Empty;
         TrunkGroupName = string.Empty;
         TrunkGroupSelector = string.Empty;
         TrunkId = string.Empty;
         UserData = string.Empty;
      }

      public string MessageType
      {
         get;
         set;
      }

      public string AccessCode
      {
         get;
         set;
      }

      public int BarringCategory
      {
         get;
         set;
      }

      public string CallCharacteristics
      {
         get;
         set;
      }

      public string CallCondition
      {
         get;
         set;
      }

      public string CalledDevice
      {
         get;
         set;
      }

      public string CalledGroupNumber
      {
         get;
         set;
      }

      public string CalledUserName
      {
         get;
         set;
      }

      public string CallType
      {
         get;
         set;
      }

      public string CallId
      {
         get;
         set;
      }

      public string Cause
      {
         get;
         set;
      }

      public string DeviceStatus
      {
         get;
         set;
      }

      public string DeviceType
      {
         get;
         set;
      }

      public string Entity
      {
         get;
         set;
      }

      public string FirstRedirectedNumber
      {
         get;
         set;
      }

      public string FirstRedirectedName
      {
         get;
         set;
      }

      public string LastRedirectedNumber
      {
         get;
         set;
      }

      public string LastRedirectedName
      {
         get;
         set;
      }

      public string TrunkGroupName
      {
         get;
         set;
      }

      public string TrunkGroupSelector
      {
         get;
         set;
      }

      public string TrunkId
      {
         get;
         set;
      }

      public string UserData
      {
         get;
         set;
      }

      public override string ToString()
      {
         // Builds one Name:value line per field, each ended by Environment.NewLine, between a
         // header line and a dashed footer that AppendLine also ends with a newline.
         StringBuilder sb = new StringBuilder("---OXECallStatistics---" + Environment.NewLine);
         sb.AppendFormat("TimeStamp:{0}{1}", TimeStamp, Environment.NewLine);
         sb.AppendFormat("OperatorId:{0}{1}", OperatorId, Environment.NewLine);
         sb.AppendFormat("MessageType:{0}{1}", MessageType, Environment.NewLine);
         sb.AppendFormat("AccessCode:{0}{1}", AccessCode, Environment.NewLine);
         sb.AppendFormat("BarringCategory:{0}{1}", BarringCategory, Environment.NewLine);
         sb.AppendFormat("CallCharacteristics:{0}{1}", CallCharacteristics, Environment.NewLine);
         sb.AppendFormat("CallCondition:{0}{1}", CallCondition, Environment.NewLine);
         sb.AppendFormat("CalledDevice:{0}{1}", CalledDevice, Environment.NewLine);
         sb.AppendFormat("CalledGroupNumber:{0}{1}", CalledGroupNumber, Environment.NewLine);
         sb.AppendFormat("CalledUserName:{0}{1}", CalledUserName, Environment.NewLine);
         sb.AppendFormat("CallType:{0}{1}", CallType, Environment.NewLine);
         // The CallId property appears under the label InboundCallId.
         sb.AppendFormat("InboundCallId:{0}{1}", CallId, Environment.NewLine);
         sb.AppendFormat("Cause:{0}{1}", Cause, Environment.NewLine);
         sb.AppendFormat("DeviceStatus:{0}{1}", DeviceStatus, Environment.NewLine);
         sb.AppendFormat("DeviceType:{0}{1}", DeviceType, Environment.NewLine);
         sb.AppendFormat("Entity:{0}{1}", Entity, Environment.NewLine);
         // For both redirected parties the name is printed before the number, the reverse of the
         // property declaration order.
         sb.AppendFormat("FirstRedirectedName:{0}{1}", FirstRedirectedName, Environment.NewLine);
         sb.AppendFormat("FirstRedirectedNumber:{0}{1}", FirstRedirectedNumber, Environment.NewLine);
         sb.AppendFormat("LastRedirectedName:{0}{1}", LastRedirectedName, Environment.NewLine);
         sb.AppendFormat("LastRedirectedNumber:{0}{1}", LastRedirectedNumber, Environment.NewLine);
         sb.AppendFormat("TrunkGroupName:{0}{1}", TrunkGroupName, Environment.NewLine);
         sb.AppendFormat("TrunkGroupSelector:{0}{1}", TrunkGroupSelector, Environment.NewLine);
         sb.AppendFormat("TrunkId:{0}{1}", TrunkId, Environment.NewLine);
         sb.AppendFormat("UserData:{0}{1}", UserData, Environment.NewLine);
         sb.AppendLine("-----------------------------------");
         return sb.ToString();
      }
   }

   [Serializable]
   public class OXEMaintenanceStatistics : Statistics
   {
      /// <summary>
      /// Numbered implicitly from None = 0: SignedOn 1, SignedOff 2, SignedOffByTimeout 3,
      /// AbcaError 4, AbcaOK 5, TechnicalNetwork 6, NetworkTimeOut 7, the three AUTOLOG_INFO
      /// members 8 to 10, ApplicationShutdown 11 and Unknown 12; inserting a member shifts every
      /// later value.
      /// </summary>
      public enum OXEMaintenanceType
      {
         /// <summary>
         /// No user maintenance defined
         /// </summary>
         None = 0,
         /// <summary>
         /// User Logged in
         /// </summary>
         SignedOn,
         /// <summary>
         /// User logged off (manual)
         /// </summary>
         SignedOff,
         /// <summary>
         /// Logged of by timeout
         /// </summary>
         SignedOffByTimeout,
         /// <summary>
         /// Sent Logon Failure
         /// </summary>
         AbcaError,
         /// <summary>
         /// Sent Logon Success
         /// </summary>
         AbcaOK,
         TechnicalNetwork,
         NetworkTimeOut,
         AUTOLOG_INFO_ON,
         AUTOLOG_INFO_OFF,
         AUTOLOG_INFO_NOT_CONFIGURED,
         ApplicationShutdown,
         /// <summary>
         /// Never recorded.
         /// </summary>
         Unknown
      }
      public OXEMaintenanceStatistics()
          : this(string.Empty)
      {
      }

      /// <summary>
      /// Starts as MaintenanceType.None with empty AdditionalInfo, under StatType.OXEMaintenance.
      /// </summary>
      public OXEMaintenanceStatistics(string operatorId)
          : base(StatType.OXEMaintenance, operatorId)
      {
         MaintenanceType = OXEMaintenanceType.None;
         AdditionalInfo = string.Empty;
      }

      public OXEMaintenanceType MaintenanceType
      {
         get;
         set;
      }

      public string AdditionalInfo
      {
         get;
         set;
      }

      public override string ToString()
      {
         // For a fresh record of operator op1 this gives Time: and the timestamp, then
         // OperatorId:op1, StatType:OXEMaintenance, MainType:None and AddInfo: with nothing after
         // it.
         return string.Format("Time:{0}, OperatorId:{1}, StatType:{2}, MainType:{3}, AddInfo:{4}", TimeStamp, OperatorId, StatisticType, MaintenanceType, AdditionalInfo);
      }
   }
}
