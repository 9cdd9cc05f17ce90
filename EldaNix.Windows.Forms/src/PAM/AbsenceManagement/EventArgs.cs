/*
 * Event argument types for absence management. One carries a drop-down item and the container an
 * action moves to. One carries an item plus a Cancel flag that handlers set. One bundles the
 * fields of a new absence, with empty strings, nulls, false and DateTime.MinValue as starting
 * values.
 */
using System;

using DevComponents.DotNetBar;

namespace EldaNix.Windows.Forms.PAM.AbsenceManagement
{
    public class AbsenceActionChangedEventArgs : EventArgs
    {
        public DropDownItem DropDownItem;
        public ActionContainers TargetContainer;

        /// <summary>
        /// With no arguments, the item is null and the target defaults to OutContainer.
        /// </summary>
        public AbsenceActionChangedEventArgs():this(null, ActionContainers.OutContainer)
        {
            
        }

        public AbsenceActionChangedEventArgs(DropDownItem di, ActionContainers target)
        {
            DropDownItem = di;
            this.TargetContainer = target;
        }
    }

    
    public class AbsenceItemChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Absence item that will be created or edited
        /// Can be null
        /// </summary>
        public DropDownItem DropDownItem;
        /// <summary>
        /// If a changing event can't be handled this should be set to true
        /// </summary>
        public bool Cancel;

        /// <summary>
        /// Cancel starts false, so the change proceeds unless a handler sets it.
        /// </summary>
        public AbsenceItemChangeEventArgs(DropDownItem item)
        {
            this.DropDownItem = item;
            this.Cancel = false;
        }
    }

    public class CreateAbsenceEventArgs : EventArgs
    {
        /// <summary>
        /// Every field starts null, empty, false or DateTime.MinValue, so a handler can compare
        /// against these starting values.
        /// </summary>
        public ListInfoBase[] Users = null;
        public DropDownItem AbsenceItem = null;
        public DateTime OutDate = DateTime.MinValue;
        public string OutTime = "";
        public DropDownItem OutAction = null;
        public string OutDestination = "";
        public DateTime ReturnDate = DateTime.MinValue;
        public string ReturnTime = "";
        public DropDownItem ReturnAction = null;
        public string ReturnDestination = "";
        public string ExtraInfo = "";
        public bool Continues = false;
        public bool ClearFields = false;
        public bool CloseControl = false;

        
    }
}
