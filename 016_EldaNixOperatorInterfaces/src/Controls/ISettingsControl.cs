using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.Interfaces.Controls
{
	/// <summary>
	/// IContactCardSettingsItem-basiertes Settings-Control für den NIMacConfigurator
	/// </summary>
	public interface ISettingsControl : IContactCenterSettings
	{
		
	}
}
