/*
 * Checks that movie and person records survive a trip through the database. Each test builds
 * records in memory and writes them with MovieSerializer or PersonSerializer. It then checks them
 * in one of three ways: reading them back, counting table rows with a direct query, or opening the
 * main form and reading its lists. Every test uses fixed SourceIDs, so a rerun writes onto rows
 * that already exist.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dorderix.Schema;
using Dorderix.Serialization;
using Dorderix.UI;
using Xunit;

namespace Dorderix.Tests
{
	public class SerializationTests
	{
		/// <summary>
		/// Gives a local-source movie an empty MoviePerson collection so callers can Add people
		/// before serializing.
		/// </summary>
		static MovieType Movie(string id, string title, string release)
		{
			return new MovieType { Source = SourceType.local, SourceID = id, Title = title, Release = release, MoviePerson = new MoviePersonCollection() };
		}

		static MoviePersonType Person(string id, string first, string last, DateTime birth)
		{
			return new MoviePersonType { Source = SourceType.local, SourceID = id, FirstName = first, LastName = last, BirthDate = birth, Movie = new MovieCollection() };
		}

		static int Rows(string table, string id)
		{
			SqlDataAdapter adapter = new SqlDataAdapter("SELECT * FROM " + table + " WHERE SourceID = @id", ConfigurationSettings.AppSettings["ConnectionString"]);
			adapter.SelectCommand.Parameters.AddWithValue("@id", id);
			DataTable rows = new DataTable();
			adapter.Fill(rows);
			return rows.Rows.Count;
		}

		// Runs action with the given current culture, then puts the old one back.
		internal static void InCulture(string name, Action action)
		{
			// Saved before the switch so the finally block can restore it even when action throws
			// an assertion failure.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
			try
			{
				action();
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void ProgramStartsWithStoredMoviesAndPeopleInItsLists()
		{
			MovieType movie = Movie("start-tt", "Starting Film", "2004");
			movie.MoviePerson.Add(Person("start-nm", "Sam", "Start", new DateTime(1970, 1, 2)));
			// new DateTime() is the default 0001-01-01 value, and the form is expected to show it
			// as an empty cell.
			movie.MoviePerson.Add(Person("start-nm2", "Nell", "Nodate", new DateTime()));
			MovieSerializer.Serialize(movie);

			// ar-SA's calendar holds no date before 1900, so a missing birth date is not formatted.
			InCulture("ar-SA", delegate
			{
				// The form is built inside the culture, so its lists are formatted in ar-SA, and
				// the expected date below is formatted in that culture too.
				using(DorderixUi form = new DorderixUi())
				{
					// Find with true searches nested controls, and SubItems[1] is the release
					// column.
					ListViewItem film = ((ListView) form.Controls.Find("movieList", true)[0]).Items.Cast<ListViewItem>().Single(i => i.Text == "Starting Film");
					Assert.Equal("2004", film.SubItems[1].Text);
					ListView people = (ListView) form.Controls.Find("peopleList", true)[0];
					Assert.Equal(new DateTime(1970, 1, 2).ToShortDateString(), people.Items.Cast<ListViewItem>().Single(i => i.Text == "Sam Start").SubItems[1].Text);
					Assert.Equal("", people.Items.Cast<ListViewItem>().Single(i => i.Text == "Nell Nodate").SubItems[1].Text);
				}
			});
		}

		[Fact]
		public void PersonAndMovieComeBackWithTheirLinks()
		{
			MoviePersonType person = Person("links-nm", "Lena", "Link", new DateTime(1981, 3, 4));
			person.Movie.Add(Movie("links-tt1", "First Link", "1999"));
			person.Movie.Add(Movie("links-tt2", "Second Link", "2003"));
			PersonSerializer.Serialize(person);

			// Reads from the database by source and SourceID rather than reusing the in-memory
			// object.
			MoviePersonType back = PersonSerializer.Deserialize(SourceType.local, "links-nm");
			Assert.Equal("Lena Link", back.WholeName);
			Assert.Equal(new DateTime(1981, 3, 4), back.BirthDate);
			// Sorted because the test does not depend on the order of the collection.
			Assert.Equal(new[] { "First Link 1999", "Second Link 2003" }, back.Movie.Values.Cast<MovieType>().Select(m => m.Title + " " + m.Release).OrderBy(t => t));

			// This movie was written only as a link of the person, so reading it back shows the
			// link is stored in both directions.
			MovieType movie = MovieSerializer.Deserialize(SourceType.local, "links-tt2");
			Assert.Equal("Second Link", movie.Title);
			Assert.Equal("Lena Link", movie.MoviePerson["links-nm"].WholeName);
		}

		[Fact]
		public void SecondSerializeOfTheSameRecordLeavesOneRowAndOtherInsertFailuresThrow()
		{
			MovieType movie = Movie("twice-tt", "Twice", "2010");
			MoviePersonType person = Person("twice-nm", "Tom", "Twice", new DateTime());
			movie.MoviePerson.Add(person);
			MovieSerializer.Serialize(movie);
			// A second write with the same keys must neither throw nor add rows, as the counts
			// below show.
			MovieSerializer.Serialize(movie);

			Assert.Equal(1, Rows("MovieTable", "twice-tt"));
			Assert.Equal(1, Rows("PersonTable", "twice-nm"));
			Assert.Equal(new DateTime(), PersonSerializer.Deserialize(SourceType.local, "twice-nm").BirthDate);

			// A person without a key breaks the NOT NULL rule, which is no duplicate.
			Assert.Throws<SqlException>(() => PersonSerializer.Serialize(Person(null, "No", "Key", new DateTime())));
		}

		[Fact]
		public void StringToSourceMapsNamesAndFallsBackToLocal()
		{
			// A trailing space is accepted but case is not, so "IMDB" and anything else unmatched,
			// including the empty string, gives local.
			Assert.Equal(SourceType.imdb, StringToSource.Convert("imdb "));
			Assert.Equal(SourceType.amazon, StringToSource.Convert("amazon"));
			Assert.Equal(SourceType.local, StringToSource.Convert("IMDB"));
			Assert.Equal(SourceType.local, StringToSource.Convert(""));
		}
	}
}
