using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Microsoft.WinControls.Common
{
    /// <summary>Delayed calls and value sets by member name (public or not), events raised by key, pop-up placement.</summary>
    public static class UIAssistor
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly Dictionary<string, Timer> s_pending = new Dictionary<string, Timer>();

        /// <summary>After <paramref name="delay"/> ms (on the UI thread) calls the method named <paramref name="method"/> of the target.</summary>
        public static void AsyncCall(object target, string method, object[] args, int delay)
        {
            StartTimer(null, delay, () => Invoke(target, method, args));
        }

        /// <summary>
        /// Like AsyncCall, but a new call for the same target and method within the delay replaces
        /// the waiting one, so only the last of a burst runs.
        /// </summary>
        public static void AsyncNotRepeatCall(Control invoker, object target, string method, object[] args, int delay)
        {
            string key = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(target) + "." + method;
            StartTimer(key, delay, () => Invoke(target, method, args));
        }

        /// <summary>After <paramref name="delay"/> ms sets the property or field named <paramref name="member"/> (any visibility).</summary>
        public static void AsyncSetObjectValue(object target, string member, object value, int delay)
        {
            StartTimer(null, delay, () => Microsoft.Common.Entity.SetProperty(target, member, value));
        }

        static void StartTimer(string key, int delay, Action action)
        {
            var timer = new Timer { Interval = Math.Max(1, delay) };
            if (key != null)
            {
                Timer old;
                if (s_pending.TryGetValue(key, out old)) { old.Stop(); old.Dispose(); }
                s_pending[key] = timer;
            }
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                timer.Dispose();
                Timer cur;
                if (key != null && s_pending.TryGetValue(key, out cur) && cur == timer) s_pending.Remove(key);
                action();
            };
            timer.Start();
        }

        /// <summary>Calls the instance method by name whose parameter count matches the arguments; a disposed control is skipped.</summary>
        public static object Invoke(object target, string method, object[] args)
        {
            if (target == null) return null;
            if (target is Control && ((Control)target).IsDisposed) return null;
            args = args ?? new object[0];
            // Private methods of base classes are found too, by walking the type chain.
            var methods = new List<MethodInfo>();
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                methods.AddRange(t.GetMethods(All | BindingFlags.DeclaredOnly).Where(x => x.Name == method));
            MethodInfo m = methods.FirstOrDefault(x => x.GetParameters().Length == args.Length
                    && x.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok))
                ?? methods.FirstOrDefault(x => x.GetParameters().Length > args.Length && x.GetParameters().Skip(args.Length).All(p => p.IsOptional));
            if (m == null) throw new MissingMethodException(target.GetType().FullName, method);
            object[] full = args;
            if (m.GetParameters().Length > args.Length)
                full = args.Concat(m.GetParameters().Skip(args.Length).Select(p => p.DefaultValue)).ToArray();
            return m.Invoke(target, full);
        }

        /// <summary>
        /// Raises the control's event stored under the static key field <paramref name="eventKey"/>
        /// (e.g. "EventClick"). Where the runtime names the key otherwise, the protected On… method
        /// is called instead (OnClick for "EventClick").
        /// </summary>
        public static void CallEvent(Control control, EventArgs e, string eventKey, object sender)
        {
            object key = null;
            for (Type t = control.GetType(); t != null && key == null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(eventKey, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) key = f.GetValue(null);
            }
            if (key != null)
            {
                PropertyInfo p = typeof(System.ComponentModel.Component).GetProperty("Events", All);
                var list = (System.ComponentModel.EventHandlerList)p.GetValue(control, null);
                Delegate d = list[key];
                if (d != null) d.DynamicInvoke(sender ?? control, e);
                return;
            }
            string name = "On" + (eventKey.StartsWith("Event") ? eventKey.Substring(5) : eventKey);
            MethodInfo on = control.GetType().GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 1);
            if (on == null) throw new MissingMemberException(control.GetType().FullName, eventKey);
            on.Invoke(control, new object[] { e });
        }

        /// <summary>The screen position just under the anchor, moved up or left where the pop-up (if given) would leave the screen.</summary>
        public static Point GetPopupFormPosition(Control anchor, Form popup)
        {
            Point p = anchor.PointToScreen(new Point(0, anchor.Height));
            Rectangle screen = Screen.FromControl(anchor).WorkingArea;
            Size size = popup == null ? Size.Empty : popup.Size;
            if (p.Y + size.Height > screen.Bottom)
                p.Y = anchor.PointToScreen(Point.Empty).Y - size.Height;
            if (p.X + size.Width > screen.Right) p.X = screen.Right - size.Width;
            if (p.X < screen.Left) p.X = screen.Left;
            if (p.Y < screen.Top) p.Y = screen.Top;
            return p;
        }

        /// <summary>The outermost form holding the control (the MDI parent of a child form), or null.</summary>
        public static Form GetTopForm(Control control)
        {
            Form form = control == null ? null : control.FindForm();
            while (form != null && (form.MdiParent != null || form.ParentForm != null))
                form = form.MdiParent ?? form.ParentForm;
            return form;
        }
    }
}
