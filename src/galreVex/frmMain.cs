/*
 * Hosts the power and session commands, and switches between this window and a frmDesk window.
 * Each button in the four groups calls Program.doAction with a RestartOptions value and a force
 * flag, except Lock, which calls Program.LockWorkStation. The constructor and fParent hold the
 * frmDesk reference. btnSwitch_Click hides this window, shows the frmDesk form and makes it
 * Program.frmActiveForm. Load restores saved form data, language and tray state, and FormClosing
 * saves the form data again. WndProc passes every WM_HOTKEY message to Program.setHotkeyAction
 * after activating the window.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace galreVex
{
    public class frmMain : System.Windows.Forms.Form
    {
        #region Locked_Code
        /// <summary>
        /// The tooltip is created with this container, so disposing the container in Dispose also
        /// disposes the tooltip.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpNormalCmds;
        private System.Windows.Forms.Button btnLogOff;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.Button btnShutdown;
        private System.Windows.Forms.GroupBox grpSuspendCmds;
        private System.Windows.Forms.Button btnLock;
        private System.Windows.Forms.Button btnStandby;
        private System.Windows.Forms.Button btnHibernate;
        private System.Windows.Forms.GroupBox grpForceCmds;
        private System.Windows.Forms.Button btnForceLogOff;
        private System.Windows.Forms.Button btnForceRestart;
        private System.Windows.Forms.Button btnForceShutdown;
        private System.Windows.Forms.GroupBox grpForceSuspendCmds;
        private System.Windows.Forms.Button btnForceStandby;
        private System.Windows.Forms.Button btnForceHibernate;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSwitch;
        private System.Windows.Forms.ToolTip toolTipMain;
        private System.Windows.Forms.Button btnSettings;
        /// <summary>
        /// This is set either from the constructor argument or through fParent. btnSwitch_Click and
        /// the else branch of btnClose_Click dereference it, so it must be set before they run.
        /// </summary>
        private frmDesk frmDesktop;
        /// <summary>
        /// This is true only when the constructor received a form, and it decides which window
        /// btnClose_Click closes.
        /// </summary>
        private bool meParent;

        /// <summary>
        /// Windows-Message fuer Hotkeys (WM_HOTKEY)
        /// </summary>
        internal const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components field is null if InitializeComponent never ran, which is why it is
            // checked before disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.grpNormalCmds = new System.Windows.Forms.GroupBox();
            this.btnLogOff = new System.Windows.Forms.Button();
            this.btnRestart = new System.Windows.Forms.Button();
            this.btnShutdown = new System.Windows.Forms.Button();
            this.grpSuspendCmds = new System.Windows.Forms.GroupBox();
            this.btnLock = new System.Windows.Forms.Button();
            this.btnStandby = new System.Windows.Forms.Button();
            this.btnHibernate = new System.Windows.Forms.Button();
            this.grpForceCmds = new System.Windows.Forms.GroupBox();
            this.btnForceLogOff = new System.Windows.Forms.Button();
            this.btnForceRestart = new System.Windows.Forms.Button();
            this.btnForceShutdown = new System.Windows.Forms.Button();
            this.grpForceSuspendCmds = new System.Windows.Forms.GroupBox();
            this.btnForceStandby = new System.Windows.Forms.Button();
            this.btnForceHibernate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSwitch = new System.Windows.Forms.Button();
            this.toolTipMain = new System.Windows.Forms.ToolTip(this.components);
            this.btnSettings = new System.Windows.Forms.Button();
            this.grpNormalCmds.SuspendLayout();
            this.grpSuspendCmds.SuspendLayout();
            this.grpForceCmds.SuspendLayout();
            this.grpForceSuspendCmds.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpNormalCmds
            // 
            this.grpNormalCmds.Controls.Add(this.btnLogOff);
            this.grpNormalCmds.Controls.Add(this.btnRestart);
            this.grpNormalCmds.Controls.Add(this.btnShutdown);
            this.grpNormalCmds.Location = new System.Drawing.Point(12, 12);
            this.grpNormalCmds.Name = "grpNormalCmds";
            this.grpNormalCmds.Size = new System.Drawing.Size(150, 150);
            this.grpNormalCmds.TabIndex = 20;
            this.grpNormalCmds.TabStop = false;
            this.grpNormalCmds.Text = "Normal Commands";
            // 
            // btnLogOff
            // 
            this.btnLogOff.Image = ((System.Drawing.Image)(resources.GetObject("btnLogOff.Image")));
            this.btnLogOff.Location = new System.Drawing.Point(19, 25);
            this.btnLogOff.Name = "btnLogOff";
            this.btnLogOff.Size = new System.Drawing.Size(110, 32);
            this.btnLogOff.TabIndex = 1;
            this.btnLogOff.Text = "Logoff";
            this.btnLogOff.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnLogOff.UseVisualStyleBackColor = true;
            this.btnLogOff.Click += new System.EventHandler(this.btnLogOff_Click);
            // 
            // btnRestart
            // 
            this.btnRestart.Image = ((System.Drawing.Image)(resources.GetObject("btnRestart.Image")));
            this.btnRestart.Location = new System.Drawing.Point(19, 63);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(110, 32);
            this.btnRestart.TabIndex = 2;
            this.btnRestart.Text = "Restart";
            this.btnRestart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // btnShutdown
            // 
            this.btnShutdown.Image = ((System.Drawing.Image)(resources.GetObject("btnShutdown.Image")));
            this.btnShutdown.Location = new System.Drawing.Point(19, 101);
            this.btnShutdown.Name = "btnShutdown";
            this.btnShutdown.Size = new System.Drawing.Size(110, 32);
            this.btnShutdown.TabIndex = 3;
            this.btnShutdown.Text = "Shutdown";
            this.btnShutdown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnShutdown.UseVisualStyleBackColor = true;
            this.btnShutdown.Click += new System.EventHandler(this.btnShutdown_Click);
            // 
            // grpSuspendCmds
            // 
            this.grpSuspendCmds.Controls.Add(this.btnLock);
            this.grpSuspendCmds.Controls.Add(this.btnStandby);
            this.grpSuspendCmds.Controls.Add(this.btnHibernate);
            this.grpSuspendCmds.Location = new System.Drawing.Point(182, 12);
            this.grpSuspendCmds.Name = "grpSuspendCmds";
            this.grpSuspendCmds.Size = new System.Drawing.Size(150, 150);
            this.grpSuspendCmds.TabIndex = 30;
            this.grpSuspendCmds.TabStop = false;
            this.grpSuspendCmds.Text = "Suspend Commands";
            // 
            // btnLock
            // 
            this.btnLock.Image = ((System.Drawing.Image)(resources.GetObject("btnLock.Image")));
            this.btnLock.Location = new System.Drawing.Point(19, 25);
            this.btnLock.Name = "btnLock";
            this.btnLock.Size = new System.Drawing.Size(110, 32);
            this.btnLock.TabIndex = 4;
            this.btnLock.Text = "Lock";
            this.btnLock.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnLock.UseVisualStyleBackColor = true;
            this.btnLock.Click += new System.EventHandler(this.btnLock_Click);
            // 
            // btnStandby
            // 
            this.btnStandby.Image = ((System.Drawing.Image)(resources.GetObject("btnStandby.Image")));
            this.btnStandby.Location = new System.Drawing.Point(19, 63);
            this.btnStandby.Name = "btnStandby";
            this.btnStandby.Size = new System.Drawing.Size(110, 32);
            this.btnStandby.TabIndex = 5;
            this.btnStandby.Text = "Standby";
            this.btnStandby.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStandby.UseVisualStyleBackColor = true;
            this.btnStandby.Click += new System.EventHandler(this.btnStandby_Click);
            // 
            // btnHibernate
            // 
            this.btnHibernate.Image = ((System.Drawing.Image)(resources.GetObject("btnHibernate.Image")));
            this.btnHibernate.Location = new System.Drawing.Point(19, 101);
            this.btnHibernate.Name = "btnHibernate";
            this.btnHibernate.Size = new System.Drawing.Size(110, 32);
            this.btnHibernate.TabIndex = 6;
            this.btnHibernate.Text = "Hibernate";
            this.btnHibernate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnHibernate.UseVisualStyleBackColor = true;
            this.btnHibernate.Click += new System.EventHandler(this.btnHibernate_Click);
            // 
            // grpForceCmds
            // 
            this.grpForceCmds.Controls.Add(this.btnForceLogOff);
            this.grpForceCmds.Controls.Add(this.btnForceRestart);
            this.grpForceCmds.Controls.Add(this.btnForceShutdown);
            this.grpForceCmds.Location = new System.Drawing.Point(12, 183);
            this.grpForceCmds.Name = "grpForceCmds";
            this.grpForceCmds.Size = new System.Drawing.Size(150, 150);
            this.grpForceCmds.TabIndex = 40;
            this.grpForceCmds.TabStop = false;
            this.grpForceCmds.Text = "Force Commands";
            // 
            // btnForceLogOff
            // 
            this.btnForceLogOff.Image = ((System.Drawing.Image)(resources.GetObject("btnForceLogOff.Image")));
            this.btnForceLogOff.Location = new System.Drawing.Point(19, 25);
            this.btnForceLogOff.Name = "btnForceLogOff";
            this.btnForceLogOff.Size = new System.Drawing.Size(110, 32);
            this.btnForceLogOff.TabIndex = 7;
            this.btnForceLogOff.Text = "Logoff";
            this.btnForceLogOff.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnForceLogOff.UseVisualStyleBackColor = true;
            this.btnForceLogOff.Click += new System.EventHandler(this.btnForceLogOff_Click);
            // 
            // btnForceRestart
            // 
            this.btnForceRestart.Image = ((System.Drawing.Image)(resources.GetObject("btnForceRestart.Image")));
            this.btnForceRestart.Location = new System.Drawing.Point(19, 63);
            this.btnForceRestart.Name = "btnForceRestart";
            this.btnForceRestart.Size = new System.Drawing.Size(110, 32);
            this.btnForceRestart.TabIndex = 8;
            this.btnForceRestart.Text = "Restart";
            this.btnForceRestart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnForceRestart.UseVisualStyleBackColor = true;
            this.btnForceRestart.Click += new System.EventHandler(this.btnForceRestart_Click);
            // 
            // btnForceShutdown
            // 
            this.btnForceShutdown.Image = ((System.Drawing.Image)(resources.GetObject("btnForceShutdown.Image")));
            this.btnForceShutdown.Location = new System.Drawing.Point(19, 101);
            this.btnForceShutdown.Name = "btnForceShutdown";
            this.btnForceShutdown.Size = new System.Drawing.Size(110, 32);
            this.btnForceShutdown.TabIndex = 9;
            this.btnForceShutdown.Text = "Shutdown";
            this.btnForceShutdown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnForceShutdown.UseVisualStyleBackColor = true;
            this.btnForceShutdown.Click += new System.EventHandler(this.btnForceShutdown_Click);
            // 
            // grpForceSuspendCmds
            // 
            this.grpForceSuspendCmds.Controls.Add(this.btnForceStandby);
            this.grpForceSuspendCmds.Controls.Add(this.btnForceHibernate);
            this.grpForceSuspendCmds.Location = new System.Drawing.Point(182, 183);
            this.grpForceSuspendCmds.Name = "grpForceSuspendCmds";
            this.grpForceSuspendCmds.Size = new System.Drawing.Size(150, 150);
            this.grpForceSuspendCmds.TabIndex = 50;
            this.grpForceSuspendCmds.TabStop = false;
            this.grpForceSuspendCmds.Text = "Force Suspend Commands";
            // 
            // btnForceStandby
            // 
            this.btnForceStandby.Image = ((System.Drawing.Image)(resources.GetObject("btnForceStandby.Image")));
            this.btnForceStandby.Location = new System.Drawing.Point(19, 63);
            this.btnForceStandby.Name = "btnForceStandby";
            this.btnForceStandby.Size = new System.Drawing.Size(110, 32);
            this.btnForceStandby.TabIndex = 10;
            this.btnForceStandby.Text = "Standby";
            this.btnForceStandby.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnForceStandby.UseVisualStyleBackColor = true;
            this.btnForceStandby.Click += new System.EventHandler(this.btnForceStandby_Click);
            // 
            // btnForceHibernate
            // 
            this.btnForceHibernate.Image = ((System.Drawing.Image)(resources.GetObject("btnForceHibernate.Image")));
            this.btnForceHibernate.Location = new System.Drawing.Point(19, 101);
            this.btnForceHibernate.Name = "btnForceHibernate";
            this.btnForceHibernate.Size = new System.Drawing.Size(110, 32);
            this.btnForceHibernate.TabIndex = 11;
            this.btnForceHibernate.Text = "Hibernate";
            this.btnForceHibernate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnForceHibernate.UseVisualStyleBackColor = true;
            this.btnForceHibernate.Click += new System.EventHandler(this.btnForceHibernate_Click);
            // 
            // btnClose
            // 
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.Location = new System.Drawing.Point(232, 346);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 32);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Beenden";
            this.btnClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSwitch
            // 
            this.btnSwitch.Image = ((System.Drawing.Image)(resources.GetObject("btnSwitch.Image")));
            this.btnSwitch.Location = new System.Drawing.Point(12, 346);
            this.btnSwitch.Name = "btnSwitch";
            this.btnSwitch.Size = new System.Drawing.Size(100, 32);
            this.btnSwitch.TabIndex = 0;
            this.btnSwitch.Text = "Transparent";
            this.btnSwitch.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSwitch.UseVisualStyleBackColor = true;
            this.btnSwitch.Click += new System.EventHandler(this.btnSwitch_Click);
            // 
            // toolTipMain
            // 
            this.toolTipMain.AutoPopDelay = 10000;
            this.toolTipMain.InitialDelay = 500;
            this.toolTipMain.ReshowDelay = 100;
            this.toolTipMain.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTipMain.ToolTipTitle = "ToolTip";
            this.toolTipMain.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTipMain_Popup);
            // 
            // btnSettings
            // 
            this.btnSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnSettings.Image")));
            this.btnSettings.Location = new System.Drawing.Point(122, 346);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(100, 32);
            this.btnSettings.TabIndex = 0;
            this.btnSettings.Text = "Settings";
            this.btnSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(344, 390);
            this.Controls.Add(this.btnSwitch);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpForceSuspendCmds);
            this.Controls.Add(this.grpSuspendCmds);
            this.Controls.Add(this.grpForceCmds);
            this.Controls.Add(this.grpNormalCmds);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "galreVex";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.grpNormalCmds.ResumeLayout(false);
            this.grpSuspendCmds.ResumeLayout(false);
            this.grpForceCmds.ResumeLayout(false);
            this.grpForceSuspendCmds.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        private bool childAction = true;

        /// <summary>
        /// Konstruktor der Klasse frmMain
        /// </summary>
        /// <param name="argForm"></param>
        public frmMain(System.Windows.Forms.Form argForm)
        {
            // InitializeComponent must run first, or the designer's "galreVex" title would
            // overwrite the one set below.
            InitializeComponent();
            // When argForm is null, frmDesktop stays null and meParent stays false until fParent
            // is assigned.
            if (argForm != null)
            {
                // The cast throws an InvalidCastException if argForm is not a frmDesk.
                this.frmDesktop = (frmDesk)argForm;
                this.meParent = true;
                // This form becomes the active form only when it was created with a desktop form.
                Program.frmActiveForm = this;
            }
            // This runs after InitializeComponent and replaces the designer title "galreVex" with
            // Program.sVersion.
            this.Text = Program.sVersion;
        }

        /// <summary>
        /// Sichtbarkeit des aktuellen Fensters
        /// </summary>
        public bool myVisible
        {
            set
            {
                this.Visible = value;
            }
            get
            {
                return this.Visible;
            }
        }

        /// <summary>
        /// Parent-Fenster des aktuellen Fensters
        /// </summary>
        public System.Windows.Forms.Form fParent
        {
            set
            {
                // A null value is stored as null, but a Form that is not a frmDesk makes the cast
                // throw.
                frmDesktop = (frmDesk)value;
            }
            get
            {
                return frmDesktop;
            }
        }

        #endregion

        /// <summary>
        /// Lock-Event, ruft WindowsLock-Funktion auf
        /// <see cref="Program.LockWorkStation()"/>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLock_Click(object sender, EventArgs e)
        {
            // Locking has no force variant, so there is no boolean argument here.
            Program.LockWorkStation();
        }

        /// <summary>
        /// Wie btnLock_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnForceLock_Click(object sender, EventArgs e)
        {
            Program.LockWorkStation();
        }

        /// <summary>
        /// LogoffEvent, ruft Funktion doAction auf<see cref="Program.doAction(RestartOptions, bool)"/>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogOff_Click(object sender, EventArgs e)
        {
            // The second argument is the force flag: the buttons in the Normal and Suspend groups
            // pass false, and the matching buttons in the Force groups pass true.
            Program.doAction(Org.Mentalis.Utilities.RestartOptions.LogOff, false);
        }

        /// <summary>
        /// Wie btnLogOff_Click aber mit force-Option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnForceLogOff_Click(object sender, EventArgs e)
        {
            Program.doAction(Org.Mentalis.Utilities.RestartOptions.LogOff, true);
        }

        /// <summary>
        /// Wie btnLogOff_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRestart_Click(object sender, EventArgs e)
        {
            Program.doAction(Org.Mentalis.Utilities.RestartOptions.Reboot, false);
        }

        /// <summary>
        /// Wie btnForceLogOff_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnForceRestart_Click(object sender, EventArgs e)
        {
            Program.doAction(Org.Mentalis.Utilities.RestartOptions.Reboot, true);
        }

        /// <summary>
        /// Wie btnLogOff_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShutdown_Click(object sender, EventArgs e)
        {
            Program.doAction(Org.Mentalis.Utilities.RestartOptions.ShutDown, false);
        }

        /// <summary>
        /// Wie btnForceLogOff_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnForceShutdown_Click(object sender, EventArgs e)
        {
            Program.doAction(Org.Mentalis.Utilities.RestartOptions.ShutDown, true);
        }

        /// <summary>
        /// Wie btnLogOff_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStandby_Click(object sender, EventArgs e)
        {
            // The button labelled Standby maps to RestartOptions.Suspend.
            Program.doAction(Org.Mentalis.Utilities.RestartOptions.Suspend, false);
        }

        /// <summary>
        /// Wie btnForceLogOff_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnForceStandby_Click(object sender, EventArgs e)
        {
            Program.doAction(Org.Mentalis.Utilities.RestartOptions.Suspend, true);
        }

        /// <summary>
        /// Wie btnLogOff_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHibernate_Click(object sender, EventArgs e)
        {
            Program.doAction(Org.Mentalis.Utilities.RestartOptions.Hibernate, false);
        }

        /// <summary>
        /// Wie btnForceLogOff_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnForceHibernate_Click(object sender, EventArgs e)
        {
            Program.doAction(Org.Mentalis.Utilities.RestartOptions.Hibernate, true);
        }

        /// <summary>
        /// Close-Event und Funktion zum Schliessen des Fensters/Programms
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // With meParent true this window closes itself. Otherwise the close request goes to
            // the frmDesk window held in frmDesktop, and this window is left open.
            if (meParent) this.Close();
            else frmDesktop.Close();
        }

        /// <summary>
        /// Event zum Wechseln des frmMain-Fensters (Haupt-gui) auf den Desktop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSwitch_Click(object sender, EventArgs e)
        {
            // The desktop form is shown before this one is hidden, so a visible window stays on
            // screen throughout the switch.
            frmDesktop.Show();
            // This gives the desktop form a reference back to this window, so it can switch back.
            frmDesktop.fParent = this;
            Program.frmActiveForm = frmDesktop;
            // The window is hidden, not closed, so its handle stays alive and WndProc keeps
            // receiving hotkey messages while it is hidden.
            this.Visible = false;
        }

        /// <summary>
        /// Event zum umstellen des Tooltile-Titles auf den jeweiligen Text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolTipMain_Popup(object sender, PopupEventArgs e)
        {
            // The tooltip title becomes the text of the control it is shown for. For example,
            // hovering btnRestart gives the title "Restart".
            toolTipMain.ToolTipTitle = e.AssociatedControl.Text;
        }

        /// <summary>
        /// Event zum Anzeigen der Einstellungensmaske/frmSett-Fenster
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            // Texts are refreshed and the form data is saved before the dialog opens, so frmSett
            // starts from the current state.
            setLanguage();
            Program.saveMyFormData(this);
            frmSett newSettFrm = new frmSett(this);
            // ShowDialog blocks until the settings window closes.
            newSettFrm.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // explicitly.
            newSettFrm.Dispose();
        }

        /// <summary>
        /// Event das vor dem Schliessen des frmMain-Fensters aufgerufen wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Form data is saved on every close, whether it comes from btnClose_Click, the title
            // bar or another caller of Close.
            Program.saveMyFormData(this);
        }

        /// <summary>
        /// Event das beim Öffnen des frmMain-Fensters aufgerufen wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // Saved form data is applied first, then texts and tooltips are localized, then the
            // tray is updated.
            Program.setMyFormData(this);
            Program.setLanguage(this, toolTipMain);
            Program.trayPop();
        }

        /// <summary>
        /// Tooltip und Beschriftungssprache setzen
        /// <see cref="Program.setLanguage(System.Windows.Forms.Form,System.Windows.Forms.ToolTip)"/>
        /// </summary>
        public void setLanguage()
        {
            Program.setLanguage(this, toolTipMain);
        }

        private void frmMain_Activated(object sender, EventArgs e)
        {}

        /// <summary>
        /// CallBack Arbeitsroutine zur Feststellung von Windows-Messages, 
        /// hier: Messages von HotkeyCode-Delegates
        /// <see cref="Program.setHotkeyAction(Message)"/>
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Every message goes to the base handler first, so normal window behaviour is
            // unchanged. Hotkey handling is done in addition to it.
            base.WndProc(ref m);

            // Windows posts WM_HOTKEY (0x0312) when a registered global hotkey is pressed, and its
            // WParam carries the id the hotkey was registered with.
            if (m.Msg == WM_HOTKEY)
            {
                // The window is brought to the foreground before the hotkey's action runs.
                Activate();
                Program.setHotkeyAction(m);
            }
        }
    }
}
