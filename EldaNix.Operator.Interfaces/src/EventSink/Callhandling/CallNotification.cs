using System;
using System.Text;

namespace EldaNix.Operator.Interfaces.EventSink.Callhandling
{
	/// <summary>
	/// This class describes all available Event-data. Use this class to fill the IMacChannel_Telephony-Calldata information!
	/// </summary>
	public class CallNotification
	{
		#region Event data initialisation

		/// <summary>
		/// Initializes a new instance of the CallNotification class.
		/// </summary>
		public CallNotification()
		{
			// Event must be assigned before ToXML is called, because ToXML dereferences it without
			// a null check.
			this.Event = null;
		}

		/// <summary>
		/// Gets or sets the event data of this notification.
		/// </summary>
		/// <value>The event data.</value>
		public EventInfoBase Event { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Computes a XML-representation of this class
		/// </summary>
		/// <returns>XML-representation of this class</returns>
		public string ToXML()
		{
			return ToXML(Encoding.UTF8);
		}

		/// <summary>
		/// Computes a XML-representation of this class
		/// </summary>
		/// <param name="xmlEncoding">Encoding of XML string</param>
		/// <returns>XML-representation of this class</returns>
		public string ToXML(Encoding xmlEncoding)
		{
			// Throws NullReferenceException when Event is null. The event subclass decides which
			// child elements appear and in what order.
			string callStr = this.Event.ToString();

			if (!String.IsNullOrEmpty(callStr))
			{
				// The declaration names the given encoding, but the result is a .NET string.
				// Whoever writes it out must use that same encoding.
				string xmlHeader = String.Format("<?xml version=\"1.0\" encoding=\"{0}\" ?>", xmlEncoding.BodyName);

				string retStr = String.Format("{0}<CallNotification>{1}</CallNotification>", xmlHeader, callStr);
				return retStr;
			}
			// This is returned only when the event's ToString gives an empty string.
			return string.Empty;
		}

		#endregion

		#region Property specific sub classes

		#region Device Info
		/// <summary>
		/// This class represents device information
		/// </summary>
		public class DeviceInfo
		{
			/// <summary>
			/// Initializes a new instance of the DeviceInfo class.
			/// </summary>
			public DeviceInfo()
			{
				this.DeviceName = String.Empty;
				this.DeviceNumber = String.Empty;
			}

			/// <summary>
			/// Gets or sets the device name.
			/// </summary>
			/// <value>The device name.</value>
			public string DeviceName { get; set; }

			/// <summary>
			/// Gets or sets the device number.
			/// </summary>
			/// <value>The device number.</value>
			public string DeviceNumber { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				// Values are escaped, so markup characters in names or numbers keep the XML
				// well-formed. Null and empty values both become self-closing elements.
				string name = String.IsNullOrEmpty(this.DeviceName) ? "<Name />" : String.Format("<Name>{0}</Name>", System.Security.SecurityElement.Escape(this.DeviceName));
				string number = String.IsNullOrEmpty(this.DeviceNumber) ? "<Number />" : String.Format("<Number>{0}</Number>", System.Security.SecurityElement.Escape(this.DeviceNumber));
				return name + number;
			}
		}
		#endregion

		#region Trunk Info
		/// <summary>
		/// This class represents a trunk information
		/// </summary>
		public class TrunkInfo
		{
			/// <summary>
			/// Initializes a new instance of the TrunkInfo class.
			/// </summary>
			public TrunkInfo()
			{
				// -1 marks a trunk that was not set. It is always written out, even when unset.
				this.TrunkId = -1;
				this.TrunkGroupName = String.Empty;
				this.TrunkGroupSelector = String.Empty;
			}

			/// <summary>
			/// Gets or sets the trunk id.
			/// </summary>
			/// <value>The trunk id.</value>
			public int TrunkId { get; set; }

			/// <summary>
			/// Gets or sets the name of the trunk group.
			/// </summary>
			/// <value>The name of the trunk group.</value>
			public string TrunkGroupName { get; set; }

			/// <summary>
			/// Gets or sets the trunk group selector.
			/// </summary>
			/// <value>The trunk group selector.</value>
			public string TrunkGroupSelector { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				string id = String.Format("<TrunkId>{0}</TrunkId>", this.TrunkId);
				string name = String.IsNullOrEmpty(this.TrunkGroupName) ? "<TrunkGroupName />" : String.Format("<TrunkGroupName>{0}</TrunkGroupName>", System.Security.SecurityElement.Escape(this.TrunkGroupName));
				string selector = String.IsNullOrEmpty(this.TrunkGroupSelector) ? "<TrunkGroupSelector />" : String.Format("<TrunkGroupSelector>{0}</TrunkGroupSelector>", System.Security.SecurityElement.Escape(this.TrunkGroupSelector));
				return id + name + selector;
			}
		}
		#endregion

		#region CalledDevice
		/// <summary>
		/// This class represents Property Called Device information
		/// </summary>
		public class CalledDeviceInfo
		{
			/// <summary>
			/// Initializes a new instance of the CalledDeviceInfo class.
			/// </summary>
			public CalledDeviceInfo()
			{
				// Each wrapper creates an empty DeviceInfo, so serialization emits empty Name and
				// Number elements instead of failing on null.
				this.CalledDevice = new DeviceInfo();
			}

			/// <summary>
			/// Gets or sets the called device.
			/// </summary>
			/// <value>The called device.</value>
			public DeviceInfo CalledDevice { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				// String.Format calls DeviceInfo.ToString(). A null CalledDevice gives an empty
				// element body instead of an exception.
				return String.Format("<CalledDevice>{0}</CalledDevice>", this.CalledDevice);
			}
		}
		#endregion

		#region CallingDevice
		/// <summary>
		/// This class represents Property Calling Device information
		/// </summary>
		public class CallingDeviceInfo
		{
			/// <summary>
			/// Initializes a new instance of the CallingDeviceInfo class.
			/// </summary>
			public CallingDeviceInfo()
			{
				this.CallingDevice = new DeviceInfo();
			}

			/// <summary>
			/// Gets or sets the calling device.
			/// </summary>
			/// <value>The calling device.</value>
			public DeviceInfo CallingDevice { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				return String.Format("<CallingDevice>{0}</CallingDevice>", this.CallingDevice);
			}
		}
		#endregion

		#region FirstRedicertingDevice
		/// <summary>
		/// This class represents Property First Redirecting Device information
		/// </summary>
		public class FirstRedirectingDeviceInfo
		{
			/// <summary>
			/// Initializes a new instance of the FirstRedirectingDeviceInfo class.
			/// </summary>
			public FirstRedirectingDeviceInfo()
			{
				this.FirstRedirectingDevice = new DeviceInfo();
			}

			/// <summary>
			/// Gets or sets the first redirecting device.
			/// </summary>
			/// <value>The first redirecting device.</value>
			public DeviceInfo FirstRedirectingDevice { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				return String.Format("<FirstRedirectingDevice>{0}</FirstRedirectingDevice>", this.FirstRedirectingDevice);
			}
		}
		#endregion

		#region Last Redirecting Device
		/// <summary>
		/// This class represents Property Last Redirecting Device information
		/// </summary>
		public class LastRedirectingDeviceInfo
		{
			/// <summary>
			/// Initializes a new instance of the LastRedirectingDeviceInfo class.
			/// </summary>
			public LastRedirectingDeviceInfo()
			{
				this.LastRedirectingDevice = new DeviceInfo();
			}

			/// <summary>
			/// Gets or sets the last redirecting device.
			/// </summary>
			/// <value>The last redirecting device.</value>
			public DeviceInfo LastRedirectingDevice { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				return String.Format("<LastRedirectingDevice>{0}</LastRedirectingDevice>", this.LastRedirectingDevice);
			}
		}
		#endregion

		#region AnsweringDevice
		/// <summary>
		/// This class represents Property Answering Device information
		/// </summary>
		public class AnsweringDeviceInfo
		{
			/// <summary>
			/// Initializes a new instance of the AnsweringDeviceInfo class.
			/// </summary>
			public AnsweringDeviceInfo()
			{
				this.AnsweringDevice = new DeviceInfo();
			}

			/// <summary>
			/// Gets or sets the answering device.
			/// </summary>
			/// <value>The answering device.</value>
			public DeviceInfo AnsweringDevice { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				return String.Format("<AnsweringDevice>{0}</AnsweringDevice>", this.AnsweringDevice);
			}
		}
		#endregion

		#region GroupDeviceInfo
		/// <summary>
		/// This class represents Property GroupDevice information
		/// </summary>
		public class GroupDeviceInfo
		{
			/// <summary>
			/// Initializes a new instance of the GroupDeviceInfo class.
			/// </summary>
			public GroupDeviceInfo()
			{
				this.GroupDevice = new DeviceInfo();
			}

			/// <summary>
			/// Gets or sets the group device.
			/// </summary>
			/// <value>The group device.</value>
			public DeviceInfo GroupDevice { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				return String.Format("<GroupDevice>{0}</GroupDevice>", this.GroupDevice);
			}
		}
		#endregion

		#region Call Id
		/// <summary>
		/// This class represents the Call Id information
		/// </summary>
		public class CallId
		{
			/// <summary>
			/// Initializes a new instance of the CallId class.
			/// </summary>
			public CallId()
			{
				// -1 means no call ID was assigned. It is written out as-is.
				this.ID = -1;
			}

			/// <summary>
			/// Gets or sets the ID.
			/// </summary>
			/// <value>The ID.</value>
			public int ID { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				// The base class writes InboundCallId, and the subclasses override only the
				// element name while sharing ID.
				return String.Format("<InboundCallId>{0}</InboundCallId>", this.ID);
			}
		}
		#endregion

		#region Call Id Active
		/// <summary>
		/// This class represents the Call Id Active information
		/// </summary>
		public class CallIdActive : CallId
		{
			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				// Only used by the transferred event, for the consultation call that is currently
				// active.
				return String.Format("<CallId_Active>{0}</CallId_Active>", this.ID);
			}
		}
		#endregion

		#region Call Id Held
		/// <summary>
		/// This class represents Call Id Held information
		/// </summary>
		public class CallIdHeld : CallId
		{
			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				return String.Format("<CallId_Held>{0}</CallId_Held>", this.ID);
			}
		}
		#endregion

		#region CauseInfo
		/// <summary>
		/// This class represents a cause information
		/// </summary>
		public class CauseInfo
		{
			/// <summary>
			/// Initializes a new instance of the CauseInfo class.
			/// </summary>
			public CauseInfo()
			{
				this.Cause = String.Empty;
			}

			/// <summary>
			/// Gets or sets the cause.
			/// </summary>
			/// <value>The cause.</value>
			public string Cause { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				if (!String.IsNullOrEmpty(this.Cause))
				{
					// Cause holds the name of the cause value and is inserted without escaping, as
					// are condition, characteristics and state below; user data and entity are escaped.
					return String.Format("<Cause>{0}</Cause>", Cause);
				}
				return "<Cause />";
			}
		}
		#endregion

		#region CallConditionInfo
		/// <summary>
		/// This class represents a call condition information
		/// </summary>
		public class CallConditionInfo
		{
			/// <summary>
			/// Initializes a new instance of the CallConditionInfo class.
			/// </summary>
			public CallConditionInfo()
			{
				this.CallCondition = String.Empty;
			}

			/// <summary>
			/// Gets or sets the call condition.
			/// </summary>
			/// <value>The call condition.</value>
			public string CallCondition { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				if (!String.IsNullOrEmpty(this.CallCondition))
				{
					return String.Format("<CallCondition>{0}</CallCondition>", this.CallCondition);
				}
				return "<CallCondition />";
			}
		}
		#endregion

		#region DeviceStateInfo
		/// <summary>
		/// This class represents a device state information
		/// </summary>
		public class DeviceStateInfo
		{
			/// <summary>
			/// Initializes a new instance of the DeviceStateInfo class.
			/// </summary>
			public DeviceStateInfo()
			{
				this.DeviceState = String.Empty;
			}

			/// <summary>
			/// Gets or sets the state of the device.
			/// </summary>
			/// <value>The state of the device.</value>
			public string DeviceState { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				if (!String.IsNullOrEmpty(this.DeviceState))
				{
					return String.Format("<DeviceState>{0}</DeviceState>", this.DeviceState);
				}
				return "<DeviceState />";
			}
		}
		#endregion

		#region CallCharacteristicsInfo
		/// <summary>
		/// This class represents a call characteristics information
		/// </summary>
		public class CallCharacteristicsInfo
		{
			/// <summary>
			/// Initializes a new instance of the CallCharacteristicsInfo class.
			/// </summary>
			public CallCharacteristicsInfo()
			{
				this.CallCharacteristics = String.Empty;
			}

			/// <summary>
			/// Gets or sets the call characteristics.
			/// </summary>
			/// <value>The call characteristics.</value>
			public string CallCharacteristics { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				if (!String.IsNullOrEmpty(this.CallCharacteristics))
				{
					return String.Format("<CallCharacteristics>{0}</CallCharacteristics>", this.CallCharacteristics);
				}
				return "<CallCharacteristics />";
			}
		}
		#endregion

		#region UserData
		/// <summary>
		/// This class represents user data
		/// </summary>
		public class UserData
		{
			/// <summary>
			/// Initializes a new instance of the UserData class.
			/// </summary>
			public UserData()
			{
				this.Data = String.Empty;
			}

			/// <summary>
			/// Gets or sets the data.
			/// </summary>
			/// <value>The data.</value>
			public string Data { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				if (!String.IsNullOrEmpty(this.Data))
				{
					return String.Format("<UserData>{0}</UserData>", System.Security.SecurityElement.Escape(this.Data));
				}
				return "<UserData />";
			}
		}
		#endregion

		#region Entity
		/// <summary>
		/// This class represents an entity
		/// </summary>
		public class Entity
		{
			/// <summary>
			/// Initializes a new instance of the Entity class.
			/// </summary>
			public Entity()
			{
				this.Name = String.Empty;
			}

			/// <summary>
			/// Gets or sets the name.
			/// </summary>
			/// <value>The name.</value>
			public string Name { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				if (!String.IsNullOrEmpty(this.Name))
				{
					return String.Format("<Entity>{0}</Entity>", System.Security.SecurityElement.Escape(this.Name));
				}
				return "<Entity />";
			}
		}
		#endregion
		#endregion

		#region TAPI Event data classes

		#region Generic Event Info
		/// <summary>
		/// This class represents the common event data of all line events
		/// </summary>
		public abstract class EventInfoBase
		{
			/// <summary>
			/// Initializes a new instance of the EventInfoBase class.
			/// </summary>
			protected EventInfoBase()
			{
				// Every part is created up front so each subclass's ToString can append all of
				// them without null checks.
				this.CallId = new CallId();
				this.Cause = new CauseInfo();
				this.CallCondition = new CallConditionInfo();
				this.CallCharacteristics = new CallCharacteristicsInfo();
				this.DeviceState = new DeviceStateInfo();
				this.CallingDevice = new CallingDeviceInfo();
				this.CalledDevice = new CalledDeviceInfo();
				this.GroupDevice = new GroupDeviceInfo();
				this.FirstRedirectingDevice = new FirstRedirectingDeviceInfo();
				this.LastRedirectingDevice = new LastRedirectingDeviceInfo();
				this.TrunkDevice = new TrunkInfo();
				this.UserData = new UserData();
				this.Entity = new Entity();
			}

			#region Public Properties
			/// <summary>
			/// Gets or sets the abstract call id.
			/// </summary>
			/// <value>The abstract call id.</value>
			public CallId CallId { get; set; }

			/// <summary>
			/// Gets or sets the cause.
			/// </summary>
			/// <value>The cause.</value>
			public CauseInfo Cause { get; set; }

			/// <summary>
			/// Gets or sets the condition of the call.
			/// </summary>
			/// <value>The condition of the call.</value>
			public CallConditionInfo CallCondition { get; set; }

			/// <summary>
			/// Gets or sets the call characteristics.
			/// </summary>
			/// <value>The call characteristics.</value>
			public CallCharacteristicsInfo CallCharacteristics { get; set; }

			/// <summary>
			/// Gets or sets the state of the device.
			/// </summary>
			/// <value>The state of the device.</value>
			public DeviceStateInfo DeviceState { get; set; }

			/// <summary>
			/// Gets or sets the calling device.
			/// </summary>
			/// <value>The calling device.</value>
			public CallingDeviceInfo CallingDevice { get; set; }

			/// <summary>
			/// Gets or sets the called device.
			/// </summary>
			/// <value>The called device.</value>
			public CalledDeviceInfo CalledDevice { get; set; }

			/// <summary>
			/// Gets or sets the group device.
			/// </summary>
			/// <value>The group device.</value>
			public GroupDeviceInfo GroupDevice { get; set; }

			/// <summary>
			/// Gets or sets the first redirecting device.
			/// </summary>
			/// <value>The first redirecting device.</value>
			public FirstRedirectingDeviceInfo FirstRedirectingDevice { get; set; }

			/// <summary>
			/// Gets or sets the last redirecting device.
			/// </summary>
			/// <value>The last redirecting device.</value>
			public LastRedirectingDeviceInfo LastRedirectingDevice { get; set; }

			/// <summary>
			/// Gets or sets the trunk device.
			/// </summary>
			/// <value>The trunk device.</value>
			public TrunkInfo TrunkDevice { get; set; }

			/// <summary>
			/// Gets or sets the user data.
			/// </summary>
			/// <value>The user data.</value>
			public UserData UserData { get; set; }

			/// <summary>
			/// Gets or sets the entity.
			/// </summary>
			/// <value>The entity.</value>
			public Entity Entity { get; set; }
			#endregion
		}
		#endregion

		#region Event: Delivered
		/// <summary>
		/// This class represents the Event Delivered Information
		/// </summary>
		public class DeliveredEventInfo : EventInfoBase
		{
			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				StringBuilder eventBuilder = new StringBuilder("<Line_Delivered>");

				// StringBuilder.Append(object) calls each part's ToString. The order fixes the
				// element order that consumers of Line_Delivered see.
				eventBuilder.Append(this.CallId);
				eventBuilder.Append(this.Cause);
				eventBuilder.Append(this.CallCondition);
				eventBuilder.Append(this.CallCharacteristics);
				eventBuilder.Append(this.DeviceState);
				eventBuilder.Append(this.CallingDevice);
				eventBuilder.Append(this.CalledDevice);
				eventBuilder.Append(this.GroupDevice);
				eventBuilder.Append(this.FirstRedirectingDevice);
				eventBuilder.Append(this.LastRedirectingDevice);
				eventBuilder.Append(this.TrunkDevice);
				eventBuilder.Append(this.UserData);
				eventBuilder.Append(this.Entity);

				eventBuilder.Append("</Line_Delivered>");

				return eventBuilder.ToString();
			}
		}
		#endregion

		#region Event: Received
		/// <summary>
		/// This class represents the Event Received Information
		/// </summary>
		public class ReceivedEventInfo : EventInfoBase
		{
			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				StringBuilder eventBuilder = new StringBuilder("<Line_Received>");

				eventBuilder.Append(this.CallId);
				eventBuilder.Append(this.Cause);
				eventBuilder.Append(this.CallCondition);
				eventBuilder.Append(this.CallCharacteristics);
				eventBuilder.Append(this.DeviceState);
				eventBuilder.Append(this.CallingDevice);
				eventBuilder.Append(this.CalledDevice);
				eventBuilder.Append(this.GroupDevice);
				eventBuilder.Append(this.FirstRedirectingDevice);
				eventBuilder.Append(this.LastRedirectingDevice);
				eventBuilder.Append(this.TrunkDevice);
				eventBuilder.Append(this.UserData);
				eventBuilder.Append(this.Entity);

				eventBuilder.Append("</Line_Received>");

				return eventBuilder.ToString();
			}
		}
		#endregion

		#region Event: Established
		/// <summary>
		/// This class represents the Event Established Information
		/// </summary>
		public class EstablishedEventInfo : EventInfoBase
		{
			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				StringBuilder eventBuilder = new StringBuilder("<Line_Established>");

				eventBuilder.Append(this.CallId);
				eventBuilder.Append(this.Cause);
				eventBuilder.Append(this.CallCondition);
				eventBuilder.Append(this.CallCharacteristics);
				eventBuilder.Append(this.DeviceState);
				eventBuilder.Append(this.CallingDevice);
				eventBuilder.Append(this.CalledDevice);
				eventBuilder.Append(this.GroupDevice);
				eventBuilder.Append(this.FirstRedirectingDevice);
				eventBuilder.Append(this.LastRedirectingDevice);
				eventBuilder.Append(this.TrunkDevice);
				eventBuilder.Append(this.UserData);
				eventBuilder.Append(this.Entity);

				eventBuilder.Append("</Line_Established>");

				return eventBuilder.ToString();
			}
		}
		#endregion

		#region Event: Transferred
		/// <summary>
		/// This class represents the Event Transferred Information
		/// </summary>
		public class TransferredEventInfo : EventInfoBase
		{
			/// <summary>
			/// Initializes a new instance of the TransferredEventInfo class.
			/// </summary>
			public TransferredEventInfo()
			{
				this.CallIdActive = new CallIdActive();
				this.CallIdHeld = new CallIdHeld();
				this.AnsweringDevice = new AnsweringDeviceInfo();
			}

			/// <summary>
			/// Gets or sets the call id active.
			/// </summary>
			/// <value>The call id active.</value>
			public CallIdActive CallIdActive { get; set; }

			/// <summary>
			/// Gets or sets the call id held.
			/// </summary>
			/// <value>The call id held.</value>
			public CallIdHeld CallIdHeld { get; set; }

			/// <summary>
			/// Gets or sets the answering device.
			/// </summary>
			/// <value>The answering device.</value>
			public AnsweringDeviceInfo AnsweringDevice { get; set; }

			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				// The transferred event adds the active call, held call and answering device right
				// after the common state elements.
				StringBuilder eventBuilder = new StringBuilder("<Line_Transferred>");

				eventBuilder.Append(this.CallId);
				eventBuilder.Append(this.Cause);
				eventBuilder.Append(this.CallCondition);
				eventBuilder.Append(this.CallCharacteristics);
				eventBuilder.Append(this.DeviceState);

				eventBuilder.Append(this.CallIdActive);
				eventBuilder.Append(this.CallIdHeld);
				eventBuilder.Append(this.AnsweringDevice);

				eventBuilder.Append(this.CallingDevice);
				eventBuilder.Append(this.CalledDevice);
				eventBuilder.Append(this.GroupDevice);
				eventBuilder.Append(this.FirstRedirectingDevice);
				eventBuilder.Append(this.LastRedirectingDevice);
				eventBuilder.Append(this.TrunkDevice);
				eventBuilder.Append(this.UserData);
				eventBuilder.Append(this.Entity);

				eventBuilder.Append("</Line_Transferred>");

				return eventBuilder.ToString();
			}
		}
		#endregion

		#region Event: Reserved
		/// <summary>
		/// This class represents the Event Reserved Information
		/// </summary>
		public class ReservedEventInfo : EventInfoBase
		{
			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				// Reserved and Failed skip CallingDevice, although the base class holds it.
				StringBuilder eventBuilder = new StringBuilder("<Line_Reserved>");

				eventBuilder.Append(this.CallId);
				eventBuilder.Append(this.Cause);
				eventBuilder.Append(this.CallCondition);
				eventBuilder.Append(this.CallCharacteristics);
				eventBuilder.Append(this.DeviceState);

				eventBuilder.Append(this.CalledDevice);
				eventBuilder.Append(this.GroupDevice);
				eventBuilder.Append(this.FirstRedirectingDevice);
				eventBuilder.Append(this.LastRedirectingDevice);
				eventBuilder.Append(this.TrunkDevice);
				eventBuilder.Append(this.UserData);
				eventBuilder.Append(this.Entity);

				eventBuilder.Append("</Line_Reserved>");

				return eventBuilder.ToString();
			}
		}
		#endregion

		#region Event: Failed
		/// <summary>
		/// This class represents the Event Failed Information
		/// </summary>
		public class FailedEventInfo : EventInfoBase
		{
			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				StringBuilder eventBuilder = new StringBuilder("<Line_Failed>");

				eventBuilder.Append(this.CallId);
				eventBuilder.Append(this.Cause);
				eventBuilder.Append(this.CallCondition);
				eventBuilder.Append(this.CallCharacteristics);
				eventBuilder.Append(this.DeviceState);

				eventBuilder.Append(this.CalledDevice);
				eventBuilder.Append(this.GroupDevice);
				eventBuilder.Append(this.FirstRedirectingDevice);
				eventBuilder.Append(this.LastRedirectingDevice);
				eventBuilder.Append(this.TrunkDevice);
				eventBuilder.Append(this.UserData);
				eventBuilder.Append(this.Entity);

				eventBuilder.Append("</Line_Failed>");

				return eventBuilder.ToString();
			}
		}
		#endregion

		#region Event: Cleared
		/// <summary>
		/// This class represents the Event Cleared Information
		/// </summary>
		public class ClearedEventInfo : EventInfoBase
		{
			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				// Cleared, Hold and Retrieved write only the call ID and state elements. Device
				// and trunk data set on these events is not serialized.
				StringBuilder eventBuilder = new StringBuilder("<Line_Cleared>");

				eventBuilder.Append(this.CallId);
				eventBuilder.Append(this.Cause);
				eventBuilder.Append(this.CallCondition);
				eventBuilder.Append(this.CallCharacteristics);
				eventBuilder.Append(this.DeviceState);

				eventBuilder.Append("</Line_Cleared>");

				return eventBuilder.ToString();
			}
		}
		#endregion

		#region Event: Hold
		/// <summary>
		/// This class represents the Event Hold Information
		/// </summary>
		public class HoldEventInfo : EventInfoBase
		{
			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				StringBuilder eventBuilder = new StringBuilder("<Line_Hold>");

				eventBuilder.Append(this.CallId);
				eventBuilder.Append(this.Cause);
				eventBuilder.Append(this.CallCondition);
				eventBuilder.Append(this.CallCharacteristics);
				eventBuilder.Append(this.DeviceState);

				eventBuilder.Append("</Line_Hold>");

				return eventBuilder.ToString();
			}
		}
		#endregion

		#region Event: Retrieved
		/// <summary>
		/// This class represents the Event Retrieved Information
		/// </summary>
		public class RetrievedEventInfo : EventInfoBase
		{
			/// <summary>
			/// Returns the XML representation of this object
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				StringBuilder eventBuilder = new StringBuilder("<Line_Retrieved>");

				eventBuilder.Append(this.CallId);
				eventBuilder.Append(this.Cause);
				eventBuilder.Append(this.CallCondition);
				eventBuilder.Append(this.CallCharacteristics);
				eventBuilder.Append(this.DeviceState);

				eventBuilder.Append("</Line_Retrieved>");

				return eventBuilder.ToString();
			}
		}
		#endregion
		#endregion
	}
}
