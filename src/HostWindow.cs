/*
 * Lets the user pick a year of an agenda and read one named table of it into a read-only grid. The
 * constructor settles the agenda folder (the argument, else the ini's saved path), writes it back
 * and fills the year list. Choosing a year opens that year's database and a TableSettingStore over
 * its Settings table, which supplies the last table name and enables loading. LoadTable then
 * gathers pages through MonS3Extensions.ToDataTable, so a year must be chosen before it runs.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using MonS3API;

namespace lcs3view
{
	/// <summary>
	/// Main window: picks a year of the agenda and loads one of its tables into the grid, page by
	/// page, until a page comes back short or the status form's stop link asks to stop.
	/// </summary>
	public sealed class HostWindow : Form
	{
		/// <summary>
		/// With 250 rows, pages of 100, 100 and 50 are fetched; with exactly 200, a third, empty
		/// page is needed to end the loop.
		/// </summary>
		private const int PageSize = 100;
		private IniFile ini;
		private MonS3APIDataAgenda agenda;
		private MonS3APIDataBase database;
		private TableSettingStore store;
		private bool stopAction;
		private ToggleIndicator yearToggle;
		private ComboBox yearBox;
		private TextBox tableBox;
		private Button loadButton;
		private DataGridView grid;

		internal HostWindow(IniFile ini, string agendaFolder)
		{
			this.ini = ini;
			InitializeComponent();
			if(string.IsNullOrEmpty(agendaFolder))
			{
				agendaFolder = ini.ReadString("Data", "Agenda", string.Empty);
			}
			// A relative path is saved resolved against the current directory; an empty one makes
			// GetFullPath throw.
			agendaFolder = Path.GetFullPath(agendaFolder);
			ini.WriteString("Data", "Agenda", agendaFolder);
			agenda = new MonS3APIDataAgenda(agendaFolder);
			Text = "lcs3view - " + agendaFolder;
			yearToggle.SetIsOn(ini.ReadBool("Data", "OnlyOpenYears", yearToggle.GetIsOn()));
			yearToggle.AddStateChanged(new EventHandler(YearToggle_StateChanged));
			FillYears();
		}

		public bool GetStopAction()
		{
			return stopAction;
		}

		public void SetStopAction(bool value)
		{
			stopAction = value;
		}

		private void YearToggle_StateChanged(object sender, EventArgs e)
		{
			ini.WriteBool("Data", "OnlyOpenYears", yearToggle.GetIsOn());
			FillYears();
		}

		/// <summary>
		/// Lists the years the toggle lets through and chooses the saved year, else this calendar
		/// year, where it is in the list.
		/// </summary>
		private void FillYears()
		{
			yearBox.Items.Clear();
			foreach(MonS3APIYear year in MonS3Extensions.FilterYears(agenda, yearToggle.GetIsOn(), DateTime.Today))
			{
				yearBox.Items.Add(year);
			}
			MonS3APIYear chosen = MonS3Extensions.FindYearByExtension(agenda, ini.ReadString("Data", "Year", string.Empty));
			if(chosen == null)
			{
				chosen = MonS3Extensions.FindYearByNumber(agenda, DateTime.Today.Year);
			}
			// IndexOf gives -1 when the chosen year is null or filtered out, which leaves no year
			// selected.
			yearBox.SelectedIndex = yearBox.Items.IndexOf(chosen);
		}

		private void YearBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			MonS3APIYear year = (MonS3APIYear) yearBox.SelectedItem;
			if(year == null)
			{
				return;
			}
			ini.WriteString("Data", "Year", year.Ext);
			database = agenda.OpenDatabase(year);
			store = new TableSettingStore(database, "Settings", ini.ReadInt("Data", "Owner", 0));
			tableBox.Text = store.GetString("lcs3view", "Table", tableBox.Text);
			loadButton.Enabled = true;
		}

		private void LoadButton_Click(object sender, EventArgs e)
		{
			LoadTable();
		}

		internal void LoadTable()
		{
			SetStopAction(false);
			StatusForm status = new StatusForm(this);
			status.SetLinkVisible(true);
			status.Show(this);
			DataTable table = new DataTable(tableBox.Text);
			DataTable page;
			do
			{
				// Also lets a click on the stop link through before the next page.
				status.SetStatusText(table.Rows.Count + " sor betöltve");
				// The rows gathered so far are the offset, so each call asks for the next page;
				// false adds no extra GUID column.
				page = MonS3Extensions.ToDataTable(database, tableBox.Text, null, null, null, table.Rows.Count, PageSize, false);
				// The first page's columns become the table's columns.
				table.Merge(page);
			}
			while(!GetStopAction() && page.Rows.Count == PageSize);
			status.Close();
			grid.DataSource = table;
			store.SetString("lcs3view", "Table", tableBox.Text);
		}

		private void InitializeComponent()
		{
			yearToggle = new ToggleIndicator();
			yearBox = new ComboBox();
			tableBox = new TextBox();
			loadButton = new Button();
			grid = new DataGridView();
			SuspendLayout();
			yearToggle.Location = new System.Drawing.Point(8, 12);
			yearBox.DropDownStyle = ComboBoxStyle.DropDownList;
			yearBox.DisplayMember = "Year";
			yearBox.Location = new System.Drawing.Point(200, 10);
			yearBox.SelectedIndexChanged += new EventHandler(YearBox_SelectedIndexChanged);
			tableBox.Location = new System.Drawing.Point(330, 10);
			tableBox.Size = new System.Drawing.Size(160, 20);
			loadButton.Enabled = false;
			loadButton.Location = new System.Drawing.Point(500, 9);
			loadButton.Text = "Betöltés";
			loadButton.Click += new EventHandler(LoadButton_Click);
			grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grid.Location = new System.Drawing.Point(8, 40);
			grid.Size = new System.Drawing.Size(784, 420);
			grid.ReadOnly = true;
			ClientSize = new System.Drawing.Size(800, 468);
			Controls.Add(yearToggle);
			Controls.Add(yearBox);
			Controls.Add(tableBox);
			Controls.Add(loadButton);
			Controls.Add(grid);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
