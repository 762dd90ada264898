using System.Data;
using System.Data.SqlClient;

using Dorderix.Schema;

namespace Dorderix.Serialization
{
	/// <summary>
	/// Provides methods for serialization of Role objects to SQL.
	/// </summary>
	internal class RoleSerializer
	{
		/// <summary>
		/// Serializes the role of a person in a movie down to SQL.
		/// <param name="movie">Movie the person took part in</param>
		/// <param name="person">Person who played the role</param>
		/// </summary>
		public static void Serialize(MovieType movie, MoviePersonType person)
		{
			// Adds one RolesTable row linking a film and a person by source and identifier, on the
			// shared connection.
			SqlConnection DorderixDbConnection = DorderixDbConnectionFactory.GetDorderixDbConnection(); 
			SqlDataAdapter DorderixSqlDataAdapter = new SqlDataAdapter("SELECT * FROM RolesTable",DorderixDbConnection);
			DataSet DorderixDataSet = new DataSet();
			// Fill the app object with the DataSet
			DorderixSqlDataAdapter.Fill(DorderixDataSet,"RolesTable");
			// The builder supplies the INSERT command for Update; the table is filled first so
			// NewRow has its columns.
			SqlCommandBuilder DorderixBuilder = new SqlCommandBuilder(DorderixSqlDataAdapter);

			// Create a role
			DataRow DorderixNewRow = DorderixDataSet.Tables["RolesTable"].NewRow();
			DorderixNewRow["movieSource"]  = movie.Source;
			DorderixNewRow["movieID"]      = movie.SourceID;
			DorderixNewRow["personSource"] = person.Source;
			DorderixNewRow["personID"]     = person.SourceID;
			// Every role is stored with the fixed values "actor" and "char", whatever part the
			// person had.
			DorderixNewRow["Role"]         = "actor";
			DorderixNewRow["Character"]    = "char";
			DorderixDataSet.Tables["RolesTable"].Rows.Add(DorderixNewRow);
			// Update the database
			try 
			{ 
				// An existing role (SQL Server's 2627) is ignored; any other SqlException reaches the
				// caller.
				DorderixSqlDataAdapter.Update(DorderixDataSet,"RolesTable"); 
			} 
			catch (SqlException e) 
			{ 
				if (e.Number != 2627)
					throw;
			}
		}
	}
}
