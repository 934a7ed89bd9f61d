/*
 * Installs the driver package that sits beside the executable by running pnputil through a hidden
 * cmd process, then reports whether it worked. Main builds the command, and ExecuteCommand runs
 * it, captures its output and judges success by the exit code.
 */
using System;
using System.Diagnostics;

namespace ConsoleApplication2
{
    class Program
    {
        public static readonly string driverPath = AppDomain.CurrentDomain.BaseDirectory + "CobraRTP_Dual_VCP.inf";

        static void Main(string[] args)
        {
            // The path is quoted so that a folder name with spaces stays one argument to pnputil.
            ExecuteCommand($"pnputil -a \"{driverPath}\"");
            Console.WriteLine("\nPress any key for exit... ");
            Console.ReadKey();
        }

        static void ExecuteCommand(string command)
        {
            int exitCode;
            ProcessStartInfo processInfo;
            Process process;

            // With /c, cmd exits after the command, so the exit code read below is the one cmd
            // returns for pnputil.
            processInfo = new ProcessStartInfo("cmd.exe", "/c " + command);
            processInfo.CreateNoWindow = true;
            processInfo.UseShellExecute = false;
            processInfo.Verb = "runas";
            processInfo.RedirectStandardError = true;
            processInfo.RedirectStandardOutput = true;

            Console.WriteLine("Process started...");
            process = Process.Start(processInfo);

            // Both pipes are drained before the wait, so a child that fills one can't block.
            var errorOutput = process.StandardError.ReadToEndAsync();
            var standardOutput = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            exitCode = process.ExitCode;

            // Codes 0 and 259 both count as success; any other code prints pnputil's captured
            // output.
            if (exitCode==0 || exitCode==259)
                Console.WriteLine("Driver has been successfully installed.");
            else
            {
                Console.WriteLine("It looks like the driver is not installed. See for details:\n");
                Console.WriteLine(standardOutput);
            }

            Console.WriteLine("ExitCode: " + exitCode);
            process.Close();
        }
    }
}
