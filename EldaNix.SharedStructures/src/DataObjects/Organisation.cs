/*
 * Holds an organisation record: its ID, a main ID, a parent ID, a description and the IDs of its
 * absence profile, mail server and voicemail settings. The fields are protected for subclasses.
 * The parameterless constructor leaves every number at 0 and the description at null, unlike most
 * types here, which use -1 and an empty string.
 */
using System;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class Organisation
    {
        /// <summary>
        /// No placeholder values are set here, so an unset ID reads as 0 rather than -1.
        /// </summary>
        public Organisation()
        {

        }

        public Organisation(long iD, long mainID, long parentID, string description, int absenceProfileID, 
            long mailserverID, long voicemailID)
        {
            _iD = iD;
            _mainID = mainID;
            _parentID = parentID;
            _description = description;
            _absenceProfileID = absenceProfileID;
            _mailserverID = mailserverID;
            _voicemailID = voicemailID;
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

        protected int _absenceProfileID;
        public int AbsenceProfileID
        {
            set { _absenceProfileID = value; }
            get { return _absenceProfileID; }
        }

        protected long _mailserverID;
        public long MailserverID
        {
            set { _mailserverID = value; }
            get { return _mailserverID; }
        }

        protected long _voicemailID;
        public long VoicemailID
        {
            set { _voicemailID = value; }
            get { return _voicemailID; }
        }
    }
}
