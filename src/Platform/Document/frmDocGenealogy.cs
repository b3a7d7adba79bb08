/*
 * Lets a user choose, in a checkbox tree, which document genealogy nodes are reserved for one
 * object, and writes the changes back to DP_OBJECT_LINK_GENO. On Load, LoadTree reads the current
 * reservations into oReserved and builds the tree from the visible GENEALOGY rows of object 0,
 * with the reserved nodes checked. It disables OK when the object is a part and the user lacks
 * CAN_EDIT on the part's own genealogy node. OK runs Save, which compares the checked nodes with
 * oReserved and deletes or inserts only the rows that changed, in one transaction. The caller must
 * set oTools, iObject and iObject_iD before the form loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using Workflow;

namespace Document
{
    /// <summary>
    /// Reserves document genealogies for an object (a part: iObject 2, iObject_iD its PART_ID): the checked nodes of the
    /// document tree (GENEALOGY.OBJECT 0) are the object's reserved genealogies (DP_OBJECT_LINK_GENO), under which its
    /// linked documents are grouped.
    /// </summary>
    public class frmDocGenealogy : Form
    {
        private readonly TreeView tvGenealogy = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true, HideSelection = false };
        private readonly Label lblHeader = new Label { Dock = DockStyle.Top, Height = 28, Padding = new Padding(6, 6, 0, 0) };
        private readonly Button btnOK = new Button { Text = "OK", Width = 85 };
        /// <summary>
        /// Keys reserved when the form loaded; Save compares the checked nodes against this set, so
        /// unchanged reservations are neither deleted nor inserted again.
        /// </summary>
        private readonly HashSet<int> oReserved = new HashSet<int>();

        /// <summary>The object type (2 = part).</summary>
        public int iObject { get; set; }
        /// <summary>The object's id (PART_ID).</summary>
        public int iObject_iD { get; set; }
        /// <summary>
        /// The session used for every query; LoadTree stops with a message when it is not set.
        /// </summary>
        public Tools oTools { get; set; }

        public frmDocGenealogy()
        {
            Text = "Reserve Document Genealogy";
            Size = new Size(460, 480);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            var btnCancel = new Button { Text = "Cancel", Width = 85, DialogResult = DialogResult.Cancel };
            // OK has no DialogResult of its own, so the form closes only when Save sets it after a
            // successful transaction, and a failed save leaves the dialog open.
            btnOK.Click += (s, e) => Save();
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);
            CancelButton = btnCancel;
            Controls.Add(tvGenealogy);
            Controls.Add(lblHeader);
            Controls.Add(pnlButtons);
            // The tree is built on Load rather than in the constructor, so it uses the object
            // properties the caller sets after construction.
            Load += (s, e) => LoadTree();
        }

        /// <summary>
        /// Reads the part's GENO_KEY from PART_MASTER; for any object type other than a part it
        /// returns -1 without a query.
        /// </summary>
        private int PartGenoKey()
        {
            return iObject == 2 ? WFDb.Int(oTools, -1, "SELECT geno_key FROM part_master WHERE part_id = $1", iObject_iD) : -1;
        }

        private void LoadTree()
        {
            try
            {
                if (oTools == null) throw new Exception("The session is not set.");
                lblHeader.Text = "Document genealogies reserved for " + (iObject == 2 ? WFEngine.ObjectLabel(oTools, "PRT", iObject_iD) : "object " + iObject_iD) + ":";
                foreach (DataRow oRow in WFDb.Table(oTools, "SELECT linked_geno_key FROM dp_object_link_geno WHERE object_id = $1 AND object = $2", iObject_iD, iObject).Rows)
                    oReserved.Add(WFDb.Int(oRow[0], 0));
                // Parent keys are coalesced to 0, so a root row still gets a key for the lookup in
                // the second pass.
                DataTable oNodes = WFDb.Table(oTools, "SELECT geno_key, COALESCE(parent_geno_key, 0) AS parent_geno_key, level_code, level_description FROM genealogy"
                    + " WHERE object = 0 AND COALESCE(is_hidden_in_tree, 0) = 0 ORDER BY level_number, level_code");
                // There are two passes because a row may come before its parent: the first pass
                // creates every node, and the second attaches each node to its parent. A node
                // whose parent key is not among the loaded rows becomes a root, for example when
                // its parent is hidden from the tree.
                var oByKey = new Dictionary<int, TreeNode>();
                foreach (DataRow oRow in oNodes.Rows)
                {
                    int iKey = WFDb.Int(oRow["GENO_KEY"], 0);
                    string sDesc = WFDb.Text(oRow["LEVEL_DESCRIPTION"]);
                    // The node text is the code, plus " - description" when there is one: code
                    // "A1" with description "Drawings" shows as "A1 - Drawings". The Tag holds the
                    // key that Save reads back.
                    oByKey[iKey] = new TreeNode(WFDb.Text(oRow["LEVEL_CODE"]) + (sDesc.Length > 0 ? " - " + sDesc : string.Empty)) { Tag = iKey, Checked = oReserved.Contains(iKey) };
                }
                foreach (DataRow oRow in oNodes.Rows)
                {
                    TreeNode oNode = oByKey[WFDb.Int(oRow["GENO_KEY"], 0)];
                    TreeNode oParent;
                    if (oByKey.TryGetValue(WFDb.Int(oRow["PARENT_GENO_KEY"], 0), out oParent)) oParent.Nodes.Add(oNode);
                    else tvGenealogy.Nodes.Add(oNode);
                }
                tvGenealogy.ExpandAll();
                // Only parts are checked for CAN_EDIT, using the right on their own genealogy
                // node; other object types are always editable here.
                bool bCanEdit = iObject != 2 || WFDb.HasRight(oTools, PartGenoKey(), oTools.LoginName, "CAN_EDIT");
                btnOK.Enabled = bCanEdit;
                if (!bCanEdit) lblHeader.Text += " (read only: you cannot edit this part)";
            }
            catch (Exception ex)
            {
                // The error is logged only when a session exists, because a missing session is one
                // of the errors caught here.
                if (oTools != null) oTools.ErrorLog(ex.ToString(), ex.Message, "LoadTree", "frmDocGenealogy", "Document");
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Walks the whole tree depth-first, each parent before its children. This is needed
        /// because tvGenealogy.Nodes holds only the roots, and a checked node can sit at any depth.
        /// </summary>
        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection roNodes)
        {
            foreach (TreeNode oNode in roNodes)
            {
                yield return oNode;
                foreach (TreeNode oChild in AllNodes(oNode.Nodes)) yield return oChild;
            }
        }

        private void Save()
        {
            try
            {
                var oChecked = new HashSet<int>();
                foreach (TreeNode oNode in AllNodes(tvGenealogy.Nodes))
                    if (oNode.Checked) oChecked.Add((int)oNode.Tag);
                // Deletes and inserts run in one transaction, so a failure part-way leaves the
                // reservations as they were.
                WFDb.InTransaction(oTools, delegate
                {
                    foreach (int iKey in oReserved)
                        if (!oChecked.Contains(iKey))
                            WFDb.Exec(oTools, "DELETE FROM dp_object_link_geno WHERE linked_geno_key = $1 AND object_id = $2 AND object = $3", iKey, iObject_iD, iObject);
                    foreach (int iKey in oChecked)
                        if (!oReserved.Contains(iKey))
                            WFDb.Exec(oTools, "INSERT INTO dp_object_link_geno (linked_geno_key, object_id, object) VALUES ($1, $2, $3)", iKey, iObject_iD, iObject);
                });
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "Save", "frmDocGenealogy", "Document");
                MessageBox.Show(this, ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
