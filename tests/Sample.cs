using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The forms share one UI thread's state under Mono, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Sample
{
	/// <summary>A copy of the sample agenda in a new temp folder, so no run changes tracked files.</summary>
	public static string CopyAgenda()
	{
		string folder = Path.Combine(Path.GetTempPath(), "lcs3view-" + Guid.NewGuid());
		Directory.CreateDirectory(folder);
		foreach(string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample")))
		{
			File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
		}
		return folder;
	}

	/// <summary>Raises a control's event as a user's action does, through its protected On... method.</summary>
	public static void Raise(Control control, string method, EventArgs e)
	{
		control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new Type[] { e.GetType() }, null).Invoke(control, new object[] { e });
	}
}
