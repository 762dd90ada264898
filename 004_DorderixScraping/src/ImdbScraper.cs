using System;
using Dorderix.Schema;
using System.IO;
using System.Net;
using Dorderix.Serialization;
using System.Text.RegularExpressions;
using System.Web;

namespace Dorderix.Scraping
{
    public class ImdbScraper : IScraper
    {
        /// <summary>
        /// The shortened URL address
        /// </summary>
        private string addressTail = string.Empty;

        private const string urlRoot = "http://www.imdb.com";
        private const string titleSearch = "/find?tt=on;mx=5;q=";
        private const string nameSearch = "/find?nm=on;mx=5;q=";

        /// <summary>
        /// The file name to be used in mixing stuff up later on
        /// </summary>
        private string fileName = string.Empty;

        /// <summary>
        /// Gets/Sets the name of the file to write the data to
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value;}
        }

        /// <summary>
        /// Scrapes a movie person's page from IMDB
        /// </summary>
        /// <param name="person">the name of the movie person</param>
        public void ScrapeMoviePerson(string person)
        {
            Uri address;
            //Format: http://www.imdb.com/name/nm0000245/
            Regex destAddress = new Regex(@"/name/nm[0-9]+/", RegexOptions.Singleline);

            //create our address
            address = new Uri(urlRoot + nameSearch + HttpUtility.UrlEncode(person));

            // GetPersonOrMovie runs before ParsePerson because it sets addressTail, which
            // ParsePerson reads for the SourceID.
            Dorderix.Schema.MoviePersonType personNode = ParsePerson(GetPersonOrMovie(address, destAddress));

            //write OM to a file
            PersonSerializer.Serialize(personNode);

            //set as the output filename
            fileName = personNode.SourceID;
        }

        /// <summary>
        /// Scrapes a movie's page from IMDB
        /// </summary>
        /// <param name="movie">the name of the movie</param>
        public void ScrapeMovie(string movie)
        {
            Uri address;
            //Format: http://www.imdb.com/title/tt0111161/
            Regex destAddress = new Regex(@"/title/tt[0-9]+/", RegexOptions.Singleline);

            //create our address
            address = new Uri(urlRoot + titleSearch + HttpUtility.UrlEncode(movie));

            // GetPersonOrMovie runs before ParseMovie because it sets addressTail, which
            // ParseMovie reads for the SourceID.
            Dorderix.Schema.MovieType movieNode = ParseMovie(GetPersonOrMovie(address, destAddress));

            //write OM to a file
            MovieSerializer.Serialize(movieNode);

            //set as the output filename
            fileName = movieNode.SourceID;
        }

        /// <summary>
        /// Gets the movie or person's page out
        /// </summary>
        /// <param name="page">address of the search</param>
        /// <param name="destAddress">what the actual page looks like</param>
        /// <returns>the actual data // first page search result</returns>
        private string GetPersonOrMovie(Uri page, Regex destAddress)
        {
            // ReadAPage sets addressTail to the final path after redirects, so a direct hit
            // already carries the title or name id.
            string htmlPage = HttpUtility.HtmlDecode(ReadAPage(page));

            // Only a search results page has its first hit followed; any other page is taken as
            // the record itself.
            if (DorderixRegEx.searchCheck.IsMatch(htmlPage))
            {
                htmlPage = DorderixRegEx.searchHeadRemove.Replace(htmlPage, string.Empty);
                htmlPage = DorderixRegEx.searchTailRemove.Replace(htmlPage, string.Empty);

                // No matching link means no record: the site's root page is not read in its place.
                addressTail = destAddress.Match(htmlPage).ToString();
                if (addressTail == string.Empty)
                    throw new WebException("No search result links to a record: " + page);
                page = new Uri(urlRoot + addressTail);

                // This second read overwrites addressTail with the path of the record page.
                htmlPage = HttpUtility.HtmlDecode(ReadAPage(page));
            }
            
            return htmlPage;
        }

        /// <summary>
        /// Parses a IMDB person page into a OM tree
        /// </summary>
        /// <param name="htmlPage">the raw page data</param>
        /// <returns>the OM tree</returns>
        private Dorderix.Schema.MoviePersonType ParsePerson(string htmlPage)
        {
            //regular expressions for the page info
            Regex birthdate = new Regex(@"Date of birth \(location\).*Filmography as", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Regex filmography = new Regex(@"Filmography as.*", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Regex movieList = new Regex(@"<a[^>]*href=""/title/tt[\d]*/"">[^<>]*</a>", RegexOptions.Singleline);
            Regex titleReg = new Regex(@"[^\(]*");
            Regex releaseReg = new Regex(@"\([\d]*\)");
            Regex yearReg = new Regex(@"\d+");

            //create base node
            MoviePersonType personNode = new MoviePersonType();

            //the address of the movie person
            personNode.Source = SourceType.imdb;
            // Takes the first tt or nm id in the path, for example "nm0000245" from
            // "/name/nm0000245/".
            personNode.SourceID = DorderixRegEx.idNumber.Match(addressTail).ToString();

            // The greedy match runs from the first "<title>" to the last "</title>" on the page.
            string fullname = DorderixRegEx.pageTitle.Match(htmlPage).ToString();

            //get rid of the stuff we don't need
            //(stayed away from trim because i don't know if an unsuccessful trim will throw an exception
            fullname = fullname.Substring(7, fullname.Length - 15);

            //split up the name
            personNode.FirstName = fullname;
            personNode.LastName = string.Empty;
            // Only the first space splits, so "A B C" gives first name "A" and last name "B C"; a
            // leading space or no space leaves the whole name in FirstName.
            if (fullname.IndexOf(" ") > 0)
            {
                personNode.FirstName = fullname.Substring(0, fullname.IndexOf(" "));
                personNode.LastName = fullname.Substring(fullname.IndexOf(" ") + 1);
            }

            //isolate the birthdate data
            personNode.BirthDate = parseBirthdate(birthdate.Match(htmlPage).Value);

            //create the movie collection
            personNode.Movie = new MovieCollection();

            //isolate the movie list portion and apply the regex
            htmlPage = filmography.Match(htmlPage).Value;
            MatchCollection movies = movieList.Matches(htmlPage);

            //our node for movies
            MovieType movie;

            // One entry is added per title link in the filmography section, and repeated titles
            // are kept.
            foreach (Match m in movies)
            {
                movie = new MovieType();

                movie.SourceID = DorderixRegEx.idNumber.Match(m.ToString()).ToString();

                //remove the tags
                movie.Title = DorderixRegEx.tagRemove.Replace(m.ToString(), string.Empty);

                //isolate the movie release year
                movie.Release = releaseReg.Match(movie.Title).ToString();
                // Keeps only the digits, so "(1994)" gives "1994"; no parenthesised year gives an
                // empty Release.
                movie.Release = yearReg.Match(movie.Release).ToString();

                //isolate the movie title
                movie.Title = titleReg.Match(movie.Title).ToString().Trim();

                //add the node to the collection
                personNode.Movie.Add(movie);
            }

            return personNode;
        }

        /// <summary>
        /// Parses a IMDB movie page into an OM tree
        /// </summary>
        /// <param name="htmlPage">the raw page data</param>
        /// <returns>The OM tree</returns>
        private Dorderix.Schema.MovieType ParseMovie(string htmlPage)
        {
            //regular expressions for the page info
            Regex cast = new Regex(@"User Rating:.*", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Regex actorList = new Regex(@"<a href=""/name/nm\d*/"">[^<>]*</a>", RegexOptions.Singleline);

            //create base node
            MovieType movieNode = new MovieType();

            //the address of the movie
            movieNode.Source = SourceType.imdb;
            // The movie id comes from the final page path, for example "tt0111161" from
            // "/title/tt0111161/".
            movieNode.SourceID = DorderixRegEx.idNumber.Match(addressTail).ToString();

            //parse for the title and release
            string titleRel = DorderixRegEx.pageTitle.Match(htmlPage).ToString();

            //get rid of the stuff we don't need
            //(stayed away from trim because i don't know if an unsuccessful trim will throw an exception
            titleRel = titleRel.Substring(7, titleRel.Length - 15);

            //set the title and release
            movieNode.Title = titleRel.Substring(0, titleRel.Length - 7);
            // Expects the title to end in " (yyyy)": for "Movie (1994)" the title is "Movie" and
            // the release is "1994"; a shorter string throws.
            movieNode.Release = titleRel.Substring(titleRel.Length - 5, 4);

            //create the movie person collection
            movieNode.MoviePerson = new MoviePersonCollection();

            //isolate the cast list portion
            htmlPage = cast.Match(htmlPage).Value;
            // Only person links after "User Rating:" are taken; if that text is missing the
            // section is empty and no people are added.
            MatchCollection people = actorList.Matches(htmlPage);

            //create the people nodes
			MoviePersonType p;
			string pname;
			foreach (Match m in people)
			{
				p = new MoviePersonType();

				p.SourceID = DorderixRegEx.idNumber.Match(m.ToString()).ToString();
				pname = DorderixRegEx.tagRemove.Replace(m.ToString(), string.Empty);

				p.FirstName = pname;
				p.LastName = string.Empty;
				
				// Splits the name at the first space, the same way as the page owner's name.
				if(pname.IndexOf(" ") > 0)
				{
					p.FirstName = pname.Substring(0, pname.IndexOf(" "));
					p.LastName = pname.Substring(pname.IndexOf(" ") + 1);
				}

				movieNode.MoviePerson.Add(p);
			}

            return movieNode;
        }

        /// <summary>
        /// Isolates the birthdate portion of a person's IMDB page
        /// </summary>
        /// <param name="htmlNugget">the string containing the birthdate information</param>
        /// <returns>The parsed birthday data</returns>
        private DateTime parseBirthdate(string htmlNugget)
        {
            DateTime theDate;
            // Without a birth date section the result is DateTime's default value rather than a
            // parsed date.
            if (htmlNugget != string.Empty)
            {
                //regular expression for the birthdate
                Regex birthdateReg = new Regex(@"day=(?<day>\d+).*month=(?<month>[^""]*).*BornInYear\?(?<year>\d{4})", RegexOptions.Singleline|RegexOptions.IgnoreCase);
                Match birth = birthdateReg.Match(htmlNugget);
                // Builds text like "June 5, 1960", read with English month names whatever the
                // current culture; if the pattern fails, the empty groups make DateTime.Parse throw.
                theDate = DateTime.Parse(birth.Groups["month"].Value + " " + birth.Groups["day"].Value + ", " + birth.Groups["year"].Value, System.Globalization.CultureInfo.InvariantCulture);
            }
            else // no birthdate section, so the regex is not applied
            {
                theDate = new DateTime();
            }
            return theDate;
        }

        /// <summary>
        /// Reads a page.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns></returns>
        private string ReadAPage(Uri address)
        {
            string html = string.Empty;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                html = reader.ReadToEnd();

                // Records the path after redirects; the scrape methods read addressTail to build
                // the record's id.
                addressTail = response.ResponseUri.LocalPath;
            }

            return html;
        }
    }
}
