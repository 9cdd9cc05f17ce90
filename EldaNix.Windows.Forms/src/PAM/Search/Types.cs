/*
 * Delegates for starting a basic search and for reporting that it has completed.
 */
namespace EldaNix.Windows.Forms.PAM.Search
{
    public delegate void BasicSearch(object sender, BasicSearchEventArgs e);

    public delegate void BasicSearchComplete(object sender, BasicSearchCompleteEventArgs e);
}
