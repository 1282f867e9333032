/*
 * Shows a borderless, centered status window with a message and an optional stop link. The link
 * only sets a stop action on the HostWindow passed to the constructor. Text changes pump pending
 * window messages so the text repaints while work runs.
 */
using System;
using System.Windows.Forms;
using lcs3view;
using MonS3API;
using System.Drawing;

sealed class StatusForm : Form
{
    private System.ComponentModel.IContainer components;
    private Panel statusPanel;
    private Label statusLabel;
    private LinkLabel stopLink;
    HostWindow host;

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing)
    {
        if (disposing && ((components != null)))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

	/// <summary>
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
    {
		System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(StatusForm));
		this.statusPanel=new System.Windows.Forms.Panel();
		this.stopLink=new System.Windows.Forms.LinkLabel();
		this.statusLabel=new System.Windows.Forms.Label();
		this.statusPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// panel_WatingNoteBox
		// 
		this.statusPanel.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
		this.statusPanel.Controls.Add(this.stopLink);
		this.statusPanel.Controls.Add(this.statusLabel);
		this.statusPanel.Dock=System.Windows.Forms.DockStyle.Fill;
		this.statusPanel.Location=new System.Drawing.Point(0, 0);
		this.statusPanel.Name="panel_WatingNoteBox";
		this.statusPanel.Size=new System.Drawing.Size(379, 81);
		this.statusPanel.TabIndex=0;
		this.statusPanel.Visible=false;
		// 
		// LinkLabel1
		// 
		this.stopLink.AutoSize=true;
		this.stopLink.LinkBehavior=System.Windows.Forms.LinkBehavior.NeverUnderline;
		this.stopLink.Location=new System.Drawing.Point(159, 54);
		this.stopLink.Name="LinkLabel1";
		this.stopLink.Size=new System.Drawing.Size(55, 15);
		this.stopLink.TabIndex=1;
		this.stopLink.TabStop=true;
		this.stopLink.Text="Megszakítás";
		this.stopLink.Visible=false;
		this.stopLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.stopLink_LinkClicked);
		// 
		// Label1
		// 
		this.statusLabel.Location=new System.Drawing.Point(3, 32);
		this.statusLabel.Name="Label1";
		this.statusLabel.Size=new System.Drawing.Size(370, 17);
		this.statusLabel.TabIndex=0;
		this.statusLabel.Text="folyamatban kérem várjon a művelet végrehajtásáig!";
		this.statusLabel.TextAlign=System.Drawing.ContentAlignment.TopCenter;
		// 
		// WatingBox
		// 
		this.AutoScaleDimensions=new System.Drawing.SizeF(7F, 15F);
		this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor=System.Drawing.Color.White;
		this.ClientSize=new System.Drawing.Size(379, 81);
		this.ControlBox=false;
		this.Controls.Add(this.statusPanel);
		this.Font=new System.Drawing.Font("Verdana", 9F);
		this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.None;
		this.Icon=((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name="WatingBox";
		this.ShowIcon=false;
		this.ShowInTaskbar=false;
		this.StartPosition=System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text="WatingBox";
		this.Shown += new System.EventHandler(this.StatusForm_Shown);
		this.statusPanel.ResumeLayout(false);
		this.statusPanel.PerformLayout();
		this.ResumeLayout(false);

    }

    public StatusForm(HostWindow host)
    {
        InitializeComponent();
        SetHost(host);
    }

    /// <summary>
    /// Sets the host's stop action to true; the form itself stays open.
    /// </summary>
    private void stopLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        GetHost().SetStopAction(true);
    }

    /// <summary>
    /// The panel stays hidden until the form is first shown. DoEvents lets it paint before the
    /// caller continues with its work.
    /// </summary>
    private void StatusForm_Shown(object sender, EventArgs e)
    {
        statusPanel.Visible=true;
        this.stopLink.Visible=GetLinkVisible();
        Application.DoEvents();
    }

    public HostWindow GetHost()
    {
        return host;
    }

    public void SetHost(HostWindow value)
    {
        host=value;
    }

    public string GetStatusText()
    {
        return statusLabel.Text;
    }

    /// <summary>
    /// DoEvents lets the new text repaint even while the caller keeps the UI thread busy.
    /// </summary>
    public void SetStatusText(string text)
    {
        statusLabel.Text=text;
        Application.DoEvents();
    }

    public bool GetLinkVisible()
    {
        return this.stopLink.Visible;
    }

    public void SetLinkVisible(bool visible)
    {
        this.stopLink.Visible=visible;
    }
}
