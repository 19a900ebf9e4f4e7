using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Qualetec.Tests.Support
{
    /// <summary>
    /// Answers the modal windows a screen opens, as a user would: while it lives, each new modal form is handed to
    /// the answer (from a timer on the UI thread, so inside the dialog's own message loop). The texts it saw are kept.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };
        readonly HashSet<Form> _answered = new HashSet<Form>();
        public readonly List<string> Seen = new List<string>();

        public Dialogs(Action<Form> answer)
        {
            _timer.Tick += (sender, e) =>
            {
                foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !_answered.Contains(f)).ToList())
                {
                    _answered.Add(form);
                    Seen.Add(TextOf(form));
                    // answered after this tick, so the timer goes on for dialogs the answer opens; an answer that fails
                    // closes its dialog, so the test goes on to fail instead of waiting on the dialog for ever
                    form.BeginInvoke((Action)(() => { try { answer(form); } catch { form.Close(); throw; } }));
                }
            };
            _timer.Start();
        }

        /// <summary>The title and every text a window shows, a message box's message included.</summary>
        public static string TextOf(Control control)
        {
            var texts = new List<string> { control.Text };
            texts.AddRange(control.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(control)));
            texts.AddRange(control.Controls.Cast<Control>().Select(TextOf));
            return string.Join("\n", texts.Where(t => !string.IsNullOrEmpty(t)));
        }

        /// <summary>Every control on a screen, at any depth.</summary>
        public static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>The button a screen shows with that text.</summary>
        public static Button Button(Control form, string text)
        {
            return All(form).OfType<Button>().First(b => b.Text == text);
        }

        /// <summary>Closes a dialog with the answer given, as its button would.</summary>
        public static void Close(Form form, DialogResult result)
        {
            form.DialogResult = result;
            form.Close();
        }

        /// <summary>Lets the UI thread run until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 30)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException("The screen did not reach the state awaited.");
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Lets the UI thread run for that long, so that what screens handed to it is done.</summary>
        public static void RunFor(double seconds)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            WaitFor(() => DateTime.Now > until);
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    /// <summary>
    /// After each test the UI thread runs a little longer, so that what screens handed to it from their background
    /// loads (a combo's contacts, a grid's rows) is done before the next test, or before the runner unloads.
    /// </summary>
    public class SettleScreensAttribute : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void After(MethodInfo methodUnderTest)
        {
            Dialogs.RunFor(2);
        }
    }
}
