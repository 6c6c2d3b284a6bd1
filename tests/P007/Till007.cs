using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GarroZo.Command;
using Newtonsoft.Json;
using PlatformStub;
using Xunit;

namespace Till.Tests.P007
{
    /// <summary>
    /// The platform stand-in on a free port, with the part's WelviVikUser.config written to the
    /// current directory pointing at it, and prints going to a folder of the run.
    /// </summary>
    public sealed class Platform : IDisposable
    {
        public readonly PlatformServer Server;
        public readonly string PrintDir = Path.Combine(Path.GetTempPath(), "p007print-" + Guid.NewGuid().ToString("N"));

        public Platform()
        {
            Server = new PlatformServer(new Store());
            Server.Start(PlatformServer.FreePort());
            string config = File.ReadAllText(Path.Combine(Repo, "007_GarroZo", "WelviVikUser.config"));
            File.WriteAllText("WelviVikUser.config", config.Replace(":18007/", ":" + Server.Port + "/"));
            Environment.SetEnvironmentVariable("KZ_PRINT_DIR", PrintDir);
        }

        public static string Repo
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "007_GarroZo")))
                    dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        /// <summary>Adds a store fragment (JSON, as the stand-in's --seed file).</summary>
        public void Seed(object fragment)
        {
            Store seed = JsonConvert.DeserializeObject<Store>(JsonConvert.SerializeObject(fragment));
            lock (Server.Store)
                Server.Store.Merge(seed);
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    public sealed class UiContext : System.Threading.SynchronizationContext
    {
        private readonly Control _control = new Control();

        public UiContext()
        {
            _control.CreateControl();
        }

        public override void Post(System.Threading.SendOrPostCallback d, object state)
        {
            _control.BeginInvoke(d, state);
        }

        public override void Send(System.Threading.SendOrPostCallback d, object state)
        {
            _control.Invoke(d, state);
        }
    }

    [CollectionDefinition("P007")]
    public class P007Collection : ICollectionFixture<Platform> { }

    /// <summary>
    /// Plays the cashier while a job's windows are open: a UI timer takes the steps in order, each
    /// on the first open window it matches, and closes any message box it meets, keeping its text.
    /// </summary>
    public sealed class Cashier : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 150 };
        private readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> _steps = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        private readonly DateTime _deadline = DateTime.Now.AddSeconds(90);
        public readonly List<string> Messages = new List<string>();
        private int _next;

        private readonly System.Threading.SynchronizationContext _before = System.Threading.SynchronizationContext.Current;
        private readonly UiContext _ui = new UiContext();

        /// <summary>
        /// The windows run with a context that posts to this thread, as in the program (xUnit sets
        /// its own, and Mono's WinForms context posts to the first thread that made one).
        /// </summary>
        public Cashier()
        {
            _timer.Tick += Tick;
            _timer.Start();
        }

        /// <summary>A step on the next open window of that type (once ready() holds).</summary>
        public Cashier On(string formType, Action<Form> act, Func<bool> ready = null)
        {
            _steps.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.GetType().Name == formType && (ready == null || ready()), act));
            return this;
        }

        public int Done { get { return _next; } }

        private void Tick(object sender, EventArgs e)
        {
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
            if (top == null)
                return;
            if (DateTime.Now > _deadline)
            {
                top.Close();
                return;
            }
            if (IsMessageBox(top))
            {
                Messages.Add(MessageText(top));
                Button ok = top.Controls.OfType<Button>().FirstOrDefault();
                if (ok != null)
                    ok.PerformClick();
                else
                    top.Close();
                return;
            }
            if (_next < _steps.Count && _steps[_next].Key(top))
            {
                Action<Form> act = _steps[_next++].Value;
                top.BeginInvoke(new Action(() =>
                {
                    System.Threading.SynchronizationContext.SetSynchronizationContext(_ui);
                    act(top);
                }));
            }
        }

        private static bool IsMessageBox(Form f)
        {
            return f.GetType().DeclaringType == typeof(MessageBox) || f.GetType().Name.Contains("MessageBox");
        }

        private static string MessageText(Form f)
        {
            foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (fi.FieldType == typeof(string) && fi.Name.Contains("text"))
                    return (string)fi.GetValue(f);
            return f.Text;
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
            System.Threading.SynchronizationContext.SetSynchronizationContext(_before);
        }

        /// <summary>
        /// Plays the till: adds the order (task "T" + order) and opens the pay window with this
        /// cashier in it; the string the till gets back.
        /// </summary>
        public string Pay(string shop, string desk, string cusName, string order, long fee, string cusCode, string model = "1")
        {
            PaymentMethod pm = new PaymentMethod();
            pm.CreatePaymentMethod();
            pm.AddOrder("Op", "E01", cusCode, cusName, "", fee, fee, order, "", shop, desk, "", "T" + order, model);
            string ret;
            using (this)
                pm.StartPay(out ret);
            return ret;
        }

        // Helpers on the cashier's windows.
        /// <summary>The amount still due that the pay window shows.</summary>
        public static string Due(Form f)
        {
            return Field<Label>(f, "lbUnPay").Text;
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static void Call(object o, string method, params object[] args)
        {
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        public static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).First();
        }

        /// <summary>Presses a button of the window.</summary>
        public static void Click(Form f, string button)
        {
            ((Button)Find(f, button)).PerformClick();
        }

        /// <summary>Types the text into the dialog's entry box and presses its OK.</summary>
        public static void Enter(Form f, string box, string text)
        {
            Find(f, box).Text = text;
            ((Button)Find(f, "btnOk")).PerformClick();
        }
    }
}
