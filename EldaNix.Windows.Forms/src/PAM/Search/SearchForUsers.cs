using DevComponents.DotNetBar;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.PAM.Search
{
    /// <summary>
    /// Generic search utilitiy.
    /// </summary>
    public partial class SearchForUsers : Office2007Form
    {
    }
}
