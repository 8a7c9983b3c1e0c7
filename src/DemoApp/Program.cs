using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;

namespace DemoApp
{
    static class Program
    {
        [DllImport("Kernel32.dll", CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPStr)] string strLibraryName);

        [DllImport("Kernel32.dll", CallingConvention = CallingConvention.StdCall)]
        static extern int FreeLibrary(IntPtr hModule);

        [DllImport("Kernel32.dll", CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)] String lpProcName);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate UInt32 DllRegUnRegAPI();

        /// <summary>
        /// Windows Forms and the COM browser component need a single-threaded apartment on the main
        /// thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            CultureInfo objInfo = CultureInfo.CurrentCulture;

            if (objInfo.IsNeutralCulture)
            {
                System.Diagnostics.Debug.WriteLine("Neutral Culture EnglishName : " + objInfo.EnglishName + " Country : " + RegionInfo.CurrentRegion.DisplayName);

                Console.WriteLine(objInfo.EnglishName);

                Console.WriteLine(objInfo.NativeName);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("Non Neutral Culture EnglishName : " + objInfo.EnglishName + " Country : " + RegionInfo.CurrentRegion.DisplayName);

                Console.WriteLine(objInfo.Parent.EnglishName);

                Console.WriteLine(objInfo.Parent.NativeName);
            }

            // Sets the thread's formatting and UI culture to the user's current culture.
            Thread.CurrentThread.CurrentCulture = objInfo;

            Thread.CurrentThread.CurrentUICulture = objInfo;

            // Code to programmatically register for ComUtilities

            String ApplicationPath = System.Windows.Forms.Application.ExecutablePath;

            // Get the Application Directory which has the csExWB.dll
            String folderName = Path.GetDirectoryName(ApplicationPath);

            try
            {

                // The library is loaded from the executable's own folder, so it must be shipped
                // next to the exe.
                IntPtr hmodule = LoadLibrary(folderName + @"/ComUtilities.dll");

                // LoadLibrary returns zero on failure. Any other handle means the library was loaded.
                if (hmodule != IntPtr.Zero)
                {
                    // Get the address of the exported registration function.
                    IntPtr pDllRegister = GetProcAddress(hmodule, "DllRegisterServer");

                    DllRegUnRegAPI registerAPI = (DllRegUnRegAPI)Marshal.GetDelegateForFunctionPointer(pDllRegister, typeof(DllRegUnRegAPI));

                    registerAPI();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("ComUtilities Library is not registered ");

                    // Returning from Main here ends the program before any window opens.
                    return;
                }

            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.StackTrace);
            }

            // parse the command line switches

            if (args.Length == 2)
            {
                Debug.WriteLine("Number of arguments is : " + args.Length);

                Console.WriteLine("Number of argument is : " + args.Length);

                // if the number of arguments is not equal to 2
                if (args.Length != 2)
                {
                    Debug.WriteLine("Ignoring command line arguments : Incorrect no of arguments ");
                }
                else
                {
                    String hostName = args[0];

                    try
                    {
                        // A port that is not a whole number throws. A message is shown and neither
                        // host nor port is set, so startup continues with the defaults.
                        int portNo = Convert.ToInt32(args[1]);

                        csExWB.GlobalData.getInstance().HostName = hostName;

                        csExWB.GlobalData.getInstance().PortNo = portNo;

                        Logger.Log("HostName : " + hostName + " Port No : " + portNo);

                    }
                    catch (Exception e)
                    {
                        System.Windows.Forms.MessageBox.Show("Exception : " + e.Message);
                    }
                }
            }

            // An exception in an event handler is printed and the program goes on, as the Continue
            // of the Windows error dialog does; without a handler Mono ends the program. The
            // wizard's Load, whose User32 calls fail on Mono, needs this.
            Application.ThreadException += (sender, e) => Console.WriteLine(e.Exception);

            Application.EnableVisualStyles();

            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new frmMain());
        }
    }
}
