/*
 * Tests the MonS3Extensions helpers against the second year in the sample agenda's list, whose
 * Invoices table has three rows. It covers column typing and row copying in ToDataTable, paging by
 * start and count, the optional fresh GUID column, and year lookup and filtering.
 */
using System;
using System.Data;
using System.Linq;
using MonS3API;
using Xunit;

public class MonS3ExtensionsTests
{
	/// <summary>
	/// Static, so every test in the class shares one temp copy and one opened database.
	/// </summary>
	static MonS3APIDataAgenda agenda = new MonS3APIDataAgenda(Sample.CopyAgenda());
	static MonS3APIDataBase database = agenda.OpenDatabase(agenda.GetYearList()[1]);

	static DataTable Invoices(int start, int count, bool addGuidColumn)
	{
		return MonS3Extensions.ToDataTable(database, "Invoices", null, null, null, start, count, addGuidColumn);
	}

	[Fact]
	public void ToDataTableTypesTheColumnsAndCopiesTheRows()
	{
		// A count of -1 asks for every row.
		DataTable table = Invoices(0, -1, false);
		Assert.Equal(new[] { typeof(Guid), typeof(string), typeof(DateTime), typeof(TimeSpan), typeof(decimal), typeof(long), typeof(int), typeof(bool) },
			table.Columns.Cast<DataColumn>().Select(column => column.DataType));
		Assert.Equal(3, table.Rows.Count);
		// Skip(1) passes over the leading GUID column and compares the other seven.
		Assert.Equal(new object[] { "2026/2", new DateTime(2026, 6, 10), new TimeSpan(10, 30, 0), 2000.5m, 2L, 102, true },
			table.Rows[1].ItemArray.Skip(1));
	}

	[Fact]
	public void ToDataTableWithGuidColumnKeepsTheSourceGuidAsOriginalGuid()
	{
		DataTable plain = Invoices(0, -1, false);
		DataTable table = Invoices(0, -1, true);
		Assert.Equal("GUID", table.Columns[0].ColumnName);
		Assert.Equal("ORIGINALGUID", table.Columns[1].ColumnName);
		Assert.Equal(plain.Rows[0]["GUID"], table.Rows[0]["ORIGINALGUID"]);
		Assert.NotEqual(table.Rows[0]["GUID"], table.Rows[0]["ORIGINALGUID"]);
		Assert.NotEqual(Guid.Empty, table.Rows[0]["GUID"]);
	}

	[Fact]
	public void ToDataTableGivesThePageAndAnEmptyTablePastTheRows()
	{
		DataTable page = Invoices(1, 1, false);
		Assert.Equal("2026/2", Assert.Single(page.Rows.Cast<DataRow>())["Number"]);
		// Start 3 is past the three rows, yet the table still carries all eight typed columns.
		DataTable empty = Invoices(3, 10, false);
		Assert.Empty(empty.Rows);
		Assert.Equal(8, empty.Columns.Count);
	}

	[Fact]
	public void YearsAreFoundByExtensionOrNumberAndFilteredByDate()
	{
		Assert.Equal(2026, MonS3Extensions.FindYearByExtension(agenda, "y26").Year);
		Assert.Null(MonS3Extensions.FindYearByExtension(agenda, "Y99"));
		Assert.Equal("Y25", MonS3Extensions.FindYearByNumber(agenda, 2025).Ext);
		Assert.Null(MonS3Extensions.FindYearByNumber(agenda, 1999));
		Assert.Equal(new[] { "Y25", "Y26" }, MonS3Extensions.FilterYears(agenda, false, new DateTime(2026, 12, 1)).Select(year => year.Ext));
		// With the later test date the only-open filter drops Y25, while with the earlier one both
		// years remain.
		Assert.Equal(new[] { "Y26" }, MonS3Extensions.FilterYears(agenda, true, new DateTime(2026, 12, 1)).Select(year => year.Ext));
		Assert.Equal(new[] { "Y25", "Y26" }, MonS3Extensions.FilterYears(agenda, true, new DateTime(2025, 12, 31)).Select(year => year.Ext));
	}
}
