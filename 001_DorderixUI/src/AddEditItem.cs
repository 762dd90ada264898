/*
 * A modal dialog that edits one movie or one person record in place; which one depends on the
 * constructor that ran, and every handler branches on whether movie is null. ShowRecord copies the
 * record into the text fields and the birth-date picker, which stays hidden for movies. OK writes
 * the fields back into the same object the caller passed, and Cancel writes nothing. Search Online
 * opens the Search dialog, reads the chosen result back through the serializers by its file name,
 * overwrites the record's fields and shows them again.
 */
using Dorderix.Schema;
using Dorderix.Serialization;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorderix.UI
{
	/// <summary>
	/// Adds or edits one movie or person. OK writes the fields into the record it was given;
	/// Cancel leaves the record as it was. Search Online looks the record up and copies the stored
	/// result into the record and the fields.
	/// </summary>
	public class AddEditItem : System.Windows.Forms.Form
	{
		/// <summary>
		/// Only the record given to the constructor is set. The branches test movie alone, so a
		/// person dialog relies on movie being null.
		/// </summary>
		private MovieType movie;
		private MoviePersonType person;

		private Label firstLabel;
		private Label secondLabel;
		private Label birthDateLabel;
		private TextBox firstField;
		private TextBox secondField;
		private DateTimePicker birthDate;
		private Button searchOnline;
		private Button okButton;
		private Button cancelButton;

		public AddEditItem(MovieType movie)
		{
			InitializeComponent();

			this.movie = movie;
			firstLabel.Text = "Title:";
			secondLabel.Text = "Year:";
			birthDateLabel.Hide();
			birthDate.Hide();

			ShowRecord();
		}

		public AddEditItem(MoviePersonType person)
		{
			InitializeComponent();

			this.person = person;
			firstLabel.Text = "First Name:";
			secondLabel.Text = "Last Name:";

			ShowRecord();
		}

		private void InitializeComponent()
		{
			this.firstLabel = new System.Windows.Forms.Label();
			this.secondLabel = new System.Windows.Forms.Label();
			this.birthDateLabel = new System.Windows.Forms.Label();
			this.firstField = new System.Windows.Forms.TextBox();
			this.secondField = new System.Windows.Forms.TextBox();
			this.birthDate = new System.Windows.Forms.DateTimePicker();
			this.searchOnline = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labels
			// 
			this.firstLabel.Location = new System.Drawing.Point(8, 16);
			this.firstLabel.Size = new System.Drawing.Size(80, 20);
			this.secondLabel.Location = new System.Drawing.Point(8, 44);
			this.secondLabel.Size = new System.Drawing.Size(80, 20);
			this.birthDateLabel.Location = new System.Drawing.Point(8, 72);
			this.birthDateLabel.Size = new System.Drawing.Size(80, 20);
			this.birthDateLabel.Text = "Birthdate:";
			// 
			// fields
			// 
			this.firstField.Location = new System.Drawing.Point(96, 16);
			this.firstField.Name = "firstField";
			this.firstField.Size = new System.Drawing.Size(232, 20);
			this.firstField.TabIndex = 0;
			this.secondField.Location = new System.Drawing.Point(96, 44);
			this.secondField.Name = "secondField";
			this.secondField.Size = new System.Drawing.Size(232, 20);
			this.secondField.TabIndex = 1;
			this.birthDate.Location = new System.Drawing.Point(96, 72);
			this.birthDate.Name = "birthDate";
			this.birthDate.ShowCheckBox = true;
			this.birthDate.Size = new System.Drawing.Size(232, 20);
			this.birthDate.TabIndex = 2;
			// 
			// searchOnline
			// 
			this.searchOnline.Location = new System.Drawing.Point(8, 108);
			this.searchOnline.Name = "searchOnline";
			this.searchOnline.Size = new System.Drawing.Size(96, 23);
			this.searchOnline.TabIndex = 3;
			this.searchOnline.Text = "Search Online...";
			this.searchOnline.Click += new System.EventHandler(this.searchOnline_Click);
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(172, 108);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(253, 108);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			// 
			// AddEditItem
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(340, 142);
			this.Controls.Add(this.firstLabel);
			this.Controls.Add(this.secondLabel);
			this.Controls.Add(this.birthDateLabel);
			this.Controls.Add(this.firstField);
			this.Controls.Add(this.secondField);
			this.Controls.Add(this.birthDate);
			this.Controls.Add(this.searchOnline);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddEditItem";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		private void ShowRecord()
		{
			if(movie != null)
			{
				firstField.Text = movie.Title;
				secondField.Text = movie.Release;
			}
			else
			{
				firstField.Text = person.FirstName;
				secondField.Text = person.LastName;
				// As in PersonSerializer, a date before 1800 stands for no birth date.
				birthDate.Checked = person.BirthDate.Year > 1800;
				if(birthDate.Checked)
					birthDate.Value = person.BirthDate;
			}
		}

		private void searchOnline_Click(object sender, EventArgs e)
		{
			Search search = new Search();
			search.IsMovieSearch = movie != null;

			// myScrape stays null after Cancel; FileName is the source id of the stored record.
			if(search.ShowDialog() != DialogResult.OK || search.myScrape == null)
				return;

			if(movie != null)
			{
				MovieType found = MovieSerializer.Deserialize(SourceType.imdb, search.myScrape.FileName);
				movie.Source = found.Source;
				movie.SourceID = found.SourceID;
				movie.Title = found.Title;
				movie.Release = found.Release;
				movie.MoviePerson = found.MoviePerson;
			}
			else
			{
				MoviePersonType found = PersonSerializer.Deserialize(SourceType.imdb, search.myScrape.FileName);
				person.Source = found.Source;
				person.SourceID = found.SourceID;
				person.FirstName = found.FirstName;
				person.LastName = found.LastName;
				person.BirthDate = found.BirthDate;
				person.Movie = found.Movie;
			}

			ShowRecord();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if(movie != null)
			{
				movie.Title = firstField.Text;
				movie.Release = secondField.Text;
			}
			else
			{
				person.FirstName = firstField.Text;
				person.LastName = secondField.Text;
				// An unchecked picker stores DateTime's default, year 1, which ShowRecord and
				// DetailPanel read as no birth date because it falls before 1800.
				person.BirthDate = birthDate.Checked ? birthDate.Value.Date : new DateTime();
			}
		}
	}
}
