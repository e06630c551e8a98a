using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ScreenAlwaysOn.Properties;

namespace ScreenAlwaysOn
{
    static class Program {
        private static NotifyIcon tIcon = new NotifyIcon();

        [FlagsAttribute]
        public enum EXECUTION_STATE : uint
        {
            ES_AWAYMODE_REQUIRED = 0x00000040,
            ES_CONTINUOUS = 0x80000000,
            ES_DISPLAY_REQUIRED = 0x00000002,
            ES_SYSTEM_REQUIRED = 0x00000001
        }

        /// <summary>
        /// SetThreadExecutionState tells the system that the display is in use,
        /// so it is not turned off while the program runs.
        /// </summary>
        /// <param name="esFlags">State of command form EXECUTION_STATE</param>
        /// <returns>Previous status. If method fails 0 is returned.</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);

        [STAThread]
        static void Main()
        {
            // ES_CONTINUOUS keeps the display requirement in force until the next call from this
            // thread; without it the flag would only reset the idle timer once. The return value
            // is not checked.
            SetThreadExecutionState(EXECUTION_STATE.ES_CONTINUOUS | EXECUTION_STATE.ES_DISPLAY_REQUIRED);
            ContextMenu menu = new ContextMenu();
            menu.MenuItems.Add("Exit", (sender, param) => { Application.Exit(); });

            tIcon.Icon = Resources.monitor;
            tIcon.Text = "Screen Always On";
            tIcon.ContextMenu = menu;
            tIcon.Visible = true;

            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

            // Runs the message loop with no form, so the program lives only in the tray and stays
            // alive until the Exit menu item calls Application.Exit.
            Application.Run();
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            // Disposing removes the icon from the notification area right away instead of leaving
            // it there until the mouse passes over it.
            tIcon.Dispose();
        }
    }
}
