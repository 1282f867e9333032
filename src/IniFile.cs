/*
 * Reads and writes typed values in one INI-style file through the Win32 profile-string functions.
 * The path is kept in a field and passed on every call, so each read and write goes to the file
 * through the API. Every typed read calls ReadString with an empty default, treats an empty result
 * as a missing key, and otherwise parses the text, falling back to the caller's default. Writes
 * turn the value into text and return true whatever the API reports. ReadBool and WriteBool share
 * one stored string that stands for false.
 */
using System.Text;

internal sealed class IniFile
{
	[System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
	private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder buffer, int size, string filePath);
	[System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
	private static extern long WritePrivateProfileString(string section, string key, string value, string filePath);
	private string filePath;
	public IniFile(string path)
	{
		filePath = path;
	}
	public string ReadString(string section, string key, string defaultValue)
	{
		// The API copies at most 32767 characters, terminator included, so a longer stored value
		// comes back cut short.
		StringBuilder buffer = new StringBuilder(32767);
		GetPrivateProfileString(section, key, defaultValue, buffer, 32767, filePath);
		return buffer.ToString();
	}
	public int ReadInt(string section, string key, int defaultValue)
	{
		int result = defaultValue;
		// The empty default lets a missing key be told apart from a stored value. A key that is
		// present but empty is treated as missing too.
		string text = ReadString(section, key, string.Empty);
		if(text != string.Empty)
		{
			// A present but unparsable value gives the default.
			if(!int.TryParse(text, out result))
			{
				result = defaultValue;
			}
		}
		return result;
	}
	public bool ReadBool(string section, string key, bool defaultValue)
	{
		bool result = defaultValue;
		string text = ReadString(section, key, string.Empty);
		if(text != string.Empty)
		{
			// Only an exact, case-sensitive match with the false string gives false. Any other
			// non-empty text gives true, including the string WriteBool writes for true.
			result = text != StringResources.aas(142668169);
		}
		return result;
	}
	public decimal ReadDecimal(string section, string key, decimal defaultValue)
	{
		decimal result = defaultValue;
		string text = ReadString(section, key, string.Empty);
		if(text != string.Empty)
		{
			// As with ReadInt, an unparsable value gives the default; parsing and
			// ToString use the current culture.
			if(!decimal.TryParse(text, out result))
			{
				result = defaultValue;
			}
		}
		return result;
	}
	public bool WriteString(string section, string key, string value)
	{
		WritePrivateProfileString(section, key, value, filePath);
		// The API's return value is ignored, so a failed write still reports true.
		return true;
	}
	public bool WriteInt(string section, string key, int value)
	{
		WritePrivateProfileString(section, key, value.ToString(), filePath);
		return true;
	}
	public bool WriteBool(string section, string key, bool value)
	{
		// Starts with the false string that ReadBool checks for and swaps in the other string only
		// when value is true.
		string text = StringResources.aas(142668169);
		if(value)
		{
			text = StringResources.aas(142665663);
		}
		WritePrivateProfileString(section, key, text, filePath);
		return true;
	}
	public bool WriteDecimal(string section, string key, decimal value)
	{
		// The text is written in the current culture, so a value saved under one decimal separator
		// may fail to parse under another, and ReadDecimal then returns its default.
		WritePrivateProfileString(section, key, value.ToString(), filePath);
		return true;
	}
	public string GetFilePath()
	{
		return filePath;
	}
	protected void SetFilePath(string path)
	{
		filePath = path;
	}
}
