/*
 * Builds a clickable on/off indicator from two stacked pictures and a label. A click on the
 * control or any child flips isOn, redraws through RefreshView, then calls every handler in
 * stateChanged. Hovering over any part recolours the label. The constructor seeds stateChanged
 * with the empty IgnoreEvent handler. The click handlers call stateChanged without a null check
 * and rely on that handler staying in the list.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

public sealed class ToggleIndicator : UserControl
{
	/// <summary>
	/// Handlers are added and removed only through AddStateChanged and RemoveStateChanged.
	/// </summary>
	private EventHandler stateChanged;
	private System.ComponentModel.IContainer components;
	private PictureBox onPictureBox;
	private Label textLabel;
	private PictureBox offPictureBox;
	private bool isOn = true;
	private string onText = StringResources.aas(142668145);
	private string offText = StringResources.aas(142668114);
	private Color hoverColor = Color.Blue;
	private Color normalColor = Color.Black;
	public ToggleIndicator()
	{
		InitializeComponent();
		// Must follow InitializeComponent because RefreshView uses the child controls, which are
		// null before then.
		RefreshView();
		AddStateChanged(new EventHandler(IgnoreEvent));
	}
	public void AddStateChanged(EventHandler handler)
	{
		// The field is read, combined and swapped in only if it is still the value that was read.
		// If another thread changed it meanwhile, the loop retries with the new value, so no
		// handler is lost.
		EventHandler current = stateChanged;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler combined = (EventHandler) System.Delegate.Combine(previous, handler);
			current = System.Threading.Interlocked.CompareExchange(ref stateChanged, combined, previous);
		}
		while(current != previous);
	}
	public void RemoveStateChanged(EventHandler handler)
	{
		EventHandler current = stateChanged;
		EventHandler previous;
		do
		{
			previous = current;
			// If the handler is not in the list, Remove returns the list unchanged and the loop
			// ends after one pass.
			EventHandler remaining = (EventHandler) System.Delegate.Remove(previous, handler);
			current = System.Threading.Interlocked.CompareExchange(ref stateChanged, remaining, previous);
		}
		while(current != previous);
	}
	public bool GetIsOn()
	{
		return isOn;
	}
	/// <summary>
	/// Setting the state in code redraws but raises no stateChanged; only clicks do.
	/// </summary>
	public void SetIsOn(bool value)
	{
		isOn = value;
		RefreshView();
	}
	public string GetOnText()
	{
		return onText;
	}
	public void SetOnText(string value)
	{
		onText = value;
		RefreshView();
	}
	public string GetOffText()
	{
		return offText;
	}
	public void SetOffText(string value)
	{
		offText = value;
		RefreshView();
	}
	public void IgnoreEvent(object sender, EventArgs e)
	{
	}
	private void RefreshView()
	{
		// Both pictures sit at (1,1), so showing exactly one of them gives the look of a single
		// switching image.
		onPictureBox.Visible = GetIsOn();
		offPictureBox.Visible = !GetIsOn();
		textLabel.Text = GetIsOn() ? GetOnText() : GetOffText();
		// DoEvents processes pending window messages so the change paints at once. Queued input,
		// such as another click, may run here before the caller continues.
		System.Windows.Forms.Application.DoEvents();
	}
	private void OnControlClick(object sender, EventArgs e)
	{
		SetIsOn(!GetIsOn());
		// Handlers get this control as sender and null arguments, so they must read the new state
		// through GetIsOn.
		stateChanged(this, null);
	}
	private void OnLabelClick(object sender, EventArgs e)
	{
		SetIsOn(!GetIsOn());
		stateChanged(this, null);
	}
	private void OnOnPictureClick(object sender, EventArgs e)
	{
		SetIsOn(!GetIsOn());
		stateChanged(this, null);
	}
	private void OnOffPictureClick(object sender, EventArgs e)
	{
		SetIsOn(!GetIsOn());
		stateChanged(this, null);
	}
	private void OnControlMouseEnter(object sender, EventArgs e)
	{
		textLabel.ForeColor = hoverColor;
	}
	private void OnControlMouseLeave(object sender, EventArgs e)
	{
		textLabel.ForeColor = normalColor;
	}
	private void OnLabelMouseEnter(object sender, EventArgs e)
	{
		textLabel.ForeColor = hoverColor;
	}
	private void OnLabelMouseLeave(object sender, EventArgs e)
	{
		textLabel.ForeColor = normalColor;
	}
	private void OnOnPictureMouseEnter(object sender, EventArgs e)
	{
		textLabel.ForeColor = hoverColor;
	}
	private void OnOnPictureMouseLeave(object sender, EventArgs e)
	{
		textLabel.ForeColor = normalColor;
	}
	private void OnOffPictureMouseEnter(object sender, EventArgs e)
	{
		textLabel.ForeColor = hoverColor;
	}
	private void OnOffPictureMouseLeave(object sender, EventArgs e)
	{
		textLabel.ForeColor = normalColor;
	}
	protected override void Dispose(bool disposing)
	{
		if(disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	/// <summary>
	/// Each child's Click, MouseEnter and MouseLeave go to handlers that act like the control's
	/// own, so every part of the indicator behaves the same.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToggleIndicator));
		onPictureBox = new PictureBox();
		textLabel = new Label();
		offPictureBox = new PictureBox();
		((System.ComponentModel.ISupportInitialize) onPictureBox).BeginInit();
		((System.ComponentModel.ISupportInitialize) offPictureBox).BeginInit();
		SuspendLayout();
		onPictureBox.Image = (Image) resources.GetObject(StringResources.aas(142668083));
		onPictureBox.Location = new Point(1, 1);
		onPictureBox.Name = StringResources.aas(142668078);
		onPictureBox.Size = new Size(16, 16);
		onPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
		onPictureBox.TabIndex = 0;
		onPictureBox.TabStop = false;
		onPictureBox.MouseLeave += new EventHandler(OnOnPictureMouseLeave);
		onPictureBox.Click += new EventHandler(OnOnPictureClick);
		onPictureBox.MouseEnter += new EventHandler(OnOnPictureMouseEnter);
		textLabel.AutoSize = true;
		textLabel.Location = new Point(21, 2);
		textLabel.Name = StringResources.aas(142668051);
		textLabel.Size = new Size(13, 13);
		textLabel.TabIndex = 1;
		textLabel.Text = StringResources.aas(142668033);
		textLabel.MouseLeave += new EventHandler(OnLabelMouseLeave);
		textLabel.Click += new EventHandler(OnLabelClick);
		textLabel.MouseEnter += new EventHandler(OnLabelMouseEnter);
		offPictureBox.Image = (Image) resources.GetObject(StringResources.aas(142668042));
		offPictureBox.Location = new Point(1, 1);
		offPictureBox.Name = StringResources.aas(142668027);
		offPictureBox.Size = new Size(16, 16);
		offPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
		offPictureBox.TabIndex = 2;
		offPictureBox.TabStop = false;
		offPictureBox.MouseLeave += new EventHandler(OnOffPictureMouseLeave);
		offPictureBox.Click += new EventHandler(OnOffPictureClick);
		offPictureBox.MouseEnter += new EventHandler(OnOffPictureMouseEnter);
		base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		base.AutoScaleMode = AutoScaleMode.Font;
		BackColor = System.Drawing.SystemColors.Control;
		Controls.Add(textLabel);
		Controls.Add(onPictureBox);
		Controls.Add(offPictureBox);
		Cursor = Cursors.Hand;
		DoubleBuffered = true;
		Name = StringResources.aas(142668014);
		Size = new Size(150, 18);
		MouseLeave += new EventHandler(OnControlMouseLeave);
		Click += new EventHandler(OnControlClick);
		MouseEnter += new EventHandler(OnControlMouseEnter);
		((System.ComponentModel.ISupportInitialize) onPictureBox).EndInit();
		((System.ComponentModel.ISupportInitialize) offPictureBox).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
}
