/*
 * A settings dialog, opened from either the main or the desk window, that edits confirmation,
 * stay-on-top, language and global hotkey options held in Program. On load it disables the tray
 * menu item at Program.iSettInd and copies the flags from Program.kvSettings into the check boxes.
 * On closing it writes them back, saves the ini and form data, and re-enables the menu item.
 * Picking an action fills the key and modifier controls from Program.slHotkey. Apply sends them to
 * Program.setGlobalHotkey with this form. WndProc passes WM_HOTKEY messages reaching this form to
 * Program.setHotkeyAction.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Org.Mentalis.Utilities;
using valdanix.GlobalHotkeys;

namespace galreVex
{
    public partial class frmSett : Form
    {
        /// <summary>
        /// Only one parent field is set, chosen by the exact type of the form given to the
        /// constructor; the other stays null.
        /// </summary>
        private frmDesk frmParentDesk;
        private frmMain frmParent;
        private valdanixGlobalHotkeys valdanixHotkeys = new valdanixGlobalHotkeys();

        public frmSett(Form f)
        {
            InitializeComponent();
            // GetType() compares exact types, so the caller must pass a frmMain or a frmDesk; any
            // other form fails the frmDesk cast.
            if (f.GetType() == typeof(frmMain))
                frmParent = (frmMain)f;
            else
                frmParentDesk = (frmDesk)f;

            combLanguage.Text = Program.language;
            // The enum names replace the designer's F1–F12 items, so cmbAction.Text is an
            // enmActions name and cmbHotkey.Text an enmKeys name.
            this.cmbAction.DataSource = Enum.GetNames(typeof(Program.enmActions));
            this.cmbHotkey.DataSource = Enum.GetNames(typeof(Program.enmKeys));
        }

        private void frmSett_FormClosing(object sender, FormClosingEventArgs e)
        {
            // bool.ToString stores "True" or "False", which Convert.ToBoolean reads back in
            // frmSett_Load.
            Program.kvSettings["confirms"] = chkConfirms.Checked.ToString();
            Program.kvSettings["confirmsF"] = chkConfirmForces.Checked.ToString();
            Program.kvSettings["StayOnTop"] = chkStayOnTop.Checked.ToString();

            // The kvSettings values are written first so that saveIni persists the current check
            // box states.
            Program.saveIni();
            Program.saveMyFormData(this);
            Program.setAllFormData();
            // A negative index means there is no tray item to re-enable.
            if (Program.iSettInd >= 0)
                Program.trayMenu.MenuItems[Program.iSettInd].Enabled = true;
        }

        private void combLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            Program.language = combLanguage.Text;
            setLanguage();
            // frmParent is null when the dialog was opened from frmDesk, so only a main window is
            // refreshed.
            if(frmParent!=null)
               frmParent.setLanguage();
        }

        // setzt die Sprache an die globale Voreinstellung
        private void setLanguage()
        {
            Program.setLanguage(this, toolTipSettings);
        }

        private void frmSett_Load(object sender, EventArgs e)
        {
            // disable menuitem
            if (Program.iSettInd >= 0)
                Program.trayMenu.MenuItems[Program.iSettInd].Enabled = false;

            Program.trayPop();
            // Position setzen
            Program.setMyFormData(this);
            // Convert.ToBoolean returns false for a null string and throws FormatException for
            // text other than true or false.
            chkConfirms.Checked = Convert.ToBoolean(Program.kvSettings["confirms"]);
            chkConfirmForces.Checked = Convert.ToBoolean(Program.kvSettings["confirmsF"]);
            chkStayOnTop.Checked = Convert.ToBoolean(Program.kvSettings["StayOnTop"]);

            // The handler ignores sender and e, so null arguments are enough to fill the hotkey
            // controls for the initially selected action.
            cmbAction_SelectedIndexChanged(null, null);
        }

        private void toolTipSettings_Popup(object sender, PopupEventArgs e)
        {
            // Sets the title just before each popup, so it shows the hovered control's current
            // text.
            toolTipSettings.ToolTipTitle = e.AssociatedControl.Text;
        }

        private void chkConfirms_CheckedChanged(object sender, EventArgs e)
        {
            if (chkConfirms.Checked)
                chkConfirmForces.Enabled = true;
            else
            {
                // Unchecking the main box also clears the dependent one, so both are saved as
                // False after that change.
                chkConfirmForces.Enabled = false;
                chkConfirmForces.Checked = false;
            }
        }

        private void chkEnabledForceLock_CheckedChanged(object sender, EventArgs e)
        {
            toggleHotkeyControls(sender, e);
        }

        private void toggleHotkeyControls(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            object k = cb.Tag;
        }

        private void chkEnabledLock_CheckedChanged(object sender, EventArgs e)
        {
            toggleHotkeyControls(sender, e);
        }


        // Hotkeys!
        // http://www.pinvoke.net/default.aspx/user32.registerhotkey
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The base handler runs first, then the dialog comes to the front and the hotkey action
            // is dispatched.
            if (m.Msg == frmMain.WM_HOTKEY)
            {
                this.Activate();
                Program.setHotkeyAction(m);            
            }
        }

        private void btnHotkeyApply_Click(object sender, EventArgs e)
        {
            KeysConverter kc = new KeysConverter();
            int pModifier = 0;

            // KeysConverter parses key names such as "F5" into Keys; a name it cannot parse
            // throws.
            Keys pKey = (Keys)kc.ConvertFromString(cmbHotkey.Text);

            // Each box adds its flag at most once, so the sum equals a bitwise OR of the chosen
            // modifiers. cmbAction_SelectedIndexChanged decodes the same mask back into the boxes.
            if (chkModAlt.Checked) pModifier += valdanixGlobalHotkeys.MOD_ALT;
            if (chkModShift.Checked) pModifier += valdanixGlobalHotkeys.MOD_SHIFT;
            if (chkModCtrl.Checked) pModifier += valdanixGlobalHotkeys.MOD_CONTROL;
            if (chkModWin.Checked) pModifier += valdanixGlobalHotkeys.MOD_WIN;

            if (!Program.setGlobalHotkey(cmbAction.Text, pKey, pModifier, this))
                MessageBox.Show("Der Hotkey konnte nicht gesetzt/entfernt werden!", "Fehler!", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void cmbAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // slHotkeyID is searched by value for the action name; a known action's id then
            // selects its HotkeyConfig in slHotkey.
            if (Program.slHotkeyID.ContainsValue(cmbAction.Text))
            {
                int pID = Program.getHotkeyId(cmbAction.Text);

                if (Program.slHotkey.ContainsKey(pID))
                {
                    valdanixGlobalHotkeys.HotkeyConfig hksAssigned = (valdanixGlobalHotkeys.HotkeyConfig)Program.slHotkey[pID];
                    // For id 0, or when slHotkey has no entry, the controls keep their previous
                    // contents.
                    if (pID != 0)
                    {
                        cmbHotkey.Text = hksAssigned.HK_Key.ToString();
                        // Each box is checked when its flag bit is set in HK_Mod, the reverse of
                        // the sum built in btnHotkeyApply_Click.
                        chkModAlt.Checked = (hksAssigned.HK_Mod & valdanixGlobalHotkeys.MOD_ALT) == valdanixGlobalHotkeys.MOD_ALT;
                        chkModCtrl.Checked = (hksAssigned.HK_Mod & valdanixGlobalHotkeys.MOD_CONTROL) == valdanixGlobalHotkeys.MOD_CONTROL;
                        chkModShift.Checked = (hksAssigned.HK_Mod & valdanixGlobalHotkeys.MOD_SHIFT) == valdanixGlobalHotkeys.MOD_SHIFT;
                        chkModWin.Checked = (hksAssigned.HK_Mod & valdanixGlobalHotkeys.MOD_WIN) == valdanixGlobalHotkeys.MOD_WIN;                    
                    }
                }
            }
            else
            {
                // An unassigned action resets to None with no modifiers, so an immediate Apply
                // passes key None and mask 0.
                cmbHotkey.Text = Program.enmKeys.None.ToString();
                chkModAlt.Checked = false;
                chkModCtrl.Checked = false;
                chkModShift.Checked = false;
                chkModWin.Checked = false;                
            }                
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, where the settings are saved and the tray item is
            // re-enabled.
            this.Close();
        }
    }
}
