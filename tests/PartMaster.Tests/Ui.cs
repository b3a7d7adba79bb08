using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// Mono's WinForms runs on one thread only: the test classes, each showing screens, run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PartMaster.Tests
{
    /// <summary>
    /// Runs screens under the test display: message boxes and dialogs the code opens are recorded and
    /// answered (Answer decides per dialog; message boxes get Yes/OK by default) instead of waiting for a user.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public Func<Form, DialogResult?> Answer = f => null;
        public DialogResult MessageAnswer = DialogResult.Yes;
        private readonly Timer oTimer = new Timer { Interval = 100 };
        private readonly HashSet<Form> oSeen = new HashSet<Form>();
        private readonly HashSet<Form> oDialogs = new HashSet<Form>();

        public Ui()
        {
            oTimer.Tick += OnTick;
            oTimer.Start();
        }

        private void OnTick(object sender, EventArgs e)
        {
            foreach (Form oForm in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!oForm.Modal) continue;
                oDialogs.Add(oForm);
                if (oSeen.Contains(oForm)) continue;
                if (oForm.GetType().Name == "MessageBoxForm")
                {
                    oSeen.Add(oForm);
                    Messages.Add((string)oForm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oForm));
                    oForm.DialogResult = MessageAnswer;
                    continue;
                }
                DialogResult? eAnswer = Answer(oForm);
                if (eAnswer == null) continue;
                oSeen.Add(oForm);
                oForm.DialogResult = eAnswer.Value;
            }
        }

        /// <summary>Lets the screens handle their pending window messages.</summary>
        public static void Pump(int riMilliseconds = 200)
        {
            DateTime dEnd = DateTime.Now.AddMilliseconds(riMilliseconds);
            while (DateTime.Now < dEnd) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        /// <summary>A control or field of a screen, by its name in the screen's code.</summary>
        public static T Field<T>(object roOwner, string rsName)
        {
            for (Type oType = roOwner.GetType(); oType != null; oType = oType.BaseType)
            {
                FieldInfo oField = oType.GetField(rsName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (oField != null) return (T)oField.GetValue(roOwner);
            }
            throw new MissingFieldException(roOwner.GetType().Name, rsName);
        }

        /// <summary>The rows a grid or tree shows, as the table behind its data source.</summary>
        public static DataTable Rows(object roControl)
        {
            object oSource = roControl.GetType().GetProperty("DataSource").GetValue(roControl);
            return oSource is DataView ? ((DataView)oSource).ToTable() : (DataTable)oSource;
        }

        public void Dispose()
        {
            oTimer.Stop();
            oTimer.Dispose();
            // Mono leaves a closed dialog's form undisposed (a file dialog's too), and its finalizer lays out
            // the owner screen on the finalizer thread, which crashed the test host in GDI+: dispose them here.
            foreach (Form oForm in oDialogs)
                if (!oForm.IsDisposed && !oForm.Visible) oForm.Dispose();
            // The test's closed screens leave their fonts to finalizers, which call GDI+ off the screens' thread:
            // run them now, while this thread waits, rather than during the next test.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
