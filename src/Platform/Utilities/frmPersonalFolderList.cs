/*
 * Lists the current login's personal folders of one type in a grid, lets the user create one
 * through frmInputBox, and on OK or a double-click records the picked folder. When objects were
 * given, each is first sent into that folder through DocumentTools. getFolderType and
 * bPersonalFolderButton are read in the Load handler, so they take effect when set between
 * construction and showing. Pick alone closes the dialog as OK, and only after every send
 * succeeds, so a failure leaves the dialog open and the picked values unchanged.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    /// <summary>
    /// The user's personal folders of a type (EXPLORER_FOLDER): picks one (iFolderID, sFolderName, sParentFolderName) and,
    /// when opened with objects, puts them into it (EXPLORER_PF_SEND_TO).
    /// </summary>
    public class frmPersonalFolderList : Form
    {
        private Tools oTools;
        /// <summary>
        /// Null when the dialog only picks a folder. Otherwise, the ids that Pick sends into the
        /// chosen folder.
        /// </summary>
        private int[] aObjects;
        private DataGridView grdFolders;
        private Button btnNew;

        /// <summary>The folder type listed: 1 documents, 2 parts.</summary>
        public int getFolderType { get; set; }
        /// <summary>Shows the "New Folder..." button.</summary>
        public bool bPersonalFolderButton { get; set; }
        public int iFolderID { get; private set; }
        public string sFolderName { get; private set; }
        /// <summary>The folder's place among the personal folders (its name), empty when none was picked.</summary>
        public string sParentFolderName { get; private set; }

        /// <summary>
        /// Both public constructors forward to the private one. The ref overload passes the
        /// caller's array object itself, so Pick sends whatever the array holds at that time.
        /// </summary>
        public frmPersonalFolderList(ref Tools roTools) : this(ref roTools, null)
        {
        }

        /// <summary>raObjects: the objects (ids of getFolderType) to put into the folder picked.</summary>
        public frmPersonalFolderList(ref Tools roTools, ref int[] raObjects) : this(ref roTools, raObjects)
        {
        }

        private frmPersonalFolderList(ref Tools roTools, int[] raObjects)
        {
            oTools = roTools;
            aObjects = raObjects;
            iFolderID = -1;
            sFolderName = string.Empty;
            sParentFolderName = string.Empty;
            // Defaults to parts and to no folder picked (id -1, empty names).
            getFolderType = 2;
            UiKit.Dialog(this, raObjects == null ? "Personal Folders" : "Send To Personal Folder", 380, 300);
            grdFolders = UiKit.Grid();
            Controls.Add(grdFolders);
            // DialogResult.None keeps OK, and Enter through AcceptButton, from closing the dialog
            // by itself, so Pick decides whether it closes.
            Button btnOk = UiKit.Button("OK", DialogResult.None), btnCancel = UiKit.Button("Cancel", DialogResult.Cancel);
            btnNew = new Button { Text = "New Folder...", Width = 110, Height = 27 };
            UiKit.ButtonBar(this, btnOk, btnCancel, btnNew);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            btnOk.Click += (s, e) => Pick();
            btnNew.Click += (s, e) => NewFolder();
            // RowIndex is -1 for the header row, so double-clicking a column header picks nothing.
            grdFolders.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Pick(); };
            Load += (s, e) => { btnNew.Visible = bPersonalFolderButton; Fill(); };
        }

        /// <summary>The user's folders of getFolderType: FOLDER_ID, FOLDER_NAME, RULE_DESC. Returns 1, or -1 with rsErr.</summary>
        public int GetPFolderList(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Copy gives a table that belongs to no DataSet, which can be renamed and added to
                // the new DataSet.
                DataTable oFolders = DbHelp.Table(oTools,
                    "SELECT FOLDER_ID, FOLDER_NAME, RULE_DESC FROM explorer_folder WHERE login_name = $1 AND folder_type = $2 ORDER BY folder_name", oTools.LoginName ?? string.Empty, getFolderType).Copy();
                oFolders.TableName = "EXPLORER_FOLDER";
                roDs = new DataSet();
                roDs.Tables.Add(oFolders);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetPFolderList", "frmPersonalFolderList", "Utilities");
                return -1;
            }
        }

        private void Fill()
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            // On failure the message is shown and the grid keeps whatever it showed before.
            if (GetPFolderList(ref oDs, ref sErr) != 1)
            {
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            grdFolders.DataSource = oDs.Tables[0];
            // These column names come from the SELECT list in GetPFolderList, so renaming one
            // there needs the same change here. Only the folder name stays visible.
            grdFolders.Columns["FOLDER_ID"].Visible = false;
            grdFolders.Columns["RULE_DESC"].Visible = false;
            grdFolders.Columns["FOLDER_NAME"].HeaderText = "Folder";
        }

        private void NewFolder()
        {
            // The mandatory input box keeps OK disabled until a non-blank name is typed, and
            // PropInputText returns it trimmed.
            var oInput = new frmInputBox(ref oTools, true) { Text = "New Personal Folder" };
            oInput.lblPrompt.Text = "Folder name";
            if (oInput.ShowDialog(this) != DialogResult.OK) return;
            try
            {
                // The duplicate check ignores case and covers only this login and folder type, so
                // the same name may exist under the other type.
                if (DbHelp.Scalar(oTools, "SELECT 1 FROM explorer_folder WHERE login_name = $1 AND folder_type = $2 AND lower(folder_name) = lower($3)",
                        oTools.LoginName ?? string.Empty, getFolderType, oInput.PropInputText) != null)
                {
                    MessageBox.Show("A personal folder with this name already exists.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // A new folder starts with an empty RULE_DESC. The grid is refilled so the folder
                // appears, but the user still has to pick it.
                DbHelp.Exec(oTools, "INSERT INTO explorer_folder (folder_name, rule_desc, login_name, folder_type) VALUES ($1, '', $2, $3)",
                    oInput.PropInputText, oTools.LoginName ?? string.Empty, getFolderType);
                Fill();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                oTools.ErrorLog(ex.ToString(), ex.Message, "NewFolder", "frmPersonalFolderList", "Utilities");
            }
        }

        private void Pick()
        {
            // With no current row, as in an empty list, OK does nothing and the dialog stays open.
            if (grdFolders.CurrentRow == null) return;
            // The grid is bound to the DataTable from GetPFolderList, so each row's item is a
            // DataRowView over that table's row.
            DataRow oRow = ((DataRowView)grdFolders.CurrentRow.DataBoundItem).Row;
            try
            {
                if (aObjects != null)
                {
                    var oDocTools = new DocumentTools(ref oTools);
                    string sErr = string.Empty;
                    // Objects are sent one at a time in array order. The first one that does not
                    // return 1 stops the loop, and its message is shown by the catch below.
                    foreach (int iObject in aObjects)
                        if (oDocTools.UpdateInPersonalFolder(Convert.ToInt32(oRow["FOLDER_ID"]), iObject, ref sErr) != 1) throw new Exception(sErr);
                }
                iFolderID = Convert.ToInt32(oRow["FOLDER_ID"]);
                sFolderName = DbHelp.Text(oRow["FOLDER_NAME"]);
                sParentFolderName = sFolderName;
                // Setting DialogResult closes the modal dialog.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                oTools.ErrorLog(ex.ToString(), ex.Message, "Pick", "frmPersonalFolderList", "Utilities");
            }
        }
    }
}
