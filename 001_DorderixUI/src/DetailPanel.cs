/*
 * A docked control that fills a header label with one record's fields and a sorted list with its
 * linked records. Each Display call clears the list, refills it and shows the panel. A birth year
 * of 1800 or earlier shows as a blank date.
 */
using Dorderix.Schema;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorderix.UI
{
	/// <summary>
	/// Shows the movie or person selected in the main window, with the people or movies linked
	/// to it.
	/// </summary>
	public class DetailPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The label has mnemonics turned off, so an ampersand in a title such as Salt &amp; Ember
		/// is shown as written instead of underlining the next letter.
		/// </summary>
		private Label detailText;
		private ListBox linkedList;

		public DetailPanel()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.detailText = new System.Windows.Forms.Label();
			this.linkedList = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// detailText
			// 
			this.detailText.Dock = System.Windows.Forms.DockStyle.Top;
			this.detailText.Name = "detailText";
			this.detailText.Size = new System.Drawing.Size(328, 80);
			this.detailText.TabIndex = 0;
			this.detailText.UseMnemonic = false;
			// 
			// linkedList
			// 
			this.linkedList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.linkedList.IntegralHeight = false;
			this.linkedList.Name = "linkedList";
			this.linkedList.Sorted = true;
			this.linkedList.TabIndex = 1;
			// 
			// DetailPanel
			// 
			this.Controls.Add(this.linkedList);
			this.Controls.Add(this.detailText);
			this.Name = "DetailPanel";
			this.ResumeLayout(false);
		}

		public void DisplayMovieDetails(MovieType movie)
		{
			detailText.Text = movie.Title + Environment.NewLine + "Year: " + movie.Release + Environment.NewLine
				+ "Source ID: " + movie.SourceID + Environment.NewLine + Environment.NewLine + "People:";

			linkedList.Items.Clear();
			if(movie.MoviePerson != null)
			{
				foreach(MoviePersonType person in movie.MoviePerson.Values)
				{
					linkedList.Items.Add(person.WholeName);
				}
			}

			Show();
		}

		public void DisplayPersonDetails(MoviePersonType person)
		{
			detailText.Text = person.WholeName + Environment.NewLine + "Born: " + (person.BirthDate.Year > 1800 ? person.BirthDate.ToShortDateString() : String.Empty) + Environment.NewLine
				+ "Source ID: " + person.SourceID + Environment.NewLine + Environment.NewLine + "Movies:";

			linkedList.Items.Clear();
			if(person.Movie != null)
			{
				foreach(MovieType movie in person.Movie.Values)
				{
					linkedList.Items.Add(movie.Title + " (" + movie.Release + ")");
				}
			}

			Show();
		}
	}
}
