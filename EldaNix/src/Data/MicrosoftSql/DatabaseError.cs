using System;
namespace EldaNix.Data.MicrosoftSql
{

	/// <summary>
	/// Delegate for database errors
	/// </summary>
	public delegate void DatabaseError(object sender, System.Exception errorInfo);
}
