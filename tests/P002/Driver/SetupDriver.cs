using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EVMETOR.XSK.Setup;
using Microsoft.Win32;

namespace Till.Tests.P002
{
    /// <summary>
    /// Test helper, run by SetupTests with mono from the folder that holds Setup.exe and its
    /// payload, since Setup finds the payload next to the started exe. It runs Setup's
    /// Program.Main with the same arguments ("-u {guid}" or none) and clicks the wizard through
    /// like a person: page one (type, 出品程序), page two (folder), then Finish, after printing
    /// the registry values the tests check (or, when Main ends without the wizard, after it). A
    /// message box is printed and closed with its OK, or its No where it asks. Arguments after
    /// Main's own: type radio, MakeOut, folder.
    /// </summary>
    static class SetupDriver
    {
        static string[] _args;
        static int _step;

        static void Main(string[] args)
        {
            _args = args;
            // Started here on the UI thread: under Mono, Application.Idle can also be raised on
            // the rollback worker, and a timer started there never ticks on the form's thread.
            var timer = new Timer { Interval = 100 };
            timer.Tick += Drive;
            timer.Start();
            string[] mainArgs = args[0] == "-u" ? new[] { args[0], args[1] } : new string[0];
            typeof(FrmInstall).Assembly.EntryPoint.Invoke(null, new object[] { mainArgs });
            PrintValues();
        }

        static T Get<T>(Form form, string field)
        {
            return (T)typeof(FrmInstall).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static void Drive(object sender, EventArgs e)
        {
            // Mono's message box form keeps its text in msgbox_text.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (box != null)
            {
                Console.WriteLine("Message=" + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                var buttons = box.Controls.OfType<Button>().ToList();
                (buttons.Count == 1 ? buttons[0] : buttons.Single(b => b.Text == "No")).PerformClick();
                return;
            }
            Form form = Application.OpenForms.OfType<FrmInstall>().FirstOrDefault();
            if (form == null || !form.Visible)
            {
                return;
            }
            if (_step == 0 && _args[0] == "install")
            {
                Get<RadioButton>(form, _args[1]).Checked = true;
                Get<CheckBox>(form, "chkCP").Checked = bool.Parse(_args[2]);
                Get<Button>(form, "btnNextOne").PerformClick();
                Get<TextBox>(form, "txtPath").Text = _args[3];
                Get<Button>(form, "btnNextTwo").PerformClick();
            }
            _step++;
            Button finish = Get<Button>(form, "btnFinish");
            if (_step > 1 && finish.Enabled)
            {
                ((Timer)sender).Stop();
                Console.WriteLine("Finish=" + finish.Text);
                PrintValues();
                finish.PerformClick();
            }
        }

        static void PrintValues()
        {
            string uninstall = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + SetupConfig.ProductGuid;
            foreach (string name in new[] { "ClientType", "InstallLocation", "UninstallString", "ProductID" })
            {
                Console.WriteLine(name + "=" + Registry.GetValue(uninstall, name, null));
            }
            foreach (string name in new[] { "ClientPath", "MakeOut" })
            {
                Console.WriteLine(name + "=" + Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\evmetor\isscyms\3.5\setup", name, null));
            }
            Console.Out.Flush();
        }
    }
}
