using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LaserMeter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LaserMeter.Tests
{
    /// <summary>
    /// Starts fMain as Program.Main does, in a folder of its own for config.txt, mfg.txt and the
    /// result files, and reaches its private parts by name.
    /// </summary>
    static class App
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "lasermeter-tests-" + Guid.NewGuid().ToString("N"));
        public static string ConfigFile => Path.Combine(Dir, ".config", "LaserMeter", "config.txt");

        static App()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("HOME", Dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Dir, ".config"));
            Environment.CurrentDirectory = Dir;
        }

        public static fMain Open(bool Emulator = true, bool Service = false, bool KeepConfig = false, bool Reset = false, string Samples = null)
        {
            if (!KeepConfig && File.Exists(ConfigFile)) File.Delete(ConfigFile);
            Environment.SetEnvironmentVariable("LASERMETER_STUB_SAMPLES", Samples);
            fMain.Emulator = Emulator;
            fMain.ResetConfig = Reset;
            fMain F = Service ? new fMain(true) : new fMain();
            F.Show();
            Pump(() => Get<Controls.BaseGraphGLControl>(F, "baseGraphControl1").S != null);
            return F;
        }

        /// <summary>
        /// A file for the meter stand-in's LASERMETER_STUB_SAMPLES, one raw value a line.
        /// </summary>
        public static string SampleFile(params int[] Values)
        {
            string FN = Path.Combine(Dir, Guid.NewGuid().ToString("N") + ".samples");
            File.WriteAllLines(FN, Values.Select(V => V.ToString()));
            return FN;
        }

        public static void Close(fMain F)
        {
            F.Close();
            Pump(() => F.IsDisposed || Fail(string.Join(", ", Application.OpenForms.Cast<Form>().Select(X => X.GetType().Name + " " + X.Visible))));
        }

        /// <summary>
        /// Runs the message loop until the condition holds, failing after the timeout.
        /// </summary>
        public static void Pump(Func<bool> Until, int TimeoutMs = 10000)
        {
            DateTime End = DateTime.Now.AddMilliseconds(TimeoutMs);
            while (!Until())
            {
                Assert.True(DateTime.Now < End, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        static DateTime? FailAt;
        static bool Fail(string Why)
        {
            if (FailAt == null) FailAt = DateTime.Now.AddSeconds(8);
            if (DateTime.Now > FailAt) { FailAt = null; Assert.Fail(Why); }
            return false;
        }

        public static void Wait(int Ms) { DateTime End = DateTime.Now.AddMilliseconds(Ms); Pump(() => DateTime.Now > End); }

        public static T Get<T>(object O, string Name)
        {
            for (Type T0 = O.GetType(); T0 != null; T0 = T0.BaseType)
            {
                FieldInfo F = T0.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (F != null) return (T)F.GetValue(O);
            }
            throw new MissingFieldException(Name);
        }

        public static object Call(object O, string Name, params object[] Args)
        {
            for (Type T0 = O.GetType(); T0 != null; T0 = T0.BaseType)
            {
                MethodInfo M = T0.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).FirstOrDefault(X => X.Name == Name && X.GetParameters().Length == Args.Length);
                if (M != null) return M.Invoke(O, Args);
            }
            throw new MissingMethodException(Name);
        }

        /// <summary>
        /// Calls a click-style handler of fMain or a dialog.
        /// </summary>
        public static void Click(object O, string Handler, object Sender = null) => Call(O, Handler, Sender, EventArgs.Empty);

        public static IEnumerable<Control> All(Control C) => new[] { C }.Concat(C.Controls.Cast<Control>().SelectMany(All));

        public static T Find<T>(Form F, string Text) where T : Control => All(F).OfType<T>().First(X => X.Text == Text);

        /// <summary>
        /// Runs Action while each modal form it opens gets the next step; a form with no step left
        /// is closed and reported as unexpected. Returns the texts of those forms. A timer does
        /// not tick again inside its own handler, so each step runs with a new one armed.
        /// </summary>
        public static List<string> Modal(Action Action, params Action<Form>[] Steps)
        {
            var Unexpected = new List<string>();
            var Seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var Queue = new Queue<Action<Form>>(Steps);
            Exception Failure = null;
            Func<System.Windows.Forms.Timer> Arm = null;
            Arm = () =>
            {
                var T = new System.Windows.Forms.Timer { Interval = 100 };
                T.Tick += (s, e) =>
                {
                    Form Top = Application.OpenForms.Cast<Form>().LastOrDefault(X => X.Visible);
                    if (Top == null || Seen.Contains(Top)) return;
                    Seen.Add(Top);
                    var Inner = Arm();
                    try
                    {
                        if (Queue.Count > 0) Queue.Dequeue()(Top);
                        else
                        {
                            // A message box keeps its text in a field of its own.
                            var Texts = Top.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(X => X.FieldType == typeof(string)).Select(X => X.GetValue(Top));
                            Unexpected.Add(Top.Text + ": " + string.Join(" ", Texts));
                            var Button = All(Top).OfType<Button>().FirstOrDefault();
                            if (Button != null) Button.PerformClick(); else Top.Close();
                        }
                    }
                    catch (Exception E)
                    {
                        Failure = Failure ?? E;
                        Top.Close();
                    }
                    finally { Inner.Dispose(); }
                };
                T.Start();
                return T;
            };
            var Outer = Arm();
            try { Action(); }
            finally { Outer.Dispose(); }
            if (Failure != null) throw new Exception("In a dialog: " + Failure.Message, Failure);
            Assert.Empty(Queue);
            return Unexpected;
        }

        /// <summary>
        /// A step that presses the button with this text.
        /// </summary>
        public static Action<Form> Press(string Button) => F => Find<Button>(F, Button).PerformClick();

    }
}
