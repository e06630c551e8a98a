using System.Drawing;

namespace ScreenAlwaysOn.Properties
{
    static class Resources {
        /// <summary>
        /// The tray icon, embedded in the assembly (a blank placeholder until the art is added).
        /// </summary>
        internal static Icon monitor {
            get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("ScreenAlwaysOn.Properties.monitor.ico")); }
        }
    }
}
