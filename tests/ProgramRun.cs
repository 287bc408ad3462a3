using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace mamarechnung.Tests
{
    /// <summary>
    /// Starts the built program as a user does, in a pseudo-terminal made by script, from a folder
    /// of its own with its own folder.txt, types at it and reads what it prints.
    /// </summary>
    sealed class ProgramRun : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "billmanager-" + Guid.NewGuid().ToString("N"));
        private readonly Process process;
        private readonly StringBuilder output = new StringBuilder();
        private int seen = 0;

        /// <summary>
        /// With no lines given, folder.txt names the archive Bills in Dir and its inbox Bills/Inbox,
        /// which holds two bills, a.pdf and b.pdf.
        /// </summary>
        public ProgramRun(params string[] folderLines)
        {
            Directory.CreateDirectory(Dir);
            if (folderLines.Length == 0)
            {
                folderLines = new[] { Archive, Inbox, "Inbox" };
                Directory.CreateDirectory(Inbox);
                File.WriteAllText(Path.Combine(Inbox, "a.pdf"), "bill a");
                File.WriteAllText(Path.Combine(Inbox, "b.pdf"), "bill b");
            }
            foreach (string name in new[] { "mamarechnung.dll", "mamarechnung.runtimeconfig.json", "mamarechnung.deps.json" })
            {
                File.Copy(Path.Combine(AppContext.BaseDirectory, name), Path.Combine(Dir, name));
            }
            File.WriteAllLines(FolderTxt, folderLines);

            var start = new ProcessStartInfo("script") { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.ArgumentList.Add("-qec");
            start.ArgumentList.Add("dotnet '" + Path.Combine(Dir, "mamarechnung.dll") + "'");
            start.ArgumentList.Add("/dev/null");
            process = Process.Start(start);
            new Thread(Read) { IsBackground = true }.Start();
        }

        public string FolderTxt => Path.Combine(Dir, "folder.txt");

        public string Archive => Path.Combine(Dir, "Bills");

        public string Inbox => Path.Combine(Archive, "Inbox");

        private void Read()
        {
            var buffer = new char[4096];
            int count;
            while ((count = process.StandardOutput.Read(buffer, 0, buffer.Length)) > 0)
            {
                lock (output)
                {
                    output.Append(buffer, 0, count);
                }
            }
        }

        /// <summary>Types at the terminal; "\n" is Enter.</summary>
        public void Type(string keys)
        {
            process.StandardInput.Write(keys);
            process.StandardInput.Flush();
        }

        /// <summary>Waits until the program prints text after what was last waited for.</summary>
        public void WaitFor(string text)
        {
            DateTime until = DateTime.Now.AddSeconds(30);
            while (true)
            {
                lock (output)
                {
                    string all = output.ToString();
                    int at = all.IndexOf(text, seen, StringComparison.Ordinal);
                    if (at >= 0)
                    {
                        seen = at + text.Length;
                        return;
                    }
                    if (DateTime.Now > until)
                    {
                        Assert.Fail("Waited for \"" + text + "\"; the program printed:\n" + all.Substring(seen));
                    }
                }
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            process.Kill(true);
            process.WaitForExit();
            Directory.Delete(Dir, true);
        }
    }
}
