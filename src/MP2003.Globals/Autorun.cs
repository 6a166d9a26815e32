/*
 * Holds the command-line switch names and turns the program's start at logon on or off through a
 * value under the current user's Run key, named after the application name for the system type.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace QuaneRen.MP2003.Globals
{
    /// <summary>
    /// The command-line switches, and the start of the program at logon (the user's Run key).
    /// </summary>
    public static class Autorun
    {
        public const string ParamRunService = "/autorun";
        public const string ParamSmallEditionMode = "/small";
        public const string ParamUnlockApp = "/unlock";

        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        public static bool IsAutorun(SystemType systemType)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RunKey))
            {
                // Only the presence of the value counts; the command it holds is not checked.
                return key != null && key.GetValue(AppInfo.GetAppName(systemType)) != null;
            }
        }

        public static void SetAutorun(SystemType systemType, bool enable, bool smallEditionMode)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                string name = AppInfo.GetAppName(systemType);
                if (!enable)
                {
                    // Passing false makes deleting a value that is not there a no-op instead of an
                    // error.
                    key.DeleteValue(name, false);
                    return;
                }
                // The path is quoted so spaces in it survive; with smallEditionMode the value
                // reads as the quoted path followed by /autorun /small.
                string command = "\"" + Application.ExecutablePath + "\" " + ParamRunService;
                if (smallEditionMode) command += " " + ParamSmallEditionMode;
                key.SetValue(name, command);
            }
        }
    }
}
