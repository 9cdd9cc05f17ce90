/*
 * Holds the basic description of a network camera: ID, type, name, description and online state.
 * The fields are protected so Netcam and other subclasses can read them directly. The
 * parameterless constructor uses -1, Unknown, empty strings and false.
 */
using System;

using EldaNix.Types.Enums;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class NetcamInfo
    {
        #region Class variables

        protected long id;
        protected NetcamType camType;
        protected string name;
        protected string description;
        /// <summary>
        /// Stored as given; nothing in this class updates it from the camera itself.
        /// </summary>
        protected bool online;

        #endregion

        #region Constructors

        /// <summary>
        /// Netcam's own constructor passes its values through the five-argument overload rather
        /// than this one.
        /// </summary>
        public NetcamInfo()
            : this(-1, NetcamType.Unknown, "", "", false)
        { }

        public NetcamInfo(long id, NetcamType type, string name, string description, bool online)
        {
            this.id = id;
            this.camType = type;
            this.name = name;
            this.description = description;
            this.online = online;
        }

        #endregion

        #region Accessors

        public long ID
        {
            set { this.id = value; }
            get { return this.id; }
        }

        public NetcamType CameraType
        {
            set { camType = value; }
            get { return camType; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public bool Online
        {
            get { return online; }
            set { online = value; }
        }

        #endregion
    }
}
