/*
 * A delegate that turns a DateTime into display text for a sender.
 */
using System;

namespace EldaNix.Windows.Forms.Lists
{
    public delegate string DateFormatNeeded(object sender, DateTime dateToFormat);
}
