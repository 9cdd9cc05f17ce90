/*
 * Holds a title's ID, name and description in protected fields behind read-write properties.
 */
using System;

namespace EldaNix.SharedStructures.DataObjects
{
	/// <summary>
	/// Represents a Title
	/// </summary>
    
    [Serializable]
	public class Title
	{
		#region Protected Members
		protected string		_description;
		protected string		_title;
		protected int			_titleID;
		#endregion

		/// <summary>
		/// Unlike most classes here it sets no defaults, so TitleID is 0 and Name and Description
		/// are null.
		/// </summary>
		public Title()
		{}

		public Title(
			int titleID, 
			string title, 
			string description)
		{
			_titleID		= titleID;
			_title			= title;
			_description	= description;
		}


		#region Public Properties

		public int TitleID
		{
			set{_titleID = value;}
			get{return _titleID;}
		}
 
		public string Name
		{
			set{ _title = value;}
			get{return _title;}
		}
 
		public string Description
		{
			set{ _description = value;}
			get{return _description;}
		}

		#endregion
		
	}
}
