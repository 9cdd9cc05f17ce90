using EldaNix.Diagnostics;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Branevo.Operator.Controls;
using EldaNix.Branevo.Operator.Dialogs;
using EldaNix.Branevo.Operator.Settings;

namespace EldaNix.Branevo.Operator
{
}
