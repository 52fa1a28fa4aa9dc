/*
 * A small borderless form that shows a panel of picture buttons for log off, restart, shut down,
 * lock, standby and hibernate, plus buttons that switch to or show the main form and one that
 * closes. Fuchsia is both the back colour and the TransparencyKey, so only the pictures stay
 * visible. Dragging any picture moves the form: MouseDown records the grab point, MouseMove moves
 * the form and flags a drag, and MouseUp clears the flags. Each Click handler acts only when no
 * drag happened. Form data is saved on switch and close, stored data and language are applied
 * whenever the form becomes visible, and hotkey messages are passed on to Program.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace galreVex
{
public class frmDesk : Form
{
	
	#region " Designer-Members "

	private System.ComponentModel.IContainer components = null;

	private System.Windows.Forms.PictureBox picSwitch;

	private System.Windows.Forms.PictureBox picShutdown;

	private System.Windows.Forms.PictureBox picRestart;

	private System.Windows.Forms.PictureBox picLogoff;

	private System.Windows.Forms.PictureBox picLock;

	private System.Windows.Forms.PictureBox picStandby;

	private System.Windows.Forms.PictureBox picHibernate;

	private System.Windows.Forms.PictureBox picShowMain;

	private System.Windows.Forms.PictureBox picClose;

	private System.Windows.Forms.Label labMoveEvents;

	private System.Windows.Forms.ToolTip toolTipDesk;

	#endregion

	#region " Private-Members "

	/// <summary>
	/// The form shown by the switch buttons, typed as frmMain; set through fParent, whose setter
	/// does the cast.
	/// </summary>
	private frmMain frmParent = null;

	/// <summary>
	/// Press point in form client coordinates, which is the picture-relative mouse position plus
	/// the picture's Left/Top.
	/// </summary>
	private Point	MouseClickPoint;

	/// <summary>
	/// True only between MouseDown and MouseUp on a picture.
	/// </summary>
	private Boolean MouseClickActive;

	/// <summary>
	/// Set when the pointer leaves the press point while a button is held. Click handlers read it
	/// to skip their action after a drag.
	/// </summary>
	private Boolean MouseMoving;

	private PictureBox picObj;

	/// <summary>
	/// True only when the constructor received a non-null form; it decides which form picClose
	/// closes.
	/// </summary>
	private Boolean meParent;
	
	#endregion

	#region " Idisposable-Methode überschreiben "

	protected override void Dispose( bool disposing )
	{
	    if( disposing )
		{
	        if( ( components != null ) )
	        {
	            components.Dispose();
	        }
	    }
	    base.Dispose( disposing );
	}
	
	#endregion

	#region " InitializeComponent "

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDesk));
		this.picSwitch = new System.Windows.Forms.PictureBox();
		this.picShutdown = new System.Windows.Forms.PictureBox();
		this.picRestart = new System.Windows.Forms.PictureBox();
		this.picLogoff = new System.Windows.Forms.PictureBox();
		this.picLock = new System.Windows.Forms.PictureBox();
		this.picStandby = new System.Windows.Forms.PictureBox();
		this.picHibernate = new System.Windows.Forms.PictureBox();
		this.picShowMain = new System.Windows.Forms.PictureBox();
		this.picClose = new System.Windows.Forms.PictureBox();
		this.labMoveEvents = new System.Windows.Forms.Label();
		this.toolTipDesk = new System.Windows.Forms.ToolTip(this.components);
		((System.ComponentModel.ISupportInitialize)(this.picSwitch)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.picShutdown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.picRestart)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.picLogoff)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.picLock)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.picStandby)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.picHibernate)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.picShowMain)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
		this.SuspendLayout();
		// 
		// picSwitch
		// 
		this.picSwitch.BackColor = System.Drawing.Color.Transparent;
		this.picSwitch.Image = ((System.Drawing.Image)(resources.GetObject("picSwitch.Image")));
		this.picSwitch.Location = new System.Drawing.Point(42, 168);
		this.picSwitch.Name = "picSwitch";
		this.picSwitch.Size = new System.Drawing.Size(22, 22);
		this.picSwitch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.picSwitch.TabIndex = 1;
		this.picSwitch.TabStop = false;
		this.picSwitch.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_MouseMove);
		this.picSwitch.Click += new System.EventHandler(this.picSwitch_Click);
		this.picSwitch.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pic_MouseDown);
		this.picSwitch.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic_MouseUp);
		// 
		// picShutdown
		// 
		this.picShutdown.AccessibleDescription = "";
		this.picShutdown.AccessibleName = "";
		this.picShutdown.Image = ((System.Drawing.Image)(resources.GetObject("picShutdown.Image")));
		this.picShutdown.Location = new System.Drawing.Point(12, 120);
		this.picShutdown.Name = "picShutdown";
		this.picShutdown.Size = new System.Drawing.Size(29, 29);
		this.picShutdown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.picShutdown.TabIndex = 3;
		this.picShutdown.TabStop = false;
		this.picShutdown.Tag = "";
		this.picShutdown.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_MouseMove);
		this.picShutdown.Click += new System.EventHandler(this.picShutdown_Click);
		this.picShutdown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pic_MouseDown);
		this.picShutdown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic_MouseUp);
		// 
		// picRestart
		// 
		this.picRestart.Image = ((System.Drawing.Image)(resources.GetObject("picRestart.Image")));
		this.picRestart.Location = new System.Drawing.Point(12, 66);
		this.picRestart.Name = "picRestart";
		this.picRestart.Size = new System.Drawing.Size(29, 29);
		this.picRestart.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.picRestart.TabIndex = 4;
		this.picRestart.TabStop = false;
		this.picRestart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_MouseMove);
		this.picRestart.Click += new System.EventHandler(this.picRestart_Click);
		this.picRestart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pic_MouseDown);
		this.picRestart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic_MouseUp);
		// 
		// picLogoff
		// 
		this.picLogoff.AccessibleDescription = "";
		this.picLogoff.Image = ((System.Drawing.Image)(resources.GetObject("picLogoff.Image")));
		this.picLogoff.Location = new System.Drawing.Point(12, 12);
		this.picLogoff.Name = "picLogoff";
		this.picLogoff.Size = new System.Drawing.Size(29, 29);
		this.picLogoff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.picLogoff.TabIndex = 5;
		this.picLogoff.TabStop = false;
		this.picLogoff.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_MouseMove);
		this.picLogoff.Click += new System.EventHandler(this.picLogoff_Click);
		this.picLogoff.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pic_MouseDown);
		this.picLogoff.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic_MouseUp);
		// 
		// picLock
		// 
		this.picLock.Image = ((System.Drawing.Image)(resources.GetObject("picLock.Image")));
		this.picLock.Location = new System.Drawing.Point(66, 12);
		this.picLock.Name = "picLock";
		this.picLock.Size = new System.Drawing.Size(29, 29);
		this.picLock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.picLock.TabIndex = 5;
		this.picLock.TabStop = false;
		this.picLock.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_MouseMove);
		this.picLock.Click += new System.EventHandler(this.picLock_Click);
		this.picLock.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pic_MouseDown);
		this.picLock.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic_MouseUp);
		// 
		// picStandby
		// 
		this.picStandby.Image = ((System.Drawing.Image)(resources.GetObject("picStandby.Image")));
		this.picStandby.Location = new System.Drawing.Point(66, 66);
		this.picStandby.Name = "picStandby";
		this.picStandby.Size = new System.Drawing.Size(29, 29);
		this.picStandby.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.picStandby.TabIndex = 6;
		this.picStandby.TabStop = false;
		this.picStandby.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_MouseMove);
		this.picStandby.Click += new System.EventHandler(this.picStandby_Click);
		this.picStandby.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pic_MouseDown);
		this.picStandby.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic_MouseUp);
		// 
		// picHibernate
		// 
		this.picHibernate.Image = ((System.Drawing.Image)(resources.GetObject("picHibernate.Image")));
		this.picHibernate.Location = new System.Drawing.Point(66, 120);
		this.picHibernate.Name = "picHibernate";
		this.picHibernate.Size = new System.Drawing.Size(29, 29);
		this.picHibernate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.picHibernate.TabIndex = 6;
		this.picHibernate.TabStop = false;
		this.picHibernate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_MouseMove);
		this.picHibernate.Click += new System.EventHandler(this.picHibernate_Click);
		this.picHibernate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pic_MouseDown);
		this.picHibernate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic_MouseUp);
		// 
		// picShowMain
		// 
		this.picShowMain.Image = ((System.Drawing.Image)(resources.GetObject("picShowMain.Image")));
		this.picShowMain.Location = new System.Drawing.Point(12, 168);
		this.picShowMain.Name = "picShowMain";
		this.picShowMain.Size = new System.Drawing.Size(21, 21);
		this.picShowMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.picShowMain.TabIndex = 7;
		this.picShowMain.TabStop = false;
		this.picShowMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_MouseMove);
		this.picShowMain.Click += new System.EventHandler(this.picShowMain_Click);
		this.picShowMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pic_MouseDown);
		this.picShowMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic_MouseUp);
		// 
		// picClose
		// 
		this.picClose.Image = ((System.Drawing.Image)(resources.GetObject("picClose.Image")));
		this.picClose.Location = new System.Drawing.Point(71, 168);
		this.picClose.Name = "picClose";
		this.picClose.Size = new System.Drawing.Size(22, 22);
		this.picClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.picClose.TabIndex = 8;
		this.picClose.TabStop = false;
		this.picClose.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_MouseMove);
		this.picClose.Click += new System.EventHandler(this.picClose_Click);
		this.picClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pic_MouseDown);
		this.picClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic_MouseUp);
		// 
		// labMoveEvents
		// 
		this.labMoveEvents.AutoSize = true;
		this.labMoveEvents.Location = new System.Drawing.Point(9, 152);
		this.labMoveEvents.Name = "labMoveEvents";
		this.labMoveEvents.Size = new System.Drawing.Size(35, 13);
		this.labMoveEvents.TabIndex = 9;
		this.labMoveEvents.Text = "label1";
		this.labMoveEvents.Visible = false;
		// 
		// toolTipDesk
		// 
		this.toolTipDesk.AutoPopDelay = 10000;
		this.toolTipDesk.InitialDelay = 500;
		this.toolTipDesk.ReshowDelay = 100;
		this.toolTipDesk.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
		this.toolTipDesk.ToolTipTitle = "ToolTip";
		this.toolTipDesk.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTipDesk_Popup);
		// 
		// frmDesk
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.Fuchsia;
		this.ClientSize = new System.Drawing.Size(107, 202);
		this.Controls.Add(this.labMoveEvents);
		this.Controls.Add(this.picClose);
		this.Controls.Add(this.picShowMain);
		this.Controls.Add(this.picHibernate);
		this.Controls.Add(this.picStandby);
		this.Controls.Add(this.picLock);
		this.Controls.Add(this.picLogoff);
		this.Controls.Add(this.picRestart);
		this.Controls.Add(this.picShutdown);
		this.Controls.Add(this.picSwitch);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "frmDesk";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "galreVex_Desktop";
		this.TransparencyKey = System.Drawing.Color.Fuchsia;
		this.Load += new System.EventHandler(this.frmDesk_Load);
		this.VisibleChanged += new System.EventHandler(this.frmDesk_VisibleChanged);
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDesk_Closing);
		((System.ComponentModel.ISupportInitialize)(this.picSwitch)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.picShutdown)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.picRestart)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.picLogoff)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.picLock)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.picStandby)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.picHibernate)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.picShowMain)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion

	#region " Hotkey Functionen und Defs "

	/// <summary> Eine Instanz der Klasse 
	/// </summary>
	private valdanix.GlobalHotkeys.valdanixGlobalHotkeys valdanixHotkeys = new valdanix.GlobalHotkeys.valdanixGlobalHotkeys();

	#endregion

	#region " Public-Access-Members "

	public Form fParent
	{
		get
		{
			return this.frmParent;
		}
		set
		{
			// The cast throws InvalidCastException for any form that is not a frmMain; null passes
			// through.
			this.frmParent = (frmMain)value;
		}
	}

	/// <summary>
	/// Forwards straight to the form's own TopMost.
	/// </summary>
	public Boolean bTopMost
	{
		get
		{
			return base.TopMost;
		}
		set
		{
			base.TopMost = value;
		}
	}

	#endregion

	#region " Konstruktoren "

	public frmDesk(Form argForm)
	{
		InitializeComponent();

		if (argForm != null)
		{			
			this.fParent = argForm;            
            this.meParent = true;
            
            // Only registered as Program's active form when a parent was given.
            Program.frmActiveForm = this;
		}

		this.Text = Program.sVersion;

		this.MouseMoving = false;
		this.MouseClickActive = false;
		
		this.labMoveEvents.Text = "MMoving-Event: 0";
	}
	
	#endregion

	#region " Private-Methoden "

	private void shErrorDialog()
	{
		MessageBox.Show("Es ist ein interner Fehler aufgetreten!\nBitte Programm beenden und neu starten.");
	}
	
	#endregion

	#region " Eventhandler "
	
	#region " picSwitch_Click "

	private void picSwitch_Click(object sender, EventArgs e)
	{
		// WinForms raises Click before MouseUp, so after a drag MouseMoving is still true here and
		// the switch is skipped.
		if (!this.MouseMoving)
		{
			try
			{
				this.SaveChanges();					
				this.frmParent.Show();
				// Hands this form back to the parent so the parent can switch back to it.
				this.frmParent.fParent = this;

                Program.frmActiveForm = this.frmParent;
				
				// Unlike picShowMain, the switch also hides this form, which triggers the
				// VisibleChanged handling.
				this.Visible = false;
			}
			catch
			{
				shErrorDialog();
			}
		}
	}

	#endregion

	#region " picShowMain_Click "

	private void picShowMain_Click(object sender, EventArgs e)
	{
		if (!this.MouseMoving)
		{
			try
			{
				this.SaveChanges();					
				this.frmParent.Show();
				this.frmParent.fParent = this;

                Program.frmActiveForm = this.frmParent;
			}
			catch
			{
				shErrorDialog();
			}
		}
	}
	
	#endregion

	#region " picClose_Click "

	private void picClose_Click(object sender, EventArgs e)
	{
		if (!this.MouseMoving)
		{
			try
			{
                // With a parent given at construction, only this form closes, and its FormClosing
                // saves the data. Otherwise the data is saved here and frmParent is closed
                // instead.
                if (this.meParent == true)
                {
                    this.Close();
                }
                else
                {
                    this.SaveChanges();
                    this.frmParent.Close();
                }
			}
			catch
			{
				shErrorDialog();
			}
		}
	}
	
	#endregion

	#region " pic_MouseDown "

	private void pic_MouseDown(Object sender, MouseEventArgs e)
	{
		picObj = (PictureBox)sender;
		// Example: a press at e.X = 5 on picLock (Left 66) gives MouseClickPoint.X = 71.
		MouseClickPoint.X = e.X + picObj.Left;
		MouseClickPoint.Y = e.Y + picObj.Top;

		this.MouseClickActive = true;
	}
	
	#endregion

	#region " pic_MouseUp "

	private void pic_MouseUp(Object sender, MouseEventArgs e)
	{
		this.MouseClickActive = false;
		// Resetting here ends the drag state after Click has already been raised for this press.
		this.MouseMoving = false;
	}
	
	#endregion

	#region " pic_MouseMove "

	private void pic_MouseMove(Object sender, MouseEventArgs e)
	{
		if (this.MouseClickActive == true)
		{
			// Any offset, even one pixel, from the press point counts as a drag and suppresses the
			// click.
			if (MouseClickPoint.X != e.X + picObj.Left | MouseClickPoint.Y != e.Y + picObj.Top)
			{
				this.MouseMoving = true;
				
				// Increments the number after ": " in the hidden label; this relies on the text
				// keeping the "MMoving-Event: n" shape set in the constructor.
				labMoveEvents.Text = labMoveEvents.Text.Substring(0, labMoveEvents.Text.IndexOf(':') + 2) + Convert.ToString(Convert.ToInt32(labMoveEvents.Text.Substring(labMoveEvents.Text.IndexOf(':') + 2, labMoveEvents.Text.Length - ((labMoveEvents.Text.IndexOf(':') + 2)))) + 1);
			}
		}

		if (e.Button == MouseButtons.Left)
		{
			// Keeps the grab point under the cursor, e.g. cursor at screen (500,300) with grab
			// offset (20,15) puts the form at (480,285). MouseClickPoint must have been set by
			// MouseDown first.
			Point Pos = new Point(Control.MousePosition.X - MouseClickPoint.X, Control.MousePosition.Y - MouseClickPoint.Y);
			Form.ActiveForm.Location = Pos;
		}
	}

	#endregion
	
	#region " picLock_Click "

	private void picLock_Click(object sender, EventArgs e)
	{
		if (!this.MouseMoving)
		{
			Program.LockWorkStation();
		}
	}
	
	#endregion
	
	#region " picLogoff_Click "

	private void picLogoff_Click(object sender, EventArgs e)
	{
		
		if (!this.MouseMoving)
		{
			Program.doAction(Org.Mentalis.Utilities.RestartOptions.LogOff,false);
		}
	}
	
	#endregion

	#region " picRestart_Click "

	private void picRestart_Click(object sender, EventArgs e)
	{
		if (!this.MouseMoving)
		{
			Program.doAction(Org.Mentalis.Utilities.RestartOptions.Reboot, false);
		}
	}
	
	#endregion
	
	#region " picShutdown_Click "

	private void picShutdown_Click(object sender, EventArgs e)
	{
		if (!this.MouseMoving)
		{
			Program.doAction(Org.Mentalis.Utilities.RestartOptions.ShutDown,false);
		}
	}
	
	#endregion

	#region " picStandby_Click "

	private void picStandby_Click(object sender, EventArgs e)
	{
		if (!this.MouseMoving)
		{
			Program.doAction(Org.Mentalis.Utilities.RestartOptions.Suspend,false);
		}
	}
	
	#endregion

	#region " picHibernate_Click "

	private void picHibernate_Click(object sender, EventArgs e)
	{
		if (!this.MouseMoving)
		{
			Program.doAction(Org.Mentalis.Utilities.RestartOptions.Hibernate,false);
		}
	}

	#endregion

	#region " toolTipDesk_Popup "

	private void toolTipDesk_Popup(System.Object sender, System.Windows.Forms.PopupEventArgs e)
	{
		// The tooltip title is taken from the Text of whichever control the tooltip is for.
		this.toolTipDesk.ToolTipTitle = e.AssociatedControl.Text;
	}

	#endregion

	#region " frmDesk_Load "

	private void frmDesk_Load(object sender, EventArgs e)
	{

	}

	#endregion

	#region " OnStart "

	private void frmDesk_VisibleChanged(object sender, EventArgs e)
	{
		// Both branches refresh the tray through trayPop. Only becoming visible first applies
		// stored form data and language.
		if (base.Visible == false)
		{
            Program.trayPop();
		}
		else
		{
            Program.setMyFormData(this);

            Program.setLanguage(this, this.toolTipDesk);

            Program.trayPop();
		}
	}

	#endregion

	#region " OnClose "

	private void frmDesk_Closing(object sender, FormClosingEventArgs e)
	{
		// Saving also runs when closing is triggered from picClose or the system.
		this.SaveChanges();
	}

	#endregion

	#endregion

	#region " Private-Methoden "

	#region " SaveChanges "

	private void SaveChanges()
	{

        // Both the switch buttons and closing persist the form state through this single call.
        Program.saveMyFormData(this);
		
	}
	
	#endregion

	
    #endregion

	#region " WndProc "

	protected override void WndProc(ref System.Windows.Forms.Message m)
	{
		base.WndProc(ref m);

		// The base handler runs first, then the form is brought forward before the hotkey action is
		// dispatched.
		if (m.Msg == frmMain.WM_HOTKEY)
		{
			this.Activate();
            Program.setHotkeyAction(m);
		}
	}
	
	#endregion
}
}
