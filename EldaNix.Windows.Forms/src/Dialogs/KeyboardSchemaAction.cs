/*
 * Names four actions on a keyboard schema: save, load, import and export.
 */
namespace EldaNix.Windows.Forms.Dialogs
{
    public enum KeyboardSchemaAction
    {
        Save,
        Load,
        Import,
        Export
    }
}
