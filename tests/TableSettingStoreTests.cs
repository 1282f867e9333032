/*
 * Exercises TableSettingStore over the Settings table of a temp copy of the sample Y26 year.
 * Values of each type read back, setting a key again updates its row, and unparsable values give
 * the default. Each owner id keeps its own row, while owner 0 finds a value written under another
 * owner.
 */
using System.IO;
using MonS3API;
using Xunit;

public class TableSettingStoreTests
{
	static MonS3APIDataBase OpenYear()
	{
		return new MonS3APIDataBase(Path.Combine(Sample.CopyAgenda(), "Y26.xml"));
	}

	static int SettingRows(MonS3APIDataBase database)
	{
		// An empty where list matches every row and count -1 takes them all, so this counts the
		// whole table.
		return database.GetRows("Settings", null, new MonS3APIDataWhereList(), null, 0, -1).Count;
	}

	[Fact]
	public void EachTypeReadsBackAndSettingAgainUpdatesItsRow()
	{
		MonS3APIDataBase database = OpenYear();
		TableSettingStore store = new TableSettingStore(database, "Settings", 5);
		Assert.Equal("none", store.GetString("app", "Name", "none"));
		Assert.True(store.SetString("app", "Name", "first"));
		store.SetInt("app", "Count", 42);
		store.SetBool("app", "On", true);
		store.SetBool("app", "Off", false);
		store.SetDecimal("app", "Amount", 12.5m);
		// Five distinct keys give five rows, so the sample's Settings table starts empty.
		Assert.Equal(5, SettingRows(database));
		Assert.True(store.SetString("app", "Name", "second"));
		Assert.Equal(5, SettingRows(database));
		Assert.Equal("second", store.GetString("app", "Name", "none"));
		Assert.Equal(42, store.GetInt("app", "Count", 0));
		Assert.True(store.GetBool("app", "On", false));
		Assert.False(store.GetBool("app", "Off", true));
		Assert.Equal(12.5m, store.GetDecimal("app", "Amount", 0));
		Assert.Equal(3, store.GetInt("other", "Count", 3));
		store.SetString("app", "Bad", "x");
		Assert.Equal(3, store.GetInt("app", "Bad", 3));
		Assert.Equal(2.5m, store.GetDecimal("app", "Bad", 2.5m));
	}

	[Fact]
	public void OwnersKeepTheirOwnValuesAndOwnerZeroReadsAcrossThem()
	{
		MonS3APIDataBase database = OpenYear();
		new TableSettingStore(database, "Settings", 1).SetString("app", "Name", "one");
		new TableSettingStore(database, "Settings", 2).SetString("app", "Name", "two");
		Assert.Equal("one", new TableSettingStore(database, "Settings", 1).GetString("app", "Name", "none"));
		Assert.Equal("two", new TableSettingStore(database, "Settings", 2).GetString("app", "Name", "none"));
		Assert.Equal("none", new TableSettingStore(database, "Settings", 3).GetString("app", "Name", "none"));
		// Owners 1 and 2 both hold a row, and owner 0 gets the one written first.
		Assert.Equal("one", new TableSettingStore(database, "Settings", 0).GetString("app", "Name", "none"));
	}
}
