// Stand-in for the program's hidden strings: it decodes nothing and gives each id's decimal digits
// as the text, so every string and resource key stays the id it was asked by.
internal static class StringResources
{
	internal static string aas(int id)
	{
		return id.ToString();
	}
}
