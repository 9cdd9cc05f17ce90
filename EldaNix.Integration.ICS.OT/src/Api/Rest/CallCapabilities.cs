using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Possible services available on this Call
    /// </summary>
    public class CallCapabilities
    {
        /// <summary>
        /// Gets or Sets AddMedias
        /// </summary>
        public List<MediaCapability> addMedias { get; set; }
        /// <summary>
        /// Gets or Sets AddDevice
        /// </summary>
        public bool addDevice { get; set; }
        /// <summary>
        /// Gets or Sets AddParticipant
        /// </summary>
        public bool addParticipant { get; set; }
        /// <summary>
        /// Gets or Sets Intruded
        /// </summary>
        public bool intruded { get; set; }
        /// <summary>
        /// Gets or Sets Transfer
        /// </summary>
        public bool transfer { get; set; }
        /// <summary>
        /// Gets or Sets BlindTransfer
        /// </summary>
        public bool blindTransfer { get; set; }
        /// <summary>
        /// Gets or Sets Merge
        /// </summary>
        public bool merge { get; set; }
        /// <summary>
        /// Gets or Sets Redirect
        /// </summary>
        public bool redirect { get; set; }
        /// <summary>
        /// Gets or Sets PickedUp
        /// </summary>
        public bool pickedUp { get; set; }
        /// <summary>
        /// Gets or Sets RedirectToVoiceMail
        /// </summary>
        public bool redirectToVoiceMail { get; set; }
        /// <summary>
        /// Gets or Sets RedirectToDVA
        /// </summary>
        public bool redirectToDVA { get; set; }
        /// <summary>
        /// Gets or Sets OverflowToVoiceMail
        /// </summary>
        public bool overflowToVoiceMail { get; set; }
        /// <summary>
        /// Gets or Sets DropMe
        /// </summary>
        public bool dropMe { get; set; }
        /// <summary>
        /// Gets or Sets Terminate
        /// </summary>
        public bool terminate { get; set; }
        /// <summary>
        /// Gets or Sets Reject
        /// </summary>
        public bool reject { get; set; }
        /// <summary>
        /// Gets or Sets CallBack
        /// </summary>
        public bool callBack { get; set; }
        /// <summary>
        /// Gets or Sets Park
        /// </summary>
        public bool park { get; set; }
        /// <summary>
        /// Gets or Sets StartRecord
        /// </summary>
        public bool startRecord { get; set; }
        /// <summary>
        /// Gets or Sets StopRecord
        /// </summary>
        public bool stopRecord { get; set; }
        /// <summary>
        /// Gets or Sets PauseRecord
        /// </summary>
        public bool pauseRecord { get; set; }
        /// <summary>
        /// Gets or Sets ResumeRecord
        /// </summary>
        public bool resumeRecord { get; set; }
        /// <summary>
        /// Gets or Sets DropParticipant
        /// </summary>
        public bool dropParticipant { get; set; }
        /// <summary>
        /// Gets or Sets MuteParticipant
        /// </summary>
        public bool muteParticipant { get; set; }
        /// <summary>
        /// Gets or Sets HoldParticipant
        /// </summary>
        public bool holdParticipant { get; set; }
    }
}
