using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace PartMasterApp
{
    /// <summary>
    /// Stands in for what .NET's WinForms does and Mono's does not: a modal dialog that ends by hiding
    /// itself (the module's pickers and details do, e.g. frmPartSearch.SelectParts) leaves the forms
    /// ShowDialog disabled still disabled under Mono, so they can neither be used nor closed. When a
    /// modal dialog is hidden, the forms it disabled are enabled again, as Mono does when one closes.
    /// </summary>
    internal sealed class ModalDialogs : IMessageFilter
    {
        // Mono's list of the forms a dialog's ShowDialog disabled; .NET has none and needs nothing.
        private static readonly FieldInfo oDisabledField = typeof(Form).GetField("disabled_by_showdialog", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly HashSet<Form> oWatched = new HashSet<Form>();
        private static bool bInstalled;

        internal static void Install()
        {
            if (oDisabledField == null || bInstalled) return;
            bInstalled = true;
            Application.AddMessageFilter(new ModalDialogs());
        }

        /// <summary>Each modal dialog is watched from the first message of its loop on.</summary>
        public bool PreFilterMessage(ref Message m)
        {
            lock (oWatched)
            {
                try
                {
                    foreach (Form oForm in Application.OpenForms)
                    {
                        if (!oForm.Modal || !oWatched.Add(oForm)) continue;
                        oForm.VisibleChanged += OnVisibleChanged;
                        oForm.Disposed += (s, e) => { lock (oWatched) oWatched.Remove((Form)s); };
                    }
                }
                catch (InvalidOperationException) { } // forms opened meanwhile (another thread): the next message takes them
            }
            return false;
        }

        private static void OnVisibleChanged(object sender, EventArgs e)
        {
            Form oForm = (Form)sender;
            if (oForm.Visible) return;
            ArrayList oDisabled = (ArrayList)oDisabledField.GetValue(oForm);
            foreach (Form oDisabledForm in oDisabled) oDisabledForm.Enabled = true;
            oDisabled.Clear();
        }
    }
}
