/*
 * Lets the user pick one genealogy and assign its key to every part in a comma-separated ID list.
 * The constructor splits the IDs once. Browse fetches all genealogies and keeps the first row's
 * string and key. Save then writes that key to each part in a single ExecuteSQL batch. On success
 * it sets the public iUpdated and sGenoString for the caller to read after the dialog closes.
 * Failures in either handler are logged through Tools and shown in a message box.
 */
using System.Windows.Forms;
using System.Data;

using Shared;
using WMsg;
using Search;

namespace PartMasterUI
{
    public partial class frmUpdateGenealogy : Form
    {
        #region "FIELDS"

        private string sPartIDs = string.Empty; 
        private Tools oTools = new Tools();

        /// <summary>
        /// Stays -1 until Browse reads a GENO_KEY, and also falls back to 0 if that value is not an
        /// integer; Save writes it only once Browse has set it.
        /// </summary>
        private int iGenoKey = -1;
        private string[] sParts = null;

        public int iUpdated = 0;
        public string sGenoString = string.Empty;

        #endregion

        public frmUpdateGenealogy(ref Tools roTools, string PartIDs)
        {
            InitializeComponent();
            oTools  = roTools;
            // Empty input still yields one empty entry, so Save always has at least one statement
            // to build.
            sParts  = PartIDs.Split(",".ToCharArray());
        }
        
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            // FILL DATASET WITH ALL GENEALOGIES, TAKE THE FIRST ONE
            DataTable  oData = new DataTable();
            int        iCount = 0;
            CommomSearch oSearch = new CommomSearch(ref oTools);
            string sErrMsg = string.Empty;
            
            try
            {
                // A return other than 1 is ignored, leaving the box and key as they were, and so
                // is a count of zero.
                if (oSearch.Get_Genealogy(Enumerators.Objects.Part, ref iCount, ref oData, ref sErrMsg) == 1)
                {
                    if (iCount > 0)
                    {
                        txtPartGeneology.Text = oData.Rows[0]["GENEALOGY_STRING"].ToString();
                        int.TryParse(oData.Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                    }
                }
            }
            catch (System.Exception f)
            {
                try
                {
                    // Logging is wrapped separately so a logging failure cannot stop the message
                    // box below.
                    oTools.ErrorLog(f.ToString(), f.Message, "", this.Name, "PartMaster");
                }
                catch { }

                MessageBox.Show(f.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            string[] sQuery = new string[sParts.Length];
            string sErrMsg = string.Empty;
            string[] sResult = new string[1];

            int iPartId = -1;

            int iRet = -1;

            try
            {
                // Saves only a genealogy chosen through Browse; an empty box or typed text with no
                // Browse gets the select-a-genealogy message.
                if (!string.IsNullOrEmpty(txtPartGeneology.Text) && iGenoKey != -1)
                {
                    for (int i = 0; i < sParts.Length; i++)
                    {
                        // Trim lets "12, 34" give 12 and 34; an entry that does not parse leaves
                        // iPartId at 0, so its statement targets PART_ID 0.
                        int.TryParse(sParts[i].Trim(), out iPartId);

                        sQuery[i]  = "UPDATE PART_MASTER SET GENO_KEY = " + iGenoKey;
                        sQuery[i] += " WHERE PART_ID = " + iPartId;
                    }

                    iRet = oTools.ExecuteSQL(oTools.Native, sQuery, ref sResult, ref sErrMsg);

                    // Throwing sends a failed batch to the catch below, which logs and shows
                    // sErrMsg; iUpdated then stays 0 and the dialog stays open.
                    if (iRet != 1) throw new System.Exception(sErrMsg);

                    MessageBox.Show(MsgManager.GetMessage("M_3927"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                    // Set only after ExecuteSQL returned 1, so a caller can use iUpdated to tell a
                    // saved choice from a cancelled or failed one.
                    iUpdated      = 1;
                    sGenoString   = txtPartGeneology.Text;

                    this.Close();
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3233"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            catch (System.Exception f)
            {
                try
                {
                    oTools.ErrorLog(f.ToString(), f.Message, "", this.Name, "PartMaster");
                }
                catch { }

                MessageBox.Show(f.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }
    }
}
