/*
 * Writes strings, ints, bools and a decimal to an ini in a temp folder and reads each back. A
 * second write replaces a value, and a missing key or section or a value that won't parse as int
 * or decimal gives the default.
 */
using System.IO;
using Xunit;

public class IniFileTests
{
	[Fact]
	public void EachTypeReadsBackAndAMissingKeyGivesTheDefault()
	{
		string path = Path.Combine(Sample.CopyAgenda(), "test.ini");
		IniFile ini = new IniFile(path);
		Assert.Equal(7, ini.ReadInt("Data", "Count", 7));
		ini.WriteString("Data", "Name", "first");
		ini.WriteInt("Data", "Count", 42);
		ini.WriteBool("Data", "On", true);
		ini.WriteBool("Data", "Off", false);
		ini.WriteDecimal("Other", "Amount", 12.5m);
		ini.WriteString("Data", "Name", "second");
		Assert.Equal(3, ini.ReadInt("Data", "Name", 3));
		Assert.Equal(2.5m, ini.ReadDecimal("Data", "Name", 2.5m));
		Assert.Equal("second", ini.ReadString("Data", "Name", "none"));
		Assert.Equal(42, ini.ReadInt("Data", "Count", 0));
		Assert.True(ini.ReadBool("Data", "On", false));
		Assert.False(ini.ReadBool("Data", "Off", true));
		Assert.Equal(12.5m, ini.ReadDecimal("Other", "Amount", 0));
		Assert.Equal("none", ini.ReadString("Other", "Name", "none"));
		Assert.Equal("none", ini.ReadString("Missing", "Name", "none"));
	}
}
