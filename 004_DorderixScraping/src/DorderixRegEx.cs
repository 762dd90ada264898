/*
 * Holds shared static regexes for IMDb HTML that detect a search page, trim it around the first
 * result, extract tt/nm ids and the title element, and strip tags.
 */
using System.Text.RegularExpressions;

namespace Dorderix.Scraping
{
    public class DorderixRegEx
    {
        public static readonly Regex searchHeadRemove = new Regex(@".*A search for", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Greedy with Singleline, so everything from the second result row to the end of the page
        /// is dropped.
        /// </summary>
        public static readonly Regex searchTailRemove = new Regex(@"<tr><td valign=""top"" align=""right"">2.&#160;.*", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        public static readonly Regex searchCheck = new Regex(@"<title>IMDb.*search</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public static readonly Regex idNumber = new Regex(@"(tt|nm)\d*", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public static readonly Regex pageTitle = new Regex(@"<title>.*</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public static readonly Regex tagRemove = new Regex(@"<[^<>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    }
}
