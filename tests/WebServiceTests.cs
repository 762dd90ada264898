/*
 * Calls the DORDERIX web-service client and expects known records back. One lookup is by person
 * name through the synchronous GetPerson, and one is by movie title through the BeginGetMovie and
 * EndGetMovie pair.
 */
using System;
using System.Linq;
using Dorderix.Schema;
using Xunit;

namespace Dorderix.Tests
{
	// Runs against the DORDERIX web-service stand-in (stubs/Web) that run.sh test starts.
	public class WebServiceTests
	{
		[Fact]
		public void GetPersonReturnsThePersonWithBirthDateAndMovies()
		{
			GetPersonRequestType request = new GetPersonRequestType();
			// Upper-case search text is expected to find "Ada Moreno".
			request.PersonName = "MORENO";
			MoviePersonType person = new DORDERIX().GetPerson(request).Single();

			Assert.Equal("Ada Moreno", person.WholeName);
			Assert.Equal(new DateTime(1958, 3, 14), person.BirthDate);
			Assert.Equal(new[] { "Night Harbour 1987", "Paper Lanterns 2001" }, person.Movie.Values.Cast<MovieType>().Select(m => m.Title + " " + m.Release).OrderBy(t => t));
		}

		[Fact]
		public void GetMovieReturnsTheFilmWithItsPeople()
		{
			GetMovieRequestType request = new GetMovieRequestType();
			request.MovieTitle = "harbour";
			DORDERIX service = new DORDERIX();
			// No callback or state is passed, and EndGetMovie waits for the result.
			MovieType movie = service.EndGetMovie(service.BeginGetMovie(request, null, null)).Single();

			Assert.Equal("tt0000101", movie.SourceID);
			Assert.Equal("Night Harbour", movie.Title);
			Assert.Equal(new[] { "Ada Moreno", "Ines Okafor", "Marcus Lee" }, movie.MoviePerson.Values.Cast<MoviePersonType>().Select(p => p.WholeName).OrderBy(n => n));
		}
	}
}
