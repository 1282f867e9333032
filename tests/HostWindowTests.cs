/*
 * Runs the main window end to end over a temp copy of the sample agenda. With the saved year y25
 * and all years listed, it loads Invoices and checks the grid rows, the ini entries and the table
 * name stored in that year's Settings, then flips the toggle and opens a new window.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using lcs3view;
using MonS3API;
using Xunit;

public class HostWindowTests
{
	[Fact]
	public void OpensTheSavedYearLoadsATableAndRemembersTheChoices()
	{
		string folder = Sample.CopyAgenda();
		IniFile ini = new IniFile(Path.Combine(folder, "lcs3view.ini"));
		ini.WriteString("Data", "Year", "y25");
		ini.WriteBool("Data", "OnlyOpenYears", false);
		HostWindow window = new HostWindow(ini, folder);
		window.Show();
		ComboBox years = window.Controls.OfType<ComboBox>().Single();
		Assert.Equal(2, years.Items.Count);
		window.Controls.OfType<TextBox>().Single().Text = "Invoices";
		window.LoadTable();
		DataTable table = (DataTable) window.Controls.OfType<DataGridView>().Single().DataSource;
		Assert.Equal(new[] { "2025/1", "2025/2", "2025/3" }, table.Rows.Cast<DataRow>().Select(row => row["Number"]));
		// The lowercase saved y25 is rewritten as the Ext of the year it matched.
		Assert.Equal("Y25", ini.ReadString("Data", "Year", string.Empty));
		Assert.Equal(folder, ini.ReadString("Data", "Agenda", string.Empty));
		Assert.Equal("Invoices", new TableSettingStore(new MonS3APIDataBase(Path.Combine(folder, "Y25.xml")), "Settings", 0).GetString("lcs3view", "Table", string.Empty));
		// The toggle drops the ended year 2025, and the next start keeps it on.
		Sample.Raise(window.Controls.OfType<ToggleIndicator>().Single(), "OnClick", System.EventArgs.Empty);
		Assert.DoesNotContain(years.Items.Cast<MonS3APIYear>(), year => year.Ext == "Y25");
		window.Close();
		// A new window given a null folder takes the agenda path and OnlyOpenYears from the ini.
		Assert.True(new HostWindow(ini, null).Controls.OfType<ToggleIndicator>().Single().GetIsOn());
	}
}
