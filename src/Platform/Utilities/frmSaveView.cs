/*
 * Stores the grid layout file it was given as a named view, then makes that view the user's
 * current and default view. The constructor builds the name box and the public tick box, prefills
 * the name of the active view, and wires Save to SaveView. SaveView first checks the name and the
 * layout file. It asks before replacing a view with the same name, type and login. Then, in one
 * transaction, it stores the file, upserts the WS_VIEWS row, moves the FILE_ID sequence and points
 * the user's settings at the view. Set PreviewEnabled before Save is pressed, and read IViewFileID
 * after an OK result.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    /// <summary>Saves the current workspace grid layout as a named view (WS_VIEWS, layout in the file vault) and makes it the user's view.</summary>
    public class frmSaveView : Form
    {
        /// <summary>
        /// Held for every query, message caption and error log this dialog makes.
        /// </summary>
        private Tools oTools;
        // A layout is no document: it is kept in the vault without a document type.
        private const NucleusEnumerators.Document.DocumentType NO_DOCUMENT_TYPE = (NucleusEnumerators.Document.DocumentType)(-1);
        /// <summary>
        /// iViewType is 1 for an advanced view and 0 otherwise. iType is written to TYPE, and it
        /// scopes both the replace lookup and the default-view row.
        /// </summary>
        private int iViewType, iType;
        private string sLayoutFile;
        private TextBox txtName;
        private CheckBox chkPublic;

        /// <summary>The FILE_ID of the view saved; 0 when nothing was saved.</summary>
        public int IViewFileID { get; private set; }
        /// <summary>1: the view opens with the workflow preview pane.</summary>
        public int PreviewEnabled { get; set; }

        /// <summary>riActiveView: the view shown now (its name is offered); riLoadedFor: where it is saved from; riType: Tools.ViewType; rsLayoutFile: the saved layout; riAdvancedView 1: an advanced view.</summary>
        public frmSaveView(ref Tools roTools, int riActiveView, int riLoadedFor, int riType, string rsLayoutFile, int riAdvancedView)
        {
            oTools = roTools;
            iType = riType;
            sLayoutFile = rsLayoutFile;
            // Any riAdvancedView other than 1, such as 2 or -1, saves a normal view (0).
            iViewType = riAdvancedView == 1 ? 1 : 0;
            UiKit.Dialog(this, "Save View", 360, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var oBody = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            oBody.Controls.Add(new Label { Text = "View name", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            oBody.Controls.Add(txtName = new TextBox { Width = 240, MaxLength = 100 }, 1, 0);
            oBody.Controls.Add(chkPublic = new CheckBox { Text = "Share with all users (public view)", AutoSize = true }, 1, 1);
            Controls.Add(oBody);
            // Save carries DialogResult.None, so a click never closes the dialog by itself.
            // SaveView sets OK only after a commit, so a refused or failed save leaves the dialog
            // open.
            Button btnOk = UiKit.Button("Save", DialogResult.None), btnCancel = UiKit.Button("Cancel", DialogResult.Cancel);
            UiKit.ButtonBar(this, btnOk, btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            btnOk.Click += (s, e) => SaveView();
            try
            {
                // Only a positive view id is looked up, and only among rows of this login.
                if (riActiveView > 0)
                    txtName.Text = DbHelp.Text(DbHelp.Scalar(oTools, "SELECT view_name FROM ws_views WHERE file_id = $1 AND login_name = $2", riActiveView, oTools.LoginName ?? string.Empty));
            }
            catch (Exception ex)
            {
                // A failed prefill is only logged; the dialog still opens.
                oTools.ErrorLog(ex.ToString(), ex.Message, "frmSaveView", "frmSaveView", "Utilities");
            }
        }

        private void SaveView()
        {
            string sName = txtName.Text.Trim();
            if (sName.Length == 0)
            {
                MessageBox.Show("Please enter a name for the view.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The file must exist before anything is written, because Add_File stores it in the
            // vault.
            if (string.IsNullOrEmpty(sLayoutFile) || !File.Exists(sLayoutFile))
            {
                MessageBox.Show("The layout of the current view could not be read.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            bool bOpen = false;
            try
            {
                string sLogin = oTools.LoginName ?? string.Empty, sErr = string.Empty;
                // The name is matched ignoring case, within this login and view type, so "Main"
                // and "MAIN" are the same view. The default is -1, so a positive id means a
                // replace.
                int iFileId = DbHelp.ScalarInt(oTools, -1, "SELECT file_id FROM ws_views WHERE login_name = $1 AND type = $2 AND lower(view_name) = lower($3)", sLogin, iType, sName);
                // Answering No returns before the transaction starts, so nothing is written.
                if (iFileId > 0 && MessageBox.Show("The view " + sName + " already exists. Do you want to replace it?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                DbHelp.Begin(oTools);
                bOpen = true;
                // iFileId is passed by reference, so the inserts below use the id Add_File leaves
                // in it. Any result other than 1 throws its message and rolls back.
                if (new DocumentTools(ref oTools).Add_File(ref iFileId, sLayoutFile, ref sErr, NO_DOCUMENT_TYPE) != 1) throw new Exception(sErr);
                // On a replace, the conflict on FILE_ID updates the name, the advanced flag, the
                // public flag and the preview flag. TYPE and LOGIN_NAME keep their first values.
                DbHelp.Exec(oTools,
                    "INSERT INTO ws_views (file_id, view_name, view_type, type, is_public, login_name, is_preview_pane) VALUES ($1, $2, $3, $4, $5, $6, $7)"
                    + " ON CONFLICT (file_id) DO UPDATE SET view_name = EXCLUDED.view_name, view_type = EXCLUDED.view_type, is_public = EXCLUDED.is_public, is_preview_pane = EXCLUDED.is_preview_pane",
                    iFileId, sName, iViewType, iType, chkPublic.Checked ? (int)Tools.ViewPublicFlag.Public : (int)Tools.ViewPublicFlag.Private, sLogin, PreviewEnabled == 1 ? 1 : 0);
                // The rows here are inserted with explicit ids, so the serial sequence is moved to
                // the highest id in use, and to at least 1. For example, ids up to 42 set it to
                // 42, so its next value is 43.
                DbHelp.Scalar(oTools, "SELECT setval(pg_get_serial_sequence('ws_views', 'file_id'), GREATEST((SELECT MAX(file_id) FROM ws_views), 1))");
                // The saved view becomes the view the user's grid opens with.
                DbHelp.Exec(oTools, "UPDATE user_mstr SET wbs_view_file_id = $2 WHERE login_name = $1", sLogin, iFileId);
                // There is one default per login and type. A later save of the same type changes
                // only FILE_ID, so IS_WF_PANE keeps its first value.
                DbHelp.Exec(oTools,
                    "INSERT INTO ws_user_default_views (login_name, type, file_id, is_wf_pane) VALUES ($1, $2, $3, $4) ON CONFLICT (login_name, type) DO UPDATE SET file_id = EXCLUDED.file_id",
                    sLogin, iType, iFileId, PreviewEnabled == 1 ? 1 : 0);
                DbHelp.Commit(oTools);
                bOpen = false;
                // Set only after the commit, so it stays 0 whenever any step fails.
                IViewFileID = iFileId;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // bOpen is true only between Begin and Commit. An error in the name lookup
                // therefore only shows a message, with nothing to roll back.
                if (bOpen) DbHelp.Rollback(oTools);
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                oTools.ErrorLog(ex.ToString(), ex.Message, "SaveView", "frmSaveView", "Utilities");
            }
        }
    }
}
