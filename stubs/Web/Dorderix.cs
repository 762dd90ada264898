// The DORDERIX web-service stand-in: the catalogue's SOAP service can't be had here. It answers the
// client's GetPerson and GetMovie calls (SOAP 1.1, document/literal, bare) from the catalogue: the
// people whose names, or the films whose titles, hold the given text, each with their films or people.
using System.Xml.Linq;

static class Dorderix
{
	static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
	static readonly XNamespace Schema = "http://schemas.cinemacatalog.example/dorderix.xsd";
	static readonly XNamespace GetPerson = "http://schemas.cinemacatalog.example/GetPerson.xsd";
	static readonly XNamespace GetMovie = "http://schemas.cinemacatalog.example/GetMovie.xsd";

	public static void Map(WebApplication app, Catalogue catalogue)
	{
		app.MapPost("/dorderix", async (HttpContext context) =>
		{
			XDocument request = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
			string? Value(string name) => request.Descendants().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
			XElement response;
			// A request naming neither a person nor a title gets a bare HTTP 400 here, whereas
			// SOAP 1.1 has an error answered with a Fault element and status 500.
			if (Value("PersonName") is string name)
				response = new XElement(GetPerson + "GetPersonResponse",
					catalogue.FindPeople(name).Select(p => PersonXml(GetPerson + "Person", p, catalogue.FilmsOf(p).Select(f => FilmXml(Schema + "Movie", f, null)))));
			else if (Value("MovieTitle") is string title)
				response = new XElement(GetMovie + "GetMovieResponse",
					catalogue.FindFilms(title).Select(f => FilmXml(GetMovie + "Movie", f, catalogue.CastOf(f).Select(p => PersonXml(Schema + "MoviePerson", p, null)))));
			else
				return Results.BadRequest();
			var envelope = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", response)));
			return Results.Content(envelope.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
		});
	}

	static XElement PersonXml(XName element, Person person, IEnumerable<XElement>? movies)
	{
		int space = person.Name.IndexOf(' ');
		return new XElement(element,
			new XElement(Schema + "Source", "imdb"),
			new XElement(Schema + "SourceID", person.Id),
			new XElement(Schema + "FirstName", space > 0 ? person.Name[..space] : person.Name),
			new XElement(Schema + "LastName", space > 0 ? person.Name[(space + 1)..] : ""),
			new XElement(Schema + "BirthDate", person.Born.ToString("yyyy-MM-dd")),
			movies);
	}

	static XElement FilmXml(XName element, Film film, IEnumerable<XElement>? people) =>
		new XElement(element,
			new XElement(Schema + "Source", "imdb"),
			new XElement(Schema + "SourceID", film.Id),
			new XElement(Schema + "Title", film.Title),
			new XElement(Schema + "Release", film.Year),
			people);
}
