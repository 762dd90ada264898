// Stand-ins for hosts that can't be had here, for this machine only, answering from catalogue.json:
// IMDb's pages for the scraper (Imdb.cs) and the DORDERIX web service (Dorderix.cs). Usage: Web PORT
using System.Text.Json;

var catalogue = JsonSerializer.Deserialize<Catalogue>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "catalogue.json")),
	new JsonSerializerOptions { PropertyNameCaseInsensitive = true })!;
var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
var app = builder.Build();
app.Urls.Add("http://127.0.0.1:" + args[0]);
Imdb.Map(app, catalogue);
Dorderix.Map(app, catalogue);
Console.WriteLine("web stand-ins listening on 127.0.0.1:" + args[0]);
app.Run();

record Film(string Id, string Title, string Year, string[] Cast);
record Person(string Id, string Name, DateTime Born);

record Catalogue(Film[] Films, Person[] People)
{
	public IEnumerable<Film> FindFilms(string term) => Films.Where(f => f.Title.Contains(term, StringComparison.OrdinalIgnoreCase));
	public IEnumerable<Person> FindPeople(string term) => People.Where(p => p.Name.Contains(term, StringComparison.OrdinalIgnoreCase));
	public IEnumerable<Person> CastOf(Film film) => film.Cast.Select(id => People.First(p => p.Id == id));
	public IEnumerable<Film> FilmsOf(Person person) => Films.Where(f => f.Cast.Contains(person.Id));
}
