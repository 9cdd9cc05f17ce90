using System.Windows.Forms;
using EldaNix.Operator.PersonalDirectory.Views;

namespace EldaNix.Operator.PersonalDirectory.Dialogs
{
    /// <summary>
    /// Add or edit one contact: first name, last name, phone number and notes.
    /// </summary>
    public partial class AddDialog : Form, IAddView
    {
        public AddDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The form itself serves as the view's control.
        /// </summary>
        public Control View => this;

        /// <summary>
        /// Caption is the form's title bar text.
        /// </summary>
        public string Caption { get => Text; set => Text = value; }

        public string FirstnameLabel { get => labelFirstname.Text; set => labelFirstname.Text = value; }

        public string LastnameLabel { get => labelLastname.Text; set => labelLastname.Text = value; }

        public string PhoneNumberLabel { get => labelPhoneNumber.Text; set => labelPhoneNumber.Text = value; }

        public string NotesLabel { get => labelNotes.Text; set => labelNotes.Text = value; }

        public string ButtonSaveText { get => buttonSave.Text; set => buttonSave.Text = value; }

        public string FirstnameValue { get => textFirstname.Text; set => textFirstname.Text = value; }

        public string LastnameValue { get => textLastname.Text; set => textLastname.Text = value; }

        public string PhoneNumberValue { get => textPhoneNumber.Text; set => textPhoneNumber.Text = value; }

        public string NotesValue { get => textNotes.Text; set => textNotes.Text = value; }

        /// <summary>
        /// Typed as TextBox, while PhoneNumber is only a Control, so text box members are reachable
        /// here alone.
        /// </summary>
        public TextBox Firstname => textFirstname;

        public Control PhoneNumber => textPhoneNumber;

        public Button ButtonSave => buttonSave;

        // The presenter reads the saved entry right after Show, so the dialog is modal.
        void IAddView.Show()
        {
            // The DialogResult is discarded, since the interface's Show returns nothing.
            ShowDialog();
        }
    }
}
