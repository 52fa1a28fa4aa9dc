/*
 * These tests drive the galreVex forms and the static Program state directly, and check which
 * Windows calls were made by reading the log file named by WINAPI_STANDIN_LOG. The constructor
 * points APPDATA and that variable at a temp folder unique to this process, empties the log,
 * deletes the ini file and resets the settings Main would set. Dispose unregisters every hotkey
 * and disposes every open form. Because all tests share Program's static fields, the environment
 * and one log file, the assembly attribute runs them one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using galreVex;
using Org.Mentalis.Utilities;
using valdanix.GlobalHotkeys;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace galreVex.Tests
{
    /// <summary>
    /// Tests galreVex through its forms and Program as Main joins them. What reached Windows is
    /// read from the stand-in's log (WINAPI_STANDIN_LOG).
    /// </summary>
    public class galreVexTests : IDisposable
    {
        /// <summary>
        /// The process id in the folder name keeps concurrent test runs from sharing a log or an
        /// ini file.
        /// </summary>
        static readonly string AppData = Path.Combine(Path.GetTempPath(), "galreVex.Tests." + Process.GetCurrentProcess().Id);
        static readonly string StandInLog = Path.Combine(AppData, "winapi.log");
        static readonly string IniFile = Path.Combine(AppData, "galreVex", "galreVex.ini");

        public galreVexTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(IniFile));
            File.WriteAllText(StandInLog, "");
            File.Delete(IniFile);
            // Setting APPDATA makes Program read and write galreVex\galreVex.ini under the temp
            // folder, which is where IniFile points.
            Environment.SetEnvironmentVariable("APPDATA", AppData);
            Environment.SetEnvironmentVariable("WINAPI_STANDIN_LOG", StandInLog);
            // the defaults Main sets before it reads the ini
            Program.kvSettings.Clear();
            Program.kvSettings.Add("Language", "english");
            Program.kvSettings.Add("confirms", "false");
            Program.kvSettings.Add("confirmsF", "false");
            Program.kvSettings.Add("StayOnTop", "false");
            Program.language = "english";
            Program.frmActiveForm = null;
        }

        public void Dispose()
        {
            // Hotkeys left registered would make the next test's RegisterHotKey for the same key
            // combination fail.
            foreach (valdanixGlobalHotkeys.HotkeyConfig hotkey in Program.slHotkey.GetValueList())
                Program.valdanixHotkeys.UnregisterGlobalHotKey(hotkey.HK_ID);
            Program.slHotkey.Clear();
            Program.slHotkeyID.Clear();
            // OpenForms is copied first because disposing a form removes it from that collection
            // during the loop.
            foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                form.Dispose();
        }

        static string Reached()
        {
            return File.ReadAllText(StandInLog);
        }

        /// <summary>The main window as Main starts it by default: frmMain owns a hidden frmDesk.</summary>
        static frmMain ShowMain()
        {
            frmMain main = new frmMain(new frmDesk(null));
            main.Show();
            return main;
        }

        /// <summary>
        /// Searches child controls recursively and takes the first match; it throws if no control
        /// has that name.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Reflection reaches protected Control members such as OnClick, OnMouseDown or WndProc;
        /// when an object[] is passed, it becomes the argument array itself.
        /// </summary>
        static void Invoke(object target, string method, params object[] args)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        static void Click(Form form, string name)
        {
            Invoke(Find<Control>(form, name), "OnClick", EventArgs.Empty);
        }

        [Fact]
        public void CommandLineRunsTheForcedRebootAndEndsWithoutAWindow()
        {
            // The child process inherits the APPDATA and WINAPI_STANDIN_LOG values set in the
            // constructor, because UseShellExecute is false.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\" -r -f");
            start.UseShellExecute = false;
            using (Process run = Process.Start(start))
            {
                Assert.True(run.WaitForExit(60000), "galreVex -r -f did not end");
                Assert.Equal(0, run.ExitCode);
            }
            // 0x6 is EWX_REBOOT (0x2) OR EWX_FORCE (0x4), as ExitWindows builds it for a forced
            // reboot.
            Assert.Contains("ExitWindowsEx uFlags=0x6", Reached());
        }

        [Fact]
        public void MainWindowButtonsReachExitWindowsEx()
        {
            frmMain main = ShowMain();
            Find<Button>(main, "btnShutdown").PerformClick();
            Find<Button>(main, "btnForceRestart").PerformClick();
            Find<Button>(main, "btnLock").PerformClick();
            // The trailing space keeps uFlags=0x1 from matching a longer value that merely starts
            // with it.
            Assert.Contains("ExitWindowsEx uFlags=0x1 ", Reached());
            Assert.Contains("ExitWindowsEx uFlags=0x6 ", Reached());
            Assert.Contains("LockWorkStation", Reached());
        }

        [Fact]
        public void SuspendAndHibernateGoToSetSuspendState()
        {
            frmMain main = ShowMain();
            Find<Button>(main, "btnForceStandby").PerformClick();
            Find<Button>(main, "btnHibernate").PerformClick();
            // Per ExitWindows, a forced standby passes Hibernate=0 and ForceCritical=1, and an
            // unforced hibernate passes 1 and 0; neither goes through ExitWindowsEx.
            Assert.Contains("SetSuspendState Hibernate=0x0 ForceCritical=0x1", Reached());
            Assert.Contains("SetSuspendState Hibernate=0x1 ForceCritical=0x0", Reached());
            Assert.DoesNotContain("ExitWindowsEx", Reached());
        }

        [Fact]
        public void ConfirmingOnlyForcedActionsRunsAnUnforcedOneWithoutABox()
        {
            Program.kvSettings["confirms"] = "True";
            Program.kvSettings["confirmsF"] = "True";
            bool done = false;
            // A confirmation box would block doAction, so it runs on a background thread. Join
            // then times out instead of hanging the test, and the stuck thread cannot keep the
            // process alive.
            Thread action = new Thread(() => done = Program.doAction(RestartOptions.ShutDown, false));
            action.IsBackground = true;
            action.Start();
            Assert.True(action.Join(20000), "a confirmation box stopped the action");
            Assert.True(done);
            Assert.Contains("ExitWindowsEx uFlags=0x1 ", Reached());
        }

        [Fact]
        public void IconPanelSwitchesToTheMainWindowAndBack()
        {
            // as Main starts it with -t
            frmMain main = new frmMain(null);
            // Showing the panel makes it Program.frmActiveForm.
            frmDesk desk = new frmDesk(main);
            desk.Show();
            Assert.Same(desk, Program.frmActiveForm);

            // picSwitch is a PictureBox with no PerformClick, so OnClick is raised through
            // reflection.
            Click(desk, "picSwitch");
            Assert.True(main.Visible);
            Assert.False(desk.Visible);
            Assert.Same(main, Program.frmActiveForm);

            Find<Button>(main, "btnSwitch").PerformClick();
            Assert.True(desk.Visible);
            Assert.False(main.Visible);
            Assert.Same(desk, Program.frmActiveForm);
        }

        [Fact]
        public void DraggingAnIconDoesNotFireItsAction()
        {
            frmDesk desk = new frmDesk(new frmMain(null));
            desk.Show();
            PictureBox icon = Find<PictureBox>(desk, "picShutdown");
            Label moves = Find<Label>(desk, "labMoveEvents");
            // The label text is preset so that the single mouse move shows as an increase by one,
            // from 32768 to 32769.
            moves.Text = "MMoving-Event: 32768";
            Invoke(icon, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Invoke(icon, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 9, 7, 0));
            Assert.Equal("MMoving-Event: 32769", moves.Text);
            // This click comes between mouse-down and mouse-up after a move, so it counts as the
            // end of a drag and must not run the shutdown.
            Invoke(icon, "OnClick", EventArgs.Empty);
            Invoke(icon, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 9, 7, 0));
            Assert.DoesNotContain("ExitWindowsEx", Reached());

            // After mouse-up, a plain click on the same icon runs the shutdown (uFlags 0x1).
            Invoke(icon, "OnClick", EventArgs.Empty);
            Assert.Contains("ExitWindowsEx uFlags=0x1 ", Reached());
        }

        [Fact]
        public void SettingsDialogRelabelsTheMainWindowAndSavesItsChecks()
        {
            frmMain main = ShowMain();
            frmSett sett = new frmSett(main);
            sett.Show();
            Find<ComboBox>(sett, "combLanguage").SelectedItem = "deutsch";
            // Changing the language in the dialog relabels the already open main window at once,
            // not only the dialog.
            Assert.Equal("Abmelden", Find<Button>(main, "btnLogOff").Text);
            Assert.Equal("Sprache", Find<Label>(sett, "labLanguage").Text);

            Find<CheckBox>(sett, "chkConfirms").Checked = true;
            Find<CheckBox>(sett, "chkConfirmForces").Checked = true;
            Find<CheckBox>(sett, "chkStayOnTop").Checked = true;
            // Closing the dialog stores the checkbox states in kvSettings as "True" and writes the
            // ini file.
            sett.Close();
            Assert.Equal("True", Program.kvSettings["confirms"]);
            Assert.Equal("True", Program.kvSettings["confirmsF"]);
            string ini = File.ReadAllText(IniFile);
            Assert.Contains("Language=deutsch", ini);
            Assert.Contains("confirmsF=True", ini);
            Assert.Contains("StayOnTop=True", ini);
        }

        [Fact]
        public void UnknownLanguageLeavesTheDesignerTexts()
        {
            Program.language = "klingon";
            frmMain main = ShowMain();
            // With a language that has no translations, the texts from the designer stay as they
            // are, whichever language they are in.
            Assert.Equal("Beenden", Find<Button>(main, "btnClose").Text);
            Assert.Equal("Normal Commands", Find<GroupBox>(main, "grpNormalCmds").Text);
        }

        /// <summary>
        /// Picks an action and key, sets the Ctrl and Alt checkboxes, then presses Apply as a user
        /// would.
        /// </summary>
        static void ApplyHotkey(frmSett sett, string action, string key, bool ctrl, bool alt)
        {
            Find<ComboBox>(sett, "cmbAction").SelectedItem = action;
            Find<ComboBox>(sett, "cmbHotkey").SelectedItem = key;
            Find<CheckBox>(sett, "chkModCtrl").Checked = ctrl;
            Find<CheckBox>(sett, "chkModAlt").Checked = alt;
            Find<Button>(sett, "btnHotkeyApply").PerformClick();
        }

        [Fact]
        public void HotkeyIsRegisteredFiresMovesAndIsRemoved()
        {
            frmMain main = ShowMain();
            frmSett sett = new frmSett(main);
            sett.Show();
            ApplyHotkey(sett, "Reboot", "F5", true, true);
            // The hotkey is registered on the main window's handle, so WM_HOTKEY messages arrive
            // at its WndProc.
            Assert.Contains(string.Format("RegisterHotKey hWnd=0x{0:x} id=", main.Handle.ToInt64()), Reached());
            // Ctrl+Alt gives modifiers 0x3 (Win32 MOD_ALT 1 | MOD_CONTROL 2), and Keys.F5 is 116,
            // which is 0x74.
            Assert.Contains("fsModifiers=0x3 vk=0x74 -> 1", Reached());
            short id = Program.getHotkeyId("Reboot");
            Assert.NotEqual(0, id);

            // 0x0312 is WM_HOTKEY, and wParam carries the id, so WndProc runs the Reboot action
            // (uFlags 0x2).
            object[] hotkey = { Message.Create(main.Handle, 0x0312, (IntPtr)id, IntPtr.Zero) };
            Invoke(main, "WndProc", hotkey);
            Assert.Contains("ExitWindowsEx uFlags=0x2 ", Reached());

            // Giving the same Ctrl+Alt+F5 to ShutDown unregisters Reboot's registration, so Reboot
            // no longer has an id.
            ApplyHotkey(sett, "ShutDown", "F5", true, true);
            Assert.Contains("UnregisterHotKey", Reached());
            Assert.Equal(0, Program.getHotkeyId("Reboot"));
            Assert.NotEqual(0, Program.getHotkeyId("ShutDown"));

            // Keys.None removes the action's hotkey; this still returns true, and the list is left
            // empty.
            Assert.True(Program.setGlobalHotkey("ShutDown", Keys.None, 0, sett));
            Assert.Empty(Program.slHotkey);

            // With no modifiers, fsModifiers is 0x0; Keys.Subtract is 109, which is 0x6d.
            ApplyHotkey(sett, "Lock", "Subtract", false, false);
            Assert.Contains("fsModifiers=0x0 vk=0x6d -> 1", Reached());
        }

        [Fact]
        public void EveryHotkeyMovesToTheNewActiveForm()
        {
            frmMain main = ShowMain();
            Assert.True(Program.setGlobalHotkey("Lock", Keys.F5, valdanixGlobalHotkeys.MOD_CONTROL, main));
            Assert.True(Program.setGlobalHotkey("Suspend", Keys.F9, valdanixGlobalHotkeys.MOD_SHIFT | valdanixGlobalHotkeys.MOD_WIN, main));
            Find<Button>(main, "btnSwitch").PerformClick();
            // After the switch, setAllFormData registers every hotkey again on the handle of the
            // new active form.
            Program.setAllFormData();
            // The id is cast to ushort so that a negative short prints as its 16-bit hex, for
            // example -1 as ffff.
            string onDesk = "RegisterHotKey hWnd=0x" + Program.frmActiveForm.Handle.ToString("x") + " id=0x{0:x} fsModifiers=0x{1} vk=0x{2} -> 1";
            Assert.Contains(string.Format(onDesk, (ushort)Program.getHotkeyId("Lock"), 2, 74), Reached());
            // Shift+Win is 0xc (4 | 8, the Win32 MOD_SHIFT and MOD_WIN values), and Keys.F9 is
            // 120, which is 0x78.
            Assert.Contains(string.Format(onDesk, (ushort)Program.getHotkeyId("Suspend"), "c", 78), Reached());

            File.Delete(IniFile);
            Program.saveIni();
            // saveIni writes each hotkey as its decimal key code, a plus sign, then its decimal
            // modifiers, for example F5 with Ctrl becomes 116+2.
            Assert.Contains("HK_Lock=116+2", File.ReadAllText(IniFile));
            Assert.Contains("HK_Suspend=120+12", File.ReadAllText(IniFile));
        }

        [Fact]
        public void HotkeyHeldElsewhereLeavesNoEntry()
        {
            frmMain main = ShowMain();
            valdanixGlobalHotkeys elsewhere = new valdanixGlobalHotkeys();
            // A second instance holds Ctrl+F9 on another window, so Program's own registration of
            // that combination is refused.
            short held = elsewhere.RegisterGlobalHotkey(Keys.F9, valdanixGlobalHotkeys.MOD_CONTROL, new frmMain(null));
            try
            {
                Assert.NotEqual(0, held);
                // A refused registration returns false and leaves no entry in either slHotkey or
                // slHotkeyID.
                Assert.False(Program.setGlobalHotkey("Lock", Keys.F9, valdanixGlobalHotkeys.MOD_CONTROL, main));
                Assert.Empty(Program.slHotkey);
                Assert.False(Program.slHotkeyID.ContainsValue("Lock"));
            }
            finally
            {
                elsewhere.UnregisterGlobalHotKey(held);
            }
        }

        [Fact]
        public void IniLoadsSettingsAndHotkeysRegistersThemWithTheActiveFormAndIsWrittenBack()
        {
            // Lines starting with #, ' or ; are comments. HK_ values are read as key code +
            // modifiers, where the key may be a number (116) or a Keys name (R). A value without a
            // plus sign (F5) is kept only as a plain setting.
            File.WriteAllLines(IniFile, new[] {
                "# comment", "' comment", "; comment=ignored",
                "Language=deutsch", "confirms=True",
                "HK_Reboot=116+3", "HK_ShutDown=R+2", "HK_Lock=F5" });
            Program.loadIni();
            Assert.Equal("deutsch", Program.kvSettings["Language"]);
            Assert.Equal("Abmelden", Program.kvMessages["btnLogoff"]);
            Assert.Equal("True", Program.kvSettings["confirms"]);
            // The ; line is skipped even though it contains '=', so its key is absent and reads as
            // null.
            Assert.Null(Program.kvSettings["; comment"]);
            Assert.Equal("F5", Program.kvSettings["HK_Lock"]);
            valdanixGlobalHotkeys.HotkeyConfig reboot = (valdanixGlobalHotkeys.HotkeyConfig)Program.slHotkey[(int)Program.getHotkeyId("Reboot")];
            Assert.Equal(Keys.F5, reboot.HK_Key);
            Assert.Equal(3, reboot.HK_Mod);
            Assert.Equal(Keys.R, ((valdanixGlobalHotkeys.HotkeyConfig)Program.slHotkey[(int)Program.getHotkeyId("ShutDown")]).HK_Key);
            frmMain main = ShowMain();
            Assert.Contains(string.Format("RegisterHotKey hWnd=0x{0:x} id=", main.Handle.ToInt64()), Reached());

            File.Delete(IniFile);
            Program.saveIni();
            string ini = File.ReadAllText(IniFile);
            Assert.Contains("Language=deutsch", ini);
            Assert.Contains("HK_Lock=F5", ini);
            Assert.Contains("HK_Reboot=116+3", ini);
            // Keys names are written back as numbers: R is Keys.R, which is 82.
            Assert.Contains("HK_ShutDown=82+2", ini);
        }

        [Fact]
        public void TraySettingsItemIsGreyedWhileTheDialogIsOpen()
        {
            ShowMain();
            // setTrayIcon is private and static, so it is called through reflection to build
            // trayMenu and iSettInd.
            typeof(Program).GetMethod("setTrayIcon", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            MenuItem settings = Program.trayMenu.MenuItems[Program.iSettInd];
            bool? enabledWhileOpen = null;
            System.Windows.Forms.Timer look = new System.Windows.Forms.Timer();
            look.Interval = 500;
            // The tick can run only while PerformClick is still pumping messages, which happens
            // while the settings dialog is open. Closing that dialog then lets PerformClick
            // return.
            look.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                    if (form is frmSett)
                    {
                        look.Stop();
                        enabledWhileOpen = settings.Enabled;
                        form.Close();
                        return;
                    }
            };
            look.Start();
            try
            {
                settings.PerformClick();
            }
            finally
            {
                look.Dispose();
                Program.trayIcon.Dispose();
            }
            // If no frmSett was found, enabledWhileOpen stays null, and Assert.False fails on null
            // as well as on true.
            Assert.False(enabledWhileOpen);
            Assert.True(settings.Enabled);
        }
    }
}
