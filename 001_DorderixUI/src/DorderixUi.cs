/*
 * Runs the main window of a movie and people catalogue: at start-up it loads every movie and
 * person row from SQL Server, rebuilds each record through its serializer, and stores them in two
 * collections keyed by the SourceID string. PopulateLists copies those collections into two list
 * views that share one spot, and the View buttons swap which one is shown. The buttons' captions
 * double as the current mode, and the add/edit handler reads that mode to work on movies or
 * people. Selecting a row looks the record up by the hidden SourceID sub-item and shows it in a
 * detail panel built in code.
 */
using Dorderix.Schema;
using Dorderix.Serialization;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Dorderix.UI
{
	public class DorderixUi : System.Windows.Forms.Form
	{
		#region Constructor and Destructor

		public DorderixUi()
		{
			InitializeComponent();

			// The detail panel is created here rather than in InitializeComponent, so the layout
			// has to be set by hand; it sits to the right of the splitter and stretches on all
			// four sides.
			detailPanel                 = new DetailPanel();
			detailPanel.Anchor          = ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
											| System.Windows.Forms.AnchorStyles.Left ) 
											| System.Windows.Forms.AnchorStyles.Right );
			detailPanel.BackColor       = System.Drawing.SystemColors.Window;
			detailPanel.BorderStyle     = System.Windows.Forms.BorderStyle.Fixed3D;
			detailPanel.Location        = new System.Drawing.Point(300, 4);
			detailPanel.Name            = "detailPanel";
			detailPanel.Size            = new System.Drawing.Size(328, 403);
			detailPanel.TabIndex        = 1;

			Controls.Add(detailPanel);
			// Both lists occupy the same place in listPanel, so hiding peopleList makes the movie
			// list the start-up view, matching the captions the designer gave the buttons.
			peopleList.Hide();

			// PopulateCollections must run before PopulateLists, which reads the collections.
			// BeginUpdate/EndUpdate hold back redraws of the movie list while it fills.
			movieList.BeginUpdate();

			PopulateCollections();
			PopulateLists();
			SetDefaults();

			movieList.EndUpdate();
		}

		/// <summary>
		/// components stays null unless designer-made components are added, hence the null check.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuFileNew = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuFileExit = new System.Windows.Forms.MenuItem();
			this.menuEdit = new System.Windows.Forms.MenuItem();
			this.menuEditCut = new System.Windows.Forms.MenuItem();
			this.menuEditCopy = new System.Windows.Forms.MenuItem();
			this.menuEditPaste = new System.Windows.Forms.MenuItem();
			this.menuView = new System.Windows.Forms.MenuItem();
			this.menuViewMovieList = new System.Windows.Forms.MenuItem();
			this.menuViewPersonList = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuHelpTopics = new System.Windows.Forms.MenuItem();
			this.menuHelpTips = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuHelpAbout = new System.Windows.Forms.MenuItem();
			this.controlPanel = new System.Windows.Forms.Panel();
			this.displayPeople = new System.Windows.Forms.Button();
			this.displayMovies = new System.Windows.Forms.Button();
			this.editItem = new System.Windows.Forms.Button();
			this.addItem = new System.Windows.Forms.Button();
			this.deleteItem = new System.Windows.Forms.Button();
			this.exitButton = new System.Windows.Forms.Button();
			this.listPanel = new System.Windows.Forms.Panel();
			this.movieList = new System.Windows.Forms.ListView();
			this.titleColumn = new System.Windows.Forms.ColumnHeader();
			this.yearColumn = new System.Windows.Forms.ColumnHeader();
			this.peopleList = new System.Windows.Forms.ListView();
			this.nameColumn = new System.Windows.Forms.ColumnHeader();
			this.birthDateColumn = new System.Windows.Forms.ColumnHeader();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.controlPanel.SuspendLayout();
			this.listPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuFile,
																					 this.menuEdit,
																					 this.menuView,
																					 this.menuHelp});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuFileNew,
																					 this.menuItem5,
																					 this.menuFileExit});
			this.menuFile.Text = "File";
			// 
			// menuFileNew
			// 
			this.menuFileNew.Index = 0;
			this.menuFileNew.Text = "&New";
			this.menuFileNew.Click += new System.EventHandler(this.addEditItem_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 1;
			this.menuItem5.Text = "-";
			// 
			// menuFileExit
			// 
			this.menuFileExit.Index = 2;
			this.menuFileExit.Text = "E&xit";
			this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
			// 
			// menuEdit
			// 
			this.menuEdit.Index = 1;
			this.menuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuEditCut,
																					 this.menuEditCopy,
																					 this.menuEditPaste});
			this.menuEdit.Text = "Edit";
			// 
			// menuEditCut
			// 
			this.menuEditCut.Index = 0;
			this.menuEditCut.Text = "Cu&t";
			this.menuEditCut.Click += new System.EventHandler(this.DefaultMenuClick);
			// 
			// menuEditCopy
			// 
			this.menuEditCopy.Index = 1;
			this.menuEditCopy.Text = "&Copy";
			this.menuEditCopy.Click += new System.EventHandler(this.DefaultMenuClick);
			// 
			// menuEditPaste
			// 
			this.menuEditPaste.Index = 2;
			this.menuEditPaste.Text = "&Paste";
			this.menuEditPaste.Click += new System.EventHandler(this.DefaultMenuClick);
			// 
			// menuView
			// 
			this.menuView.Index = 2;
			this.menuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuViewMovieList,
																					 this.menuViewPersonList});
			this.menuView.Text = "&View";
			// 
			// menuViewMovieList
			// 
			this.menuViewMovieList.Index = 0;
			this.menuViewMovieList.Text = "&Movie List";
			this.menuViewMovieList.Click += new System.EventHandler(this.displayMovies_Click);
			// 
			// menuViewPersonList
			// 
			this.menuViewPersonList.Index = 1;
			this.menuViewPersonList.Text = "&Person List";
			this.menuViewPersonList.Click += new System.EventHandler(this.displayPeople_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 3;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuHelpTopics,
																					 this.menuHelpTips,
																					 this.menuItem2,
																					 this.menuHelpAbout});
			this.menuHelp.Text = "&Help";
			// 
			// menuHelpTopics
			// 
			this.menuHelpTopics.Index = 0;
			this.menuHelpTopics.Text = "&Help Topics";
			this.menuHelpTopics.Click += new System.EventHandler(this.menuHelpTopics_Click);
			// 
			// menuHelpTips
			// 
			this.menuHelpTips.Index = 1;
			this.menuHelpTips.Text = "Hints and &Tips Online...";
			this.menuHelpTips.Click += new System.EventHandler(this.menuHelpTips_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "-";
			// 
			// menuHelpAbout
			// 
			this.menuHelpAbout.Index = 3;
			this.menuHelpAbout.Text = "&About For the Love of Movies";
			this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
			// 
			// controlPanel
			// 
			this.controlPanel.BackColor = System.Drawing.SystemColors.Control;
			this.controlPanel.Controls.Add(this.displayPeople);
			this.controlPanel.Controls.Add(this.displayMovies);
			this.controlPanel.Controls.Add(this.editItem);
			this.controlPanel.Controls.Add(this.addItem);
			this.controlPanel.Controls.Add(this.deleteItem);
			this.controlPanel.Controls.Add(this.exitButton);
			this.controlPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.controlPanel.Location = new System.Drawing.Point(0, 0);
			this.controlPanel.Name = "controlPanel";
			this.controlPanel.Size = new System.Drawing.Size(72, 411);
			this.controlPanel.TabIndex = 0;
			// 
			// displayPeople
			// 
			this.displayPeople.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.displayPeople.Location = new System.Drawing.Point(2, 44);
			this.displayPeople.Name = "displayPeople";
			this.displayPeople.Size = new System.Drawing.Size(68, 40);
			this.displayPeople.TabIndex = 1;
			this.displayPeople.Text = "List People";
			this.displayPeople.Click += new System.EventHandler(this.displayPeople_Click);
			// 
			// displayMovies
			// 
			this.displayMovies.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.displayMovies.Location = new System.Drawing.Point(2, 2);
			this.displayMovies.Name = "displayMovies";
			this.displayMovies.Size = new System.Drawing.Size(68, 40);
			this.displayMovies.TabIndex = 0;
			this.displayMovies.Text = "List Movies";
			this.displayMovies.Click += new System.EventHandler(this.displayMovies_Click);
			// 
			// editItem
			// 
			this.editItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.editItem.Location = new System.Drawing.Point(2, 136);
			this.editItem.Name = "editItem";
			this.editItem.Size = new System.Drawing.Size(68, 40);
			this.editItem.TabIndex = 2;
			this.editItem.Text = "Edit Movie";
			this.editItem.Click += new System.EventHandler(this.addEditItem_Click);
			// 
			// addItem
			// 
			this.addItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addItem.Location = new System.Drawing.Point(2, 178);
			this.addItem.Name = "addItem";
			this.addItem.Size = new System.Drawing.Size(68, 40);
			this.addItem.TabIndex = 3;
			this.addItem.Text = "Add Movie";
			this.addItem.Click += new System.EventHandler(this.addEditItem_Click);
			// 
			// deleteItem
			// 
			this.deleteItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteItem.Location = new System.Drawing.Point(2, 220);
			this.deleteItem.Name = "deleteItem";
			this.deleteItem.Size = new System.Drawing.Size(68, 40);
			this.deleteItem.TabIndex = 4;
			this.deleteItem.Text = "Delete Movie";
			this.deleteItem.Click += new System.EventHandler(this.DefaultMenuClick);
			// 
			// exitButton
			// 
			this.exitButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.exitButton.Location = new System.Drawing.Point(2, 368);
			this.exitButton.Name = "exitButton";
			this.exitButton.Size = new System.Drawing.Size(68, 40);
			this.exitButton.TabIndex = 4;
			this.exitButton.Text = "Exit";
			this.exitButton.Click += new System.EventHandler(this.menuFileExit_Click);
			// 
			// listPanel
			// 
			this.listPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.listPanel.Controls.Add(this.movieList);
			this.listPanel.Controls.Add(this.peopleList);
			this.listPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.listPanel.Location = new System.Drawing.Point(72, 0);
			this.listPanel.Name = "listPanel";
			this.listPanel.Size = new System.Drawing.Size(224, 411);
			this.listPanel.TabIndex = 0;
			// 
			// movieList
			// 
			this.movieList.AllowColumnReorder = true;
			this.movieList.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.movieList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.titleColumn,
																						this.yearColumn});
			this.movieList.FullRowSelect = true;
			this.movieList.GridLines = true;
			this.movieList.Location = new System.Drawing.Point(0, 0);
			this.movieList.MultiSelect = false;
			this.movieList.Name = "movieList";
			this.movieList.Size = new System.Drawing.Size(225, 411);
			this.movieList.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.movieList.TabIndex = 1;
			this.movieList.View = System.Windows.Forms.View.Details;
			this.movieList.DoubleClick += new System.EventHandler(this.addEditItem_Click);
			this.movieList.SelectedIndexChanged += new System.EventHandler(this.currentList_SelectedIndexChanged);
			// 
			// titleColumn
			// 
			this.titleColumn.Text = "Title";
			this.titleColumn.Width = 176;
			// 
			// yearColumn
			// 
			this.yearColumn.Text = "Year";
			this.yearColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.yearColumn.Width = 40;
			// 
			// peopleList
			// 
			this.peopleList.AllowColumnReorder = true;
			this.peopleList.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.peopleList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.nameColumn,
																						 this.birthDateColumn});
			this.peopleList.FullRowSelect = true;
			this.peopleList.GridLines = true;
			this.peopleList.Location = new System.Drawing.Point(0, 0);
			this.peopleList.MultiSelect = false;
			this.peopleList.Name = "peopleList";
			this.peopleList.Size = new System.Drawing.Size(225, 411);
			this.peopleList.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.peopleList.TabIndex = 0;
			this.peopleList.View = System.Windows.Forms.View.Details;
			this.peopleList.SelectedIndexChanged += new System.EventHandler(this.currentList_SelectedIndexChanged);
			// 
			// nameColumn
			// 
			this.nameColumn.Text = "Name";
			this.nameColumn.Width = 150;
			// 
			// birthDateColumn
			// 
			this.birthDateColumn.Text = "Birthdate";
			this.birthDateColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.birthDateColumn.Width = 70;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(296, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 411);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 411);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(632, 22);
			this.statusBar.TabIndex = 3;
			this.statusBar.Text = "Current Status";
			// 
			// DorderixUi
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.ClientSize = new System.Drawing.Size(632, 433);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.listPanel);
			this.Controls.Add(this.controlPanel);
			this.Controls.Add(this.statusBar);
			this.Menu = this.mainMenu;
			this.Name = "DorderixUi";
			this.Text = "For the Love of Movies";
			this.controlPanel.ResumeLayout(false);
			this.listPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//The main entry point for the application.
		[STAThread]
		static void Main() 
		{
			// Main is marked STAThread because Windows Forms needs a single-threaded apartment.
			Application.EnableVisualStyles();
			Application.Run(new DorderixUi());
		}

		#region Private Methods

		private void currentList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Sub-item 2 holds the SourceID, the collection key: sub-item 0 is the item's own text
			// (the title or name), 1 is the year or birthdate, and 2 is added last in
			// PopulateLists without a column of its own.
			if(sender.Equals(movieList) && movieList.SelectedItems.Count > 0)
			{
				detailPanel.DisplayMovieDetails(movieCollection[movieList.SelectedItems[0].SubItems[2].Text]);
			}
			else if(sender.Equals(peopleList) && peopleList.SelectedItems.Count > 0)
			{
				detailPanel.DisplayPersonDetails(moviePersonCollection[peopleList.SelectedItems[0].SubItems[2].Text]);
			}
			else
			{
				// A SelectedIndexChanged with nothing selected, such as during a deselect, hides
				// the panel.
				detailPanel.Hide();
			}
		}

		private void menuHelpAbout_Click(object sender, EventArgs e)
		{
			AboutBox aboutBox = new AboutBox();
		
			aboutBox.ShowDialog();
		}

		private void menuHelpTopics_Click(object sender, EventArgs e)
		{
			HelpNavigator navigator  = HelpNavigator.TableOfContents;

			Help.ShowHelp(this, "DORDERIX Help.chm", navigator);
		}

		private void menuFileExit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void DefaultMenuClick(object sender, EventArgs e)
		{
			MessageBox.Show("This menu is not yet implemented.", "Future Function");
		}

		private void addEditItem_Click(object sender, EventArgs e)
		{
			Regex compReg = new Regex("\\W");

			AddEditItem addEdit = null;

			// File > New acts as the Add button, and a double-click on the movie list as Edit.
			if(sender.Equals(menuFileNew)) sender = addItem;
			else if(sender.Equals(movieList)) sender = editItem;

			// The Edit button's caption decides the mode. displayMovies_Click and
			// displayPeople_Click set it, so a double-click or File > New follows whichever list
			// is showing.
			if(editItem.Text == "Edit Movie")
			{
				MovieType movie = null;

				if(sender.Equals(addItem))
				{
					movie = new MovieType();
					movie.Source = SourceType.local;
					// The new key is the current time, in the fixed-width round-trip form down to
					// the tick, with every non-word character stripped.
					movie.SourceID = compReg.Replace(System.DateTime.Now.ToString("o"), String.Empty);
				}
				else if(sender.Equals(editItem) && movieList.SelectedItems.Count > 0)
				{
					// On edit, the record leaves the collection before the dialog opens. It is
					// added back afterwards whatever the dialog returns, because sender is
					// editItem, so a cancelled edit does not drop it.
					movie = movieCollection[movieList.SelectedItems[0].SubItems[2].Text];

					movieCollection.Remove(movieList.SelectedItems[0].SubItems[2].Text);
				}
				else
				{
					// Edit with no selected row does nothing, and the lists are not rebuilt.
					return;
				}
			
				addEdit = new AddEditItem(movie);
				addEdit.Text = "Add or Edit Movie";

				// A new record is kept only when the dialog returns OK.
				if(addEdit.ShowDialog() == DialogResult.OK || sender.Equals(editItem))
				{
					movieCollection.Add(movie);
				}
			}
			else if(editItem.Text == "Edit Person")
			{
				MoviePersonType person = null;

				if(sender.Equals(addItem))
				{
					person = new MoviePersonType();
					person.Source = SourceType.local;
					person.SourceID = compReg.Replace(System.DateTime.Now.ToString("o"), String.Empty);
				}
				else if(sender.Equals(editItem) && peopleList.SelectedItems.Count > 0)
				{
					person = moviePersonCollection[peopleList.SelectedItems[0].SubItems[2].Text];

					moviePersonCollection.Remove(peopleList.SelectedItems[0].SubItems[2].Text);
				}
				else
				{
					return;
				}
			
				addEdit = new AddEditItem(person);
				addEdit.Text = "Add or Edit Person";

				if(addEdit.ShowDialog() == DialogResult.OK || sender.Equals(editItem))
				{
					moviePersonCollection.Add(person);
				}
			}
			else
			{
				return;
			}

			// Both lists are rebuilt from scratch, so the changed record shows up in its sorted
			// place.
			PopulateLists();
		}

		private void displayPeople_Click(object sender, EventArgs e)
		{
			// Changing these captions also switches the mode that addEditItem_Click reads.
			editItem.Text = "Edit Person";
			addItem.Text = "Add Person";
			deleteItem.Text = "Delete Person";

			detailPanel.Hide();

			movieList.Hide();
			peopleList.Show();
		}

		private void displayMovies_Click(object sender, EventArgs e)
		{
			editItem.Text = "Edit Movie";
			addItem.Text = "Add Movie";
			deleteItem.Text = "Delete Movie";

			detailPanel.Hide();

			peopleList.Hide();
			movieList.Show();
		}

		private void PopulateCollections()
		{
			SqlConnection conn = new SqlConnection();
			
			// The connection string comes from the application settings under the key
			// ConnectionString. Fill opens a closed connection itself and closes it again when
			// done.
			conn.ConnectionString = ConfigurationSettings.AppSettings["ConnectionString"];

			SqlDataAdapter movieAdapt = 
				new SqlDataAdapter("SELECT * FROM MovieTable", conn );

			DataSet ds = new DataSet();

			movieAdapt.Fill(ds, "MovieTable");

			// Each row only names a record: its Source text is turned into a SourceType, and its
			// SourceID, with surrounding spaces trimmed, is passed with it to MovieSerializer,
			// which returns the full movie.
			foreach(DataRow rowObject in ds.Tables["MovieTable"].Rows)
			{
				MovieType movie = MovieSerializer.Deserialize(
					StringToSource.Convert((string) rowObject["Source"]),
					rowObject["SourceID"].ToString().Trim());

				movieCollection.Add(movie);
			}

			SqlDataAdapter personAdapt = 
				new SqlDataAdapter("SELECT * FROM PersonTable", conn );

			DataSet personDs = new DataSet();
			personAdapt.Fill(personDs, "PersonTable");

			foreach(DataRow rowObject in personDs.Tables["PersonTable"].Rows)
			{
				MoviePersonType person = PersonSerializer.Deserialize(
					StringToSource.Convert((string) rowObject["Source"]),
					rowObject["SourceID"].ToString().Trim());

				moviePersonCollection.Add(person);
			}
		}

		private void PopulateLists()
		{
			ListViewItem item;

			// Clearing first keeps repeated calls from adding duplicate rows. Ascending Sorting
			// orders rows by their Text, meaning the title or the whole name.
			movieList.Items.Clear();

			foreach(MovieType movie in movieCollection.Values)
			{
				item = new ListViewItem();

				item.Text = movie.Title;
				item.SubItems.Add(movie.Release);
				item.SubItems.Add(movie.SourceID);

				movieList.Items.Add(item);
			}

			peopleList.Items.Clear();

			foreach(MoviePersonType person in moviePersonCollection.Values)
			{
				item = new ListViewItem();

				item.Text = person.WholeName;
				// The birthdate column sorts as text because the list sorts on Text only. As in
				// PersonSerializer, a date before 1800 is no birth date, and is left blank: the
				// year 1 lies outside some cultures' calendars, such as ar-SA's.
				item.SubItems.Add(person.BirthDate.Year > 1800 ? person.BirthDate.ToShortDateString() : String.Empty);
				item.SubItems.Add(person.SourceID);

				peopleList.Items.Add(item);
			}
		}

		private void SetDefaults()
		{
			detailPanel.Hide();
		}

		private void menuHelpTips_Click(object sender, System.EventArgs e)
		{
			// Process.Start with a web address opens it through the shell, normally in the default
			// browser.
			Process.Start("http://hints.example/hintstips");
		}
		#endregion

		#region Private Data
		private MainMenu mainMenu;
		private MovieCollection   movieCollection   = new MovieCollection();
		private MoviePersonCollection moviePersonCollection = new MoviePersonCollection();

		/// <summary>
		/// Both paths are fixed once, from the working directory at the time the class is first
		/// initialized.
		/// </summary>
		static String fileDirectory = 
			Path.Combine(System.Environment.CurrentDirectory, "XmlFiles");
		static String pictureDirectory = Path.Combine(System.Environment.CurrentDirectory, "Pictures");

		private Panel controlPanel;
		private Panel listPanel;

		private Dorderix.UI.DetailPanel detailPanel;
		private Button displayMovies;
		private Button displayPeople;

		private ListView movieList;
		private ListView peopleList;
		private StatusBar statusBar;

		private MenuItem menuFile;
		private MenuItem menuEdit;
		private MenuItem menuView;
		private MenuItem menuHelp;
		private MenuItem menuHelpAbout;
		private MenuItem menuItem2;
		private MenuItem menuHelpTopics;
		private MenuItem menuViewMovieList;
		private MenuItem menuViewPersonList;
		private MenuItem menuItem5;
		private MenuItem menuFileNew;
		private MenuItem menuFileExit;
		private MenuItem menuEditCut;
		private MenuItem menuEditCopy;
		private MenuItem menuEditPaste;
		private ColumnHeader titleColumn;
		private ColumnHeader yearColumn;
		private Splitter splitter1;
		private ColumnHeader nameColumn;
		private ColumnHeader birthDateColumn;
		private Button editItem;
		private Button addItem;
		private Button deleteItem;
		private Button exitButton;
		private MenuItem menuHelpTips;

		private System.ComponentModel.Container components = null;
		#endregion
	}
}
