using System.Data.SqlClient;

namespace Dorderix.Serialization
{
	/// <summary>
	/// A factory object used to create a connection to the local DORDERIX database. 
	/// For efficiency purpose, only one connection is created. 
	/// </summary>
	internal class DorderixDbConnectionFactory
	{
		/// <summary>
		/// returns a connection to the local Dorderix SQL Server database
		/// </summary>
		public static System.Data.SqlClient.SqlConnection GetDorderixDbConnection()
		{
			// The connection is created once and kept in a static field, so every caller shares
			// the same instance.
			if (conn == null) 
			{
				conn = new System.Data.SqlClient.SqlConnection();
				// Read from the appSettings key "ConnectionString"; if the key is missing, the
				// property is set to null.
				conn.ConnectionString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
			}
			return conn;
		}

		/// <summary>
		/// the connection object
		/// </summary>
		private static System.Data.SqlClient.SqlConnection conn = null;
	}
}
