/*
 * Orders list view rows so items tagged as operator features come first, items tagged as plugins
 * come last, and everything else falls between, with ties broken by item text.
 */
namespace EldaNix.Branevo.Operator.Dialogs
{
    using System;
    using System.Collections;

    public class InstalledItemsSorter : IComparer
    {
        public int Compare(object x, object y)
        {

            // A null row sorts after any non-null row.
            if (x == null) return 1;

            if (y == null) return -1;

            // Anything that is not a ListViewItem throws InvalidCastException here.
            var item1 = (System.Windows.Forms.ListViewItem)x;

            var item2 =  (System.Windows.Forms.ListViewItem)y;

            // If a feature row is compared with a plugin row, this check returns -1, so the
            // feature row sorts first.
            if( item1.Tag is  EldaNix.Operator.Interfaces.Features.IOperatorFeature && !(item2.Tag is EldaNix.Operator.Interfaces.Features.IOperatorFeature))
            {
                return -1;
            }
            if (item1.Tag is EldaNix.Operator.Interfaces.ThirdParty.IEldaNixPlugin && !(item2.Tag is EldaNix.Operator.Interfaces.ThirdParty.IEldaNixPlugin))
            {
                return 1;
            }
            if (item2.Tag is EldaNix.Operator.Interfaces.Features.IOperatorFeature && !(item1.Tag is EldaNix.Operator.Interfaces.Features.IOperatorFeature))
            {
                return 1;
            }
            if (item2.Tag is EldaNix.Operator.Interfaces.ThirdParty.IEldaNixPlugin && !(item1.Tag is EldaNix.Operator.Interfaces.ThirdParty.IEldaNixPlugin))
            {
                return -1;
            }
            // Rows in the same group fall through to a culture-sensitive comparison of their text.
            return item1.Text.CompareTo(item2.Text);

        }
    }
}
