using System;
using System.Data;
using System.Data.SqlClient;

using Dorderix.Schema;
using Dorderix.Serialization;

namespace Dorderix.Serialization
{
	/// <summary>
	/// Provides methods for serializiation of Movie objects to SQL.
	/// </summary>
	public class MovieSerializer
	{
		/// <summary>
		/// Serializes a Movie object down to SQL.
		/// <param name="movie">Movie object to Serialize</param>
		/// </summary>
		public static void Serialize(MovieType movie)
		{
			// Create a connection
			SqlConnection DorderixDbConnection = DorderixDbConnectionFactory.GetDorderixDbConnection(); 

			// Create a dataset
			SqlDataAdapter DorderixSqlDataAdapter = new SqlDataAdapter("SELECT * FROM MovieTable",DorderixDbConnection);
			DataSet DorderixDataSet = new DataSet();
			// Fill the app object with the DataSet
			DorderixSqlDataAdapter.Fill(DorderixDataSet,"MovieTable");
			// The builder generates the INSERT command that Update uses; without it, Update throws
			// for the added row.
			SqlCommandBuilder DorderixBuilder = new SqlCommandBuilder(DorderixSqlDataAdapter);

			// Create a new row
			DataRow DorderixNewRow = DorderixDataSet.Tables["MovieTable"].NewRow();
			DorderixNewRow["Source"]   = movie.Source;
			DorderixNewRow["SourceID"] = movie.SourceID;
			DorderixNewRow["Title"]    = movie.Title;
			DorderixNewRow["Release"]  = movie.Release;
			DorderixDataSet.Tables["MovieTable"].Rows.Add(DorderixNewRow);
			// Update the database
			try 
			{ 
				// A film already stored (SQL Server's 2627) is ignored so the linked people and roles
				// are still written; any other SqlException reaches the caller.
				DorderixSqlDataAdapter.Update(DorderixDataSet,"MovieTable"); 
			} 
			catch (SqlException e) 
			{ 
				if (e.Number != 2627)
					throw;
			}

			// Save the cast and crew (Person) and the roles they played
			// Check to see if there are any associated people
			if(movie.MoviePerson != null && movie.MoviePerson.Count > 0)
			{
				// Each person is written before the role row that refers to them.
				foreach(MoviePersonType person in movie.MoviePerson.Values)
				{
					PersonSerializer.Serialize(person);
					RoleSerializer.Serialize(movie,person);
				}
			}

		}

		/// <summary>
		/// Loads one film by catalogue source and identifier, then the people linked to it through
		/// RolesTable. Throws IndexOutOfRangeException when no film row matches, because Rows[0] is
		/// read without a check.
		/// </summary>
		public static MovieType Deserialize(SourceType source, string sourceID)
		{
			MovieType movie = new MovieType();

			// Create a connection
			SqlConnection DorderixDbConnection = DorderixDbConnectionFactory.GetDorderixDbConnection(); 

			// Create a dataset
			string SqlStr = "SELECT *   " + 
				"FROM MovieTable  " + 
				"WHERE Source   = @Source AND " + 
				"      SourceID = @SourceID";
			SqlDataAdapter DorderixSqlDataAdapter = new SqlDataAdapter(SqlStr,DorderixDbConnection);
			// The source kind is stored by its name, so it is matched here as text from ToString.
			DorderixSqlDataAdapter.SelectCommand.Parameters.AddWithValue("@Source", source.ToString());
			// A null identifier is sent as DBNull; SQL's "=" never matches NULL, so the lookup
			// then finds no row.
			DorderixSqlDataAdapter.SelectCommand.Parameters.AddWithValue("@SourceID", (object)sourceID ?? DBNull.Value);
			DataSet DorderixDataSet = new DataSet();
			// Fill the app object with the DataSet
			DorderixSqlDataAdapter.Fill(DorderixDataSet,"MovieTable");

			// Populate the movie
			DataRow DorderixRow  = DorderixDataSet.Tables["MovieTable"].Rows[0];
			movie.Source    = StringToSource.Convert((string)DorderixRow["Source"]);
			// Values are trimmed because fixed-width columns pad with trailing spaces.
			movie.SourceID  = DorderixRow["SourceID"].ToString().Trim();
			movie.Title     = DorderixRow["Title"].ToString().Trim();
			movie.Release   = DorderixRow["Release"].ToString().Trim();

			// Populate the Person array
			movie.MoviePerson = new MoviePersonCollection();

			// Implicit join: only people with a role row for this film are returned, and a person
			// with several roles for it comes back once per role.
			SqlStr = "SELECT PT.Source, PT.SourceID, PT.FirstName, PT.LastName, PT.Birthdate " + 
				"FROM PersonTable PT, RolesTable RT " + 
				"WHERE RT.movieSource = @Source AND " +
				"      RT.movieID     = @SourceID AND " +
				"      PT.Source   = RT.personSource AND " +
				"      PT.SourceID = RT.personID;";

			// Fill opens and closes the connection itself when it is closed, so the shared
			// connection can be reused here.
			DorderixDbConnection = DorderixDbConnectionFactory.GetDorderixDbConnection(); 
			DorderixSqlDataAdapter = new SqlDataAdapter(SqlStr,DorderixDbConnection);
			DorderixSqlDataAdapter.SelectCommand.Parameters.AddWithValue("@Source", source.ToString());
			DorderixSqlDataAdapter.SelectCommand.Parameters.AddWithValue("@SourceID", (object)sourceID ?? DBNull.Value);
			DorderixDataSet = new DataSet();
			// Fill the app object with the DataSet
			DorderixSqlDataAdapter.Fill(DorderixDataSet,"PersonTable");

			foreach(DataRow DorderixPersonRow in DorderixDataSet.Tables["PersonTable"].Rows)
			{
				MoviePersonType person = new MoviePersonType();
				person.Source    = StringToSource.Convert((string)DorderixPersonRow["Source"]);
				person.SourceID  = (string)DorderixPersonRow["SourceID"];
				person.FirstName = (string)DorderixPersonRow["FirstName"];
				person.LastName  = (string)DorderixPersonRow["LastName"];

				// A NULL Birthdate leaves BirthDate at its default value, as in PersonSerializer.
				if (DorderixPersonRow["Birthdate"] != System.DBNull.Value)
					person.BirthDate = (DateTime) DorderixPersonRow["Birthdate"];
					
				// Add the Person
				movie.MoviePerson.Add(person);
			}

			return movie;
		}
	}
}
