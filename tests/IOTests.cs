/*
 * Integration tests for the IO library's updater, HTML mail, registry, folder and path helpers.
 * LocalServer starts a python3 module as a child process and waits until its TCP port accepts a
 * connection. On Dispose it kills the process and keeps everything it printed in Output, so checks
 * on that output must come after the using block. NewFolder gives each test its own empty temp
 * folder, and the updater tests fill one with the files that the FTP server then serves.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A test server on 127.0.0.1 (Debian's python3), started for one test and stopped by its
    /// process id.
    /// </summary>
    sealed class LocalServer : IDisposable
    {
        /// <summary>
        /// The python3 child process; Dispose reads its redirected output and error streams after
        /// it has exited.
        /// </summary>
        private Process _process;
        public string Output { get; private set; }

        public LocalServer(int iPort, string sArguments)
        {
            ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/python3", "-u " + sArguments);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            _process = Process.Start(psi);
            for (int i = 0; i < 100; i++)
            {
                // The probe connection is closed at once; a refused connection throws
                // SocketException and leads to the next try.
                try { using (new TcpClient("127.0.0.1", iPort)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException("the test server did not start: " + sArguments);
        }

        /// <summary>
        /// Output is set only here, after the process has exited, so it stays null while the server
        /// runs.
        /// </summary>
        public void Dispose()
        {
            // The servers run until stopped, so Kill is needed; the check avoids killing a process
            // that has already ended.
            if (!_process.HasExited)
                _process.Kill();
            _process.WaitForExit();
            Output = _process.StandardOutput.ReadToEnd() + _process.StandardError.ReadToEnd();
        }

        /// <summary>
        /// Each call makes a new folder under the temp path, named with a 32-digit hex GUID, so
        /// tests do not share files.
        /// </summary>
        public static string NewFolder()
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "easy_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            return sFolder;
        }
    }

    public class UpdaterTests
    {
        /// <summary>
        /// Serves sRoot on port 2121 with pyftpdlib and one user whose name and password are the
        /// company name and product version of the entry assembly, or of the assembly holding
        /// Updater when there is no entry assembly.
        /// </summary>
        static LocalServer StartFtp(string sRoot)
        {
            // The updater logs in with the running program's company name and product version.
            Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(Updater).Assembly;
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
            return new LocalServer(2121, string.Format("-m pyftpdlib -i 127.0.0.1 -p 2121 -d \"{0}\" -u \"{1}\" -P \"{2}\"", sRoot, fvi.CompanyName, fvi.ProductVersion));
        }

        /// <summary>
        /// The info line gives a version, a folder and a file name separated by semicolons: version
        /// 2.1.0, with easy_setup.exe in the folder files under the FTP root.
        /// </summary>
        [Fact]
        public void UpdaterFindsNewerVersionDownloadsAndStartsIt()
        {
            string sRoot = LocalServer.NewFolder();
            string sMarker = Path.Combine(sRoot, "started.txt");
            Directory.CreateDirectory(Path.Combine(sRoot, "Updater"));
            Directory.CreateDirectory(Path.Combine(sRoot, "files"));
            File.WriteAllText(Path.Combine(sRoot, "Updater", "info.txt"), "2.1.0;files;easy_setup.exe\n");
            // The setup program only writes the marker file; compiling it with mcs into
            // files/easy_setup.exe lets the test see that the updater really started what it
            // downloaded.
            File.WriteAllText(Path.Combine(sRoot, "setup.cs"), "class P { static void Main() { System.IO.File.WriteAllText(@\"" + sMarker + "\", \"ok\"); } }");
            Process.Start("mcs", string.Format("-out:\"{0}\" \"{1}\"", Path.Combine(sRoot, "files", "easy_setup.exe"), Path.Combine(sRoot, "setup.cs"))).WaitForExit();

            using (StartFtp(sRoot))
            {
                Updater updater = new Updater();
                Assert.True(updater.Initialize("info.txt"));
                // Versions older than 2.1.0 report an update and equal or newer ones do not; 1.9
                // counts as older even though it has fewer parts.
                Assert.True(updater.IsNewerVersionAvailable("2.0.9"));
                Assert.True(updater.IsNewerVersionAvailable("1.9"));
                Assert.False(updater.IsNewerVersionAvailable("2.1.0"));
                Assert.False(updater.IsNewerVersionAvailable("2.2.0"));
                Assert.False(updater.IsNewerVersionAvailable("3"));
                Assert.True(updater.StartUpdate());
                // The marker may appear only after StartUpdate returns, so the test polls for it
                // for up to about ten seconds.
                for (int i = 0; i < 100 && !File.Exists(sMarker); i++)
                    Thread.Sleep(100);
                Assert.True(File.Exists(sMarker));

                // An info file that is not on the server makes Initialize fail.
                Assert.False(new Updater().Initialize("missing.txt"));
            }
        }

        /// <summary>
        /// With only two parts in the info line, Initialize still succeeds, but no version is
        /// offered, even against 1.0, and no update starts.
        /// </summary>
        [Fact]
        public void UpdaterRefusesAnInfoLineWithoutThreeParts()
        {
            string sRoot = LocalServer.NewFolder();
            Directory.CreateDirectory(Path.Combine(sRoot, "Updater"));
            File.WriteAllText(Path.Combine(sRoot, "Updater", "info.txt"), "9.0.0;files");
            using (StartFtp(sRoot))
            {
                Updater updater = new Updater();
                Assert.True(updater.Initialize("info.txt"));
                Assert.False(updater.IsNewerVersionAvailable("1.0"));
                Assert.False(updater.StartUpdate());
            }
        }

        [Fact]
        public void CompareVersions()
        {
            Assert.Equal(0, Updater.Compare("1.2.3", "1.2.3"));
            Assert.Equal(1, Updater.Compare("1.3", "1.2.9"));
            // Parts are compared as numbers, not as text: 2 is less than 10, so 1.2.3 is older
            // than 1.10.
            Assert.Equal(-1, Updater.Compare("1.2.3", "1.10"));
            // only the parts both versions have are compared
            Assert.Equal(0, Updater.Compare("1.2", "1.2.5"));
        }
    }

    public class EmailTests
    {
        static Email.EmailSettings Settings(int iPort)
        {
            Email.EmailSettings es = new Email.EmailSettings();
            es.sSmtpHost = "127.0.0.1";
            es.sSmtpPort = iPort.ToString();
            es.sUserName = "user";
            es.sPassword = "secret";
            es.sEmailAddressFrom = "from@example.org";
            es.sNameFrom = "Sender";
            es.sEmailAddressTo = "to@example.org";
            es.sSubject = "Report";
            return es;
        }

        [Fact]
        public void SendHtmlPutsImagesInline()
        {
            string sImage = Path.Combine(LocalServer.NewFolder(), "logo.jpg");
            File.WriteAllBytes(sImage, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            string sPng = Path.Combine(LocalServer.NewFolder(), "icon.png");
            File.WriteAllBytes(sPng, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            string sError;
            LocalServer smtp;
            // The smtpd DebuggingServer prints each message it receives, which becomes smtp.Output
            // once the using block disposes the server; -n keeps it from switching user.
            using (smtp = new LocalServer(2525, "-m smtpd -n -c DebuggingServer 127.0.0.1:2525"))
            {
                // Each img src is a local file path; SendHtml is expected to swap it for a cid
                // reference and attach the file, numbering the images Cid0 and Cid1 in order.
                Assert.True(Email.SendHtml(Settings(2525), "<html><body>\n<img src=\"" + sImage + "\" alt=\"logo\">\n<img src=\"" + sPng + "\">\n</body></html>", out sError), sError);
            }
            Assert.Contains("Subject: Report", smtp.Output);
            // In quoted-printable text an equals sign is written as =3D.
            Assert.Contains("src=3D\"cid:Cid0\"", smtp.Output); // quoted-printable
            Assert.Contains("Content-ID: <Cid0>", smtp.Output, StringComparison.OrdinalIgnoreCase);
            Assert.Contains("image/jpeg", smtp.Output);
            Assert.Contains(Convert.ToBase64String(new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }), smtp.Output);
            // The local path must not appear anywhere in the sent mail.
            Assert.DoesNotContain(sImage, smtp.Output);
            // an image type that is not listed goes as plain data, not as the type of the image before it
            Assert.Contains("Content-ID: <Cid1>", smtp.Output, StringComparison.OrdinalIgnoreCase);
            Assert.Contains("application/octet-stream", smtp.Output);
        }

        [Fact]
        public void SendHtmlReportsUnreachableServerAndInvalidRecipients()
        {
            string sError;
            // Nothing listens on port 2527, so sending fails with a general error.
            Assert.False(Email.SendHtml(Settings(2527), "<p>hi</p>", out sError));
            Assert.Contains("Mail could not be sent.", sError);

            Email.EmailSettings es = Settings(2527);
            // An invalid recipient is named in the error text.
            es.sEmailAddressTo = "bad@";
            Assert.False(Email.SendHtml(es, "<p>hi</p>", out sError));
            Assert.Contains("bad@", sError);
        }

        [Fact]
        public void CheckForInvalidEmailAddresses()
        {
            List<string> lsValid, lsInvalid;
            // An entry may hold several addresses split by semicolons, with the spaces around them
            // dropped; an empty entry lands in neither list, and any invalid address makes the
            // result false.
            Assert.False(Email.CheckForInvalidEmailAddresses(new List<string> { "a@b.org; bad@", "", "c@d.org" }, out lsValid, out lsInvalid));
            Assert.Equal(new List<string> { "a@b.org", "c@d.org" }, lsValid);
            Assert.Equal(new List<string> { "bad@" }, lsInvalid);
            Assert.True(Email.CheckForInvalidEmailAddresses(new List<string> { "a@b.org" }, out lsValid, out lsInvalid));
        }
    }

    public class FileSystemAndRegistryTests
    {
        [Fact]
        public void RegistryKeyRoundTrip()
        {
            string sValue;
            Assert.True(Registries.SetKey(false, @"Software\EasyTests", "Name", "value one"));
            Assert.True(Registries.GetKey(false, @"Software\EasyTests", "Name", out sValue));
            Assert.Equal("value one", sValue);
            // A missing value makes GetKey return false and set the out value to an empty string,
            // not null.
            Assert.False(Registries.GetKey(false, @"Software\EasyTests", "Missing", out sValue));
            Assert.Equal(string.Empty, sValue);
        }

        [Fact]
        public void CreateFoldersAbsoluteAndRelative()
        {
            string sRoot = LocalServer.NewFolder();
            string sAbsolute = Path.Combine(sRoot, "a", "b", "c");
            Directories.CreateFolders(sAbsolute);
            Assert.True(Directory.Exists(sAbsolute));

            // The current directory is process-wide, so it is restored in finally even if
            // CreateFolders throws; meanwhile the relative path resolves against sRoot.
            string sCurrent = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = sRoot;
                Directories.CreateFolders(Path.Combine("rel", "x"));
            }
            finally
            {
                Environment.CurrentDirectory = sCurrent;
            }
            Assert.True(Directory.Exists(Path.Combine(sRoot, "rel", "x")));
        }

        [Fact]
        public void DeleteFilesByPattern()
        {
            string sRoot = LocalServer.NewFolder();
            Directory.CreateDirectory(Path.Combine(sRoot, "sub"));
            File.WriteAllText(Path.Combine(sRoot, "a.tmp"), "");
            File.WriteAllText(Path.Combine(sRoot, "sub", "b.tmp"), "");
            File.WriteAllText(Path.Combine(sRoot, "keep.txt"), "");
            // TopDirectoryOnly must leave sub/b.tmp in place, AllDirectories then removes it, and
            // keep.txt never matches the pattern.
            Directories.DeleteFiles(sRoot, "*.tmp", SearchOption.TopDirectoryOnly);
            Assert.False(File.Exists(Path.Combine(sRoot, "a.tmp")));
            Assert.True(File.Exists(Path.Combine(sRoot, "sub", "b.tmp")));
            Directories.DeleteFiles(sRoot, "*.tmp", SearchOption.AllDirectories);
            Assert.False(File.Exists(Path.Combine(sRoot, "sub", "b.tmp")));
            Assert.True(File.Exists(Path.Combine(sRoot, "keep.txt")));
        }

        [Fact]
        public void CombineKeepsTheFirstPath()
        {
            // Path.Combine returns the second path when it is rooted, so with /Items it would give
            // just /Items; EPath.Combine drops the leading slash or backslash and keeps /shows in
            // front.
            Assert.Equal(Path.Combine("/shows", "Items"), EPath.Combine("/shows", "/Items"));
            Assert.Equal(Path.Combine("/shows", "Items"), EPath.Combine("/shows", "\\Items"));
            Assert.Equal(Path.Combine("/shows", "Items"), EPath.Combine("/shows", "Items"));
        }
    }
}
