/*
 * Dialog that reads a search term and, when Search is clicked or Enter pressed, has a new
 * ImdbScraper look up either a person or a movie, chosen by IsMovieSearch, then closes. The
 * scraper is left in the public myScrape field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dorderix.Scraping;

namespace Dorderix.UI
{
	public class Search : Form
	{
		private bool isMovieSearch = false;
		private Label label1;
		private TextBox searchTerm;
		private Button goSearch;
		public IScraper myScrape;

		public bool IsMovieSearch 
		{
			get { return (isMovieSearch); }
			set { isMovieSearch = value; }
		}

		private Button cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Search()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose( disposing );
		}
        
		#region Windows Forms Designer generated code
        
		private void InitializeComponent()
		{
			this.searchTerm = new TextBox();
			this.label1 = new Label();
			this.goSearch = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();

			this.searchTerm.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			this.searchTerm.Location = new Point(80, 16);
			this.searchTerm.Name = "searchTerm";
			this.searchTerm.Size = new Size(216, 22);
			this.searchTerm.TabIndex = 0;
			this.searchTerm.Text = "";
			this.label1.Location = new Point(0, 16);
			this.label1.Name = "label1";
			this.label1.Size = new Size(80, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Search Term:";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			this.goSearch.DialogResult = DialogResult.OK;
			this.goSearch.FlatStyle = FlatStyle.Flat;
			this.goSearch.Location = new Point(144, 48);
			this.goSearch.Name = "goSearch";
			this.goSearch.TabIndex = 1;
			this.goSearch.Text = "Search";
			this.goSearch.Click += new EventHandler(this.goSearch_Click);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.FlatStyle = FlatStyle.Flat;
			this.cancelButton.Location = new Point(224, 48);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";		
			this.AcceptButton = this.goSearch;
			this.AutoScaleBaseSize = new Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(312, 86);
			this.Controls.Add(this.goSearch);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.searchTerm);
			this.Controls.Add(this.cancelButton);			
			this.Name = "Search";
			this.ShowInTaskbar=false;
			this.Text = "Search Online";			
			this.ResumeLayout(false);
		}
		#endregion
		
		private void goSearch_Click(object sender, EventArgs e)
		{
			myScrape = new ImdbScraper();			
			// The button is disabled before the scrape call runs, and the form closes only after
			// that call returns.
			goSearch.Enabled = false;
			if (!isMovieSearch)
			{				
				myScrape.ScrapeMoviePerson(searchTerm.Text);
			}
			else if (isMovieSearch)
			{
				myScrape.ScrapeMovie(searchTerm.Text);
			}
			this.Close();
		}

		/// <summary>
		/// Runs the same lookup on whatever scraper myScrape already holds, then re-enables Search.
		/// </summary>
		void GoScrape()
		{
			if (!isMovieSearch)
			{				
				myScrape.ScrapeMoviePerson(searchTerm.Text);
			}
			else if (isMovieSearch)
			{
				myScrape.ScrapeMovie(searchTerm.Text);
			}
			goSearch.Enabled = true;
		}

	}
}
