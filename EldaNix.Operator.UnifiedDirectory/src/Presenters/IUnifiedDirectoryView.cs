/*
 * Result view contract on top of IView, giving access to a TellusPAMGrid, five DataGridViewColumn
 * properties and a DevComponents LabelX for result text.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EldaNix.Windows.Forms.PAM;

namespace EldaNix.Operator.UnifiedDirectory.Presenters
{
    public interface IUnifiedDirectoryView : IView
    {
        TellusPAMGrid ResultGrid { get; }

        DataGridViewColumn FirstnameColumn { get; }

        DataGridViewColumn LastnameColumn { get; }

        DataGridViewColumn PhoneNumberColumn { get; }

        DataGridViewColumn OtherDataColumn { get; }

        DataGridViewColumn IconColumn { get; }

        LabelX ResultLabel { get; }
    }
}
