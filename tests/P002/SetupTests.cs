/*
 * Each test builds a fresh temp root holding a media folder with the setup executables and three
 * zip payloads. It then starts SetupDriver under mono and checks the files, registry values and
 * .lnk files that setup leaves behind. Run sends the registry store and the Desktop into that root
 * and turns the driver's key=value output into a dictionary that the assertions read. xUnit makes
 * a new instance for each test, so the constructor and Dispose bracket every test with its own
 * root.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EVMETOR.XSK.Setup;
using Ionic.Zip;
using Xunit;

namespace Till.Tests.P002
{
    /// <summary>
    /// Each run copies Setup.exe with a small payload into a media folder and starts it there
    /// with mono through SetupDriver, which clicks the pages as a person would. The HKLM store
    /// (MONO_REGISTRY_PATH), the Desktop and the current folder (where the Start-menu folder
    /// lands under Mono) are the run's own. The uninstall backup needs the PostgreSQL of
    /// .ci/setup.d/postgres.sh.
    /// </summary>
    public class SetupTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits without hyphens, so concurrent or repeated runs
        /// never share a root.
        /// </summary>
        readonly string _root = Path.Combine(Path.GetTempPath(), "p002-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// _desktop and _location are only paths and are not created here, so tests can check
        /// whether setup creates them or removes them.
        /// </summary>
        readonly string _media, _desktop, _home, _location;

        public SetupTests()
        {
            _media = Directory.CreateDirectory(Path.Combine(_root, "media")).FullName;
            _desktop = Path.Combine(_root, "Desktop");
            _home = Directory.CreateDirectory(Path.Combine(_root, "home")).FullName;
            _location = Path.Combine(_root, "store", "XSK");
            // BaseDirectory is the test output folder, where the built setup executables and
            // libraries sit beside the test assembly.
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in new[] { "Setup.exe", "SetupDriver.exe", "DotNetZip.dll", "Interop.IWshRuntimeLibrary.dll" })
            {
                File.Copy(Path.Combine(bin, file), Path.Combine(_media, file));
            }
            // Data1 carries a nested folder with a Chinese name. Data2's bin/postgres.txt is
            // expected only for client type 1, and Data3 only when MakeOut is chosen.
            MakePayload("Data1.cab", "EVMETOR.Client.exe", "EVMETOR.DownLoad.exe", "说明/门店.txt");
            MakePayload("Data2.cab", "bin/postgres.txt");
            MakePayload("Data3.cab", "EVMETOR.MakeOut.exe");
        }

        void MakePayload(string cab, params string[] names)
        {
            // Entry names are written in GB2312, so the Chinese folder and file names in Data1.cab
            // are stored in that code page.
            using (var zip = new ZipFile(Encoding.GetEncoding("gb2312")))
            {
                foreach (string name in names)
                {
                    // Each entry's content is its own name, which is why the install test compares
                    // the extracted 门店.txt with "说明/门店.txt".
                    zip.AddEntry(name, name);
                }
                zip.Save(Path.Combine(_media, cab));
            }
        }

        public void Dispose()
        {
            // The recursive delete also removes the registry store, Desktop, home and install
            // location that the run created under the root.
            Directory.Delete(_root, true);
        }

        /// <summary>Runs exeDir/SetupDriver.exe and returns the values it printed.</summary>
        Dictionary<string, string> Run(string exeDir, params string[] args)
        {
            // Each argument is wrapped in double quotes so that a path stays a single argument to
            // SetupDriver.
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(exeDir, "SetupDriver.exe") + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = _home
            };
            // Mono's registry emulation writes HKLM under this folder, so a run never touches the
            // machine's own store.
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_root, "registry");
            psi.EnvironmentVariables["XDG_DESKTOP_DIR"] = _desktop;
            using (Process setup = Process.Start(psi))
            {
                // Stdout is read asynchronously before waiting, so the child cannot block on a
                // full pipe while WaitForExit is still counting toward its two-minute limit.
                var output = setup.StandardOutput.ReadToEndAsync();
                bool finished = setup.WaitForExit(120000);
                if (!finished)
                {
                    setup.Kill();
                    // After the kill, the read is given up to 5 s to finish so the failure message
                    // can include whatever the driver printed.
                    output.Wait(5000);
                }
                Assert.True(finished, "setup did not finish; it printed: " + (output.IsCompleted ? output.Result : ""));
                Assert.Equal(0, setup.ExitCode);
                // Only lines with '=' count; the key is the text before the first '=' and the
                // value everything after, minus a trailing '\r'. For example "ProductID=\r" gives
                // ProductID → "", which the uninstall tests read as a removed value. A key printed
                // twice would make ToDictionary throw.
                return output.Result.Split('\n').Where(l => l.Contains("=")).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1).TrimEnd('\r'));
            }
        }

        static string[] Links(string dir)
        {
            // A missing folder gives an empty array instead of an exception, so tests can assert
            // that links are gone.
            return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.lnk").Select(Path.GetFileName).OrderBy(n => n).ToArray() : new string[0];
        }

        /// <summary>The Start-menu folder ("...3") that holds the links.</summary>
        string[] StartMenuFolders()
        {
            // Under Mono the Start-menu folder lands in the current folder, _home, and its name
            // ends in "3". Only such folders that still hold links are returned.
            return Directory.GetDirectories(_home, "*3").Where(d => Links(d).Any()).ToArray();
        }

        [Theory]
        [InlineData("rdbMain", false, "1", "3.5门店系统(主).lnk")]
        [InlineData("rdbBack", true, "2", "3.5门店系统(副).lnk")]
        [InlineData("rdbAuto", false, "3", "3.5自助点餐系统.lnk")]
        public void InstallPutsPackagesRegistryValuesAndShortcutsInPlace(string typeRadio, bool makeOut, string clientType, string mainLink)
        {
            var reg = Run(_media, "install", typeRadio, makeOut.ToString(), _location);

            Assert.Equal("安装完成", reg["Finish"]);
            string client = Path.Combine(_location, "Client");
            Assert.True(File.Exists(Path.Combine(client, "EVMETOR.Client.exe")));
            Assert.Equal("说明/门店.txt", File.ReadAllText(Path.Combine(client, "说明", "门店.txt")));
            // Only rdbMain (type "1") gets the PostgreSQL payload.
            Assert.Equal(clientType == "1", File.Exists(Path.Combine(_location, "pgsql", "bin", "postgres.txt")));
            Assert.Equal(makeOut, File.Exists(Path.Combine(_location, "MakeOut", "EVMETOR.MakeOut.exe")));
            string uninstallExe = Path.Combine(_root, "store", "XSK.Uninstall", "uninstall", "Setup.exe");
            Assert.True(File.Exists(uninstallExe));
            // The uninstall copy holds Setup.exe but not the payload archives.
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(uninstallExe), "Data1.cab")));

            Assert.Equal(clientType, reg["ClientType"]);
            Assert.Equal(_location, reg["InstallLocation"]);
            Assert.Equal(uninstallExe + " -u " + reg["ProductID"], reg["UninstallString"]);
            Assert.Equal(client, reg["ClientPath"]);
            Assert.Equal(makeOut.ToString(), reg["MakeOut"]);

            string[] desktop = Links(_desktop);
            // The product prefix is the main desktop link's name with mainLink removed. For
            // example, "P3.5门店系统(主).lnk" gives "P", and the Start-menu folder is then "P3".
            string product = desktop.Single(n => n.EndsWith(mainLink)).Replace(mainLink, "");
            Assert.Equal(makeOut ? 2 : 1, desktop.Length);
            Assert.Equal(makeOut, desktop.Contains(product + "3.5出品系统.lnk"));
            // The Start-menu folder holds one link more than the Desktop: 3 links, or 4 with
            // MakeOut.
            Assert.Equal(makeOut ? 4 : 3, Links(Path.Combine(_home, product + "3")).Length);
            // The link file is read as text, and one of its lines must be "TargetPath=" followed
            // by the client executable's path.
            Assert.Contains("TargetPath=" + Path.Combine(client, "EVMETOR.Client.exe"), File.ReadAllLines(Path.Combine(_desktop, product + mainLink)));
        }

        [Fact]
        public void UninstallBacksTheDatabaseUpAndRemovesFilesKeysAndShortcuts()
        {
            var installed = Run(_media, "install", "rdbMain", "True", _location);
            // UninstallString is split on spaces into executable, "-u" and ProductID, which holds
            // only while the uninstall path has no spaces.
            string[] uninstallString = installed["UninstallString"].Split(' ');

            // The driver is started from the uninstall copy's folder, just as the registered
            // uninstall command would run there.
            var reg = Run(Path.GetDirectoryName(uninstallString[0]), uninstallString[1], uninstallString[2]);

            Assert.Equal("卸载完成", reg["Finish"]);
            Assert.Equal("", reg["ProductID"]);
            Assert.Equal("", reg["ClientPath"]);
            Assert.False(Directory.Exists(_location));
            Assert.Empty(Links(_desktop));
            Assert.Empty(StartMenuFolders());
            // Exactly one .bak must exist. "PGDMP" is the header that pg_dump writes at the start
            // of its custom-format archives.
            string bak = Directory.GetFiles(Path.Combine(_root, "store", "PostgreSQL_backup"), "*.bak").Single();
            Assert.StartsWith("PGDMP", Encoding.ASCII.GetString(File.ReadAllBytes(bak), 0, 5));
            Assert.True(File.Exists(Path.Combine(_root, "store", "XSK.Uninstall", "uninstall.bat")));
        }

        /// <summary>A file where the backup folder goes makes the backup fail.</summary>
        [Fact]
        public void UninstallWithoutABackupAsksAndNoKeepsTheDatabase()
        {
            var installed = Run(_media, "install", "rdbMain", "False", _location);
            // This empty file sits at the path where the backup folder would go.
            File.WriteAllText(Path.Combine(_root, "store", "PostgreSQL_backup"), "");
            string[] uninstallString = installed["UninstallString"].Split(' ');

            var reg = Run(Path.GetDirectoryName(uninstallString[0]), uninstallString[1], uninstallString[2]);

            Assert.StartsWith("数据库自动备份失败", reg["Message"]);
            Assert.Equal("关闭", reg["Finish"]);
            // The ProductID value, the PostgreSQL files and the absence of uninstall.bat show that
            // nothing was uninstalled.
            Assert.Equal(installed["ProductID"], reg["ProductID"]);
            Assert.True(File.Exists(Path.Combine(_location, "pgsql", "bin", "postgres.txt")));
            Assert.False(File.Exists(Path.Combine(_root, "store", "XSK.Uninstall", "uninstall.bat")));
        }

        [Fact]
        public void UninstallOfAnUnknownProductIsRefused()
        {
            var installed = Run(_media, "install", "rdbAuto", "False", _location);
            string uninstallExe = installed["UninstallString"].Split(' ')[0];

            var reg = Run(Path.GetDirectoryName(uninstallExe), "-u", "{00000000-0000-0000-0000-000000000000}");

            Assert.Equal("卸载参数错误！", reg["Message"]);
            // With no Finish key, the refused run never reached a finish page, and the earlier
            // install stays in place.
            Assert.False(reg.ContainsKey("Finish"));
            Assert.Equal(installed["ProductID"], reg["ProductID"]);
            Assert.True(File.Exists(Path.Combine(_location, "Client", "EVMETOR.Client.exe")));
            Assert.Single(Links(_desktop));
        }

        /// <summary>
        /// The day's log file is a folder here, so writing it is refused as on install media the
        /// user can't write (and that also holds for root).
        /// </summary>
        [Fact]
        public void InstallGoesOnWhenTheLogCannotBeWritten()
        {
            Directory.CreateDirectory(Path.Combine(_media, "Log", "setup" + DateTime.Now.ToString("yyyyMMdd") + ".log"));

            var reg = Run(_media, "install", "rdbBack", "False", _location);

            Assert.Equal("安装完成", reg["Finish"]);
            Assert.True(File.Exists(Path.Combine(_location, "Client", "EVMETOR.Client.exe")));
            Assert.Equal(_location, reg["InstallLocation"]);
            Assert.Single(Links(_desktop));
        }

        [Fact]
        public void InstallErrorShowsItAndRollsBack()
        {
            // Overwriting Data2.cab with plain text makes it an unreadable zip, so the rdbMain
            // install fails at the PostgreSQL payload and must undo what it had already done.
            File.WriteAllText(Path.Combine(_media, "Data2.cab"), "damaged");

            var reg = Run(_media, "install", "rdbMain", "False", _location);

            Assert.False(string.IsNullOrEmpty(reg["Message"]));
            Assert.Equal("关闭", reg["Finish"]);
            Assert.Equal("", reg["ProductID"]);
            Assert.False(Directory.Exists(_location));
            Assert.Empty(Links(_desktop));
        }

        [Fact]
        public void MainTillFolderMayNotHoldChinese()
        {
            // FrmInstall is created in the test process itself, so HasChinese runs without a setup
            // process.
            using (var form = new FrmInstall(false))
            {
                Assert.True(form.HasChinese("/opt/门店/XSK"));
                Assert.False(form.HasChinese("/opt/evmetor/XSK"));
            }
        }
    }
}
