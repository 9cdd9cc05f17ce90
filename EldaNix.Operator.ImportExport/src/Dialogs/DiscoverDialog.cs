namespace EldaNix.Operator.ImportExport.Dialogs
{
	using System.Windows.Forms;

	/// <summary>
	/// Dialog the importer holds a field of; nothing opens it.
	/// </summary>
	public class DiscoverDialog : Form
	{
	}
}
