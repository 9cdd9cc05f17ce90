/*
 * Describes an organisation as a node in a tree. SubOrganisations holds child nodes of the same
 * type, alongside the IDs, a description, a path string and a settings ID. The constructor only
 * creates the empty child list, so the IDs start at 0 and the path and description at null. The
 * tree is built by adding children to each node's list; nothing here checks that a child's
 * ParentID matches its parent's ID.
 */
using System;
using System.Collections.Generic;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class ShortOrganisation
    {
        /// <summary>
        /// Non-null after construction, so leaf nodes have an empty list. The setter can still
        /// replace it with null.
        /// </summary>
        private List<ShortOrganisation> subOrganisations;
        /// <summary>
        /// Not derived from the parent chain here; it holds whatever path string the caller
        /// assigns.
        /// </summary>
        private string orgPath;

        public ShortOrganisation()
        {
            subOrganisations = new List<ShortOrganisation>();
        }

        #region Property declarations
        public List<ShortOrganisation> SubOrganisations
        {
            set {  subOrganisations = value; }
            get { return subOrganisations; }
        }

        public string OrgPath
        {
            set { orgPath = value; }
            get { return orgPath; }
        }

        protected long _iD;
        public long ID
        {
            set { _iD = value; }
            get { return _iD; }
        }

        protected long _mainID;
        public long MainID
        {
            set { _mainID = value; }
            get { return _mainID; }
        }

        protected long _parentID;
        public long ParentID
        {
            set { _parentID = value; }
            get { return _parentID; }
        }

        protected string _description;
        public string Description
        {
            set { _description = value; }
            get { return _description; }
        }

        protected long _organisationSettingsID;
        public long OrganisationSettingsID
        {
            set { _organisationSettingsID = value; }
            get { return _organisationSettingsID; }
        }

        #endregion
    }
}
