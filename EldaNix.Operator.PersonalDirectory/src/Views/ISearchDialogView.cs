using System.Windows.Forms;

namespace EldaNix.Operator.PersonalDirectory.Views
{
    /// <summary>
    /// The manage dialog: a search box, a grid whose first cell is the check box, and its buttons.
    /// </summary>
    public interface ISearchDialogView
    {
        /// <summary>
        /// Raised for any grid cell; a double-click on a column header gives RowIndex -1.
        /// </summary>
        event DataGridViewCellEventHandler CellDoubleClicked;

        Control View { get; }

        string Caption { get; set; }

        string SearchBoxWatermarkText { get; set; }

        string AddNewButtonText { get; set; }

        string CloseButtonText { get; set; }

        string RemoveSelectedButtonText { get; set; }

        string ImportButtonText { get; set; }

        string ExportButtonText { get; set; }

        string SearchEnabledCheckBoxText { get; set; }

        string SetPathButtonText { get; set; }

        string ColumnFirstNameHeader { get; set; }

        string ColumnLastNameHeader { get; set; }

        string ColumnPhoneNumberHeader { get; set; }

        string ColumnNotesHeader { get; set; }

        Control SearchBox { get; }

        string SearchBoxText { get; set; }

        Button RemoveButton { get; }

        Button AddNewButton { get; }

        Button CloseButton { get; }

        Button ImportButton { get; }

        Button ExportButton { get; }

        Button SetPathButton { get; }

        CheckBox SearchEnabledCheckBox { get; }

        /// <summary>
        /// In SearchDialog the cells run check box, first name, last name, phone number, notes.
        /// </summary>
        DataGridViewRowCollection DataRows { get; }

        /// <summary>
        /// SearchDialog starts with this true.
        /// </summary>
        bool IsTopMost { get; set; }

        void Show();

        void Close();
    }
}
