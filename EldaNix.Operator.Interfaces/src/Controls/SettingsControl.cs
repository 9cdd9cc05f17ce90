using System.Windows.Forms;

namespace EldaNix.Operator.Interfaces.Controls
{
	using Windows.Forms.Rendering;

	/// <summary>
	/// Basis-UserControl für Einstellungen, das von der UserControl-Klasse erbt
	/// </summary>
	public class SettingsControl : UserControl, ISettingsControl, IColorProfile
	{
		#region IColorProfile Members
		
		/// <summary>
		/// Wird von ColorProfile, SimpleCallWindow und dem TmConfiguration manager aufgerufen, wenn ein neues ColorProfile verwendet wird
		/// </summary>
		/// <param name="newProfile">ColorProfile</param>
		public virtual void ColorProfileChanged(ColorProfile newProfile)
		{
		}
		#endregion

		#region IsMultiInstance Property
		/// <summary>
		/// Flag, das anzeigt, ob dieses Control mehrfach instanziiert wird
		/// </summary>
		public virtual bool IsMultiInstance
		{
			get;
			set;
		}
		#endregion

		#region IgnoreProfileChanges Property
		/// <summary>
		/// Flag, das anzeigt, dass der VectoringConfigurator beim Wechsel auf dem ColorProfile die ColorProfileChanged() Methode dieses Controls NICHT aufruft,
		/// wenn dieses Flag gesetzt ist
		/// </summary>
		public virtual bool IgnoreProfileChanges
		{
			get;
			// The setter is private and nothing here assigns it, so in this base class it always
			// stays false.
			private set;
		}
		#endregion

		#region ReadOnly Property
		/// <summary>
		/// Flag, das anzeigt, ob dieses Control ReadOnly ist
		/// </summary>
		public virtual bool ReadOnly
		{
			get;
			set;
		}
		#endregion

		#region HasChanges Property
		/// <summary>
		/// Flag, das anzeigt, ob der Benutzer dinge geändert hat, die gespeichert werden müssen (wird vom TMConfiguration um Änderungen aufzufangen)
		/// </summary>
		public bool HasChanges
		{
			// Not virtual, so subclasses cannot intercept change tracking. They must set it
			// themselves.
			get;
			set;
		}
		#endregion
	}
}
