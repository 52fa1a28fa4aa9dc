/*
 * Runs a Windows tray utility that locks the workstation, logs off, shuts down, reboots, suspends
 * or hibernates, either straight from command-line switches or through two forms and global
 * hotkeys. Main seeds default settings, merges the ini file from the user's APPDATA folder into
 * kvSettings, and builds the localized UI strings in kvMessages. If no action switch was given, it
 * shows the tray icon, runs one form with the other passed in, and saves the ini once the message
 * loop ends. Hotkeys live in slHotkey, keyed by their registration id. loadIni adds them through
 * setGlobalHotkey, setMyFormData re-registers them once the active form is restored,
 * setHotkeyAction turns a hotkey id into doAction or LockWorkStation, and saveIni writes them back
 * as HK_ lines.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.IO;
using Microsoft.Win32;
using System.Collections;
using System.Drawing;
using valdanix;
using GlobalHotkeys = valdanix.GlobalHotkeys;
using Org.Mentalis.Utilities;

namespace galreVex
{
    static class Program
    {
        #region galreVex Attributes
        /// <summary>
        /// Localized UI strings keyed by control name (such as btnShutdown) or by message id (such
        /// as errPriv); loadLanguage clears and refills it whenever the language changes.
        /// </summary>
        static public NameValueCollection kvMessages = new NameValueCollection();
        /// <summary>
        /// Settings read from and written to the ini file; Main seeds Language, confirms, confirmsF
        /// and StayOnTop, and saveMyFormData adds "&lt;form name&gt;.Top" and "&lt;form
        /// name&gt;.Left" entries.
        /// </summary>
        static public NameValueCollection kvSettings = new NameValueCollection();
        /// <summary>
        /// Maps a hotkey id to its action name; setGlobalHotkey and deleteHotkey add and remove its
        /// entries together with slHotkey.
        /// </summary>
        static public SortedList slHotkeyID = new SortedList();
        /// <summary>
        /// Maps a hotkey id, registered or only predicted, to its HotkeyConfig; setHotkeyAction
        /// looks actions up here, setGlobalHotkeys re-registers from it and saveIni writes it out.
        /// </summary>
        static public SortedList slHotkey = new SortedList();
        /// <summary>
        /// Shared scratch entry: setGlobalHotkey fills it before storing it in slHotkey, and
        /// setHotkeyAction loads the triggered entry into it.
        /// </summary>
        static public GlobalHotkeys.valdanixGlobalHotkeys.HotkeyConfig thisHotKey;
        /// <summary>
        /// Stays null when setTrayIcon fails before creating it, which is why Main checks it before
        /// disposing.
        /// </summary>
        static public NotifyIcon trayIcon;
        static public ContextMenu trayMenu;
        #endregion
        #region galreVex Fields
        /// <summary>
        /// Set by the -t switch; decides which form Main runs and which it builds as the passive
        /// one.
        /// </summary>
        static public bool goTransparent = false;
        /// <summary>
        /// Form that global hotkeys are registered against; while it is null, setGlobalHotkey only
        /// predicts ids instead of registering.
        /// </summary>
        static private Form frmActive;
        /// <summary>
        /// The form Main builds and hands to the running form; tray clicks and setAllFormData treat
        /// it as optional and check it for null.
        /// </summary>
        static private Form frmPassive;
        /// <summary>
        /// Index of the Settings item in trayMenu, exposed through iSettInd; it stays -1 until
        /// setTrayIcon builds the menu.
        /// </summary>
        static public int iTraySettInd = -1;
        /// <summary>
        /// Single wrapper used for registering, unregistering and predicting hotkey ids.
        /// </summary>
        static public GlobalHotkeys.valdanixGlobalHotkeys valdanixHotkeys = new GlobalHotkeys.valdanixGlobalHotkeys();
        static KeysConverter keyConv = new KeysConverter();
        #endregion
        #region galreVex Methods and Props
        /// <summary>
        /// Win32 call that locks the workstation at once; used by the -l switch and by a hotkey
        /// whose action is "Lock".
        /// </summary>
        [DllImport("user32.dll")]
        public static extern void LockWorkStation();

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread. Main does the startup
        /// order: defaults, ini, language, switches, then either exits or runs the UI and saves the
        /// ini afterwards.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // default settings
            kvSettings.Add("Language", "english");
            // These defaults must exist before loadIni, which overwrites them through the indexer,
            // because doAction reads confirms and confirmsF even when no ini file exists.
            kvSettings.Add("confirms", "false");
            kvSettings.Add("confirmsF", "false");
            kvSettings.Add("StayOnTop", "false");

            loadIni();
            // loadIni calls initSettings only after reading the file successfully, so this call is
            // what builds kvMessages when the ini is missing or unreadable.
            initSettings();

            // Any action switch ends the program here without creating a window or tray icon; -t
            // or -f on their own fall through to the UI.
            if (!argAction(args))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // The tray icon is created before the message loop and outlives both forms; it is
                // disposed only after saveIni.
                setTrayIcon();

                try
                {
                    // Start-Form depends on transparent mode
                    if (goTransparent == false)
                    {
                        // In normal mode frmDesk is built as the passive form and frmMain runs
                        // with it; transparent mode swaps the two roles, so the application ends
                        // when the running form closes.
                        frmDesk newForm = new frmDesk(null);
                        frmPassive = newForm;
                        Application.Run(new frmMain(newForm));
                    }
                    else
                    {
                        frmMain newForm = new frmMain(null);
                        frmPassive = newForm;
                        Application.Run(new frmDesk(newForm));
                    }
                }
                catch (Exception ex)
                {
                    // An exception escaping the message loop is caught here, so saveIni below
                    // still runs.
                    popExeptionMsg("Program.cs->Main()->Application.Run()", ex);
                }

                // once the application finished, save its ini
                saveIni();

                if (trayIcon != null)
                    trayIcon.Dispose();

            }

        }

        /// <summary>
        /// gets or sets language like displayed in UI
        /// </summary>
        static public string language
        {
            get { return kvSettings["Language"]; }
            // Assigning a language rebuilds kvMessages at once; a name loadLanguage does not know
            // leaves kvMessages empty, and the controls then keep their designer text.
            set
            {
                try
                {
                    kvSettings["Language"] = value;
                }
                catch
                {
                    kvSettings.Add("Language", value);
                }
                loadLanguage(value);
            }
        }

        static public string sVersion
        {
            // ProductVersion needs at least two dots; with fewer, i2 is -1 and Substring throws.
            get 
            {
                string thisver = Application.ProductVersion;
                int i = thisver.IndexOf('.');
                int i2 = thisver.IndexOf('.', i + 1);

                string alphabeta = (Convert.ToInt16(thisver.Substring(0, i))) == 0 ? (thisver.Substring(i + 1, i2 - i - 1) == "0" ? " alpha" : " beta") : "";
                return Application.ProductName + " v" + Application.ProductVersion + alphabeta; 
            }
        }

        static public int iSettInd
        {
            get { return iTraySettInd; }
        }

        /// <summary>
        /// trayIcon_Click uses this without a null check, so a form must set it before the tray
        /// icon is clicked; setMyFormData compares against it to decide when to re-register
        /// hotkeys.
        /// </summary>
        static public Form frmActiveForm
        {
            get { return frmActive; }
            set { frmActive = value; }
        }

        static public void popExeptionMsg(string sWhere, Exception e)
        {
        }

        public enum enmActions
        {
            Lock,
            LogOff,
            Reboot,
            ShutDown,
            Suspend,
            Hibernate
        }

        public enum enmKeys
        {
            None,
            F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, D0, D1, D2, D3, D4, D5, D6, D7, D8, D9, NumLock, NumPad0, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9, Sleep, Scroll, Print, Delete, Insert, Home, End, Up, Down, Left, Right, PageDown, PageUp, Add, Divide, Multiply, Subtract, Back, CapsLock, Decimal, Enter, Escape, Return, Space, Tab, BrowserBack, BrowserFavorites, BrowserForward, BrowserHome, BrowserRefresh, BrowserSearch, BrowserStop, MediaNextTrack, MediaPlayPause, MediaPreviousTrack, MediaStop, Pause, Play, VolumeDown, VolumeMute, VolumeUp, LButton, RButton, XButton1, XButton2, Oem1, Oem2, Oem3, Oem4, Oem5, Oem6, Oem7, Oem8, Oem102, OemBackslash, Oemcomma, OemMinus, OemOpenBrackets, OemCloseBrackets, OemPeriod, OemPipe, Oemplus, OemQuestion, OemQuotes, OemSemicolon, Oemtilde
        }

        /// <summary>
        /// Returns true when at least one action switch was run, which makes Main skip the UI.
        /// Unknown arguments are ignored.
        /// </summary>
        private static bool argAction(string[] args)
        {
            bool bArgExecuted = false;
            bool bForce = false;

            // The first pass only collects the flags, so -f applies wherever it stands: "-s -f"
            // forces the shutdown just as "-f -s" does.
            foreach (string sArg in args)
            {
                switch (sArg)
                {
                    case "-f":
                        bForce = true;
                        break;
                    case "-t":
                        goTransparent = true;
                        bArgExecuted = false;
                        break;
                }
            }

            // The second pass runs every action switch in the order given, so "-l -s" locks and
            // then starts a shutdown. Any of them makes the result true.
            foreach (string sArg in args)
            {
                switch (sArg)
                {
                    case "-l":
                        LockWorkStation();
                        bArgExecuted = true;
                        break;
                    case "-o":
                        doAction(RestartOptions.LogOff, bForce);
                        bArgExecuted = true;
                        break;
                    case "-s":
                        doAction(RestartOptions.ShutDown, bForce);
                        bArgExecuted = true;
                        break;
                    case "-r":
                        doAction(RestartOptions.Reboot, bForce);
                        bArgExecuted = true;
                        break;
                    case "-d":
                        doAction(RestartOptions.Suspend, bForce);
                        bArgExecuted = true;
                        break;
                    case "-h":
                        doAction(RestartOptions.Hibernate, bForce);
                        bArgExecuted = true;
                        break;
                }
            }
            return bArgExecuted;
        }

        /// <summary>
        /// Asks for confirmation when the settings require it, then hands the action to
        /// WindowsController.ExitWindows. Returns true only when ExitWindows returned without
        /// throwing; Cancel in the dialog returns false.
        /// </summary>
        public static bool doAction(RestartOptions action, bool force)
        {
            bool result = false;
            bool needconfirm = false;

            // For example, a forced shutdown in English reads "Execute the following action?\n\n-
            // ShutDown force"; the action name comes from the enum, not from kvMessages.
            string msgs = kvMessages.Get("msgConfirm")  + "\n\n- " + action.ToString() + (force ? " " + kvMessages.Get("msgConfirmForceAdd") : "");

            // Confirmation matrix: with confirms=false nothing is confirmed; with confirms=true
            // and confirmsF=false everything is confirmed; with both true only forced actions are
            // confirmed. Both keys must be present, because & evaluates both sides.
            if (force != true)
            {
                needconfirm = kvSettings["confirms"].ToLower() == "true" & (kvSettings["confirmsF"].ToLower() != "true");
            }
            else
            {
                needconfirm = kvSettings["confirms"].ToLower() == "true";
            }

            // The || short-circuits, so the dialog appears only when needconfirm is true.
            if (needconfirm == false || MessageBox.Show(msgs, kvMessages.Get("msgConfirmTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                try
                {
                    WindowsController.ExitWindows(action, force);
                    result = true;
                }
                catch (PlatformNotSupportedException ex)
                {
                    // Only unsupported-OS and privilege errors are turned into message boxes; any
                    // other exception from ExitWindows propagates to the caller.
                    MessageBox.Show(kvMessages.Get("errOS") + ex.Message, "Fehler!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                catch (PrivilegeException ex)
                {
                    MessageBox.Show(kvMessages.Get("errPriv") + ex.Message, "Fehler!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }

            return result;
        }

        private static void loadLanguage(string sLanguage)
        {
            // NameValueCollection.Add appends to an existing key instead of replacing it, so
            // clearing first keeps each message a single value.
            kvMessages.Clear();
            // Only "deutsch" and "english" are known; any other value, including null, leaves
            // kvMessages empty, and Get then returns null for every key.
            switch (sLanguage)
            {
                case "deutsch":
                    #region deutsch
                    kvMessages.Add("btnLogoff", "Abmelden");
                    kvMessages.Add("btnRestart", "Neustart");
                    kvMessages.Add("btnShutdown", "Herunterfahren");
                    kvMessages.Add("btnLock", "Sperren");
                    kvMessages.Add("btnStandby", "Standby");
                    kvMessages.Add("btnHibernate", "Ruhezustand");
                    kvMessages.Add("btnForceLogoff", "Abmelden");
                    kvMessages.Add("btnForceRestart", "Neustart");
                    kvMessages.Add("btnForceShutdown", "Herunterfahren");
                    kvMessages.Add("btnForceStandby", "Standby");
                    kvMessages.Add("btnForceHibernate", "Ruhezustand");
                    kvMessages.Add("btnSwitch", "Transparent");
                    kvMessages.Add("btnSettings", "Optionen");
                    kvMessages.Add("btnClose", "Beenden");

                    kvMessages.Add("grpNormalCmds", "Normale Befehle");
                    kvMessages.Add("grpSuspendCmds", "Suspend-Befehle");
                    kvMessages.Add("grpForceCmds", "Erzwungene Befehle");
                    kvMessages.Add("grpForceSuspendCmds", "Erzwungene Suspends");

                    kvMessages.Add("toolLogOff", "Meldet den aktuellen Benutzer vom System ab.");
                    kvMessages.Add("toolRestart", "Herunterfahren des Systems mit anschließendem Neustart.");
                    kvMessages.Add("toolShutdown", "Herunterfahren des Systems und Abschalten.");
                    kvMessages.Add("toolLock", "Sperren des Systems. Alle Anwendungen laufen weiter.");
                    kvMessages.Add("toolStandby", "System in den Standby-Modus versetzen - Stromzufuhr darf nicht getrennt werden!");
                    kvMessages.Add("toolHibernate", "System in den Ruhezustand versetzen - die Stromzufuhr kann getrennt werden, da alle Komponenten komplett abgeschaltet werden.");
                    kvMessages.Add("toolForceLogOff", "Abmeldung erzwingen.\n\n(System wartet nicht bis alle Anwendungen kontrolliert beendet wurden!)");
                    kvMessages.Add("toolForceRestart", "Neustart des Systems erzwingen.\n\n(System wartet nicht bis alle Anwendungen kontrolliert beendet wurden!)");
                    kvMessages.Add("toolForceShutdown", "Herunterfahren des Systems erzwingen.\n\n(System wartet nicht bis alle Anwendungen kontrolliert beendet wurden!)");
                    kvMessages.Add("toolForceStandby", "Standby des Systems erzwingen.");
                    kvMessages.Add("toolForceHibernate", "Aktivierung des Ruhezustands erzwingen.");
                    kvMessages.Add("toolSwitch", "Umschalten zw. transparenten Buttons und Hauptfenster.");
                    kvMessages.Add("toolSettings", "Einstellungs-Dialog aufrufen.");
                    kvMessages.Add("toolShowMain", "Zeige Hauptfenster.");
                    kvMessages.Add("toolClose", Application.ProductName + " beenden.");

                    kvMessages.Add("errOS", "Diese Version des Betriebssystems wird nicht unterstützt.\n\nWeitere Fehlerinformationen:\n");
                    kvMessages.Add("errPriv", "Unzureichende Rechte für diesen Befehl. Möglicherweise hat der Administrator dieses Systems die Funktionen dieses Benutzers eingeschränkt.\n\nWeitere Fehlerinformationen:\n");

                    kvMessages.Add("msgConfirmTitle", "Fortfahren?");
                    kvMessages.Add("msgConfirm", "Folgende Aktion ausführen?");
                    kvMessages.Add("msgConfirmForceAdd", "erzwingen");

                    kvMessages.Add("btnCloseSett", "Schliessen");
                    kvMessages.Add("grpGeneralOptions", "Optionen");
                    kvMessages.Add("labLanguage", "Sprache");
                    kvMessages.Add("chkStayOnTop", "Immer im Vordergrund");
                    kvMessages.Add("toolStayOnTop", "Anwendung bleibt immer im Vordergrund (nur Transparenz-Fenster).");
                    kvMessages.Add("grpSecDialogs", "Sicherheitsfragen");
                    kvMessages.Add("chkConfirms", "Aktionen bestätigen");
                    kvMessages.Add("toolConfirms", "Aktiviert einen Bestätigungsdialog vor jeder auszuführenden Aktion.");
                    kvMessages.Add("chkConfirmForces", "Nur Force-Befehle");
                    kvMessages.Add("toolConfirmForces", "Bestätigungsdialoge nur für erzwungene Befehle!");
                    kvMessages.Add("grpGlobalHotkeys", "Globale Tastenkombinationen");
                    kvMessages.Add("labAction", "Aktion:");
                    kvMessages.Add("labHotkey", "Taste:");
                    kvMessages.Add("labMods", "Kombination:");
                    kvMessages.Add("btnHotkeyApply", "Übernehmen");
                    #endregion deutsch
                    break;
                case "english":
                    #region english
                    kvMessages.Add("btnLogoff", "Logoff");
                    kvMessages.Add("btnRestart", "Restart");
                    kvMessages.Add("btnShutdown", "Shutdown");
                    kvMessages.Add("btnLock", "Lock");
                    kvMessages.Add("btnStandby", "Standby");
                    kvMessages.Add("btnHibernate", "Hibernate");
                    kvMessages.Add("btnForceLogoff", "Logoff");
                    kvMessages.Add("btnForceRestart", "Restart");
                    kvMessages.Add("btnForceShutdown", "Shutdown");
                    kvMessages.Add("btnForceStandby", "Standby");
                    kvMessages.Add("btnForceHibernate", "Hibernate");
                    kvMessages.Add("btnSwitch", "Transparent");
                    kvMessages.Add("btnSettings", "Settings");
                    kvMessages.Add("btnClose", "Close");

                    kvMessages.Add("grpNormalCmds", "Normal Commands");
                    kvMessages.Add("grpSuspendCmds", "Suspend Commands");
                    kvMessages.Add("grpForceCmds", "Force Commands");
                    kvMessages.Add("grpForceSuspendCmds", "Force Suspend Commands");

                    kvMessages.Add("toolLogOff", "Logoff from this system and go to logon screen.");
                    kvMessages.Add("toolRestart", "Shutdown system and restart afterwards.");
                    kvMessages.Add("toolShutdown", "Shutdown system and power off.");
                    kvMessages.Add("toolLock", "Lock this system but leave all applications running.");
                    kvMessages.Add("toolStandby", "Suspend system to standby - don't turn off the power supply!");
                    kvMessages.Add("toolHibernate", "Suspend system to hibernate - you can safely turn off the power supply.");
                    kvMessages.Add("toolForceLogOff", "Force logoff from this system.\n\n(System will not wait for applications to close!)");
                    kvMessages.Add("toolForceRestart", "Force restart of system.\n\n(System will not wait for applications to close!)");
                    kvMessages.Add("toolForceShutdown", "Force shutdown of system.\n\n(System will not wait for applications to close!)");
                    kvMessages.Add("toolForceStandby", "Force suspend system to standby.");
                    kvMessages.Add("toolForceHibernate", "Force suspend system to hibernate.");
                    kvMessages.Add("toolSwitch", "Toggle transparent buttons and main window.");
                    kvMessages.Add("toolSettings", "Show settings dialog.");
                    kvMessages.Add("toolShowMain", "Show main window.");
                    kvMessages.Add("toolClose", "Close " + Application.ProductName);

                    kvMessages.Add("errOS", "Unsupported version of Operating System.\n\nMore Information:\n");
                    kvMessages.Add("errPriv", "Not enough privileges to execute this action.\n\nMore Information:\n");

                    kvMessages.Add("msgConfirmTitle", "Continue?");
                    kvMessages.Add("msgConfirm", "Execute the following action?");
                    kvMessages.Add("msgConfirmForceAdd", "force");

                    kvMessages.Add("btnCloseSett", "Close");
                    kvMessages.Add("grpGeneralOptions", "Options");
                    kvMessages.Add("labLanguage", "Language");
                    kvMessages.Add("chkStayOnTop", "Always on Top");
                    kvMessages.Add("toolStayOnTop", "Application stays on top of all other applications (only transparency window).");
                    kvMessages.Add("grpSecDialogs", "Confirmation Dialogs");
                    kvMessages.Add("chkConfirms", "Confirm Actions");
                    kvMessages.Add("toolConfirms", "Activates popup which lets you verify the execution of the current action.");
                    kvMessages.Add("chkConfirmForces", "Force commands only");
                    kvMessages.Add("toolConfirmForces", "Confirmation popup dialogs for force commands only!");
                    kvMessages.Add("grpGlobalHotkeys", "Global Hotkeys");
                    kvMessages.Add("labAction", "Action:");
                    kvMessages.Add("labHotkey", "Hotkey:");
                    kvMessages.Add("labMods", "Modifier:");
                    kvMessages.Add("btnHotkeyApply", "Apply");
                    #endregion english
                    break;
            }
        }

        static private void setTrayIcon()
        {
            // The tray menu text is fixed and does not follow kvMessages. Show is the default
            // item, so it is also what a double-click triggers.
            MenuItem commandShow = new MenuItem("&Zeigen");
            commandShow.Click += new EventHandler(trayCmdShow_Click);
            commandShow.DefaultItem = true;
            MenuItem commandSettings = new MenuItem("&Optionen");
            commandSettings.Click += new EventHandler(trayCmdSettings_Click);

            try
            {
                trayMenu = new ContextMenu();
                // Set before inserting the item so that the index and iSettInd agree; resulting
                // order is Show, Settings, separator, Close.
                iTraySettInd = 1;
                trayMenu.MenuItems.Add(0, commandShow);
                trayMenu.MenuItems.Add(iTraySettInd, commandSettings);
                trayMenu.MenuItems.Add("-");
                trayMenu.MenuItems.Add("&Beenden", new EventHandler(trayCmdClose_Click));

                trayIcon = new NotifyIcon();
                trayIcon.Icon = Properties.Resources.Octagon_Shut_Down;
                trayIcon.Text = sVersion;
                trayIcon.ContextMenu = trayMenu;
                trayIcon.Visible = true;
                trayIcon.Click += new EventHandler(trayIcon_Click);
            }
            catch
            {
                // After this, the program keeps running without a usable tray icon.
                MessageBox.Show("Fehler beim Erstellen des Tray-Symbols!");
            }
        }

        /// <summary>
        /// Restores and activates the active form first, then the passive form, but only if that
        /// one is currently visible, so a hidden passive form stays hidden.
        /// </summary>
        static private void trayIcon_Click(object sender, EventArgs e)
        {
            frmActiveForm.WindowState = FormWindowState.Normal;
            frmActiveForm.Activate();

            if (frmPassive != null && frmPassive.Visible == true)
            {
                frmPassive.WindowState = FormWindowState.Normal;
                frmPassive.Activate();
            }
        }

        static private void trayCmdShow_Click(object sender, EventArgs e)
        {
            trayIcon_Click(sender, e);
        }

        /// <summary>
        /// Stores frmActive's current position in kvSettings before the modal settings dialog
        /// opens; the dialog is disposed once ShowDialog returns.
        /// </summary>
        static private void trayCmdSettings_Click(object sender, EventArgs e)
        {
            saveMyFormData(frmActive);
            frmSett newsfrm = new frmSett(frmActive);
            newsfrm.ShowDialog();
            newsfrm.Dispose();
        }

        static private void trayCmdClose_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        public static void loadIni()
        {
            // Default location is %APPDATA%\<ProductName>\<ProductName>.ini, the same path the
            // parameterless saveIni writes.
            loadIni(Environment.GetEnvironmentVariable("APPDATA") + "\\" + Application.ProductName + "\\" + Application.ProductName + ".ini", '=');
        }

        public static void loadIni(string sIniFile)
        {
            loadIni(sIniFile, '=');
        }

        /// <summary>
        /// Reads key/value lines into kvSettings, or into slHotkey for HK_ keys. Any error opening
        /// or reading the file is swallowed, which leaves the current settings unchanged and skips
        /// initSettings.
        /// </summary>
        public static void loadIni(string sIniFile, char cValueSeparator)
        {
            string sLine = "";

            try
            {
                using (StreamReader srIniFile = new StreamReader(sIniFile))
                {
                    while ((sLine = srIniFile.ReadLine()) != null)
                    {
                        // Lines starting with #, ' or ; are comments; saveIni's header lines start
                        // with ' and so are skipped on reload.
                        if (!sLine.StartsWith("#") & !sLine.StartsWith("'") & !sLine.StartsWith(";"))
                        {
                            if (sLine.Length > 0)
                            {
                                // Splits at the first separator, so a value may itself contain
                                // '='; lines without a separator are ignored.
                                short i = (short)sLine.IndexOf(cValueSeparator);
                                if (i != -1)
                                    try
                                    {
                                        // A line shorter than three characters, such as "a=",
                                        // makes Substring throw; the catch below then adds it as
                                        // an ordinary setting.
                                        if (sLine.Substring(0, 3) != "HK_")
                                            kvSettings[sLine.Substring(0, i)] = sLine.Substring(i + 1, sLine.Length - (i + 1));
                                        else
                                        {
                                            // GlobalHotkeys:  HK_Action=Key+Mod
                                            //                 HK_       $1     $2    $3
                                            GlobalHotkeys.valdanixGlobalHotkeys.HotkeyConfig newHK = new GlobalHotkeys.valdanixGlobalHotkeys.HotkeyConfig();

                                            // Worked trace for "HK_ShutDown=R+3": i=11 and lin=13,
                                            // so the action is Substring(3, 8) = "ShutDown", the
                                            // key is Substring(12, 1) = "R", and the modifier is
                                            // Substring(14, 1) = "3".
                                            short lin = (short)sLine.IndexOf("+");
                                            newHK.HK_Action = sLine.Substring(3, sLine.Length - (sLine.Length - i) - 3);
                                            // The key is a Keys name, as "R" above, or the number
                                            // that saveIni writes.
                                            newHK.HK_Key = (Keys)Enum.Parse(typeof(Keys), sLine.Substring(i + 1, lin - i - 1));
                                            // The modifier is the bit mask described at
                                            // setGlobalHotkey, so 3 means Alt plus Control.
                                            newHK.HK_Mod = Convert.ToInt32(sLine.Substring(lin + 1, sLine.Length - lin - 1));

                                            // When Main calls loadIni, frmActive is still null, so
                                            // this only stores a predicted id; setMyFormData later
                                            // re-registers against the real form.
                                            setGlobalHotkey(newHK.HK_Action, newHK.HK_Key, newHK.HK_Mod, frmActive);
                                        }
                                    }
                                    catch 
                                    {
                                        // Any parse failure lands here and stores the raw line as
                                        // a setting. Add appends to an existing key, so the value
                                        // becomes comma-joined; a malformed HK_ line ends up as a
                                        // plain kvSettings entry.
                                        kvSettings.Add(sLine.Substring(0, i), sLine.Substring(i + 1, sLine.Length - (i + 1)));
                                    }
                            }
                        }
                    }
                }
                // Rebuilds kvMessages from the Language value just read.
                initSettings();
            }
            catch { }
        }

        private static void initSettings()
        {
            // A missing Language key passes null, which matches no case in loadLanguage and leaves
            // kvMessages empty.
            loadLanguage(kvSettings["Language"]);
        }

        public static void saveIni()
        {
            // Writes to the same default path that loadIni reads from.
            saveIni(Environment.GetEnvironmentVariable("APPDATA") + "\\" + Application.ProductName + "\\" + Application.ProductName + ".ini", '=');
        }

        public static void saveIni(string sIniFile)
        {
            saveIni(sIniFile, '=');
        }

        public static void saveIni(string sIniFile, char cValueSeparator)
        {
            // Keeps everything up to and including the last backslash, e.g. "C:\A\B.ini" (length
            // 10, last backslash at 4) gives "C:\A\". The path needs a backslash: without one sDir
            // is empty and CreateDirectory throws outside the try.
            string sDir = sIniFile.Substring(0, sIniFile.Length - (sIniFile.Length - sIniFile.LastIndexOf('\\') - 1));
            if (!Directory.Exists(sDir))
            {
                Directory.CreateDirectory(sDir);
            }

            try
            {
                using (StreamWriter swIniFile = new StreamWriter(sIniFile))
                {
                    swIniFile.WriteLine("' Config file for " + Application.ProductName);
                    swIniFile.Write("' ================");
                    // PadRight makes the "=" string ProductName.Length characters long, so the
                    // underline matches the 18-character "' Config file for " prefix plus the
                    // name.
                    swIniFile.WriteLine("=".PadRight(Application.ProductName.Length, '='));
                    swIniFile.WriteLine("");
                    foreach (string sKey in kvSettings.AllKeys)
                    {
                        // A key with several values, for example from repeated Add calls, is
                        // written with its values joined by commas.
                        swIniFile.WriteLine("{0}" + cValueSeparator + "{1}", sKey, kvSettings[sKey]);
                    }
                    // Hotkeys come from slHotkey, not kvSettings, so they are not written twice.
                    // Keys.R, for instance, is written as 82, giving "HK_ShutDown=82+3".
                    foreach (GlobalHotkeys.valdanixGlobalHotkeys.HotkeyConfig hotkey in slHotkey.GetValueList())
                    {
                        // The key is written as its number from Keys, which loadIni reads back.
                        swIniFile.WriteLine("{0}" + cValueSeparator + "{1}", "HK_" + hotkey.HK_Action, (int)hotkey.HK_Key + "+" + hotkey.HK_Mod);
                    }

                }
            }
            catch { }

        }

        /// <summary>
        /// sets control properties of frmCaller using data from kvMessages
        /// </summary>
        /// <param name="frmCaller">Form with children to initialize</param>
        /// <param name="toolTip">ToolTip Control to use (maybe null)</param>
        public static void setLanguage(Form frmCaller, ToolTip toolTip)
        {
            setObjectProperties(frmCaller, toolTip);
        }

        /// <summary>
        /// sets control properties of frmCaller using data from kvMessages
        /// </summary>
        /// <param name="frmCaller">Form with children to initialize</param>
        /// <param name="toolTip">ToolTip Control to use (maybe null)</param>
        internal static void setObjectProperties(Form frmCaller, ToolTip toolTip)
        {
            setObjectProperties(frmCaller.Controls, toolTip);
        }

        /// <summary>
        /// sets control properties using data form kvMessages
        /// </summary>
        /// <param name="cntrlColl">Collection of objects to set</param>
        /// <param name="toolTip">ToolTip Control to use (maybe null)</param>
        private static void setObjectProperties(Control.ControlCollection cntrlColl, ToolTip toolTip)
        {
            // Controls follow a naming rule: the full name is the text key and the name minus its
            // three-character prefix, after "tool", is the tooltip key, so btnShutdown uses
            // "btnShutdown" and "toolShutdown".
            foreach (Control oCtrl in cntrlColl)
            {
                // The exact type is compared, so subclasses of Button, Label and the others are
                // skipped. Each branch has its own try, so one bad control does not stop the rest.
                if (oCtrl.GetType() == typeof(Button))
                {
                    try
                    {
                        Button b = (Button)oCtrl;
                        // The text is replaced only when kvMessages has the key. It is set before
                        // the tooltip, so a name shorter than three characters still gets its text
                        // before Substring throws.
                        b.Text = kvMessages.Get(b.Name) != null ? kvMessages.Get(b.Name) : b.Text;
                        if (toolTip != null)
                            toolTip.SetToolTip(b, kvMessages.Get("tool" + b.Name.Substring(3)));
                    }
                    catch (Exception) { }
                }
                else
                    if (oCtrl.GetType() == typeof(Label))
                    {
                        try
                        {
                            Label b = (Label)oCtrl;
                            b.Text = kvMessages.Get(b.Name) != null ? kvMessages.Get(b.Name) : b.Text;
                            if (toolTip != null)
                                toolTip.SetToolTip(b, kvMessages.Get("tool" + b.Name.Substring(3)));
                        }
                        catch (Exception) { }
                    }
                    else
                        if (oCtrl.GetType() == typeof(CheckBox))
                        {
                            try
                            {
                                CheckBox b = (CheckBox)oCtrl;
                                b.Text = kvMessages.Get(b.Name) != null ? kvMessages.Get(b.Name) : b.Text;
                                if (toolTip != null)
                                    toolTip.SetToolTip(b, kvMessages.Get("tool" + b.Name.Substring(3)));
                            }
                            catch (Exception) { }
                        }
                        else
                            if (oCtrl.GetType() == typeof(PictureBox))
                            {
                                try
                                {
                                    // A PictureBox has no caption, so only its tooltip is set.
                                    PictureBox b = (PictureBox)oCtrl;
                                    if (toolTip != null)
                                        toolTip.SetToolTip(b, kvMessages.Get("tool" + b.Name.Substring(3)));
                                }
                                catch (Exception) { }
                            }
                            else
                                if (oCtrl.GetType() == typeof(GroupBox))
                                {
                                    try
                                    {
                                        GroupBox b = (GroupBox)oCtrl;
                                        b.Text = kvMessages.Get(b.Name) != null ? kvMessages.Get(b.Name) : b.Text;
                                        // Only GroupBox children are walked recursively; controls
                                        // inside other containers, such as panels, are not
                                        // reached.
                                        setObjectProperties(b.Controls, toolTip);
                                    }
                                    catch (Exception) { }
                                }
            }
        }

        /// <summary>
        /// saves position of own form to the settings, to restore later
        /// </summary>
        /// <param name="frmCaller"></param>
        internal static void saveMyFormData(Form frmCaller)
        {
            // Keys are the form name plus suffix, e.g. "frmDesk.Top" and "frmDesk.Left", which
            // setMyFormData reads back.
            NameValueCollection nvcFormPos = new NameValueCollection();
            nvcFormPos.Add(".Top", frmCaller.Top.ToString());
            nvcFormPos.Add(".Left", frmCaller.Left.ToString());
            foreach (string skey in nvcFormPos.AllKeys)
            {
                try
                {
                    kvSettings[frmCaller.Name + skey] = nvcFormPos[skey];
                }
                catch (KeyNotFoundException) 
                {
                    kvSettings.Add(frmCaller.Name + skey, nvcFormPos[skey]);
                }
            }
        }

        /// <summary>
        /// restores saved position of given form in (perhaps) initialized config collection
        /// </summary>
        /// <param name="frmCaller"></param>
        internal static void setMyFormData(Form frmCaller)
        {
            try
            {
                // Coordinates are converted with ToInt16, so a value outside -32768..32767 or a
                // non-number throws, and the remaining steps (TopMost, hotkeys) are skipped for
                // this form.
                if (kvSettings[frmCaller.Name + ".Top"] != null)
                    frmCaller.Top = Convert.ToInt16(kvSettings[frmCaller.Name + ".Top"]);
                if (kvSettings[frmCaller.Name + ".Left"] != null)
                    frmCaller.Left = Convert.ToInt16(kvSettings[frmCaller.Name + ".Left"]);
                // StayOnTop applies only to the form named frmDesk.
                if (frmCaller.Name == "frmDesk")
                    frmCaller.TopMost = Convert.ToBoolean(kvSettings["StayOnTop"]);
                // Once the active form exists, every stored hotkey is registered again against it,
                // which replaces ids that loadIni only predicted.
                if (frmCaller == frmActiveForm)
                    setGlobalHotkeys();
            }
            catch (Exception)
            { }
        }

        public static void trayPop()
        {
        }

        internal static void setAllFormData()
        {
            // frmActive must be set first; a null frmActive throws inside setMyFormData's try and
            // is swallowed there.
            setMyFormData(frmActive);
            if (frmPassive != null)
                setMyFormData(frmPassive);
        }

        /// <summary>
        /// returns id of a known registered hotkey whose action matches
        /// </summary>
        /// <param name="sAction"></param>
        /// <returns></returns>
        public static short getHotkeyId(string sAction)
        {
            // Passing Keys.None and 0 makes the match depend on the action alone, because
            // setGlobalHotkey never stores an entry with Keys.None.
            return getHotkeyId(sAction, Keys.None, 0);
        }

        /// <summary>
        /// returns id of a known registered hotkey. Action or Keys and Mod must match.
        /// </summary>
        /// <param name="sAction"></param>
        /// <param name="keyHotkey"></param>
        /// <param name="iModifiers"></param>
        /// <returns></returns>
        public static short getHotkeyId(string sAction, Keys keyHotkey, int iModifiers)
        {
            // SortedList enumerates in ascending id order, so the lowest matching id wins; 0 means
            // no match.
            foreach (DictionaryEntry deHotkey in slHotkey)
            {
                // Values of any other type are skipped rather than cast.
                if (deHotkey.Value.GetType() == typeof(GlobalHotkeys.valdanixGlobalHotkeys.HotkeyConfig))
                {
                    GlobalHotkeys.valdanixGlobalHotkeys.HotkeyConfig thisHotkey = (GlobalHotkeys.valdanixGlobalHotkeys.HotkeyConfig)deHotkey.Value;
                    if (thisHotkey.HK_Action == sAction || (thisHotkey.HK_Key == keyHotkey & thisHotkey.HK_Mod == iModifiers))
                    {
                        return thisHotkey.HK_ID;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Deregisters old and registers new hotkey, watches action, key and modifier for uniquenes, perhaps deletes old hotkey and registers new one. Should be called at startup for each known hotkey.
        /// </summary>
        /// <param name="sAction">Action the hotkey should create</param>
        /// <param name="keyHotkey">System.Windows.Forms.Keys to use as hotkey</param>
        /// <param name="iModifiers">Modifier Id ( 0 = None, 1 = Alt, 2 = Control, 4 = Shift, 8 = Window )</param>
        /// <param name="frmCaller">For feedback to main form (hotkey caller)</param>
        /// <returns></returns>
        public static bool setGlobalHotkey(string sAction, Keys keyHotkey, int iModifiers, Form frmCaller)
        {
            // Keys.None means "remove this action's hotkey"; any other key replaces whatever
            // entries clash with the action or the key combination.
            if (keyHotkey != Keys.None)
            {
                // delete an entry containing the action or the key and mod
                int hkIdb4 = getHotkeyId(sAction, keyHotkey, iModifiers);
                // Removes the first entry that has this action or this key and modifier.
                if (hkIdb4 != 0)
                {
                    deleteHotkey(hkIdb4);
                }
                // delete all entries containing key and mod, if  existing, regardless of previous action!
                hkIdb4 = getHotkeyId("foo", keyHotkey, iModifiers);
                // A dummy action makes this lookup match by key and modifier only. Example:
                // ShutDown=R+3 has id 5 and Reboot=S+3 has id 6; setting ShutDown to S+3 deletes
                // id 5 by action in the first lookup and id 6 by key in this one.
                if (hkIdb4 != 0)
                {
                    deleteHotkey(hkIdb4);
                }
                // register key while a form is active, else only predict its id
                int hkId;
                if (frmActive != null)
                {
                    // With a form, the hotkey is registered for real; without one, the id it would
                    // get is only predicted.
                    hkId = valdanixHotkeys.RegisterGlobalHotkey(keyHotkey, iModifiers, frmActive);
                }
                else
                {
                    hkId = valdanixHotkeys.getHotkeyIdPrediction(keyHotkey, iModifiers);
                }
                // A failed registration (id 0 with a form present) returns false after the
                // clashing entries were already deleted; without a form the entry is stored even
                // under id 0.
                if (hkId != 0 || frmActive == null)
                {
                    // HotkeyId-to-Action-Translator, not in use atm
                    if (slHotkeyID.Contains(hkId))
                        slHotkeyID[hkId] = sAction;
                    else
                        slHotkeyID.Add(hkId, sAction);

                    // HotkeyConfigList
                    thisHotKey.HK_Action = sAction;
                    // Ids are kept as short, matching getHotkeyId and the cast in deleteHotkey.
                    thisHotKey.HK_ID = (short)hkId;
                    thisHotKey.HK_Key = keyHotkey;
                    thisHotKey.HK_Mod = iModifiers;

                    // Storing under the same id replaces the earlier configuration, so each id
                    // holds one entry.
                    if (slHotkey.Contains(hkId))
                        slHotkey[hkId] = thisHotKey;
                    else
                        slHotkey.Add(hkId, thisHotKey);

                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // unregister actions hotkey
                bool bRemoved = false;
                // Iterates over a copy, because deleteHotkey removes entries from slHotkey during
                // the loop.
                foreach (GlobalHotkeys.valdanixGlobalHotkeys.HotkeyConfig hkConfig in new ArrayList(slHotkey.GetValueList()))
                {
                    if (hkConfig.HK_Action == sAction)
                        bRemoved = deleteHotkey(hkConfig.HK_ID);
                }
                // Holds the result of the last matching deletion; false when no entry has this
                // action.
                return bRemoved;
            }
        }

        /// <summary>
        /// Unregisters first, so if that throws, the lists keep the entry and false is returned.
        /// </summary>
        private static bool deleteHotkey(int iHotkeyID)
        {
            try
            {
                valdanixHotkeys.UnregisterGlobalHotKey((short)iHotkeyID);
                slHotkeyID.Remove(iHotkeyID);
                slHotkey.Remove(iHotkeyID);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Re-registers every stored hotkey against the current frmActive, each through the same
        /// delete-and-register path as a new one.
        /// </summary>
        static private void setGlobalHotkeys()
        {
            GlobalHotkeys.valdanixGlobalHotkeys.HotkeyConfig tmpConfig;
            ArrayList listHotkeys = new ArrayList();
            // A snapshot is needed because setGlobalHotkey deletes and re-adds entries in
            // slHotkey, which would break enumeration over it.
            foreach (object oItem in slHotkey.GetValueList())
            {
                listHotkeys.Add(oItem);
            }
            foreach (object oItem in listHotkeys)
            {
                try
                {
                    tmpConfig = (GlobalHotkeys.valdanixGlobalHotkeys.HotkeyConfig)oItem;
                    // A failing entry is reported and skipped, and the loop continues with the
                    // next one.
                    setGlobalHotkey(tmpConfig.HK_Action, tmpConfig.HK_Key, tmpConfig.HK_Mod, frmActive);
                }
                catch (Exception e)
                {
                    popExeptionMsg("Program.cs->setGlobalHotkeys()", e);
                }
            }
        }

        /// <summary>
        /// Handles a hotkey message: in a Win32 WM_HOTKEY message, WParam carries the id that was
        /// registered, which is the key into slHotkey. Ids not found there are ignored.
        /// </summary>
        public static void setHotkeyAction(Message m)
        {
            int iHotkeyId = m.WParam.ToInt32();
            if (slHotkey.ContainsKey(iHotkeyId))
            {
                thisHotKey = (GlobalHotkeys.valdanixGlobalHotkeys.HotkeyConfig)slHotkey[iHotkeyId];

                if (thisHotKey.HK_Action != "Lock")
                {
                    // Any action other than "Lock" must be a RestartOptions name such as ShutDown
                    // or Hibernate, or Enum.Parse throws; hotkey actions are never forced.
                    RestartOptions reop = (RestartOptions)Enum.Parse(typeof(RestartOptions), thisHotKey.HK_Action);

                    doAction(reop, false);
                }
                else
                {
                    LockWorkStation();
                }
            }
        }

        #endregion
    }
}
