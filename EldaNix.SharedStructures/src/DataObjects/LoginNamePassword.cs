/*
 * Wraps a login name and password behind read-write properties over private fields; the
 * parameterless form sets both to empty strings.
 */
using System;

namespace EldaNix.SharedStructures.DataObjects
{
	/// <summary>
	/// Summary description for LoginNamePassword.
	/// </summary>
	
    [Serializable]
	public class LoginNamePassword
	{
		public LoginNamePassword(string name, string password)
		{
			this.name = name;
			this.password = password;
		}

		public LoginNamePassword():this("", "")
		{ }

		public string Password
		{
			get{return password;}
			set{password = value;}
		}

		public string Name
		{
			get{return name;}
			set{name = value;}
		}

		private string name, password;


	}
}
