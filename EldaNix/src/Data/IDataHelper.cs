using System.Data;
using System.Data.Common;

namespace EldaNix.Data
{
	/// <summary>
	/// Common database operations.
	/// </summary>
	internal interface IDataHelper
	{
		/// <summary>
		/// Get connection state
		/// </summary>
		ConnectionState State { get; }


		/// <summary>
		/// Connect to the database using base parameters
		/// </summary>
		/// <returns>Connection to the database successfully</returns>
		bool Connect();
	
		/// <summary>
		/// Disconnect from the database
		/// </summary>
		void Disconnect();

		/// <summary>
		/// Get a dataset according the statement
		/// </summary>
		/// <param name="query">sql statement to obtain the data</param>
		/// <param name="sqlParams">list of SqlParameters</param>
		/// <returns>dataset with the object list</returns>
		DataSet GetDataset(string query, params DbParameter[] sqlParams);

		/// <summary>
		/// Get a dataset with dataMember according the statement
		/// </summary>
		/// <param name="query">sql statement to obtain the data</param>
		/// <param name="dataMember">Name of the datamember for the DataSet</param>
		/// <param name="sqlParams">list of SqlParameters</param>
		/// <returns>dataset with the object list</returns>
		DataSet GetDataset(string query, string dataMember, params DbParameter[] sqlParams);
		
		/// <summary>
		/// Get a datatable object according the statement
		/// </summary>
		/// <param name="query">sql statement to obtain the data</param>
		/// <param name="sqlParams">list of SqlParameters</param>
		/// <returns>datatable with the object list</returns>
		DataTable GetDataTable(string query, params DbParameter[] sqlParams);

		/// <summary>
		/// Execute a sql statement
		/// </summary>
		/// <param name="statement">sql statement to be executed</param>
		/// <param name="sqlParams">list of SqlParameters</param>
		/// <returns>number of rows affected</returns>
		int ExecuteStatement(string statement, params DbParameter[] sqlParams);
	
		/// <summary>
		/// Execute a transactional sql statement
		/// </summary>
		/// <param name="statements">sql statement to be executed</param>
		/// <returns>number of rows affected</returns>
		int ExecuteTransaction(params string[] statements);
	}
}
