/*
 * Click delegates for key-value labels and keyword buttons, a delegate for schema date changes,
 * and operator actions with None set to −1.
 */
using System;
using DevComponents.DotNetBar.Schedule;

namespace EldaNix.Windows.Forms.PAM.Tabs
{
    public delegate void ItemClicked(object sender, KeyValueLabel item);

    public delegate void KeywordItemClicked(object sender, KeyValueButton item);

    public enum OperatorInformationActions
    {
        None = -1,
        Edit = 0x01,
        Delete = 0x02
    }

    public delegate void SchemaDateChanged(object sender, EventArgs e);
}
