using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Dorderix.Schema
{
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="DORDERIX", Namespace="http://schemas.cinemacatalog.example/dorderix.wsdl")]
	public class DORDERIX : System.Web.Services.Protocols.SoapHttpClientProtocol {
		public DORDERIX() {
			// When the key is missing, Url keeps whatever value the base class already holds.
			string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["webserviceurl"];
			if ((urlSetting != null)) {
				this.Url = urlSetting;
			}
		}
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[return: System.Xml.Serialization.XmlArrayItemAttribute("Person", Namespace="http://schemas.cinemacatalog.example/GetPerson.xsd", IsNullable=false)]
		[return: System.Xml.Serialization.XmlArrayAttribute("GetPersonResponse", Namespace="http://schemas.cinemacatalog.example/GetPerson.xsd")]
		public MoviePersonType[] GetPerson([System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.cinemacatalog.example/GetPerson.xsd")] GetPersonRequestType GetPersonRequest) {
			// With Bare style the response body is the single return value, so results[0] holds
			// the whole array.
			object[] results = this.Invoke("GetPerson", new object[] {
						GetPersonRequest});
			return ((MoviePersonType[])(results[0]));
		}
		
		public System.IAsyncResult BeginGetPerson(GetPersonRequestType GetPersonRequest, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetPerson", new object[] {
						GetPersonRequest}, callback, asyncState);
		}
		
		/// <summary>
		/// Pass only the IAsyncResult returned by BeginGetPerson.
		/// </summary>
		public MoviePersonType[] EndGetPerson(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((MoviePersonType[])(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[return: System.Xml.Serialization.XmlArrayItemAttribute("Movie", Namespace="http://schemas.cinemacatalog.example/GetMovie.xsd", IsNullable=false)]
		[return: System.Xml.Serialization.XmlArrayAttribute("GetMovieResponse", Namespace="http://schemas.cinemacatalog.example/GetMovie.xsd")]
		public MovieType[] GetMovie([System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.cinemacatalog.example/GetMovie.xsd")] GetMovieRequestType GetMovieRequest) {
			object[] results = this.Invoke("GetMovie", new object[] {
						GetMovieRequest});
			return ((MovieType[])(results[0]));
		}
		
		public System.IAsyncResult BeginGetMovie(GetMovieRequestType GetMovieRequest, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetMovie", new object[] {
						GetMovieRequest}, callback, asyncState);
		}
		
		public MovieType[] EndGetMovie(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((MovieType[])(results[0]));
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.cinemacatalog.example/GetPerson.xsd")]
	public class GetPersonRequestType {
		public string PersonName;
	}

	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.cinemacatalog.example/GetMovie.xsd")]
	public class GetMovieRequestType {
		public string MovieTitle;
	}

	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.cinemacatalog.example/dorderix.xsd")]
	public class MovieType {
		public SourceType Source;
		public string SourceID;
		public string Title;

		/// <summary>
		/// A null value is written as xsi:nil rather than being left out.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType="gYear", IsNullable=true)]
		public string Release;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public MoviePersonCollection MoviePerson;

		/// <summary>
		/// The people as they travel in the web service's messages, one MoviePerson element each;
		/// XmlSerializer can't write the Hashtable-based collection itself.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("MoviePerson")]
		public MoviePersonType[] MoviePersonList
		{
			get { return MoviePerson == null ? null : (MoviePersonType[]) new ArrayList(MoviePerson.Values).ToArray(typeof(MoviePersonType)); }
			set
			{
				MoviePerson = new MoviePersonCollection();
				if(value != null) foreach(MoviePersonType person in value) MoviePerson.Add(person);
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.cinemacatalog.example/dorderix.xsd")]
	public class MoviePersonType {
		public SourceType Source;
		public string SourceID;
		public string FirstName;
	
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string LastName;
		
		/// <summary>
		/// If the element is absent, the field keeps default(DateTime) because DateTime cannot be
		/// null.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime BirthDate;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public MovieCollection Movie;

		/// <summary>
		/// The movies as they travel in the web service's messages, one Movie element each.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("Movie")]
		public MovieType[] MovieList
		{
			get { return Movie == null ? null : (MovieType[]) new ArrayList(Movie.Values).ToArray(typeof(MovieType)); }
			set
			{
				Movie = new MovieCollection();
				if(value != null) foreach(MovieType movie in value) Movie.Add(movie);
			}
		}

		public string WholeName
		{
			get
			{
				string result = null;

				// With FirstName null and LastName "Smith", the result is " Smith" with a leading
				// space, because null + " " gives " ". If both are null, the result is null.
				if (FirstName != null) result = FirstName;
				if (LastName != null) result = result + " " + LastName;

				return result;
			}
		}
	}

	/// <summary>
	/// A collection of Movie objects.
	/// </summary>
	public class MovieCollection:Hashtable
	{
		/// <summary>
		/// Add a Movie to the collection if it isn't in there already.  No
		/// error is thrown if the Movie is already in the collection.
		/// </summary>
		/// <param name="newMovie">The Movie to add.</param>
		public void Add(MovieType newMovie)
		{
			// The key is SourceID alone. A null SourceID makes Hashtable.Contains throw
			// ArgumentNullException, and a later movie with an existing SourceID is silently
			// dropped, so the first one is kept.
			if(!base.Contains(newMovie.SourceID) )
			{
				base.Add(newMovie.SourceID,newMovie);
			}
		}
	
		/// <summary>
		/// Gets a Movie from the collection by its SourceID.
		/// </summary>
		/// <remarks>
		/// This property is just syntactic sugar on top of the default
		/// Hashtable indexor.
		/// </remarks>
		public MovieType this[string index]
		{
			// Returns null when the key is absent, since the Hashtable indexer does not throw.
			get { return (MovieType)base[index]; }
			// Unlike Add, this replaces any entry under the same key without checking.
			set { base[index] = value; }
		}
	}

	/// <summary>
	/// A collection of movie persons.
	/// </summary>
	public class MoviePersonCollection:Hashtable
	{
		/// <summary>
		/// Add a MoviePerson to the collection if it isn't in there already.  No
		/// error is thrown if the MoviePerson is already in the collection.
		/// </summary>
		/// <param name="newMoviePerson">The MoviePerson to add.</param>
		public void Add(MoviePersonType newMoviePerson)
		{
			// The key is SourceID alone. A null SourceID makes Hashtable.Contains throw, and a
			// duplicate SourceID is ignored, so the first person added is kept.
			if(!base.Contains(newMoviePerson.SourceID) )
			{
				base.Add(newMoviePerson.SourceID,newMoviePerson);
			}
		}
	
		/// <summary>
		/// Gets a MoviePerson from the collection by its SourceID.
		/// </summary>
		/// <remarks>
		/// This property is just syntactic sugar on top of the default
		/// Hashtable indexor.
		/// </remarks>
		public MoviePersonType this[string index]
		{
			// Returns null when the key is absent.
			get { return (MoviePersonType)base[index]; }
			set { base[index] = value; }
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.cinemacatalog.example/dorderix.xsd")]
	public enum SourceType {
		imdb,
		amazon,
		local
	}
}
