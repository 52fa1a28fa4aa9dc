namespace galreVex
{
    partial class frmSett
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSett));
            this.toolTipSettings = new System.Windows.Forms.ToolTip(this.components);
            this.labWWWHome = new System.Windows.Forms.LinkLabel();
            this.cmbHotkey = new System.Windows.Forms.ComboBox();
            this.cmbAction = new System.Windows.Forms.ComboBox();
            this.grpSecDialogs = new System.Windows.Forms.GroupBox();
            this.chkConfirmForces = new System.Windows.Forms.CheckBox();
            this.chkConfirms = new System.Windows.Forms.CheckBox();
            this.grpGeneralOptions = new System.Windows.Forms.GroupBox();
            this.chkStayOnTop = new System.Windows.Forms.CheckBox();
            this.combLanguage = new System.Windows.Forms.ComboBox();
            this.labLanguage = new System.Windows.Forms.Label();
            this.labCopy = new System.Windows.Forms.Label();
            this.grpGlobalHotkeys = new System.Windows.Forms.GroupBox();
            this.chkModWin = new System.Windows.Forms.CheckBox();
            this.chkModCtrl = new System.Windows.Forms.CheckBox();
            this.chkModShift = new System.Windows.Forms.CheckBox();
            this.chkModAlt = new System.Windows.Forms.CheckBox();
            this.labMods = new System.Windows.Forms.Label();
            this.labHotkey = new System.Windows.Forms.Label();
            this.btnHotkeyApply = new System.Windows.Forms.Button();
            this.labAction = new System.Windows.Forms.Label();
            this.Action = new System.Windows.Forms.ColumnHeader();
            this.Alt = new System.Windows.Forms.ColumnHeader();
            this.Shift = new System.Windows.Forms.ColumnHeader();
            this.Ctrl = new System.Windows.Forms.ColumnHeader();
            this.Win = new System.Windows.Forms.ColumnHeader();
            this.Hotkey = new System.Windows.Forms.ColumnHeader();
            this.btnCloseSett = new System.Windows.Forms.Button();
            this.grpSecDialogs.SuspendLayout();
            this.grpGeneralOptions.SuspendLayout();
            this.grpGlobalHotkeys.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTipSettings
            // 
            this.toolTipSettings.AutoPopDelay = 10000;
            this.toolTipSettings.InitialDelay = 500;
            this.toolTipSettings.ReshowDelay = 100;
            this.toolTipSettings.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTipSettings.ToolTipTitle = "ToolTip";
            this.toolTipSettings.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTipSettings_Popup);
            // 
            // labWWWHome
            // 
            this.labWWWHome.AutoSize = true;
            this.labWWWHome.Location = new System.Drawing.Point(283, 303);
            this.labWWWHome.Name = "labWWWHome";
            this.labWWWHome.Size = new System.Drawing.Size(115, 13);
            this.labWWWHome.TabIndex = 100;
            this.labWWWHome.TabStop = true;
            this.labWWWHome.Text = "www.author-homepage.example";
            this.toolTipSettings.SetToolTip(this.labWWWHome, "Visit www.author-homepage.example - the home of these programs.");
            // 
            // cmbHotkey
            // 
            this.cmbHotkey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHotkey.FormattingEnabled = true;
            this.cmbHotkey.Items.AddRange(new object[] {
            "F1",
            "F2",
            "F3",
            "F4",
            "F5",
            "F6",
            "F7",
            "F8",
            "F9",
            "F10",
            "F11",
            "F12"});
            this.cmbHotkey.Location = new System.Drawing.Point(240, 27);
            this.cmbHotkey.MaxDropDownItems = 12;
            this.cmbHotkey.Name = "cmbHotkey";
            this.cmbHotkey.Size = new System.Drawing.Size(134, 21);
            this.cmbHotkey.TabIndex = 21;
            this.cmbHotkey.Tag = "actLock";
            this.toolTipSettings.SetToolTip(this.cmbHotkey, "Choose Hotkey");
            // 
            // cmbAction
            // 
            this.cmbAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAction.FormattingEnabled = true;
            this.cmbAction.Items.AddRange(new object[] {
            "F1",
            "F2",
            "F3",
            "F4",
            "F5",
            "F6",
            "F7",
            "F8",
            "F9",
            "F10",
            "F11",
            "F12"});
            this.cmbAction.Location = new System.Drawing.Point(61, 27);
            this.cmbAction.MaxDropDownItems = 12;
            this.cmbAction.Name = "cmbAction";
            this.cmbAction.Size = new System.Drawing.Size(101, 21);
            this.cmbAction.TabIndex = 20;
            this.cmbAction.Tag = "actLock";
            this.toolTipSettings.SetToolTip(this.cmbAction, "Choose Hotkey");
            this.cmbAction.SelectedIndexChanged += new System.EventHandler(this.cmbAction_SelectedIndexChanged);
            // 
            // grpSecDialogs
            // 
            this.grpSecDialogs.Controls.Add(this.chkConfirmForces);
            this.grpSecDialogs.Controls.Add(this.chkConfirms);
            this.grpSecDialogs.Location = new System.Drawing.Point(208, 12);
            this.grpSecDialogs.Name = "grpSecDialogs";
            this.grpSecDialogs.Size = new System.Drawing.Size(190, 77);
            this.grpSecDialogs.TabIndex = 4;
            this.grpSecDialogs.TabStop = false;
            this.grpSecDialogs.Text = "Sicherheitsabfragen";
            // 
            // chkConfirmForces
            // 
            this.chkConfirmForces.AutoSize = true;
            this.chkConfirmForces.Enabled = false;
            this.chkConfirmForces.Location = new System.Drawing.Point(36, 46);
            this.chkConfirmForces.Name = "chkConfirmForces";
            this.chkConfirmForces.Size = new System.Drawing.Size(110, 17);
            this.chkConfirmForces.TabIndex = 11;
            this.chkConfirmForces.Text = "nur Force-Befehle";
            this.chkConfirmForces.UseVisualStyleBackColor = true;
            // 
            // chkConfirms
            // 
            this.chkConfirms.AutoSize = true;
            this.chkConfirms.Location = new System.Drawing.Point(17, 23);
            this.chkConfirms.Name = "chkConfirms";
            this.chkConfirms.Size = new System.Drawing.Size(72, 17);
            this.chkConfirms.TabIndex = 10;
            this.chkConfirms.Text = "aktivieren";
            this.chkConfirms.UseVisualStyleBackColor = true;
            this.chkConfirms.CheckedChanged += new System.EventHandler(this.chkConfirms_CheckedChanged);
            // 
            // grpGeneralOptions
            // 
            this.grpGeneralOptions.Controls.Add(this.chkStayOnTop);
            this.grpGeneralOptions.Controls.Add(this.combLanguage);
            this.grpGeneralOptions.Controls.Add(this.labLanguage);
            this.grpGeneralOptions.Location = new System.Drawing.Point(12, 12);
            this.grpGeneralOptions.Name = "grpGeneralOptions";
            this.grpGeneralOptions.Size = new System.Drawing.Size(190, 77);
            this.grpGeneralOptions.TabIndex = 5;
            this.grpGeneralOptions.TabStop = false;
            this.grpGeneralOptions.Text = "Optionen";
            // 
            // chkStayOnTop
            // 
            this.chkStayOnTop.AutoSize = true;
            this.chkStayOnTop.Location = new System.Drawing.Point(18, 50);
            this.chkStayOnTop.Name = "chkStayOnTop";
            this.chkStayOnTop.Size = new System.Drawing.Size(96, 17);
            this.chkStayOnTop.TabIndex = 2;
            this.chkStayOnTop.Text = "Always on Top";
            this.chkStayOnTop.UseVisualStyleBackColor = true;
            // 
            // combLanguage
            // 
            this.combLanguage.FormattingEnabled = true;
            this.combLanguage.Items.AddRange(new object[] {
            "english",
            "deutsch"});
            this.combLanguage.Location = new System.Drawing.Point(76, 19);
            this.combLanguage.Name = "combLanguage";
            this.combLanguage.Size = new System.Drawing.Size(101, 21);
            this.combLanguage.TabIndex = 0;
            this.combLanguage.Text = "n/a";
            this.combLanguage.SelectedIndexChanged += new System.EventHandler(this.combLanguage_SelectedIndexChanged);
            // 
            // labLanguage
            // 
            this.labLanguage.AutoSize = true;
            this.labLanguage.Location = new System.Drawing.Point(15, 22);
            this.labLanguage.Name = "labLanguage";
            this.labLanguage.Size = new System.Drawing.Size(58, 13);
            this.labLanguage.TabIndex = 3;
            this.labLanguage.Text = "Language:";
            // 
            // labCopy
            // 
            this.labCopy.AutoSize = true;
            this.labCopy.Location = new System.Drawing.Point(9, 302);
            this.labCopy.Name = "labCopy";
            this.labCopy.Size = new System.Drawing.Size(133, 13);
            this.labCopy.TabIndex = 7;
            this.labCopy.Text = "© 2008 Example Author";
            // 
            // grpGlobalHotkeys
            // 
            this.grpGlobalHotkeys.Controls.Add(this.chkModWin);
            this.grpGlobalHotkeys.Controls.Add(this.chkModCtrl);
            this.grpGlobalHotkeys.Controls.Add(this.chkModShift);
            this.grpGlobalHotkeys.Controls.Add(this.chkModAlt);
            this.grpGlobalHotkeys.Controls.Add(this.labMods);
            this.grpGlobalHotkeys.Controls.Add(this.labHotkey);
            this.grpGlobalHotkeys.Controls.Add(this.btnHotkeyApply);
            this.grpGlobalHotkeys.Controls.Add(this.labAction);
            this.grpGlobalHotkeys.Controls.Add(this.cmbAction);
            this.grpGlobalHotkeys.Controls.Add(this.cmbHotkey);
            this.grpGlobalHotkeys.Location = new System.Drawing.Point(12, 101);
            this.grpGlobalHotkeys.Name = "grpGlobalHotkeys";
            this.grpGlobalHotkeys.Size = new System.Drawing.Size(386, 138);
            this.grpGlobalHotkeys.TabIndex = 15;
            this.grpGlobalHotkeys.TabStop = false;
            this.grpGlobalHotkeys.Text = "Global Hotkeys";
            // 
            // chkModWin
            // 
            this.chkModWin.AutoSize = true;
            this.chkModWin.Location = new System.Drawing.Point(240, 72);
            this.chkModWin.Name = "chkModWin";
            this.chkModWin.Size = new System.Drawing.Size(45, 17);
            this.chkModWin.TabIndex = 28;
            this.chkModWin.Text = "Win";
            this.chkModWin.UseVisualStyleBackColor = true;
            // 
            // chkModCtrl
            // 
            this.chkModCtrl.AutoSize = true;
            this.chkModCtrl.Location = new System.Drawing.Point(193, 72);
            this.chkModCtrl.Name = "chkModCtrl";
            this.chkModCtrl.Size = new System.Drawing.Size(41, 17);
            this.chkModCtrl.TabIndex = 27;
            this.chkModCtrl.Text = "Ctrl";
            this.chkModCtrl.UseVisualStyleBackColor = true;
            // 
            // chkModShift
            // 
            this.chkModShift.AutoSize = true;
            this.chkModShift.Location = new System.Drawing.Point(140, 72);
            this.chkModShift.Name = "chkModShift";
            this.chkModShift.Size = new System.Drawing.Size(47, 17);
            this.chkModShift.TabIndex = 26;
            this.chkModShift.Text = "Shift";
            this.chkModShift.UseVisualStyleBackColor = true;
            // 
            // chkModAlt
            // 
            this.chkModAlt.AutoSize = true;
            this.chkModAlt.Location = new System.Drawing.Point(91, 72);
            this.chkModAlt.Name = "chkModAlt";
            this.chkModAlt.Size = new System.Drawing.Size(38, 17);
            this.chkModAlt.TabIndex = 25;
            this.chkModAlt.Text = "Alt";
            this.chkModAlt.UseVisualStyleBackColor = true;
            // 
            // labMods
            // 
            this.labMods.AutoSize = true;
            this.labMods.Location = new System.Drawing.Point(15, 73);
            this.labMods.Name = "labMods";
            this.labMods.Size = new System.Drawing.Size(69, 13);
            this.labMods.TabIndex = 35;
            this.labMods.Text = "Control Keys:";
            // 
            // labHotkey
            // 
            this.labHotkey.AutoSize = true;
            this.labHotkey.Location = new System.Drawing.Point(193, 30);
            this.labHotkey.Name = "labHotkey";
            this.labHotkey.Size = new System.Drawing.Size(44, 13);
            this.labHotkey.TabIndex = 34;
            this.labHotkey.Text = "Hotkey:";
            // 
            // btnHotkeyApply
            // 
            this.btnHotkeyApply.Location = new System.Drawing.Point(294, 100);
            this.btnHotkeyApply.Name = "btnHotkeyApply";
            this.btnHotkeyApply.Size = new System.Drawing.Size(80, 23);
            this.btnHotkeyApply.TabIndex = 29;
            this.btnHotkeyApply.Text = "Apply";
            this.btnHotkeyApply.UseVisualStyleBackColor = true;
            this.btnHotkeyApply.Click += new System.EventHandler(this.btnHotkeyApply_Click);
            // 
            // labAction
            // 
            this.labAction.AutoSize = true;
            this.labAction.Location = new System.Drawing.Point(15, 30);
            this.labAction.Name = "labAction";
            this.labAction.Size = new System.Drawing.Size(40, 13);
            this.labAction.TabIndex = 32;
            this.labAction.Text = "Action:";
            // 
            // btnCloseSett
            // 
            this.btnCloseSett.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCloseSett.Location = new System.Drawing.Point(318, 256);
            this.btnCloseSett.Name = "btnCloseSett";
            this.btnCloseSett.Size = new System.Drawing.Size(80, 23);
            this.btnCloseSett.TabIndex = 101;
            this.btnCloseSett.Text = "CloseThis";
            this.btnCloseSett.UseVisualStyleBackColor = true;
            this.btnCloseSett.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmSett
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCloseSett;
            this.ClientSize = new System.Drawing.Size(413, 325);
            this.Controls.Add(this.btnCloseSett);
            this.Controls.Add(this.grpGlobalHotkeys);
            this.Controls.Add(this.labCopy);
            this.Controls.Add(this.labWWWHome);
            this.Controls.Add(this.grpGeneralOptions);
            this.Controls.Add(this.grpSecDialogs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSett";
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.frmSett_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSett_FormClosing);
            this.grpSecDialogs.ResumeLayout(false);
            this.grpSecDialogs.PerformLayout();
            this.grpGeneralOptions.ResumeLayout(false);
            this.grpGeneralOptions.PerformLayout();
            this.grpGlobalHotkeys.ResumeLayout(false);
            this.grpGlobalHotkeys.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTipSettings;
        private System.Windows.Forms.GroupBox grpSecDialogs;
        private System.Windows.Forms.CheckBox chkConfirmForces;
        private System.Windows.Forms.CheckBox chkConfirms;
        private System.Windows.Forms.GroupBox grpGeneralOptions;
        private System.Windows.Forms.ComboBox combLanguage;
        private System.Windows.Forms.Label labLanguage;
        private System.Windows.Forms.CheckBox chkStayOnTop;
        private System.Windows.Forms.LinkLabel labWWWHome;
        private System.Windows.Forms.Label labCopy;
        private System.Windows.Forms.GroupBox grpGlobalHotkeys;
        private System.Windows.Forms.ColumnHeader Action;
        private System.Windows.Forms.ColumnHeader Alt;
        private System.Windows.Forms.ColumnHeader Shift;
        private System.Windows.Forms.ColumnHeader Ctrl;
        private System.Windows.Forms.ColumnHeader Win;
        private System.Windows.Forms.ColumnHeader Hotkey;
        private System.Windows.Forms.Label labAction;
        private System.Windows.Forms.ComboBox cmbAction;
        private System.Windows.Forms.ComboBox cmbHotkey;
        private System.Windows.Forms.Label labHotkey;
        private System.Windows.Forms.Button btnHotkeyApply;
        private System.Windows.Forms.Label labMods;
        private System.Windows.Forms.CheckBox chkModAlt;
        private System.Windows.Forms.CheckBox chkModWin;
        private System.Windows.Forms.CheckBox chkModCtrl;
        private System.Windows.Forms.CheckBox chkModShift;
        private System.Windows.Forms.Button btnCloseSett;
    }
}
