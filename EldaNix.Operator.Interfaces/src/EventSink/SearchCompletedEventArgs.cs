using System;

namespace EldaNix.Operator.Interfaces.EventSink
{
	using SharedStructures.DataObjects;
	
	/// <summary>
	/// Carries the outcome of a search to event subscribers.
	/// </summary>
	public class SearchCompletedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Array, mit den Ergebniszeilen. Nach dieser Aktion wird die Ergebnisliste in der Komponente ebenfalls gelöscht!
		/// </summary>
		public TellusSearchUserInfo[] ResultRows;

		/// <summary>
		/// Kompletter Datensatz für den Fall, dass eine Suche nur 1 Ergebnis lieferte.
		/// Bei Suchen, die nur 1 Ergebnis erzielen sind die ResultRows dann leer (Länge des Arrays, nicht komplett NULL!)
		/// </summary>
		public UserDetails SingelHit;
	}
}
