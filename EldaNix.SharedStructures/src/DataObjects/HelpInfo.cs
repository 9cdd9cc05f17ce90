/*
 * Four serializable records for help data: applications, categories, content texts and user
 * comments. Each is keyed by a numeric ID plus a string public ID, and each parameterless
 * constructor chains to a fuller one with ID -1. Categories point to their parent by the parent's
 * public ID rather than its numeric ID, and store a HasChildren flag beside it. Each content text
 * carries a language tag.
 */
using System;

namespace EldaNix.SharedStructures.DataObjects
{
	[Serializable]
	public class HelpApplicaion
	{
		/// <summary>
		/// Unlike the other help records, the application ID is an int, not a long.
		/// </summary>
		public HelpApplicaion() :
			this( -1, "", "" )
		{
		}

		public HelpApplicaion( int id, string pubID, string name )
		{
			_id				= id;
			_pubID			= pubID;
			_name			= name;
		}


		public int ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public string PublicID
		{
			get { return _pubID; }
			set { _pubID = value; }
		}
		
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		private int		_id;
		private string	_pubID;
		private string	_name;
	}

	[Serializable]
	public class HelpCategory
	{
		public HelpCategory() :
			this( -1, "", "", "", false )
		{
		}

		public HelpCategory( long id, string publicID, string name, string pubParentID, bool hasChildren )
		{
			_id				= id;
			_pubID			= publicID;
			_name			= name;
			// Holds the parent's public ID; the default constructor leaves an empty string here.
			_parentPubID	= pubParentID;
			_hasChildren	= hasChildren;
		}


		public long ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public string PublicID
		{
			get { return _pubID; }
			set { _pubID = value; }
		}
		
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string ParentPublicID
		{
			get { return _parentPubID; }
			set { _parentPubID = value; }
		}
		
		public bool HasChildren
		{
			get { return _hasChildren; }
			set { _hasChildren = value; }
		}

		private long	_id;
		private string	_pubID;
		private string	_name;
		private string	_parentPubID;
		private bool	_hasChildren;
	}

	[Serializable]
	public class HelpContent
	{
		/// <summary>
		/// Defaults the language to the culture tag en-US, the only default in these records that
		/// is not empty.
		/// </summary>
		public HelpContent() :
			this( -1, "", "en-US", "" )
		{
		}

		public HelpContent( long id, string pubID, string lang, string text )
		{
			_id				= id;
			_pubID			= pubID;
			_language		= lang;
			_text			= text;
		}


		public long ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public string PublicID
		{
			get { return _pubID; }
			set { _pubID = value; }
		}
		
		public string Language
		{
			get { return _language; }
			set { _language = value; }
		}

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		private long	_id;
		private string	_pubID;
		private string	_language;
		private string	_text;
	}

	[Serializable]
	public class HelpComment
	{
		/// <summary>
		/// A default comment has ID and user ID -1, and empty subject, text and names.
		/// </summary>
		public HelpComment() :
			this( -1, "", "", "", -1, "", "" )
		{
		}

		/// <summary>
		/// Used for comments without user data: the user ID becomes -1, the first name empty and
		/// the last name a single space.
		/// </summary>
		public HelpComment( long id, string pubID, string subject, string comment ) :
			this( id, pubID, subject, comment, -1, "", " " )
		{
		}
		
		public HelpComment( long id, string pubID, string subject, string comment,
			long userID, string fnam, string lname )
		{
			_id				= id;
			_pubID			= pubID;
			_subject		= subject;
			_comment		= comment;
			_userFirstName	= fnam;
			_userLastName	= lname;
			_userID			= userID;
		}


		public long ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public string PublicID
		{
			get { return _pubID; }
			set { _pubID = value; }
		}
		
		public string Subject
		{
			get { return _subject; }
			set { _subject = value; }
		}

		public string Comment
		{
			get { return _comment; }
			set { _comment = value; }
		}
		
		public string UserFirstName
		{
			get { return _userFirstName; }
			set { _userFirstName = value; }
		}

		public string UserLastName
		{
			get { return _userLastName; }
			set { _userLastName = value; }
		}

		public long UserID
		{
			get { return _userID; }
			set { _userID = value; }
		}

		private long	_id;
		private string	_pubID;
		private string	_subject;
		private string	_comment;
		private string	_userFirstName;
		private string	_userLastName;
		private long	_userID;
	}
}
