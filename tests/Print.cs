/*
 * Checks what a printer install left behind. A port is a file under the machine folder's "ports"
 * directory. A CUPS queue counts as present when `lpstat -p` exits with 0, and its printers.conf
 * block must name the driver and the port file. The printed page is read by converting the port
 * file with pdftotext. Call ClearPort before printing, so AssertPage waits for new output instead
 * of reading an old file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace PriviRex.Tests
{
    /// <summary>Reads what the printui stand-in installed in CUPS and what was printed on a port.</summary>
    static class Print
    {
        private static string Port(string port) => Path.Combine(Ui.Machine, "ports", port);

        public static void ClearPort(string port)
        {
            // File.Delete throws nothing when the file is absent, so a port that never printed can
            // be cleared.
            File.Delete(Port(port));
        }

        public static bool Queued(string name)
        {
            // Only the exit code is used; it is nonzero when no queue has that name.
            var lpstat = Process.Start(new ProcessStartInfo("lpstat", "-p \"" + name + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            lpstat.WaitForExit();
            return lpstat.ExitCode == 0;
        }

        public static void AssertQueue(string name, string port, string driver)
        {
            Assert.True(Queued(name));
            string conf = File.ReadAllText("/etc/cups/printers.conf");
            int at = conf.IndexOf("<Printer " + name + ">");
            Assert.True(at >= 0, name + " is not in printers.conf");
            // The entry runs from this printer's opening tag up to its closing tag, so the checks
            // cannot match lines of another printer.
            string entry = conf.Substring(at, conf.IndexOf("</Printer>", at) - at);
            // The trailing newline makes the value match whole, so a longer model name that starts
            // with the driver name fails.
            Assert.Contains("MakeModel " + driver + "\n", entry);
            Assert.Contains("DeviceURI file://" + Port(port) + "\n", entry);
        }

        /// <summary>The page printed on the port, as text, holds each of the given lines.</summary>
        public static void AssertPage(string port, params string[] texts)
        {
            // Polls up to 300 times at 100 ms, about 30 s, for a non-empty port file. If none
            // appears, the loop just ends and the asserts below fail.
            for (int i = 0; i < 300 && !(File.Exists(Port(port)) && new FileInfo(Port(port)).Length > 0); i++)
            {
                Thread.Sleep(100);
            }
            // Gives the writer time to finish after the first bytes land.
            Thread.Sleep(500);
            var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + Port(port) + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            // Reads all output before WaitForExit, so a full pipe cannot block pdftotext.
            string text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            foreach (string t in texts)
            {
                Assert.Contains(t, text);
            }
        }
    }
}
