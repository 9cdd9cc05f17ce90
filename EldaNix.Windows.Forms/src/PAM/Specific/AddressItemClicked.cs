/*
 * Event data that carries the clicked AddressItem; the parameterless constructor leaves Item null.
 */
using System;

namespace EldaNix.Windows.Forms.PAM.Specific {
	public class AddressItemClicked : EventArgs {

		public AddressItem Item;

		public AddressItemClicked() : this(null) {
		}

		public AddressItemClicked(AddressItem item) {
			Item = item;
		}

	}

}
