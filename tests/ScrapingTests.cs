/*
 * xUnit tests that drive the IMDb scraper and the edit dialog against the catalogue data, then
 * read back what the serializers stored. The scraper tests use the FileName that ImdbScraper
 * leaves as the key for deserializing. The dialog test steers the nested Search dialog from
 * Application.Idle, because ShowDialog blocks the test thread until the dialog closes.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Dorderix.Schema;
using Dorderix.Scraping;
using Dorderix.Serialization;
using Dorderix.UI;
using Xunit;

namespace Dorderix.Tests
{
	// Runs against the IMDb stand-in (stubs/Web/catalogue.json) that run.sh test starts.
	public class ScrapingTests
	{
		[Fact]
		public void ScrapeMovieWithOneHitStoresTheFilmWithItsCast()
		{
			ImdbScraper scraper = new ImdbScraper();
			scraper.ScrapeMovie("salt & ember");
			Assert.Equal("tt0000104", scraper.FileName);

			MovieType movie = MovieSerializer.Deserialize(SourceType.imdb, "tt0000104");
			Assert.Equal("Salt & Ember", movie.Title);
			Assert.Equal("2012", movie.Release);
			// Sorting the names makes the check independent of the order in which the collection
			// yields the cast.
			Assert.Equal(new[] { "Ines Okafor", "June O'Hara", "Tomas Brandt" }, movie.MoviePerson.Values.Cast<MoviePersonType>().Select(p => p.WholeName).OrderBy(n => n));
		}

		[Fact]
		public void ScrapeMoviePersonWithSeveralHitsFollowsTheFirstAndWithNoneStoresNothing()
		{
			ImdbScraper scraper = new ImdbScraper();
			// The page's English month names are read alike under a culture with another calendar.
			SerializationTests.InCulture("ar-SA", () => scraper.ScrapeMoviePerson("lee"));
			Assert.Equal("nm0000202", scraper.FileName);

			MoviePersonType person = PersonSerializer.Deserialize(SourceType.imdb, "nm0000202");
			Assert.Equal("Marcus Lee", person.WholeName);
			Assert.Equal(new DateTime(1962, 11, 2), person.BirthDate);
			Assert.Equal(new[] { "Night Harbour 1987", "The Long Night 1994" }, person.Movie.Values.Cast<MovieType>().Select(m => m.Title + " " + m.Release).OrderBy(t => t));

			// A results page with no hit is not followed to the site's home page.
			Assert.Throws<WebException>(() => new ImdbScraper().ScrapeMoviePerson("nobody"));
		}

		[Fact]
		public void SearchOnlineFillsTheEditedRecordFromTheStoredOne()
		{
			MoviePersonType person = new MoviePersonType { Source = SourceType.local, SourceID = "typed", FirstName = "Tom" };
			AddEditItem dialog = new AddEditItem(person);
			bool searched = false;
			EventHandler answerSearch = delegate
			{
				// Idle fires repeatedly, including while only the outer dialog is showing. The
				// handler acts once, on the first idle when a Search form is visible, and the flag
				// stops a second search.
				Search search = Application.OpenForms.OfType<Search>().FirstOrDefault(f => f.Visible);
				if(search == null || searched) return;
				searched = true;
				search.Controls["searchTerm"].Text = "moreno";
				((Button) search.Controls["goSearch"]).PerformClick();
			};
			// Shown runs inside the outer dialog's modal loop. The first click opens Search and
			// returns only after it closes; the OK click then closes AddEditItem with its
			// DialogResult.
			dialog.Shown += delegate
			{
				((Button) dialog.Controls["searchOnline"]).PerformClick();
				((Button) dialog.Controls["okButton"]).PerformClick();
			};
			Application.Idle += answerSearch;
			try
			{
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			}
			finally
			{
				// Application.Idle is static, so the handler is removed to keep it from acting in
				// later tests that run message loops.
				Application.Idle -= answerSearch;
			}

			Assert.Equal(SourceType.imdb, person.Source);
			Assert.Equal("nm0000201", person.SourceID);
			Assert.Equal("Ada Moreno", person.WholeName);
			Assert.Equal(new DateTime(1958, 3, 14), person.BirthDate);
			Assert.Equal(2, person.Movie.Count);
		}
	}
}
