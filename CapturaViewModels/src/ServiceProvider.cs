using System.Diagnostics;

namespace Captura
{
    public static class ServiceProvider
    {
        /// <summary>Opens the file or link with the program the system associates with it.</summary>
        public static void LaunchFile(ProcessStartInfo StartInfo)
        {
            StartInfo.UseShellExecute = true;

            using (Process.Start(StartInfo)) { }
        }
    }
}
