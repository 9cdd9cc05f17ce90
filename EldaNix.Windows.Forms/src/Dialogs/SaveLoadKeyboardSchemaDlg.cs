using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.Dialogs
{
    /// <summary>
    /// Asks for the file a keyboard schema is written to (Save, Export) or read from (Load,
    /// Import). The schema is XML; DefaultFileName is offered without extension.
    /// </summary>
    public class SaveLoadKeyboardSchemaDlg : Component
    {
        private readonly KeyboardSchemaAction _action;

        /// <summary>
        /// The resources may be null; the file dialogs bring their own captions.
        /// </summary>
        public SaveLoadKeyboardSchemaDlg(KeyboardSchemaAction action, ResourceManager resources)
        {
            _action = action;
        }

        public string DefaultFileName { get; set; }

        /// <summary>
        /// The chosen file, or null while no file was chosen.
        /// </summary>
        public string SelectedPath { get; private set; }

        public DialogResult ShowDialog()
        {
            bool writing = _action == KeyboardSchemaAction.Save || _action == KeyboardSchemaAction.Export;
            using (FileDialog dlg = writing ? new SaveFileDialog() : new OpenFileDialog())
            {
                dlg.FileName = DefaultFileName;
                dlg.DefaultExt = "xml";
                dlg.Filter = "XML (*.xml)|*.xml|*.*|*.*";
                var result = dlg.ShowDialog();
                if (result == DialogResult.OK) SelectedPath = dlg.FileName;
                return result;
            }
        }
    }
}
