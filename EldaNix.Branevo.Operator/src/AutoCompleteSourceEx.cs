using System.Collections.Generic;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;

namespace EldaNix.Branevo.Operator
{
	/// <summary>
	/// Class that expands the AutoCompleteStringCollection (.AddRange() method is not available in the so called System.Windows.Forms.AutoCompleteStringCollection in the 3.5 Framework so create this class).
	/// </summary>
	public class AutoCompleteSourceEx : AutoCompleteStringCollection
	{
		private readonly List<SearchAutoCompleteSource> ml;

		/// <summary>
		/// Empty Cnstructor.
		/// </summary>
		public AutoCompleteSourceEx()
		{
			ml = new List<SearchAutoCompleteSource>(50);
		}

		/// <summary>
		/// AddRange----.
		/// </summary>
		public void AddRange(SearchAutoCompleteSource[] items)
		{
			// Items are appended to the backing list and the visible strings are rebuilt from all
			// of it, so earlier entries stay and a duplicate item shows its text twice.
			ml.AddRange(items);
			Clear();
			foreach (SearchAutoCompleteSource item in ml)
			{
				//cannot use .AddRange() - it's not available!
				Add(item.Text);
			}
		}

		/// <summary>
		/// Removes items.
		/// </summary>
		public void RemoveItems(SearchAutoCompleteSource[] items)
		{
			foreach (SearchAutoCompleteSource item in items)
			{
				// List.Remove drops only the first equal item and the collection's Remove only the
				// first matching string, so duplicates need one call each.
				ml.Remove(item);
				Remove(item.Text);
			}
		}
	}
}
