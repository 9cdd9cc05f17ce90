using EldaNix.Presence.Base.Enums;

namespace EldaNix.Presence.Base.Model
{
	/// <summary>
	/// The presence state of one device: telephone, data and forwarding state plus free texts.
	/// A None state means the update did not carry that part.
	/// </summary>
	public class StatusInfo
	{
		/// <summary>
		/// A new empty status on every read: callers fill in the status of a new
		/// <see cref="StatusData"/> in place, so it must not be shared.
		/// </summary>
		public static StatusInfo Empty => new StatusInfo();

		public StatusInfo()
			: this(StatusType.None, TelStatus.None, DataStatus.None, ForwardStatus.None, string.Empty, string.Empty)
		{
		}

		public StatusInfo(StatusType deviceType, TelStatus telStatus, DataStatus dataStatus, string customStatus, string where)
			: this(deviceType, telStatus, dataStatus, ForwardStatus.None, customStatus, where)
		{
		}

		public StatusInfo(StatusType deviceType, TelStatus telStatus, DataStatus dataStatus, ForwardStatus forwardStatus, string customStatus, string where)
		{
			DeviceType = deviceType;
			TelStatus = telStatus;
			DataStatus = dataStatus;
			ForwardStatus = forwardStatus;
			CustomStatus = customStatus;
			Where = where;
		}

		public StatusType DeviceType { get; set; }

		public TelStatus TelStatus { get; set; }

		public DataStatus DataStatus { get; set; }

		public ForwardStatus ForwardStatus { get; set; }

		/// <summary>
		/// Free status text, e.g. the forwarding destination.
		/// </summary>
		public string CustomStatus { get; set; }

		/// <summary>
		/// Location or note text; "[EMPTY]" asks the receiver to clear it.
		/// </summary>
		public string Where { get; set; }

		/// <summary>
		/// The current appointment, if the provider knows one; null otherwise.
		/// </summary>
		public CalendarStatus CalendarStatus { get; set; }

		/// <summary>
		/// One element: the states as the attributes dt, ts, ds, fs and where, the custom status as
		/// its text. The ParseXML methods read it back.
		/// </summary>
		public string ToXml()
		{
			return string.Format("<Status dt=\"{0}\" ts=\"{1}\" ds=\"{2}\" fs=\"{3}\" where=\"{4}\">{5}</Status>",
				DeviceType, TelStatus, DataStatus, ForwardStatus,
				XmlString.HtmlEncode(Where), XmlString.HtmlEncode(CustomStatus));
		}

		/// <summary>
		/// Equal when the states and texts match; the calendar status is not compared.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as StatusInfo;
			return other != null && other.DeviceType == DeviceType && other.TelStatus == TelStatus &&
				other.DataStatus == DataStatus && other.ForwardStatus == ForwardStatus &&
				other.CustomStatus == CustomStatus && other.Where == Where;
		}

		public override int GetHashCode()
		{
			var result = DeviceType.GetHashCode();
			result = (result * 397) ^ TelStatus.GetHashCode();
			result = (result * 397) ^ DataStatus.GetHashCode();
			result = (result * 397) ^ ForwardStatus.GetHashCode();
			result = (result * 397) ^ (CustomStatus != null ? CustomStatus.GetHashCode() : 0);
			result = (result * 397) ^ (Where != null ? Where.GetHashCode() : 0);
			return result;
		}

		public override string ToString()
		{
			return string.Format("DeviceType: {0}, TelStatus: {1}, DataStatus: {2}, ForwardStatus: {3}, CustomStatus: {4}, Where: {5}",
				DeviceType, TelStatus, DataStatus, ForwardStatus, CustomStatus, Where);
		}
	}
}
