using System;
using System.Windows.Forms;

namespace EldaNix.Operator.PersonalDirectory.Views
{
    /// <summary>
    /// The add/edit dialog of one contact; Show blocks until the dialog is closed.
    /// </summary>
    public interface IAddView
    {
        /// <summary>
        /// Form.Load has this signature, so AddDialog needs no code of its own for it.
        /// </summary>
        event EventHandler Load;

        Control View { get; }

        string Caption { get; set; }

        string FirstnameLabel { get; set; }

        string LastnameLabel { get; set; }

        string PhoneNumberLabel { get; set; }

        string NotesLabel { get; set; }

        string ButtonSaveText { get; set; }

        string FirstnameValue { get; set; }

        string LastnameValue { get; set; }

        string PhoneNumberValue { get; set; }

        string NotesValue { get; set; }

        TextBox Firstname { get; }

        Control PhoneNumber { get; }

        Button ButtonSave { get; }

        void Show();

        /// <summary>
        /// Form.Close fills this member in AddDialog.
        /// </summary>
        void Close();
    }
}
