/*
 * A console program that takes a mode word and a search text, sends one request to the DORDERIX
 * service, and prints each returned person with their movies indented, or each movie with its
 * people. Exit code 2 means wrong arguments. 0 follows any completed lookup, including one with no
 * hits.
 */
using System;
using Dorderix.Schema;

namespace Dorderix.Example
{
	/// <summary>
	/// Looks people or films up through the DORDERIX web service and prints what comes back:
	/// DorderixLookup person NAME, or DorderixLookup movie TITLE.
	/// </summary>
	public class DorderixLookup
	{
		static int Main(string[] args)
		{
			if(args.Length != 2 || (args[0] != "person" && args[0] != "movie"))
			{
				Console.Error.WriteLine("usage: DorderixLookup person NAME | DorderixLookup movie TITLE");
				return 2;
			}

			DORDERIX service = new DORDERIX();

			if(args[0] == "person")
			{
				GetPersonRequestType request = new GetPersonRequestType();
				request.PersonName = args[1];

				foreach(MoviePersonType person in service.GetPerson(request) ?? new MoviePersonType[0])
				{
					// A default DateTime prints as 0001-01-01, because unlike DetailPanel there is
					// no check for years before 1800.
					Console.WriteLine(person.WholeName + ", born " + person.BirthDate.ToString("yyyy-MM-dd"));
					if(person.Movie != null)
						foreach(MovieType movie in person.Movie.Values)
							Console.WriteLine("  " + movie.Title + " (" + movie.Release + ")");
				}
			}
			else
			{
				GetMovieRequestType request = new GetMovieRequestType();
				request.MovieTitle = args[1];

				foreach(MovieType movie in service.GetMovie(request) ?? new MovieType[0])
				{
					Console.WriteLine(movie.Title + " (" + movie.Release + ")");
					if(movie.MoviePerson != null)
						foreach(MoviePersonType person in movie.MoviePerson.Values)
							Console.WriteLine("  " + person.WholeName);
				}
			}

			return 0;
		}
	}
}
