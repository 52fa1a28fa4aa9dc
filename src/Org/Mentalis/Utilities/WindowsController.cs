using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Org.Mentalis.Utilities
{
	/// <summary>
	/// Specifies the type of restart options that an application can use.
	/// </summary>
	public enum RestartOptions
	{
		/// <summary>Shuts down all processes running in the security context of the calling process, then logs the user off.</summary>
		LogOff,
		/// <summary>Shuts down the system and turns off the power.</summary>
		ShutDown,
		/// <summary>Shuts down the system and then restarts it.</summary>
		Reboot,
		/// <summary>Suspends the system to standby.</summary>
		Suspend,
		/// <summary>Suspends the system to hibernation.</summary>
		Hibernate
	}

	/// <summary>
	/// Logs off, shuts down, restarts, suspends or hibernates the machine.
	/// </summary>
	public class WindowsController
	{
		private const int TOKEN_ADJUST_PRIVILEGES = 0x20;
		private const int TOKEN_QUERY = 0x8;
		private const int SE_PRIVILEGE_ENABLED = 0x2;
		private const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";
		private const int EWX_LOGOFF = 0x0;
		private const int EWX_SHUTDOWN = 0x1;
		private const int EWX_REBOOT = 0x2;
		private const int EWX_FORCE = 0x4;

		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		private struct TOKEN_PRIVILEGES
		{
			public int PrivilegeCount;
			public long Luid;
			public int Attributes;
		}

		[DllImport("advapi32", SetLastError = true)]
		private static extern int OpenProcessToken(IntPtr ProcessHandle, int DesiredAccess, ref IntPtr TokenHandle);

		[DllImport("advapi32", SetLastError = true)]
		private static extern int LookupPrivilegeValue(string lpSystemName, string lpName, ref long lpLuid);

		[DllImport("advapi32", SetLastError = true)]
		private static extern int AdjustTokenPrivileges(IntPtr TokenHandle, int DisableAllPrivileges, ref TOKEN_PRIVILEGES NewState, int BufferLength, IntPtr PreviousState, IntPtr ReturnLength);

		[DllImport("user32", SetLastError = true)]
		private static extern int ExitWindowsEx(int uFlags, int dwReason);

		[DllImport("powrprof", SetLastError = true)]
		private static extern int SetSuspendState(int Hibernate, int ForceCritical, int DisableWakeEvent);

		/// <summary>
		/// Exits windows (and tries to enable the shutdown privilege first).
		/// </summary>
		/// <param name="how">One of the RestartOptions values that specifies how to exit windows.</param>
		/// <param name="force">True if the exit has to be forced, false otherwise.</param>
		/// <exception cref="PrivilegeException">The shutdown privilege could not be enabled.</exception>
		/// <exception cref="PlatformNotSupportedException">The system does not offer this function.</exception>
		public static void ExitWindows(RestartOptions how, bool force)
		{
			try
			{
				EnableShutdownPrivilege();
				switch (how)
				{
					case RestartOptions.Suspend:
					case RestartOptions.Hibernate:
						SetSuspendState(how == RestartOptions.Hibernate ? 1 : 0, force ? 1 : 0, 0);
						break;
					default:
						int flags = how == RestartOptions.ShutDown ? EWX_SHUTDOWN : (how == RestartOptions.Reboot ? EWX_REBOOT : EWX_LOGOFF);
						ExitWindowsEx(flags | (force ? EWX_FORCE : 0), 0);
						break;
				}
			}
			catch (DllNotFoundException e)
			{
				throw new PlatformNotSupportedException(e.Message, e);
			}
			catch (EntryPointNotFoundException e)
			{
				throw new PlatformNotSupportedException(e.Message, e);
			}
		}

		/// <summary>
		/// Enables the shutdown privilege of the current process token.
		/// </summary>
		private static void EnableShutdownPrivilege()
		{
			IntPtr token = IntPtr.Zero;
			TOKEN_PRIVILEGES tp = new TOKEN_PRIVILEGES();
			tp.PrivilegeCount = 1;
			tp.Attributes = SE_PRIVILEGE_ENABLED;
			if (OpenProcessToken(Process.GetCurrentProcess().Handle, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref token) == 0
				|| LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, ref tp.Luid) == 0
				|| AdjustTokenPrivileges(token, 0, ref tp, 0, IntPtr.Zero, IntPtr.Zero) == 0)
				throw new PrivilegeException("Unable to enable the shutdown privilege. Error code: " + Marshal.GetLastWin32Error().ToString());
		}
	}
}
