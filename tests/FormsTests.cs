/*
 * Checks the two small controls on their own. The status form's stop link writes the host window's
 * stop request and shows after Show only if SetLinkVisible(true) came first. A click on the
 * toggle's label or on the toggle flips its state, text and child visibility and reports the new
 * state to listeners.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using lcs3view;
using Xunit;

public class FormsTests
{
	static LinkLabel StopLink(StatusForm status)
	{
		// The status form's first child must hold exactly one LinkLabel, or Single throws.
		return status.Controls[0].Controls.OfType<LinkLabel>().Single();
	}

	[Fact]
	public void StopLinkSetsTheHostsStopRequest()
	{
		string folder = Sample.CopyAgenda();
		HostWindow host = new HostWindow(new IniFile(System.IO.Path.Combine(folder, "test.ini")), folder);
		StatusForm status = new StatusForm(host);
		LinkLabel link = StopLink(status);
		Sample.Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
		Assert.True(host.GetStopAction());
	}

	[Fact]
	public void AfterShownTheLinkShowsOnlyWhenSetVisibleFirst()
	{
		StatusForm withLink = new StatusForm(null);
		withLink.SetLinkVisible(true);
		StatusForm without = new StatusForm(null);
		withLink.Show();
		without.Show();
		// DoEvents lets the shown forms handle their pending messages before visibility is read.
		Application.DoEvents();
		Assert.True(StopLink(withLink).Visible);
		Assert.False(StopLink(without).Visible);
		withLink.Close();
		without.Close();
	}

	[Fact]
	public void ToggleClickFlipsStatePictureAndTextAndTellsListeners()
	{
		Form form = new Form();
		ToggleIndicator toggle = new ToggleIndicator();
		form.Controls.Add(toggle);
		form.Show();
		bool? seen = null;
		toggle.AddStateChanged((sender, e) => seen = ((ToggleIndicator) sender).GetIsOn());
		Label label = toggle.Controls.OfType<Label>().Single();
		Assert.Equal(toggle.GetOnText(), label.Text);
		Sample.Raise(label, "OnClick", EventArgs.Empty);
		Assert.False(toggle.GetIsOn());
		Assert.Equal(false, seen);
		Assert.Equal(toggle.GetOffText(), label.Text);
		Assert.False(toggle.Controls[StringResources.aas(142668078)].Visible);
		Assert.True(toggle.Controls[StringResources.aas(142668027)].Visible);
		// A click on the toggle itself, not only on its label, flips it back.
		Sample.Raise(toggle, "OnClick", EventArgs.Empty);
		Assert.Equal(true, seen);
		Assert.Equal(toggle.GetOnText(), label.Text);
		form.Close();
	}
}
