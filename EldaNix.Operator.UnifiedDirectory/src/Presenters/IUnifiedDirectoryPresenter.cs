/*
 * Base presenter contract: initialise, translate, clear, call or message the selection, show a
 * calendar, and expose the view control.
 */
using System.Windows.Forms;

namespace EldaNix.Operator.UnifiedDirectory.Presenters
{
    public interface IUnifiedDirectoryPresenter
    {
        void Init();

        void Translate();

        void Clear();

        bool MakeCallSelected();

        bool SendMessageSelected(bool selectTemplate);
        
        void ShowCalendar();
        
        Control View { get; }
    }
}
