using System;
using System.Data;
using System.Data.SqlClient;

using Dorderix.Schema;
using Dorderix.Serialization;

namespace Dorderix.Serialization
{
	/// <summary>
	/// Provides methods for serializiation of Person objects to SQL.
	/// </summary>
	public class PersonSerializer
	{
		/// <summary>
		/// Serializes a Person object down to SQL.
		/// <param name="person">Person object to Serialize</param>
		/// </summary>
		public static void Serialize(MoviePersonType person)
		{
			// Create a connection
			SqlConnection DorderixDbConnection = DorderixDbConnectionFactory.GetDorderixDbConnection(); 

			// Create a dataset
			SqlDataAdapter DorderixSqlDataAdapter = new SqlDataAdapter("SELECT * FROM PersonTable",DorderixDbConnection);
			// The whole table is read only to get its schema for NewRow; only the added row is
			// sent by Update.
			DataSet DorderixDataSet = new DataSet();
			// Fill the app object with the DataSet
			DorderixSqlDataAdapter.Fill(DorderixDataSet,"PersonTable");
			SqlCommandBuilder DorderixBuilder = new SqlCommandBuilder(DorderixSqlDataAdapter);

			// Tables[0] is the table that Fill just named "PersonTable".
			DataRow DorderixNewRow = DorderixDataSet.Tables[0].NewRow();
			DorderixNewRow["Source"]    = person.Source;
			DorderixNewRow["SourceID"]  = person.SourceID;
			DorderixNewRow["FirstName"] = person.FirstName;
			DorderixNewRow["LastName"]  = person.LastName;
			// Check to see if the person has a valid birthdate before adding it (don't want 1/1/1 to get in)
			if (person.BirthDate.Year > 1800)
				DorderixNewRow["Birthdate"] = person.BirthDate;
			DorderixDataSet.Tables[0].Rows.Add(DorderixNewRow);
			// Update the database
			try 
			{ 
				// A duplicate person (SQL Server's 2627) is ignored so the films and roles below are
				// still saved; any other SqlException reaches the caller.
				DorderixSqlDataAdapter.Update(DorderixDataSet,"PersonTable"); 
			} 
			catch (SqlException e) 
			{ 
				if (e.Number != 2627)
					throw;
			}

			if(person.Movie != null && person.Movie.Count > 0)
			{
				foreach(MovieType movie in person.Movie.Values)
				{
					// The film row is written before the role that links it to this person.
					MovieSerializer.Serialize(movie);
					RoleSerializer.Serialize(movie,person);
				}
			}
		}

		/// <summary>
		/// Loads one person by catalogue source and identifier, then the films linked through
		/// RolesTable. Throws IndexOutOfRangeException when no person matches.
		/// </summary>
		public static MoviePersonType Deserialize(SourceType source, string sourceID)
		{
			MoviePersonType person = new MoviePersonType();

			// Create a connection
			SqlConnection DorderixDbConnection = DorderixDbConnectionFactory.GetDorderixDbConnection(); 

			// Create a dataset
			string SqlStr = "SELECT *   " + 
							"FROM PersonTable  " + 
							"WHERE Source   = @Source AND " + 
							"      SourceID = @SourceID";
			SqlDataAdapter DorderixSqlDataAdapter = new SqlDataAdapter(SqlStr,DorderixDbConnection);
			DorderixSqlDataAdapter.SelectCommand.Parameters.AddWithValue("@Source", source.ToString());
			DorderixSqlDataAdapter.SelectCommand.Parameters.AddWithValue("@SourceID", (object)sourceID ?? DBNull.Value);
			DataSet DorderixDataSet = new DataSet();
			// Fill the app object with the DataSet
			DorderixSqlDataAdapter.Fill(DorderixDataSet,"PersonTable");

			// Populate the person
			DataRow DorderixRow  = DorderixDataSet.Tables["PersonTable"].Rows[0];
			person.Source    = StringToSource.Convert((string)DorderixRow["Source"]);
			person.SourceID  = DorderixRow["SourceID"].ToString().Trim();
			person.FirstName = DorderixRow["FirstName"].ToString().Trim();
			person.LastName  = DorderixRow["LastName"].ToString().Trim();
			// A NULL Birthdate leaves BirthDate at its default value.
			if (DorderixRow["Birthdate"] != System.DBNull.Value)
				person.BirthDate = (DateTime) DorderixRow["Birthdate"]; 

			// Populate the Movie array
			person.Movie = new MovieCollection();

			// Implicit join: one row per role, so a film appears once for each role the person has
			// in it.
			SqlStr = "SELECT MT.Source, MT.SourceID, MT.Title, MT.Release " + 
					"FROM MovieTable MT, RolesTable RT " + 
					"WHERE RT.personSource = @Source AND " +
					"      RT.personID     = @SourceID AND " +
					"      MT.Source   = RT.movieSource AND " +
					"      MT.SourceID = RT.movieID;";

			DorderixDbConnection = DorderixDbConnectionFactory.GetDorderixDbConnection(); 
			DorderixSqlDataAdapter = new SqlDataAdapter(SqlStr,DorderixDbConnection);
			DorderixSqlDataAdapter.SelectCommand.Parameters.AddWithValue("@Source", source.ToString());
			DorderixSqlDataAdapter.SelectCommand.Parameters.AddWithValue("@SourceID", (object)sourceID ?? DBNull.Value);
			DorderixDataSet = new DataSet();
			// Fill the app object with the DataSet
			DorderixSqlDataAdapter.Fill(DorderixDataSet,"MovieTable");

			foreach(DataRow DorderixMovieRow in DorderixDataSet.Tables["MovieTable"].Rows)
			{
				MovieType movie = new MovieType();
				movie.Source    = StringToSource.Convert((string)DorderixMovieRow["Source"]);
				// These casts throw InvalidCastException if a column holds NULL, unlike the
				// ToString reads above.
				movie.SourceID  = (string)DorderixMovieRow["SourceID"];
				movie.Title     = (string)DorderixMovieRow["Title"];
				movie.Release   = (string)DorderixMovieRow["Release"];
				// Add the movie
				person.Movie.Add(movie);
			}

			return person;
		}
	}
}
