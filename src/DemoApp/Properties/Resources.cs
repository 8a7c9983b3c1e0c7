using System.Drawing;

namespace DemoApp.Properties
{
    /// <summary>
    /// The program's embedded pictures. appmanager.ico is a blank placeholder for the wizard's
    /// icon.
    /// </summary>
    internal static class Resources
    {
        internal static Icon appmanager
        {
            get
            {
                return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("DemoApp.Properties.appmanager.ico"));
            }
        }
    }
}
