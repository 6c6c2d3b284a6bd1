/*
 * Runs a three-page install and uninstall wizard for a Windows Forms client. Page one records the
 * client type and the chkCP option. Page two creates the chosen folder and stores it and the
 * client type in SetupConfig. Page three starts one of two BackgroundWorkers. The install worker
 * checks the VC runtime, extracts the cab packages with Ionic.Zip, copies the setup files into
 * uninstall folders, writes the Uninstall registry entry and creates shortcuts. It reports a
 * negative progress value on failure, which sets _meetErr so that completion starts the rollback
 * worker. That worker backs up the database, stops the programs and the PostgreSQL service, and
 * removes registry keys, files and shortcuts.
 */
using Ionic.Zip;
using Microsoft.Win32;
using EVMETOR.Core;
using EVMETOR.PGSQLServer;
using EVMETOR.Win;
using EVMETOR.Win.DevControl;
using EVMETOR.Win.DialogEx;
using EVMETOR.XSK.Setup.Pgsql;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using IWshRuntimeLibrary;
using System.ServiceProcess;
using System.Data.Common;
using System.DirectoryServices;
using System.Management;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;

namespace EVMETOR.XSK.Setup
{
    public partial class FrmInstall : FrmBase
    {
        /// <summary>
        /// Stays "0" until page one's Next button sets it to "1", "2" or "3". It is compared as a
        /// string by ExtractFiles, btnPath_Click and CreateShortCuts.
        /// </summary>
        private String _clienttype = "0";
        /// <summary>
        /// Copied from chkCP on page one. It decides whether Data3.cab is extracted and the extra
        /// shortcuts are made, and it is stored in the registry as the text "True" or "False".
        /// </summary>
        public bool _isCP = false;
        /// <summary>
        /// Read from SetupConfig.Location once, when the form is built. InitTwo writes it back into
        /// the path box each time page two opens, so an earlier edit on that page is replaced.
        /// </summary>
        String _setupPath = SetupConfig.Location;
        /// <summary>
        /// Set by bgwInstall_ProgressChanged when a negative progress value arrives. Install
        /// completion then runs the rollback worker. During rollback it also lets
        /// SetupConfig.Location stand in for a missing registry InstallLocation.
        /// </summary>
        bool _meetErr = false;
        private bool _isUnInstall = false;
        /// <summary>
        /// Holds the exception message that bgwInstall_DoWork caught. The completion handler shows
        /// it before rollback starts.
        /// </summary>
        string _errMsg = string.Empty;
        /// <summary>
        /// Latches once a progress value of exactly 40 is seen. From then on, every report of 40 or
        /// below shows the extraction as 100% done.
        /// </summary>
        private bool _isDecompressCompleted = false;
        /// <summary>
        /// Read only in UnInstallProcess. When it is true, the AppCode key under
        /// HKLM\SOFTWARE\EVMETOR is deleted as well.
        /// </summary>
        private bool _allMstSetupCleared;
        /// <summary>
        /// Set when the user declines to go on after a failed database backup. It keeps
        /// btnFinish_Click from deleting the uninstall folder and picks the close caption at
        /// completion.
        /// </summary>
        private bool _uninstallStopped;

        /// <summary>
        /// isUnInstall decides which page the Load handler opens. It has to be stored before the
        /// form loads.
        /// </summary>
        public FrmInstall(bool isUnInstall)
        {           
            // Turned off so the worker methods can read and write controls such as progressBar1
            // directly from the worker thread.
            CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
            _isUnInstall = isUnInstall;

          
            this.picCloser.Visible = true;
        }

        /// <summary>
        /// In uninstall mode the wizard goes straight to page three, which starts the rollback
        /// worker. Otherwise it starts on page one.
        /// </summary>
        private void FrmInstall_Load(object sender, EventArgs e)
        {
            this.picCloser.Visible = true;
	        if (_isUnInstall)
            {
                IniThree();
            }
            else
            {
                InitOne();
            }
        }

        /// <summary>
        /// Ends the whole process at once, even while a worker is still running.
        /// </summary>
        private void picCloser_Click(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }

        private void btnNextOne_Click(object sender, EventArgs e)
        {
            // The main radio gives "1" and the back radio gives "2". Any other choice, which is
            // the rdbAuto radio, gives "3".
            _clienttype = rdbMain.Checked ? "1" : rdbBack.Checked ? "2" : "3";      
            _isCP = chkCP.Checked;
            InitTwo();
        }

        /// <summary>
        /// Clearing panlMain before adding the page leaves exactly one page docked to fill the
        /// area.
        /// </summary>
        private void InitOne()
        {
            panlMain.Controls.Clear();
            panlMain.Controls.Add(panelOne);
            panelOne.Visible = true;
            this.panlThree.Visible = false;
            this.panlTwo.Visible = false;
            panelOne.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Only panlTwo is removed and panelOne is added back. The page-one choices the user made
        /// are kept, because the controls themselves are reused.
        /// </summary>
        private void btnReturnTwo_Click(object sender, EventArgs e)
        {
            panlMain.Controls.Remove(panlTwo);
            panlMain.Controls.Add(panelOne);
            panelOne.Visible = true;
            panelOne.Dock = DockStyle.Fill;
        }

        private void InitTwo()
        {
            panlMain.Controls.Clear();
            panlMain.Controls.Add(panlTwo);
            panlTwo.Visible = true;   
            panlTwo.Dock = DockStyle.Fill;
            this.txtPath.Text = _setupPath;
        }

        /// <summary>
        /// Creates the folder to check that the path is usable. If that throws, a message is shown
        /// and the wizard stays on page two.
        /// </summary>
        private void btnNextTwo_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Directory.Exists(txtPath.Text.Trim()))
                {
                    Directory.CreateDirectory(txtPath.Text.Trim());
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("设置的路径有误，请重新设置！\r\n" + exp.Message);
                return;
            }
            // Both values must be in SetupConfig before page three starts. The extraction,
            // registry and shortcut code read them from there rather than from this form.
            SetupConfig.Location = txtPath.Text.Trim();
            SetupConfig.ClientType = _clienttype;
            IniThree();
        }

        /// <summary>
        /// Strips a trailing AppCode from the box so the dialog opens at the parent folder, then
        /// appends AppCode to the folder the user picks. For example, if AppCode were "abc", the
        /// text "D:\x\abc" opens the dialog at "D:\x\", and choosing "E:\apps" gives "E:\apps\abc".
        /// </summary>
        private void btnPath_Click(object sender, EventArgs e)
        {

            string _path = txtPath.Text;
            if (_path.LastIndexOf(SetupConfig.AppCode) == _path.Length - SetupConfig.AppCode.Length)
            {
                _path = _path.Substring(0, _path.LastIndexOf(SetupConfig.AppCode));
            }
            FolderBrowserDialog dirDialog = new FolderBrowserDialog();
            // If the stripped path does not exist, the dialog opens at its default folder.
            if (Directory.Exists(_path))
            {
                dirDialog.SelectedPath = _path;
            }
            if (DialogResult.Cancel != dirDialog.ShowDialog(this))
            {
                if (!string.IsNullOrEmpty(dirDialog.SelectedPath))
                {
                    // Only the main client type ("1") rejects folders containing CJK characters.
                    // The other types accept any folder.
                    if (_clienttype == "1")

                    {
                        if (HasChinese(dirDialog.SelectedPath))
                        {
                            MsgBox.Information("主收银安装目录请选择英文目录！", "");
                            return;
                        }
                    }
                    
                    // The picked folder itself is never used directly. The install always goes
                    // into an AppCode subfolder of it.
                    txtPath.Text = Path.Combine(dirDialog.SelectedPath, SetupConfig.AppCode);
                }    
            }
        }

        /// <summary>
        /// Returns true if any character falls in U+4E00 to U+9FA5, the basic CJK Unified
        /// Ideographs block. Text in other scripts, and CJK characters outside that block, give
        /// false.
        /// </summary>
        public bool HasChinese(string str)
        {
            return Regex.IsMatch(str, @"[\u4e00-\u9fa5]");
        }

        /// <summary>
        /// Shows the progress page and starts exactly one worker, chosen by _isUnInstall. The
        /// finish button shows its busy text and stays disabled until a completion handler enables
        /// it.
        /// </summary>
        private void IniThree()
        {
            panlMain.Controls.Clear();
            panlMain.Controls.Add(this.panlThree);
            
            this.panlThree.Visible = true;
            panlThree.Dock = DockStyle.Fill;
            if (_isUnInstall)
            {
                btnFinish.Text = "处理中...";
                bgwRollback.RunWorkerAsync();
            }
            else
            {
                btnFinish.Text = "处理中...";
                bgwInstall.RunWorkerAsync();
            }
        }

        /// <summary>
        /// In an uninstall that was not stopped, this first writes and starts the batch file that
        /// removes the uninstall folder, then exits. Every other path simply exits.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            if (_isUnInstall && !_uninstallStopped)
            {
                DeleteUninstallDir();
                Environment.Exit(0);
            }
            else
            {
                if (_meetErr)
                {
                    Environment.Exit(0);
                }
                else
                {
                    Environment.Exit(0);
                }
            }
        }
     
        /// <summary>
        /// 安装程序
        /// </summary>
        private void bgwInstall_DoWork(object sender, DoWorkEventArgs e)
        {
            // The steps run in a fixed order: the VC runtime first, then extraction, file copy,
            // registry and shortcuts. The reports at 60, 97 and 98 have no work between them and
            // only update the text.
            try
            {
                bgwInstall.ReportProgress(10, "安装进度: 正在检查组件安装环境...");
                InstallVCEnviroument();
                ExtractFiles();
                bgwInstall.ReportProgress(60, "安装进度: 正在载入系统注册信息...");
                bgwInstall.ReportProgress(91, "安装进度: 复制程序文件...");
                CopySetupFiles();
                bgwInstall.ReportProgress(93, "安装进度: 复制程序文件完成.");
                bgwInstall.ReportProgress(95, "安装进度: 正在进行最后配置...");
                WriteInstallRegKey();
                bgwInstall.ReportProgress(96, "安装进度: 正在创建系统快捷方式...");
                CreateShortCuts(true);
                bgwInstall.ReportProgress(97, "安装进度: 正在启动相关应用程序...");
                bgwInstall.ReportProgress(98, "安装进度: 完成相关应用程序启动...");
                bgwInstall.ReportProgress(100, "安装进度: 安装完成！");
            }
            catch (Exception ex)
            {
                // Failures are turned into a progress report of -1 instead of a faulted worker.
                // ReportProgress posts to the UI thread ahead of the completion event, so _meetErr
                // and _errMsg are already set when bgwInstall_RunWorkerCompleted checks them.
                SILogger.WriteLog("安装出错：" + ex.Message);
                bgwInstall.ReportProgress(-1, ex.Message);
            }
        }

       

        /// <summary>
        /// After a failure, the error is shown and then the rollback worker undoes what was done,
        /// using the registry or SetupConfig.Location. On success the finish button is enabled with
        /// its completed caption.
        /// </summary>
        private void bgwInstall_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_meetErr)
            {
                MessageBox.Show(this, _errMsg, SetupConfig.AppName);
                bgwRollback.RunWorkerAsync();
            }
            else
            {
                btnFinish.Text = "安装完成";
                btnFinish.Enabled = true;
            }
        }

        /// <summary>
        /// Puts the new line first, so the newest message is always at the top of the text box.
        /// </summary>
        private void DisplayInfo(string info)
        {
            txtInfo.Text = info + "\r\n" + txtInfo.Text;
        }

        /// <summary>
        /// A negative value marks a failure. Values from 0 to 40 belong to extraction and replace
        /// the whole text box with one percentage line. Values above 40 are added to the log and
        /// move the bar.
        /// </summary>
        private void bgwInstall_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage < 0)
            {
                DisplayInfo(e.UserState.ToString());
                btnFinish.Text = "正在回滚";
                _meetErr = true;
                _errMsg = e.UserState.ToString();
            }
            else
            {
                this.lblInfo.Text = e.UserState.ToString();
                if (e.ProgressPercentage <= 40)
                {
                    // Once the latch is set it is not checked again, so later values below 40
                    // cannot clear it.
                    if (!_isDecompressCompleted)
                    {
                        _isDecompressCompleted = (e.ProgressPercentage == 40);
                    }
                    if (_isDecompressCompleted)
                    {
                        txtInfo.Text = "正在解压系统所需文件  100% ...";
                        // Returning here skips the bar update. The bar is therefore not moved by
                        // the report of 40 or by any low report after it.
                        return;
                    }
                    else
                    {
                        // Scales 0 to 40 onto 0 to 100. For example, 15 / 40 * 100 = 37.5, and
                        // decimal.ToInt32 truncates that to 37.
                        txtInfo.Text = "正在解压系统所需文件  " + decimal.ToInt32((decimal)e.ProgressPercentage / 40 * 100).ToString() + "% ...";
                    }
                }
                else
                {
                    DisplayInfo(e.UserState.ToString());
                }
                // The maximum is set again each time so that Value can never go above it.
                this.progressBar1.Maximum = 100;
                this.progressBar1.Value = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// Maps Data1 extraction onto 0 to 30. For example, 50 of 200 entries gives 7.5, which
        /// truncates to 7. Data1 is extracted twice, so the bar sweeps this range twice.
        /// </summary>
        void ZipFile_ExtractProgress(object sender, ExtractProgressEventArgs e)
        {
            if (e.EntriesTotal > 0)
            {
                bgwInstall.ReportProgress(decimal.ToInt32((decimal)e.EntriesExtracted / e.EntriesTotal * 30), "正在解压：" + e.CurrentEntry.FileName + "...");
            }
        }

        /// <summary>
        /// Maps Data2 extraction onto 30 to 40. If the last entry reports 40, that sets the
        /// _isDecompressCompleted latch.
        /// </summary>
        void zipFileLock_ExtractProgress(object sender, ExtractProgressEventArgs e)
        {
            if (e.EntriesTotal > 0)
            {
                bgwInstall.ReportProgress(30 + decimal.ToInt32((decimal)e.EntriesExtracted / e.EntriesTotal * 10), "正在解压：" + e.CurrentEntry.FileName + "...");
            }
        }



        #region "扫描系统安装状态及组件安装状态"
       

      
        /// <summary>
        /// Data1 is always extracted, Data2 only for the main client type, and Data3 only when
        /// _isCP is set. A missing package throws, which aborts the install and leads to rollback.
        /// </summary>
        private void ExtractFiles()
        {
            bgwInstall.ReportProgress(15, "安装进度: 开始进行解压...");
            ExtractData1();
            if (_clienttype == "1")
            {
                //主收银安装后台包
                ExtractData2();
            }
            if (_isCP)
            {
                //出品程序
                ExtractData3();
            }
            bgwInstall.ReportProgress(40, "安装进度: 解压完成...");
        }


        /// <summary>
        /// 解压主体程序包
        /// </summary>
        private void ExtractData1()
        {
            // The cab files are looked for next to the running executable, not in the chosen
            // install folder.
            String package = Path.Combine(Application.StartupPath, "Data1.cab");
            SILogger.WriteLog("安装位置：" + package);
            if (File.Exists(package))
            {
                SILogger.WriteLog("开始进行解压客户端...");
                // gb2312 is the encoding used to decode the entry names stored in the archive.
                using (ZipFile zipFile1 = ZipFile.Read(package, new ReadOptions { Encoding = Encoding.GetEncoding("gb2312") }))
                {
                    zipFile1.ExtractProgress += new EventHandler<ExtractProgressEventArgs>(ZipFile_ExtractProgress);
                    // Existing files are overwritten without asking, so running the installer
                    // again over an old install replaces its files.
                    zipFile1.ExtractAll(SetupConfig.HostInstallLocation, ExtractExistingFileAction.OverwriteSilently);
                }
                {
                    String webPackage = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "evmetor", "xsk", "uninstall");
                    using (ZipFile zipFile2 = ZipFile.Read(package, new ReadOptions { Encoding = Encoding.GetEncoding("gb2312") }))
                    {
                        zipFile2.ExtractProgress += new EventHandler<ExtractProgressEventArgs>(ZipFile_ExtractProgress);
                        zipFile2.ExtractAll(webPackage, ExtractExistingFileAction.OverwriteSilently);
                    }
                    SILogger.WriteLog("Data1.cab解压完成！");
                }
            }
            else
            {
                SILogger.WriteLog("安装包资源文件data1.cab丢失！安装中止！");
                // The text of this exception becomes _errMsg and is shown to the user before
                // rollback.
                throw new Exception("安装包资源文件data1.cab丢失，安装无法继续进行，请检查安装包完整性！");
            }
        }


        /// <summary>
        /// 解压pgsql
        /// </summary>
        private void ExtractData2()
        {
            // Extracted into SetupConfig.GetPgSQLDirectory(), reporting progress through the
            // 30-to-40 handler.
            String package = Path.Combine(Application.StartupPath, "Data2.cab");
            SILogger.WriteLog("pgsql文件安装位置：" + package);
            if (File.Exists(package))
            {
                SILogger.WriteLog("开始进行解压...");
                String pgDirPath = SetupConfig.GetPgSQLDirectory();
                using (ZipFile zipFile3 = ZipFile.Read(package, new ReadOptions { Encoding = Encoding.GetEncoding("gb2312") }))
                {
                    zipFile3.ExtractProgress += new EventHandler<ExtractProgressEventArgs>(zipFileLock_ExtractProgress);
                    zipFile3.ExtractAll(pgDirPath, ExtractExistingFileAction.OverwriteSilently);
                }
                SILogger.WriteLog("Data2.cab解压完成！");
            }
            else
            {
                SILogger.WriteLog("安装包资源文件data2.cab丢失！安装中止！");
                throw new Exception("安装包资源文件data2.cab丢失，安装无法继续进行，请检查安装包完整性！");
            }
        }


        /// <summary>
        /// 出品包
        /// </summary>
        private void ExtractData3()
        {
            // Uses the same 30-to-40 range as Data2. Once any earlier report has reached 40, these
            // reports only show the 100% line.
            String package = Path.Combine(Application.StartupPath, "Data3.cab");
            if (File.Exists(package))
            {
                String dirPath = SetupConfig.GetMakeOutDirectory();
                SILogger.WriteLog("开始进行解压...");
                using (ZipFile zipFile4 = ZipFile.Read(package, new ReadOptions { Encoding = Encoding.GetEncoding("gb2312") }))
                {
                    zipFile4.ExtractProgress += delegate(object s, ExtractProgressEventArgs args)
                    {
                        if (args.EntriesTotal > 0)
                        {
                            bgwInstall.ReportProgress(30 + decimal.ToInt32((decimal)args.EntriesExtracted / args.EntriesTotal * 10), "正在解压：" + args.CurrentEntry.FileName + "...");
                        }
                    };
                    zipFile4.ExtractAll(dirPath, ExtractExistingFileAction.OverwriteSilently);
                }
                SILogger.WriteLog("Data3.cab解压完成！");
            }
            else
            {
                SILogger.WriteLog("安装包资源文件Data3.cab丢失！安装中止！");
                throw new Exception("安装包资源文件Data3.cab丢失，安装无法继续进行，请检查安装包完整性！");
            }
        }

        /// <summary>
        /// 安装VC++2010组件
        /// </summary>
        private void InstallVCEnviroument()
        {
            // The runtime check runs only when vcredist.exe ships next to the setup. Without that
            // file this step does nothing.
            if (File.Exists(Path.Combine(Application.StartupPath, "vcredist.exe")))
            {
                bool isInstallFinished = false;
                //检查系统是否安装了vc组件
                bool hasInstallVCRunTime = LicenseHelper.CheckVirsualC_Plus_Plus();
                if (hasInstallVCRunTime == false)
                {
                    SILogger.WriteLog("安装许可服务环境包vcredist_x86.exe！");
                    // Starts the installer, then checks once a second until either
                    // LicenseHelper.CheckVirsualC_Plus_Plus or
                    // LicenseHelper.CheckPermissionSetUpProcess returns true.
                    SIRunEXE.Run(Path.Combine(Application.StartupPath, "vcredist.exe"), "");
                    Thread.Sleep(1000);
                    while (isInstallFinished == false && hasInstallVCRunTime == false)
                    {
                        hasInstallVCRunTime = LicenseHelper.CheckVirsualC_Plus_Plus();
                        //检测安装完成的时候这个进程是否还运行
                        isInstallFinished = LicenseHelper.CheckPermissionSetUpProcess();
                        Thread.Sleep(1000);
                    }
                    if (hasInstallVCRunTime)
                    {
                        // When the runtime is found, the method holds five more seconds before
                        // extraction begins.
                        Thread.Sleep(5000);
                    }
                }
            }
        }
        

        /// <summary>
        /// 写产品GUID注册信息
        /// </summary>
        private void WriteInstallRegKey()
        {
            // Writes the Windows Uninstall entry named by ProductGuid. UnInstallProcess later uses
            // the ProductID value to detect this entry and InstallLocation to find what to delete.
            SILogger.WriteLog("写产品GUID注册信息");
            string keyPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + SetupConfig.ProductGuid;
            SIRegHelper.SetRegistryKey(keyPath, "DisplayName", SetupConfig.AppName+ SetupConfig.Version);
            SIRegHelper.SetRegistryKey(keyPath, "ClientType", SetupConfig.ClientType);
            String installDir = SetupConfig.GetUninstallExePath();
            installDir = Path.Combine(installDir, "uninstall", "Setup.exe");
            // Points at the Setup.exe that CopySetupFiles places in the uninstall folder, with the
            // arguments "-u" and the GUID.
            SIRegHelper.SetRegistryKey(keyPath, "UninstallString", string.Format("{0} -u {1}", installDir, SetupConfig.ProductGuid));
            SIRegHelper.SetRegistryKey(keyPath, "DisplayVersion", SetupConfig.Version);
            SIRegHelper.SetRegistryKey(keyPath, "Publisher", "示例软件有限公司");
            SIRegHelper.SetRegistryKey(keyPath, "URLInfoAbout", "http://www.vendor.example/");
            // The date is written as eight digits in year-month-day order.
            SIRegHelper.SetRegistryKey(keyPath, "InstallDate", DateTime.Now.Date.ToString("yyyyMMdd"));
            SIRegHelper.SetRegistryKey(keyPath, "InstallLocation", SetupConfig.Location);
            SIRegHelper.SetRegistryKey(keyPath, "ProductID", SetupConfig.ProductGuid);
            SIRegHelper.SetRegistryKey(keyPath, "Brand", SetupConfig.Brand);
            SIRegHelper.SetRegistryKey(keyPath, "ProductName", SetupConfig.AppName);
            SIRegHelper.SetRegistryKey(keyPath, "FullName", SetupConfig.ProductName);
            SIRegHelper.SetRegistryKey(keyPath, "DBPath", SetupConfig.DBPath);
            SIRegHelper.SetRegistryKey(keyPath, "AppCode", SetupConfig.AppCode);
            SIRegHelper.SetRegistryKey(keyPath, "AgentId", SetupConfig.AgentId);
            SIRegHelper.SetRegistryKey(keyPath, "ServiceApp", SetupConfig.LockSrvAppName);
            SIRegHelper.SetRegistryKey(keyPath, "ServiceName", SetupConfig.LockSrvName);
            // These values go under a setup subkey. UnInstallProcess deletes a subtree of that
            // name under HKLM\SOFTWARE\evmetor\isscyms\3.5.
            RegistryStorage.SaveBeforeExit(SetupConfig.GetClientDirectory(), @"Software\evmetor\isscyms\3.5\setup", "ClientPath");
            RegistryStorage.SaveBeforeExit(SetupConfig.ClientType, @"Software\evmetor\isscyms\3.5\setup", "ClientType");
            RegistryStorage.SaveBeforeExit(_isCP.ToString(), @"Software\evmetor\isscyms\3.5\setup", "MakeOut");

            SILogger.WriteLog("完成写产品GUID注册信息");
        }

        /// <summary>
        /// 备份copy文件
        /// </summary>
        private void CopySetupFiles()
        {
            // Copies only the top-level files beside the running executable, skipping .cab files
            // and vcredist.exe. Each file goes into the uninstall folder and into a ProgramData
            // copy, overwriting what is there.
            String path = SetupConfig.GetUninstallExePath();
            String uninstallPath = Path.Combine(path, "uninstall");
            if (!Directory.Exists(uninstallPath))
            {
                Directory.CreateDirectory(uninstallPath);
            }
            String curDirPath = Path.GetDirectoryName(Application.ExecutablePath);
            // Both exclusions ignore case, so "DATA1.CAB" and "VCREDIST.EXE" are skipped too.
            List<String> exceptList = Directory.GetFiles(curDirPath).Where(f => (!Path.GetExtension(f).Equals(".cab", StringComparison.CurrentCultureIgnoreCase)) && (!Path.GetFileName(f).Equals("vcredist.exe", StringComparison.CurrentCultureIgnoreCase))).ToList();
            String sameAtLocalPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "evmetor", "xsk", "Standard.Uninstall");
            if (!Directory.Exists(sameAtLocalPath))
            {
                Directory.CreateDirectory(sameAtLocalPath);
            }
            sameAtLocalPath = Path.Combine(sameAtLocalPath, "uninstall");
            if (!Directory.Exists(sameAtLocalPath))
            {
                Directory.CreateDirectory(sameAtLocalPath);
            }
            foreach (var filePath in exceptList)
            {
                {
                    String toFilePath = Path.Combine(uninstallPath, Path.GetFileName(filePath));
                    File.Copy(filePath, toFilePath, true);
                }
                {
                    String toFilePath = Path.Combine(sameAtLocalPath, Path.GetFileName(filePath));
                    File.Copy(filePath, toFilePath, true);
                }
            }
        }

        /// <summary>
        /// Creates .lnk files through the WSH COM shell. Any failure only shows a message and is
        /// logged, so the install still reaches 100% without rollback.
        /// </summary>
        private void CreateShortCuts(bool createDesktopShortcut)
        {
            try
            {
                SILogger.WriteLog("--创建快捷键方式");
                String param = "";
                WshShellClass shell = new WshShellClass();
                IWshShortcut shortcut = null;
                String mainAppPath = SetupConfig.GetClientDirectory();
                // This default name is used when _clienttype is none of "1" to "3". RemoveShortcut
                // builds the same names from SetupConfig.ClientType, so the two must change
                // together.
                String mainAppName = string.Format("星食客3.5门店系统.lnk");
                if (_clienttype == "1")
                {
                    mainAppName = string.Format("星食客3.5门店系统({0}).lnk", "主");
                }
                else if (_clienttype == "2")
                {
                    mainAppName = string.Format("星食客3.5门店系统({0}).lnk", "副");
                }
                else if (_clienttype == "3")
                {
                    mainAppName = string.Format("星食客3.5自助点餐系统.lnk");
                }
                //创建桌面主程序快捷方式
                shortcut = (IWshShortcut)shell.CreateShortcut(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), mainAppName));
                shortcut.TargetPath = Path.Combine(mainAppPath, "EVMETOR.Client.exe");
                shortcut.Arguments = param;
                shortcut.WorkingDirectory = mainAppPath;
                // 1 is the WSH value for a normal window.
                shortcut.WindowStyle = 1;
                shortcut.Save();
                //创建开始程序菜单程序快捷方式
                if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "星食客3")))
                {
                    Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "星食客3"));
                }
                shortcut = (IWshShortcut)shell.CreateShortcut(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "星食客3", mainAppName));
                shortcut.TargetPath = Path.Combine(mainAppPath, "EVMETOR.Client.exe");
                shortcut.Arguments = param;
                shortcut.WorkingDirectory = mainAppPath;
                shortcut.WindowStyle = 1;
                shortcut.Save();
                // Two more Start-menu entries point at other executables in the same client
                // folder.
                mainAppName = string.Format("重新下载升级包.lnk");
                shortcut = (IWshShortcut)shell.CreateShortcut(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "星食客3", mainAppName));
                shortcut.TargetPath = Path.Combine(mainAppPath, "EVMETOR.DownLoad.exe");
                shortcut.Arguments = param;
                shortcut.WorkingDirectory = mainAppPath;
                shortcut.WindowStyle = 1;
                shortcut.Save();
                mainAppName = string.Format("数据库备份恢复工具.lnk");
                shortcut = (IWshShortcut)shell.CreateShortcut(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "星食客3", mainAppName));
                shortcut.TargetPath = Path.Combine(mainAppPath, "EVMETOR.PGDataTool.exe");
                shortcut.Arguments = param;
                shortcut.WorkingDirectory = mainAppPath;
                shortcut.WindowStyle = 1;
                shortcut.Save();
                // The optional program gets its own desktop and Start-menu shortcuts, pointing at
                // the GetMakeOutDirectory() folder.
                if (_isCP)
                {
                    String makeOutPath = SetupConfig.GetMakeOutDirectory();
                    //创建出品系统桌面快捷方式
                    String makeOutAppName = string.Format("星食客3.5出品系统.lnk");
                    shortcut = (IWshShortcut)shell.CreateShortcut(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), makeOutAppName));
                    shortcut.TargetPath = Path.Combine(makeOutPath, "EVMETOR.MakeOut.exe");
                    shortcut.Arguments = param;
                    shortcut.WorkingDirectory = makeOutPath;
                    shortcut.WindowStyle = 1;
                    shortcut.Save();
                    //创建出品系统开始菜单快捷方式
                    if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "星食客3")))
                    {
                        Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "星食客3"));
                    }
                    shortcut = (IWshShortcut)shell.CreateShortcut(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "星食客3", string.Format("星食客3.5出品系统.lnk")));
                    shortcut.TargetPath = Path.Combine(makeOutPath, "EVMETOR.MakeOut.exe");
                    shortcut.Arguments = param;
                    shortcut.WorkingDirectory = makeOutPath;
                    shortcut.WindowStyle = 1;
                    shortcut.Save();
                }
                SILogger.WriteLog("--完成创建快捷键方式");
            }
            catch (Exception ex)
            {
                MessageBox.Show("桌面快捷方式创建失败");
                SILogger.WriteLog(ex.Message);
            }
        }


        #endregion
        #region 卸载相关
        #region 卸载
        /// <summary>
        /// One worker serves both a requested uninstall and the rollback after a failed install.
        /// </summary>
        private void bgwRollback_DoWork(object sender, DoWorkEventArgs e)
        {
            UnInstallProcess();
        }

        /// <summary>
        /// Progress runs downward from 90 to 0, and bgwRollback_ProgressChanged only lets the bar
        /// move down. Any error outside the inner try blocks is logged, and the worker still
        /// completes normally.
        /// </summary>
        private void UnInstallProcess()
        {
            try
            {
                // An uninstall starts with the bar at 0, so it is raised to 100 for the downward
                // reports to show. After a failed install the bar keeps its value: at 60, the 90
                // and 85 reports leave it alone until 50 arrives.
                if (progressBar1.Value < 5)
                {
                    progressBar1.Value = 100;
                }

                bgwRollback.ReportProgress(90, "卸载进度: 关闭已经安装的相关程序1...");
                SILogger.WriteLog("开始关闭程序！");
                //备份数据库
                bgwRollback.ReportProgress(85, "卸载进度: 正在备份数据库...");
                String bakFile = String.Empty;
                String dataBasePath = string.Empty;
                try
                {
                    // The fallback is relative to the current directory. When Location is set, the
                    // backup folder becomes a sibling of the install folder, for example
                    // D:\evmetor\app gives D:\evmetor\PostgreSQL_backup.
                    String bakpath = Path.GetFullPath(@"..\PostgreSQL_backup");
                    if (!string.IsNullOrEmpty(SetupConfig.Location))
                    {
                        DirectoryInfo di = new DirectoryInfo(SetupConfig.Location);
                        bakpath = Path.Combine(di.Parent.FullName, "PostgreSQL_backup");
                        // The pgsql\bin path is passed to PgsqlBak. It stays empty when Location
                        // is empty.
                        dataBasePath = Path.Combine(SetupConfig.Location, "pgsql");
                        dataBasePath = Path.Combine(dataBasePath, "bin");
                        SILogger.WriteLog("自动备份数据库数据库文件路径：" + dataBasePath);

                    }
                    if (!Directory.Exists(bakpath))
                    {
                        Directory.CreateDirectory(bakpath);
                    }
                    // A timestamp down to the second keeps one backup from overwriting another.
                    bakFile = Path.Combine(bakpath, DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak");
                    SILogger.WriteLog("开始在路径" + bakpath + "进行数据库备份");
                    PGManger pg = new PGManger();
                    pg.PgsqlBak(bakFile, dataBasePath);//备份数据库
                    bgwRollback.ReportProgress(85, "卸载进度: 备份数据库成功...");
                }
                catch (Exception exbak)
                {
                    // A failed backup stops the uninstall only when the pgsql\bin folder exists
                    // and the answer is not Yes. If there is no such folder, the uninstall goes on
                    // without asking.
                    SILogger.WriteLog("自动备份数据库出现错误:" + exbak.Message);
                    // Asked on the UI thread, as this runs on the rollback worker. No keeps the
                    // folder, its database and the uninstaller for another try.
                    if (Directory.Exists(dataBasePath) && (DialogResult)Invoke(new Func<DialogResult>(() => MessageBox.Show(this, "数据库自动备份失败，继续卸载将删除安装目录及数据库文件，是否继续？", SetupConfig.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))) != DialogResult.Yes)
                    {
                        _uninstallStopped = true;
                        bgwRollback.ReportProgress(85, "卸载进度: 数据库备份失败，已停止卸载...");
                        // Returning here skips every removal step. The worker still completes, and
                        // the finish button then closes the wizard without deleting anything.
                        return;
                    }
                }
                // Programs and the database service are stopped before any deletion. On Windows,
                // files held open by a running process make the recursive directory delete fail.
                Thread.Sleep(1000);
                CloseProgram();
                bgwRollback.ReportProgress(50, "卸载进度: 关闭已经安装的相关程序执行完成...");
                String installPath = string.Empty;

                SILogger.WriteLog("开始删除产品安装信息！");
                bgwRollback.ReportProgress(45, "卸载进度: 开始删除产品安装信息...");

                //删产品信息

                try
                {
                    // The entry counts as installed only if its ProductID value exists.
                    // InstallLocation has to be read before the tree is deleted.
                    string keyPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
                    if (SIRegHelper.IsRegKeyExists(keyPath + SetupConfig.ProductGuid, "ProductID"))
                    {

                        installPath = SIRegHelper.GetRegistryKey(keyPath + SetupConfig.ProductGuid, "InstallLocation", "");
                        SIRegHelper.DelRegistryTree(keyPath, SetupConfig.ProductGuid);

                    }
                    // If the install failed before WriteInstallRegKey, there is no registry entry,
                    // so rollback falls back to the chosen Location. A plain uninstall with no
                    // entry deletes no files.
                    if (string.IsNullOrEmpty(installPath) && _meetErr)
                    {
                        if (!String.IsNullOrEmpty(SetupConfig.Location))
                        {
                            installPath = SetupConfig.Location;
                        }
                    }

                    if (!string.IsNullOrEmpty(installPath))
                    {
                        DeleteFiles(installPath);
                    }

                    keyPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\evmetor\isscyms\3.5\";
                    SIRegHelper.DelRegistryTree(keyPath, "setup");

                    // Removes the product's AppCode key too, but only when _allMstSetupCleared is
                    // true.
                    if (_allMstSetupCleared)
                    {
                        SIRegHelper.DelRegistryTree(@"HKEY_LOCAL_MACHINE\SOFTWARE\EVMETOR", SetupConfig.AppCode);
                    }

                }
                catch (Exception uex)
                {
                    // Registry and file errors are only logged, and shortcut removal still runs.
                    SILogger.WriteLog("卸载异常！" + uex.Message);
                }

                //删快捷方式
                bgwRollback.ReportProgress(20, "卸载进度:删除快捷方式...");
                RemoveShortcut();
                bgwRollback.ReportProgress(5, "卸载进度: 删除产品安装信息完成...");
                // The final report of 0 brings the bar to empty at the end.
                bgwRollback.ReportProgress(0, "卸载进度: 卸载完成！");
                SILogger.WriteLog("卸载结束！");

            }
            catch (Exception ex)
            {
                SILogger.WriteLog("卸载异常！" + ex.Message);
            }
        }

        /// <summary>
        /// 上报卸载数据
        /// </summary>
        private void ReportUninstallState()
        {
            // Sends AppCode and SetupConfig.MerchantCode as query values in an HTTP GET. The
            // response text is never examined, and any failure is only logged.
            try
            {
                string apiUrl = string.Format(@"http://saas.vendor.example/api/Reg/UninstallProduct?appCode={0}&merchantNo={1}", SetupConfig.AppCode, SetupConfig.MerchantCode);
                WebClient webClient = new WebClient();
                webClient.Encoding = Encoding.UTF8;
                string result = webClient.DownloadString(apiUrl);
            }
            catch (Exception ex)
            {
                SILogger.WriteLog("回报卸载状态错误：" + ex.ToString());
            }
        }

        /// <summary>
        /// 停止主程序
        /// </summary>
        public void CloseProgram()
        {
            // Kills every process named EVMETOR.Client, then every one named EVMETOR.MakeOut,
            // waiting a second after each group. If a service named exactly "PostgreSQL" exists,
            // it is then stopped and deleted.
            try
            {
                //关闭主程序进程
                bgwRollback.ReportProgress(80, "正在关闭主程序...");

                Process[] processes = Process.GetProcessesByName("EVMETOR.Client");
                foreach (Process process in processes)
                {
                    process.Kill();
                }
                Thread.Sleep(1000);
                processes = Process.GetProcessesByName("EVMETOR.MakeOut");
                foreach (Process process in processes)
                {
                    process.Kill();
                }
                Thread.Sleep(1000);
                //停止服务
                ServiceController[] services = ServiceController.GetServices();
                // The service name is matched with case-sensitive ordinal Equals.
                ServiceController sc = services.Where(s => s.ServiceName.Equals("PostgreSQL")).SingleOrDefault();
                if (sc != null)
                {
                    //关闭服务
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        bgwRollback.ReportProgress(70, "正在停止Pgsql服务...");
                        // ServiceController.Stop does not wait for the service to stop, so a fixed
                        // five-second pause comes before the delete.
                        sc.Stop();
                        SILogger.WriteLog("停止Pgsql服务");
                        Thread.Sleep(5000);
                    }
                    bgwRollback.ReportProgress(60, "正在卸载Pgsql服务...");
                    SILogger.WriteLog("开始卸载Pgsql服务");
                    // The service is deleted even if it was already stopped.
                    SIRunEXE.RunCmd(String.Format(@"sc delete PostgreSQL"));
                    Thread.Sleep(2000);
                }
            }
            catch (Exception ex)
            {
                SILogger.WriteLog("关闭程序出现错误:" + ex.Message);
            }
        }

       
        /// <summary>
        /// The rollback caption from a failed install, or a stopped uninstall, leads to the close
        /// caption. Otherwise the uninstall-complete caption is shown. The button is enabled in
        /// every case.
        /// </summary>
        private void bgwRollback_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_isUnInstall)
            {
                _meetErr = false;
            }
            if (btnFinish.Text != "正在回滚" && !_uninstallStopped)
            {
                btnFinish.Text = "卸载完成";
            }
            else
            {
                btnFinish.Text = "关闭";
            }
            btnFinish.Enabled = true;
        }

        /// <summary>
        /// Deletes the desktop shortcuts named from SetupConfig.ClientType and the optional
        /// program's shortcut. It then repeats this for names without ".5" and removes the whole
        /// Start-menu folder. An exception skips the rest of the deletions and is only logged.
        /// </summary>
        public void RemoveShortcut()
        {
            try
            {
                {
                    String mainAppName = string.Format("星食客3.5门店系统.lnk");
                    if (SetupConfig.ClientType == "1")
                    {
                        mainAppName = string.Format("星食客3.5门店系统(主).lnk");
                    }
                    else if (SetupConfig.ClientType == "2")
                    {
                        mainAppName = string.Format("星食客3.5门店系统(副).lnk");
                    }
                    else if (SetupConfig.ClientType == "3")
                    {
                        mainAppName = string.Format("星食客3.5自助点餐系统.lnk");
                    }

                    String tarPathFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), mainAppName);
                    if (File.Exists(tarPathFile))
                    {
                        File.Delete(tarPathFile);
                    }
                    tarPathFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), string.Format("星食客3.5出品系统.lnk", SetupConfig.ProductName, SetupConfig.CustomerName));
                    if (File.Exists(tarPathFile))
                    {
                        File.Delete(tarPathFile);
                    }

                    mainAppName = string.Format("星食客3门店系统.lnk");
                    if (SetupConfig.ClientType == "1")
                    {
                        mainAppName = string.Format("星食客3门店系统(主).lnk");
                    }
                    else if (SetupConfig.ClientType == "2")
                    {
                        mainAppName = string.Format("星食客3门店系统(副).lnk");
                    }
                    else if (SetupConfig.ClientType == "3")
                    {
                        mainAppName = string.Format("星食客3自助点餐系统.lnk");
                    }
                    tarPathFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), mainAppName);
                    if (File.Exists(tarPathFile))
                    {
                        File.Delete(tarPathFile);
                    }
                    tarPathFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), string.Format("星食客3出品系统.lnk", SetupConfig.ProductName, SetupConfig.CustomerName));
                    if (File.Exists(tarPathFile))
                    {
                        File.Delete(tarPathFile);
                    }

                    if (Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "星食客3")))
                    {
                        Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "星食客3"), true);
                    }

                }
            }
            catch (Exception ex)
            {
                SILogger.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// Deletes the folder recursively. On failure the path is shown so the user can remove it
        /// by hand. The completion report is sent either way.
        /// </summary>
        private void DeleteFiles(String path)
        {
            bgwRollback.ReportProgress(45, "卸载进度: 开始删除文件...");

            if (Directory.Exists(path))
            {
                try
                {
                    Directory.Delete(path, true);
                }
                catch (Exception ex)
                {
                    SILogger.WriteLog("文件删除失败：\r\n" + ex.ToString());
                    bgwRollback.ReportProgress(35, "卸载进度: 以下目录删除失败，请卸载后手动删除：\r\n" + path);
                }
            }
            bgwRollback.ReportProgress(35, "卸载进度: 完成文件删除...");
        }

        /// <summary>
        /// 重卸载文件夹下创建批处理进行删除
        /// </summary>
        private void DeleteUninstallDir()
        {
            String dir = SetupConfig.GetUninstallExePath();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("@echo off");
            sb.AppendLine("ping 127.0.0.1 -n 5");
            sb.AppendLine(string.Format("rd \"{0}\" /s /q", dir));
            sb.AppendLine("exit");
            String batname = Path.Combine(dir, "uninstall.bat");
            File.WriteAllText(batname, sb.ToString(), Encoding.ASCII);

            // The batch is started with no window, and btnFinish_Click exits right after starting
            // it.
            ProcessStartInfo psi = new ProcessStartInfo("cmd.exe");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.CreateNoWindow = true;
            psi.FileName = batname;
            psi.WorkingDirectory = Path.GetDirectoryName(batname);
            try
            {
                Process.Start(psi);
            }
            catch (Exception ex)
            {
                SILogger.WriteErrorFile(ex);
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Every message goes to the label and to the top of the log. The bar only moves when the
        /// new value is lower, which matches the downward reports from UnInstallProcess.
        /// </summary>
        private void bgwRollback_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.lblInfo.Text = e.UserState.ToString();
            DisplayInfo(e.UserState.ToString());
            this.progressBar1.Maximum = 100;
            if (e.ProgressPercentage < progressBar1.Value)
            {
                this.progressBar1.Value = e.ProgressPercentage;
            }
        }
    }
}
