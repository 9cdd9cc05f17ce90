/// This tab holds any KeyValuePair added by the user.
///

namespace EldaNix.Windows.Forms.PAM.Tabs
{
    /// <summary>
    /// Key/value tab for user-defined fields, showing value labels without a group label.
    /// </summary>
    public class UserDefinedColumns<T> : KeyValueContainer<T> where T:class
    {
        public UserDefinedColumns()
        {
            Text = "Userdefined Columns";
            showValueLabels = true;
            showGroupLabel = false;
        }
    }
}
