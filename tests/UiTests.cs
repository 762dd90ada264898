/*
 * Drives the Windows Forms parts without a user. The detail panel is filled directly. Modal
 * AddEditItem dialogs are answered by code that types into their firstField and secondField boxes
 * and clicks a button. Answer handles dialogs the test opens itself, and AnswerOpened handles
 * dialogs the main form opens.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorderix.Schema;
using Dorderix.UI;
using Xunit;

// The serializers share one static connection, as the program does on its one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dorderix.Tests
{
	public class UiTests
	{
		[Fact]
		public void DetailPanelShowsMovieWithPeopleAndPersonWithMovies()
		{
			MovieType movie = new MovieType { Source = SourceType.local, SourceID = "tt1", Title = "Alpha", Release = "1999", MoviePerson = new MoviePersonCollection() };
			MoviePersonType person = new MoviePersonType { SourceID = "nm1", FirstName = "Ann", LastName = "Lee", BirthDate = new DateTime(1960, 6, 5), Movie = new MovieCollection() };
			movie.MoviePerson.Add(person);
			// Linked both ways so each detail view has one entry to list.
			person.Movie.Add(movie);

			DetailPanel panel = new DetailPanel();
			// Hidden first so the Visible check proves that displaying details shows the panel.
			panel.Hide();
			panel.DisplayMovieDetails(movie);
			Assert.True(panel.Visible);
			Assert.Contains("Alpha", panel.Controls.OfType<Label>().Single().Text);
			Assert.Equal(new object[] { "Ann Lee" }, panel.Controls.OfType<ListBox>().Single().Items.Cast<object>());

			panel.DisplayPersonDetails(person);
			Assert.Contains("Ann Lee", panel.Controls.OfType<Label>().Single().Text);
			// A person's movies are listed as "Title (Release)".
			Assert.Equal(new object[] { "Alpha (1999)" }, panel.Controls.OfType<ListBox>().Single().Items.Cast<object>());
		}

		static DialogResult Answer(Form dialog, string first, string second, string button)
		{
			// Runs once the dialog is on screen inside ShowDialog's modal loop, so the click
			// closes it and ShowDialog returns that button's result.
			dialog.Shown += delegate
			{
				dialog.Controls["firstField"].Text = first;
				dialog.Controls["secondField"].Text = second;
				((Button) dialog.Controls[button]).PerformClick();
			};
			return dialog.ShowDialog();
		}

		// Runs open, answering with OK the Add or Edit dialog that it opens.
		static void AnswerOpened(string first, string second, Action open)
		{
			EventHandler answer = delegate
			{
				AddEditItem dialog = Application.OpenForms.OfType<AddEditItem>().FirstOrDefault(f => f.Visible);
				// Idle fires before the dialog opens and can fire again after OK is clicked but
				// before the dialog closes, so both cases are skipped.
				if(dialog == null || dialog.DialogResult == DialogResult.OK) return;
				dialog.Controls["firstField"].Text = first;
				dialog.Controls["secondField"].Text = second;
				((Button) dialog.Controls["okButton"]).PerformClick();
			};
			// Hooked before open because open returns only after the modal dialog has closed.
			Application.Idle += answer;
			try
			{
				open();
			}
			finally
			{
				// Unhooked so the handler cannot answer dialogs in later tests.
				Application.Idle -= answer;
			}
		}

		[Fact]
		public void FileNewAddsAMovieAndADoubleClickEditsIt()
		{
			using(DorderixUi form = new DorderixUi())
			{
				form.Show();
				ListView movies = (ListView) form.Controls.Find("movieList", true)[0];
				// The first item of the first menu is taken as File > New.
				AnswerOpened("Brand New", "2020", () => form.Menu.MenuItems[0].MenuItems[0].PerformClick());
				// The edit acts on the selected item, so the new movie must be selected first.
				movies.Items.Cast<ListViewItem>().Single(i => i.Text == "Brand New").Selected = true;

				// OnDoubleClick is protected, so it is invoked through reflection to raise
				// DoubleClick as a user would.
				AnswerOpened("Renamed", "2021", () => typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(movies, new object[] { EventArgs.Empty }));
				Assert.Equal("2021", movies.Items.Cast<ListViewItem>().Single(i => i.Text == "Renamed").SubItems[1].Text);
				// The edit changes the existing row rather than adding another.
				Assert.DoesNotContain(movies.Items.Cast<ListViewItem>(), i => i.Text == "Brand New");
			}
		}

		[Fact]
		public void AddEditItemWritesFieldsOnOkAndLeavesRecordOnCancel()
		{
			MovieType movie = new MovieType { SourceID = "tt1", Title = "Old", Release = "1990" };
			Assert.Equal(DialogResult.Cancel, Answer(new AddEditItem(movie), "New", "2001", "cancelButton"));
			Assert.Equal("Old", movie.Title);
			Assert.Equal(DialogResult.OK, Answer(new AddEditItem(movie), "New", "2001", "okButton"));
			Assert.Equal("New", movie.Title);
			Assert.Equal("2001", movie.Release);

			MoviePersonType person = new MoviePersonType { SourceID = "nm1", FirstName = "Ann", LastName = "Lee", BirthDate = new DateTime(1960, 6, 5) };
			// For a person the two fields are first and last name, and the birth date is left as
			// it was.
			Assert.Equal(DialogResult.OK, Answer(new AddEditItem(person), "Bo", "Ray", "okButton"));
			Assert.Equal("Bo Ray", person.WholeName);
			Assert.Equal(new DateTime(1960, 6, 5), person.BirthDate);
		}
	}
}
