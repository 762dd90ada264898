/*
 * Contract for scrapers that fetch a movie or person by name and expose an output file name.
 */
using Dorderix.Schema;
using Dorderix.Serialization;
using System.Web;

namespace Dorderix.Scraping
{
    public interface IScraper
    {
        void ScrapeMoviePerson(string person);
        void ScrapeMovie(string movie);

        string FileName
        {
            get;
            set;
        }
    }
}
