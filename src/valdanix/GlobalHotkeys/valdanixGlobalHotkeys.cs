using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace valdanix.GlobalHotkeys
{
    /// <summary>
    /// Wraps the user32 hotkey calls. Each hotkey's id is a global atom built from its key and its
    /// modifier sum.
    /// </summary>
    public class valdanixGlobalHotkeys
    {
        /// <summary>
        /// HK_Mod holds a sum of enmModifiers flags. This class does not read HK_ID or HK_Action.
        /// </summary>
        public struct HotkeyConfig
        {
            public Int16 HK_ID;
            public Keys HK_Key;
            public int HK_Mod;
            public string HK_Action;
        }

        /// <summary>
        /// Registering uses this form's handle. It holds the form from the latest
        /// RegisterGlobalHotkey call; unregistering uses the form kept for the id in htForms.
        /// </summary>
        private Form frmParent;

        /// <summary>
        /// The form each registered id was registered with, so it is unregistered from that form.
        /// </summary>
        private Hashtable htForms = new Hashtable();

        [DllImport("user32", SetLastError = true)]
        static extern int RegisterHotKey(IntPtr hwnd, int id, int fsModifiers, int vk);

        [DllImport("user32", SetLastError = true)]
        static extern int UnregisterHotKey(IntPtr hwnd, int id);

        [DllImport("kernel32", SetLastError = true)]
        static extern short GlobalAddAtom(string lpString);

        [DllImport("kernel32", SetLastError = true)]
        static extern short GlobalDeleteAtom(short nAtom);

        /// <summary>
        /// Funktion(sverweis) zur Regitsrierung des HotKeyCodes
        /// 
        /// </summary>
        /// <param name="thisHotKeyConf">HotKeyConfig-Struct, mit Key und Modifier</param>
        /// <param name="frmCaller">Form für die der Hotkeycode registriert wird</param>
        /// <returns>
        /// Returns the id as Int16, which is necessary to handle the other way,
        /// deleletd, if you want to do so ...
        /// if 0 then failure, maybe because hotkey is already in use
        /// </returns>
        public Int16 RegisterGlobalHotkey(HotkeyConfig thisHotKeyConf, System.Windows.Forms.Form frmCaller)
        {
            return this.RegisterGlobalHotkey(thisHotKeyConf.HK_Key, thisHotKeyConf.HK_Mod, frmCaller);
        }

        /// <summary>
        /// Erstmal klar:
        /// Windows-Hotkeys werden Globalen Atom-Indizes zugewiesen.
        /// Soweit ich verstanden habe gilt die Zuweisung im Kontext des aktuell laufenden 
        /// Programms und wird über ein eindeutiges Handle (sFormName eindeutig?)
        /// geregelt.
        /// </summary>
        /// <param name="hotkey">fester Windows-Tastencode</param>
        /// <param name="modifiers">Lockmodifier, hat eine in (sub)modifiers angegebene Struktur</param>
        /// <param name="frmParentImport">Formhandler des Aufrufgenden Programms</param>
        /// <returns>Eindeutige ID wird zurückgegeben (Int16), damit kann der Hotkey gelöscht werden</returns>
        public Int16 RegisterGlobalHotkey(Keys hotkey, int modifiers, System.Windows.Forms.Form frmParentImport)
        {
            Int16 id = 0;
            //dynamische Festlegung formHandler-Handle
            frmParent = frmParentImport;

            try
            {
                // The atom name is the key name followed by the modifier sum. For example, Keys.F5
                // with Ctrl+Shift (2+4=6) gives "F56". The same string yields the same atom. Only
                // 0 means failure, and a string atom may be negative as Int16.
                id = GlobalAddAtom(hotkey.ToString() + modifiers.ToString());
                if (id == 0) throw new Exception(
                    "Unable to generate unique hotkey ID. Error code: "
                    + Marshal.GetLastWin32Error().ToString());

                //Hier wird die Funktion "RegisterHotKey" aufgerufen, also gleich,
                //wenn es nicht funktioniert hat, exception.
                if (RegisterHotKey(frmParent.Handle, id, modifiers, (int)(hotkey)) == 0) throw new Exception(
                    "Unable to register hotkey. Error code: "
                    + Marshal.GetLastWin32Error().ToString());
                htForms[id] = frmParent;
            }
            catch {
                // Every failure ends here and returns 0. With id 0 the unregister call does
                // nothing; otherwise it deletes the atom.
                UnregisterGlobalHotKey(id);
                id = 0;
            }

            return id;
        }

        /// <summary>
        /// An dieser Stelle wird der Hotkey nun wieder gelöscht
        /// </summary>
        /// <param name="hotkeyID">Zahlenwert, der den Hotkey-Slot endeutig identifiziert</param>
        /// <returns>true, wenn der Hotkey gelöscht wurde</returns>
        public bool UnregisterGlobalHotKey(Int16 hotkeyID) {

            bool rueck;
            try
            {
                // Id 0 stands for no hotkey, so false is returned without calling into Windows.
                if (hotkeyID != 0)
                {
                    // The atom is deleted first, so the reference a predicted id holds is
                    // released even before any form registered a hotkey. If no form registered
                    // this id, the exception is then caught and false is returned.
                    GlobalDeleteAtom(hotkeyID);
                    UnregisterHotKey(((Form)htForms[hotkeyID]).Handle, hotkeyID);
                    htForms.Remove(hotkeyID);
                    rueck = true;
                }
                else
                {
                    return false;
                }
            }
            catch {
                rueck = false;
            }
            return rueck;

        }

        /* Ermittelt die Hotkeyid anhand des Hotkeycodes und der Moifier. */
        public Int16 getHotkeyIdPrediction(Keys hotkey, int modifiers)
        {
            Int16 id = 0;
            try
            {
                // Builds the same atom string as RegisterGlobalHotkey, so the result equals the id
                // a registration would get. Each call adds a reference to that atom, which
                // UnregisterGlobalHotKey releases.
                id = GlobalAddAtom(hotkey.ToString() + modifiers.ToString());
                if (id == 0) throw new Exception(
                    "Unable to generate unique hotkey ID. Error code: "
                    + Marshal.GetLastWin32Error().ToString());
                else
                    return id;
            }
            catch {
                return 0;
            }

        }

        /// <summary>
        /// Values match the Windows MOD_ALT, MOD_CONTROL, MOD_SHIFT and MOD_WIN flags and are
        /// passed to RegisterHotKey unchanged.
        /// </summary>
        public enum enmModifiers
        {
            Alt = 1, Ctrl = 2, Shift = 4, WIN = 8
        }

        public const int MOD_ALT = (int)enmModifiers.Alt;
        public const int MOD_CONTROL = (int)enmModifiers.Ctrl;
        public const int MOD_SHIFT = (int)enmModifiers.Shift;
        public const int MOD_WIN = (int)enmModifiers.WIN;

        /* getModNames */
        public string getModNames(int iModsum)
        {
            string ModName = "";
            string Addvar = "";
            bool addPlus = false;
            // Flags are visited in ascending value order, so 13 (1+4+8) gives "Alt+Shift+WIN". A
            // sum of 0 gives an empty string, and bits above 8 are ignored.
            foreach (int MyMod in Enum.GetValues(typeof(enmModifiers)))
            {
                if ((iModsum & MyMod) == MyMod)
                {
                    Addvar = ((addPlus == true) ? "+" : "") + (enmModifiers)MyMod;
                    ModName = ModName + Addvar;
                    if (addPlus == false) addPlus = true;
                }
            }
            return ModName;
        }

    }
}
