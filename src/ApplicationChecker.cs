using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;
using System.Threading;

namespace PriviRex
{
    /// <summary>
    /// Polls on a background thread for processes with the given name and closes every one it
    /// finds, until stopped.
    /// </summary>
    class ApplicationChecker
    {
        private string processName;
        private bool isRunning;

        public ApplicationChecker(string processName)
        {
            this.processName = processName;
        }

        public void StartChecking()
        {
            // Set before the thread starts so the loop condition is already true on its first
            // check.
            isRunning = true;
            Thread thread = new Thread(CheckApplication);
            thread.IsBackground = true;
            thread.Start();
        }

        public void StopChecking()
        {
            isRunning = false;
        }

        private void CheckApplication()
        {
            // The flag is only read between passes, so after StopChecking the current pass still
            // finishes closing what it found.
            while (isRunning)
            {
                Process[] processes = Process.GetProcessesByName(processName);
                if (processes.Length > 0)
                {
                    // Each match gets a polite close first and is only killed if it is still
                    // running after the wait.
                    foreach (Process process in processes)
                    {
                        try
                        {
                            // Close or take any action on the running application
                            process.CloseMainWindow();
                            process.WaitForExit(5000); // Wait for 5 seconds for the process to exit

                            // If the process hasn't exited, force terminate it
                            if (!process.HasExited)
                            {
                                process.Kill();
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            // The process ended between the checks, so nothing is left to close.
                        }
                        catch (Win32Exception)
                        {
                            // The process belongs to another user and cannot be closed from here.
                        }
                        process.Dispose();
                    }
                }

                Thread.Sleep(500); // Check every half second
            }
        }

    }
}
