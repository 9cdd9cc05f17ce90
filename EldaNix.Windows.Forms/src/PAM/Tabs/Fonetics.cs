/*
 * A key/value tab titled "Fonetics" whose groups are added with value labels hidden.
 */
namespace EldaNix.Windows.Forms.PAM.Tabs
{
    public class Fonetics<T> : KeyValueContainer<T>
        where T : class
    {
        public Fonetics()
        {
            showValueLabels = false;
            Text = "Fonetics";
        }        
    }
}
