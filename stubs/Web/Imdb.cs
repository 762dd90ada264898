// The IMDb stand-in: the scraper's http://www.imdb.com can't be had here. It renders search results,
// title pages and name pages from the catalogue in the shapes that ImdbScraper and DorderixRegEx read.
// The scraper reaches it through the http_proxy setting, so its requests carry the absolute
// www.imdb.com address, which Kestrel takes as an ordinary path.
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

static class Imdb
{
	public static void Map(WebApplication app, Catalogue catalogue)
	{
		// /find?tt=on;mx=5;q=TERM looks up films, /find?nm=on;mx=5;q=TERM people.
		app.MapGet("/find", (HttpContext context) =>
		{
			string query = context.Request.QueryString.Value ?? "";
			string term = WebUtility.UrlDecode(Regex.Match(query, @"[?;&]q=([^;&]*)").Groups[1].Value);
			bool films = query.Contains("tt=on");
			var hits = films
				? catalogue.FindFilms(term).Select(f => (Link: "/title/" + f.Id + "/", Text: f.Title + " (" + f.Year + ")")).ToList()
				: catalogue.FindPeople(term).Select(p => (Link: "/name/" + p.Id + "/", Text: p.Name)).ToList();
			if (hits.Count == 1) return Results.Redirect("http://www.imdb.com" + hits[0].Link);

			var page = new StringBuilder("<html><head><title>IMDb " + (films ? "Title" : "Name") + " Search</title></head><body>");
			page.Append("<p>A search for &quot;" + E(term) + "&quot; found " + hits.Count + " results:</p><table>");
			for (int i = 0; i < hits.Count; i++)
				page.Append("<tr><td valign=\"top\" align=\"right\">" + (i + 1) + ".&#160;</td><td><a href=\"" + hits[i].Link + "\">" + E(hits[i].Text) + "</a></td></tr>");
			return Html(page.Append("</table></body></html>"));
		});

		// The site's home page, which holds no record.
		app.MapGet("/", () => Html(new StringBuilder("<html><head><title>IMDb</title></head><body><p>Movies and people</p></body></html>")));

		app.MapGet("/title/{id}", (string id) =>
		{
			Film? film = catalogue.Films.FirstOrDefault(f => f.Id == id);
			if (film == null) return Results.NotFound();
			var page = new StringBuilder("<html><head><title>" + E(film.Title) + " (" + film.Year + ")</title></head><body>");
			page.Append("<p>User Rating: 7.0/10</p><h2>Cast</h2><ul>");
			foreach (Person person in catalogue.CastOf(film))
				page.Append("<li><a href=\"/name/" + person.Id + "/\">" + E(person.Name) + "</a></li>");
			return Html(page.Append("</ul></body></html>"));
		});

		app.MapGet("/name/{id}", (string id) =>
		{
			Person? person = catalogue.People.FirstOrDefault(p => p.Id == id);
			if (person == null) return Results.NotFound();
			var page = new StringBuilder("<html><head><title>" + E(person.Name) + "</title></head><body>");
			page.Append("<h5>Date of birth (location)</h5><a href=\"/OnThisDay?day=" + person.Born.Day + "&amp;month=" + person.Born.ToString("MMMM", CultureInfo.InvariantCulture)
				+ "\">" + person.Born.ToString("d MMMM", CultureInfo.InvariantCulture) + "</a> <a href=\"/BornInYear?" + person.Born.Year + "\">" + person.Born.Year + "</a>");
			page.Append("<h2>Filmography as Actor</h2><ol>");
			foreach (Film film in catalogue.FilmsOf(person))
				page.Append("<li><a href=\"/title/" + film.Id + "/\">" + E(film.Title) + " (" + film.Year + ")</a></li>");
			return Html(page.Append("</ol></body></html>"));
		});
	}

	static string E(string text) => WebUtility.HtmlEncode(text);

	static IResult Html(StringBuilder page) => Results.Content(page.ToString(), "text/html; charset=utf-8");
}
