/*
 * Serializable phone records: ShortPhoneInfo holds only an ID and a description, and PhoneInfo
 * adds the number, its type, a number translator, the primary user ID and a set of flags. Each
 * parameterless constructor chains to the full one with -1 as the ID and empty strings, so a
 * record built without data can be told apart by its negative ID. PhoneInfo passes ID and
 * description up to the base constructor and keeps the rest in protected fields, which subclasses
 * may fill directly.
 */
using System;

using EldaNix.SharedStructures.Utilities;
using EldaNix.Types.Enums;

namespace EldaNix.SharedStructures.DataObjects
{
	[Serializable]
	public class ShortPhoneInfo
	{
		public ShortPhoneInfo() :
			this( -1, "" )
		{
		}

		public ShortPhoneInfo( long id, string desc )
		{
			_id			= id;
			_description= desc;
		}


		public long ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}



		private long	_id;
		private string	_description;
	}

	
	[Serializable]
	public class PhoneInfo : ShortPhoneInfo
	{
		#region Constructors

		/// <summary>
		/// Passes 0 as the phone type, which becomes whatever PhoneTypes member has the value 0. It
		/// passes null as the translator, which the full constructor replaces with a new
		/// NumberTranslator.
		/// </summary>
		public PhoneInfo() :
			this( -1, "", 0, "", false, -1, null, false, false, false, false )
		{
		}

		public PhoneInfo( long id, string phoneNumber, PhoneTypes phoneType, string description,
			bool controllable, long primaryUserID, NumberTranslator numberTranslator, 
			bool isPrivate, bool followProfile, bool isProfile, bool usePublicNumber ) :
			base( id, description )
		{
			_followProfile		= followProfile;
			_isControllable		= controllable;
			_isPrivate			= isPrivate;
			_isProfile			= isProfile;
			// A null translator is replaced with a new instance, so after construction
			// NumberTranslator is not null; the setter below can still store null later.
			_numberTranslator	= numberTranslator != null ? numberTranslator : new NumberTranslator();
			_phoneNumber		= phoneNumber;
			_phoneType			= phoneType;
			_primaryUserID		= primaryUserID;
			_usePublicNumber	= usePublicNumber;
		}

		#endregion


		#region Properties

		public bool UsePublicNumber
		{
			get { return _usePublicNumber; }
			set { _usePublicNumber = value; }
		}

		public string PhoneNumber
		{
			get { return _phoneNumber; }
			set { _phoneNumber = value; }
		}

		public PhoneTypes PhoneType
		{
			get { return _phoneType; }
			set { _phoneType = value; }
		}

		public bool IsControllable
		{
			get { return _isControllable; }
			set { _isControllable = value; }
		}

		public long PrimaryUserID
		{
			get { return _primaryUserID; }
			set { _primaryUserID = value; }
		}

		public NumberTranslator NumberTranslator
		{
			get { return _numberTranslator; }
			set { _numberTranslator = value; }
		}

		public bool IsPrivate
		{
			get { return _isPrivate; }
			set { _isPrivate = value; }
		}

		public bool FollowProfile
		{
			get { return _followProfile; }
			set	{ _followProfile = value; }
		}

		public bool IsProfile
		{
			get { return _isProfile; }
			set	{ _isProfile = value; }
		}

		#endregion


		private bool _usePublicNumber;
		protected string _phoneNumber;
		protected PhoneTypes _phoneType;
		protected bool _isControllable;
		protected long _primaryUserID;
		protected NumberTranslator _numberTranslator;
		protected bool _isPrivate;
		protected bool _followProfile;
		protected bool _isProfile;
	}
}
