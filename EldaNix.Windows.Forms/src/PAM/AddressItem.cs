using System;
namespace EldaNix.Windows.Forms.PAM
{
	/// <summary>
	/// An address item.
	/// </summary>
	public class AddressItem
	{
		private string _type;
		private string _street;
		private string _city;
		private string _zip;
		private string _country;

		/// <summary>
		/// Default constructor
		/// </summary>
		public AddressItem() : this("", "", "", "", "", null)
		{}

		/// <summary>
		/// Constructor with just minimum data.
		/// </summary>
		public AddressItem(string type, string street, string city, string zip) : this(type, street, city, zip, "", null)
		{}

		/// <summary>
		/// Constructor with all possible data.
		/// </summary>
		public AddressItem(string type, string street, string city, string zip, string country) : this(type, street, city, zip, country, null)
		{}

		/// <summary>
		/// Internal, so only code in this assembly can subscribe to edits.
		/// </summary>
		internal event EventHandler OnPropertyChanged = null;
		private object _tag = null;

		/// <summary>
		/// Constructor with all possible data.
		/// </summary>
		public AddressItem(string type, string street, string city, string zip, string country, object tag)
		{
			// Fields are assigned directly, so constructing an item never raises
			// OnPropertyChanged.
			this._type		= type;
			this._street	= street;
			this._city		= city;
			this._zip		= zip;
			this._country	= country;
			this._tag		= tag;
		}

		private void FirePropertyChangedEvent()
		{
			if(OnPropertyChanged != null) OnPropertyChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		public string Type
		{
			get
			{
				return _type;
			}
			set
			{
				// Raised on every set, even when the new value equals the old one.
				_type = value;
				FirePropertyChangedEvent();
			}
		}
		/// <summary>
		/// Gets or sets the street.
		/// </summary>
		public string Street
		{
			get
			{
				return _street;
			}
			set
			{
				_street = value;
				FirePropertyChangedEvent();
			}
		}

		/// <summary>
		/// Gets or sets the city.
		/// </summary>
		public string City
		{
			get
			{
				return _city;
			}
			set
			{
				_city = value;
				FirePropertyChangedEvent();
			}
		}

		/// <summary>
		/// Gets or sets the zip code.
		/// </summary>
		public string ZipCode
		{
			get
			{
				return _zip;
			}
			set
			{
				_zip = value;
				FirePropertyChangedEvent();
			}
		}

		/// <summary>
		/// Gets or sets the country.
		/// </summary>
		public string Country
		{
			get
			{
				return _country;
			}
			set
			{
				_country = value;
				FirePropertyChangedEvent();
			}
		}

		public object Tag
		{
			get
			{
				return _tag;
			}
			set
			{
				// Unlike the address fields, changing the tag raises no change notification.
				_tag = value;
			}
		}
	}
}
