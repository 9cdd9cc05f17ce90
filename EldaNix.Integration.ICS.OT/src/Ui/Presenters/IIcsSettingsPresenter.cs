using EldaNix.Integration.ICS.OT.Ui.Views;

namespace EldaNix.Integration.ICS.OT.Ui.Presenters
{
    public interface IIcsSettingsPresenter
    {
        IIcsSettingsView View { get; }

        /// <summary>
        /// Copies what the view holds into the settings.
        /// </summary>
        void Save();
    }
}
