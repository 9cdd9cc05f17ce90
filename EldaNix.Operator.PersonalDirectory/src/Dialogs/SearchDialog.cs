using System.Windows.Forms;
using EldaNix.Operator.PersonalDirectory.Views;

namespace EldaNix.Operator.PersonalDirectory.Dialogs
{
    /// <summary>
    /// Manage the personal directory: search, check rows to remove or export, add, import, set the
    /// folder. The watermark text is shown as the label of the search box.
    /// </summary>
    public partial class SearchDialog : Form, ISearchDialogView
    {
        public SearchDialog()
        {
            InitializeComponent();
            // Grid double-clicks are relayed through the view's own event, so presenters need not
            // reach the grid; the sender passed on is the grid, not the dialog.
            grid.CellDoubleClick += (sender, e) => CellDoubleClicked?.Invoke(sender, e);
        }

        public event DataGridViewCellEventHandler CellDoubleClicked;

        public Control View => this;

        public string Caption { get => Text; set => Text = value; }

        /// <summary>
        /// The search box shows no watermark itself; this text is set on the label to its left.
        /// </summary>
        public string SearchBoxWatermarkText { get => labelSearch.Text; set => labelSearch.Text = value; }

        public string AddNewButtonText { get => buttonAddNew.Text; set => buttonAddNew.Text = value; }

        public string CloseButtonText { get => buttonClose.Text; set => buttonClose.Text = value; }

        public string RemoveSelectedButtonText { get => buttonRemove.Text; set => buttonRemove.Text = value; }

        public string ImportButtonText { get => buttonImport.Text; set => buttonImport.Text = value; }

        public string ExportButtonText { get => buttonExport.Text; set => buttonExport.Text = value; }

        public string SearchEnabledCheckBoxText { get => checkSearchEnabled.Text; set => checkSearchEnabled.Text = value; }

        public string SetPathButtonText { get => buttonSetPath.Text; set => buttonSetPath.Text = value; }

        public string ColumnFirstNameHeader { get => columnFirstName.HeaderText; set => columnFirstName.HeaderText = value; }

        public string ColumnLastNameHeader { get => columnLastName.HeaderText; set => columnLastName.HeaderText = value; }

        public string ColumnPhoneNumberHeader { get => columnPhoneNumber.HeaderText; set => columnPhoneNumber.HeaderText = value; }

        public string ColumnNotesHeader { get => columnNotes.HeaderText; set => columnNotes.HeaderText = value; }

        /// <summary>
        /// Typed as Control; read and set its text through SearchBoxText.
        /// </summary>
        public Control SearchBox => textSearch;

        public string SearchBoxText { get => textSearch.Text; set => textSearch.Text = value; }

        public Button RemoveButton => buttonRemove;

        public Button AddNewButton => buttonAddNew;

        public Button CloseButton => buttonClose;

        public Button ImportButton => buttonImport;

        public Button ExportButton => buttonExport;

        public Button SetPathButton => buttonSetPath;

        public CheckBox SearchEnabledCheckBox => checkSearchEnabled;

        /// <summary>
        /// The grid's live rows: changes made here show in the grid at once. With
        /// AllowUserToAddRows off there is no trailing new row, so every row is an entry. Cell 0 is
        /// the check box; only it is editable.
        /// </summary>
        public DataGridViewRowCollection DataRows => grid.Rows;

        /// <summary>
        /// The designer starts the dialog as TopMost.
        /// </summary>
        public bool IsTopMost { get => TopMost; set => TopMost = value; }
    }
}
