/*
 * Holds one monitored device entry: its number as text, which kind of item it is, its current
 * status and a description, plus the underlying line or new-line device record when built from
 * one. Every constructor first runs the parameterless one for defaults and then overwrites only
 * the fields its source provides, so untouched fields stay empty, null, None or E_DS_NOT_DEFINED.
 * The properties are plain get/set pairs that do not keep number, type and record consistent with
 * one another, while ToString reads whichever record matches the type.
 */
using static Lormevan.OXE.Abca.Abca;
using System;
using System.Text;
namespace Lormevan.OXE.Objects
{
    public class DeviceInfo
    {
        private string _deviceNumber;
        private DeviceInfo.BlfItemType _deviceType;
        private T_DS_STATUS _deviceStatus;
        private TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE _newLineDevice;
        private TABCA_DEVICE_STATUS.TABCA_LINE_DEVICE _lineDevice;
        private string _description;
        public DeviceInfo()
        {
            _newLineDevice = null;
            _lineDevice = null;
            _deviceNumber = string.Empty;
            _deviceType = DeviceInfo.BlfItemType.None;
            _deviceStatus = T_DS_STATUS.E_DS_NOT_DEFINED;
            _description = string.Empty;
        }
        public DeviceInfo(TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE newLineDevice)
          : this()
        {
            _newLineDevice = newLineDevice;
            // The number is the record's Value rendered as text; a null record throws here because
            // Value is read without a check.
            _deviceNumber = newLineDevice.Value.ToString();
            _deviceType = DeviceInfo.BlfItemType.NewLineDevice;
        }
        public DeviceInfo(TABCA_DEVICE_STATUS.TABCA_LINE_DEVICE lineDevice)
          : this()
        {
            _lineDevice = lineDevice;
            // A group id below 255 is used, otherwise the line id. Example: GroupId 7 and LineId
            // 12 give "7"; GroupId 255 and LineId 12 give "12".
            _deviceNumber = lineDevice.GroupId < byte.MaxValue ? lineDevice.GroupId.ToString() : lineDevice.LineId.ToString();
            _deviceType = DeviceInfo.BlfItemType.LineDevice;
        }
        /// <summary>
        /// A bare number is treated as an Extension.
        /// </summary>
        public DeviceInfo(string deviceNumber)
          : this(deviceNumber, DeviceInfo.BlfItemType.Extension)
        {
        }
        public DeviceInfo(string deviceNumber, DeviceInfo.BlfItemType deviceType)
          : this()
        {
            _newLineDevice = null;
            _deviceNumber = deviceNumber;
            _deviceType = deviceType;
        }
        public override string ToString()
        {
            // Output looks like "DeviceInfo::, Type:Extension, Device:201"; only the branch
            // matching the type adds detail, and None adds nothing after the type.
            StringBuilder stringBuilder = new StringBuilder("DeviceInfo::");
            stringBuilder.AppendFormat(", Type:{0}", _deviceType);
            if (_deviceType == DeviceInfo.BlfItemType.Extension)
                stringBuilder.AppendFormat(", Device:{0}", _deviceNumber);
            // Requires LineDevice to be set whenever the type is LineDevice, since its members are
            // read without a null check; the NewLineDevice branch below has the same requirement.
            if (_deviceType == DeviceInfo.BlfItemType.LineDevice)
                stringBuilder.AppendFormat(", Group:{0}, Line:{1}", _lineDevice.GroupId, _lineDevice.LineId);
            if (_deviceType == DeviceInfo.BlfItemType.NewLineDevice)
                stringBuilder.AppendFormat(", LineType:{0}, Network:{1}, Node:{2}, Value:{3}", _newLineDevice.Type, _newLineDevice.Network, _newLineDevice.Node, _newLineDevice.Value);
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Setting a record here changes neither DeviceNumber nor DeviceType, so callers that swap
        /// records must update those themselves if they need them to match.
        /// </summary>
        public TABCA_DEVICE_STATUS.TABCA_LINE_DEVICE LineDevice
        {
            get
            {
                return _lineDevice;
            }
            set
            {
                _lineDevice = value;
            }
        }
        public TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE NewLineDevice
        {
            get
            {
                return _newLineDevice;
            }
            set
            {
                _newLineDevice = value;
            }
        }
        public string DeviceNumber
        {
            get
            {
                return _deviceNumber;
            }
            set
            {
                _deviceNumber = value;
            }
        }
        public DeviceInfo.BlfItemType DeviceType
        {
            get
            {
                return _deviceType;
            }
            set
            {
                _deviceType = value;
            }
        }
        public T_DS_STATUS DeviceStatus
        {
            get
            {
                return _deviceStatus;
            }
            set
            {
                _deviceStatus = value;
            }
        }
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        /// <summary>
        /// None is the default from the parameterless constructor; the other three decide which
        /// detail ToString prints.
        /// </summary>
        public enum BlfItemType
        {
            None,
            Extension,
            LineDevice,
            NewLineDevice,
        }
    }
}
