/*
 * Event delegates for absence action and type changes, absence creation and user searches, plus an
 * enum separating the out container from the return container.
 */
using System;

namespace EldaNix.Windows.Forms.PAM.AbsenceManagement
{
    public delegate void AbsenceActionChanged(object sender, AbsenceActionChangedEventArgs e);

    public delegate void AbsenceTypeChanged(object sender, AbsenceItemChangeEventArgs e);

    public enum ActionContainers
    {
        OutContainer,
        ReturnContainer
    }

    public delegate void CreateAbsence(object sender, CreateAbsenceEventArgs e);

    public delegate void SearchForUsers(object sender, EventArgs e);
}
