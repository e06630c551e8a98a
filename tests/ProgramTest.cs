/*
 * Runs the program's entry point on an STA thread and, once its message loop goes idle, reads the
 * execution state and the private tray icon through reflection, then clicks the first context-menu
 * item, expecting Main to return within a minute with the display held on and the icon visible,
 * titled and disposed.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ScreenAlwaysOn.Tests
{
    public class ProgramTest {
        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        [Fact]
        public void StartKeepsDisplayOnAndExitTakesIconAway()
        {
            uint state = 0;
            bool visible = false, disposed = false;
            NotifyIcon icon = null;
            Thread ui = new Thread(() => {
                MethodInfo main = Assembly.Load("ScreenAlwaysOn").EntryPoint;
                EventHandler idle = null;
                idle = (sender, e) => {
                    Application.Idle -= idle;
                    // Returns the state Main set on this thread while resetting it to continuous
                    // only; 0x80000002 adds the display-required flag.
                    state = SetThreadExecutionState(0x80000000);
                    icon = (NotifyIcon)main.DeclaringType.GetField("tIcon", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    visible = icon.Visible;
                    icon.Disposed += (o, a) => { disposed = true; };
                    icon.ContextMenu.MenuItems[0].PerformClick();
                };
                Application.Idle += idle;
                main.Invoke(null, null);
            });
            // Windows Forms needs a single-threaded apartment for its message loop.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(60000), "Exit did not end Main");
            Assert.Equal(0x80000002u, state);
            Assert.True(visible);
            Assert.Equal("Screen Always On", icon.Text);
            Assert.True(disposed);
        }
    }
}
