/*
 * Extends NetcamInfo with the feed and snapshot URLs, create and update times, an owning company
 * ID, an address and a list of phone numbers. The constructor passes the identity and state fields
 * to NetcamInfo and stores the rest here. The parameterless form starts with a new empty phone
 * list but a null address.
 */
using System;
using System.Collections.Generic;

using EldaNix.Types.Enums;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class Netcam:NetcamInfo
    {
        #region Class variables

        private string liveFeedURL;
        private string snapshotURL;
        private DateTime createDate;
        private DateTime updateDate;
        private long orgID;
        /// <summary>
        /// Null after the parameterless constructor, so code reading Address must check it.
        /// </summary>
        private Address address;
        private List<PhoneInfo> phones;

        #endregion

        #region Constructors

        /// <summary>
        /// Only this path guarantees a non-null Phones list. The full constructor stores whatever
        /// list it receives, including null.
        /// </summary>
        public Netcam()
            : this(-1, NetcamType.Unknown, "", "", "", "", false, -1, null, new List<PhoneInfo>(), DateTime.MinValue, DateTime.MinValue)
        { }

        /// <summary>
        /// The companyID argument is stored in orgID and exposed as CompanyID. The phones list is
        /// stored by reference, so later changes by the caller are visible here.
        /// </summary>
        public Netcam(long id, NetcamType type, string name, string description, string liveFeedUrl, string snapshotUrl, 
                            bool online, long companyID, Address address, List<PhoneInfo> phones, DateTime createDate, DateTime updateDate)
            : base(id, type, name, description, online)
        {           
            this.liveFeedURL = liveFeedUrl;
            this.snapshotURL = snapshotUrl;
            this.createDate = createDate;
            this.updateDate = updateDate;
            this.orgID = companyID;
            this.address = address;
            this.phones = phones;
        }

        #endregion

        #region Accessors

        public string LiveFeedURL
        {
            set {  liveFeedURL = value; }
            get {  return liveFeedURL; }
        }

        public string SnapshotURL
        {
            set { snapshotURL = value; }
            get { return snapshotURL; }
        }      

        public DateTime CreateDate
        {
            set { createDate = value; }
            get { return createDate; }
        }

        public DateTime UpdateDate
        {
            set { updateDate = value; }
            get { return updateDate; }
        }

        public long CompanyID
        {
            set { orgID = value; }
            get { return orgID; }
        }

        public Address Address
        {
            set { address = value; }
            get { return address; }
        }

        public List<PhoneInfo> Phones
        {
            get
            {
                return phones;
            }
            set
            {
                phones = value;
            }
        }

        #endregion
    }
}
