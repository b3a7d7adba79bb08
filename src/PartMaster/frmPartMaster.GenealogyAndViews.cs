/*
 * Loads the part master form's genealogy tree and property views from the database and prepares
 * them for display. ShowGenealogyLevel fetches the genealogy levels and tree for the login and,
 * for a task-linked part, narrows them to that part's branch. It lets FillIconsforGenealogy attach
 * icons, binds the tree and focuses a node. ShowObjectProperties resolves which view to show,
 * fetches field, custom, attribute and group data in one batch, and merges them into the
 * form-level datasets oDsPartpropCommon, oDsCustom, oDsAttribute and oDsViewCommon that the
 * properties grid reads. GetBasicViewID sets iBasicViewID, which ShowObjectProperties stamps onto
 * the template field rows and the Part-Basic view entry; ConvertDateTimetoLocalDateTime rewrites
 * date defaults in the filled oDsPartpropCommon, and insertProjectID writes order link rows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraTreeList.Nodes;
using System.IO;
using System.Collections.Generic;
using WSecurity;
using Nucleus_GateWay;
using System.Drawing;
using LevelManager;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Layout;
using WMsg;
using System.Text;
namespace PartMaster
{
    /// <summary>
    /// frmPartMaster Class.
    /// CUSTOM GROUP PROPERTIES
    /// </summary>
    public partial class frmPartMaster : System.Windows.Forms.Form
    {
        /// <summary>
        ///Converts all date time descriptions to local date format.
        /// </summary>
        /// <param name="iViewID"></param>
        private void ConvertDateTimetoLocalDateTime(int iViewID)
        {
            DataRow[] oDtRow = null;
            DataRow[] oDrLovRow = null;
            DataRow[] oDrCustLovRow = null;
            try
            {
                // Returns at once when oDsPartpropCommon is missing or its first table is empty,
                // so this method only has an effect after that dataset has been filled.
                if (oDsPartpropCommon == null || oDsPartpropCommon.Tables.Count == 0 || oDsPartpropCommon.Tables[0].Rows.Count == 0)
                    return;
                    
                    oDtRow = oDsPartpropCommon.Tables[0].Select("FIELD_NAME ='END_OF_LIFE'OR FIELD_NAME ='EXT_AGENCY_TRN_RCPT_DATE'OR FIELD_NAME ='RCV_BACK_DATE'OR FIELD_NAME ='LETTER_DATE'OR FIELD_NAME ='ISSUE_RECEIPT_DATE'OR FIELD_NAME ='EXPT_REPLAY_DATE'OR FIELD_NAME ='RECEIPT_DATE'AND VIEW_ID=" + iViewID + " AND VIEW_TYPE=" + iViewType);
                    if (oDtRow != null && oDtRow.Length > 0)
                    {
                        for (int i = 0; i < oDtRow.Length; i++)
                        {
                            DataRow oDrForNonLovType = oDtRow[i];
                            // Empty defaults are skipped, since Convert.ToDateTime cannot parse an
                            // empty string and would throw.
                            if (oDrForNonLovType["DEFAULT_VALUE"].ToString().Length > 0)
                            {
                                // The stored text is parsed with the current culture and written
                                // back in oTools.sLocalDateFormat, changing the row in place. A
                                // value that does not parse throws, which jumps to the catch and
                                // leaves every later row unconverted while earlier rows keep their
                                // new text.
                                oDrForNonLovType["DEFAULT_VALUE"] = Convert.ToDateTime(oDrForNonLovType["DEFAULT_VALUE"].ToString()).ToString(oTools.sLocalDateFormat);
                            }
                        }
                    }
                    // Custom date fields are only handled when custom field definitions were
                    // loaded into oDsCustom.
                    if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                    {

                        // Takes the custom field rows of the given view and the current view type;
                        // whether each is treated as a date depends on its definition in
                        // oDsCustom, not on its name.
                        oDrCustLovRow = oDsPartpropCommon.Tables[0].Select("IS_CUSTOM=1 AND VIEW_ID=" + iViewID + " AND VIEW_TYPE="+ iViewType);
                        if (oDrCustLovRow != null && oDrCustLovRow.Length > 0)
                        {
                            for (int i = 0; i < oDrCustLovRow.Length; i++)
                            {
                                DataRow oDrForNonLovType = oDrCustLovRow[i];
                                if (oDrForNonLovType["DEFAULT_VALUE"].ToString().Length > 0)
                                {
                                    // A custom field is reformatted only when oDsCustom holds a
                                    // definition with the same FIELD_NAME, DATA_TYPE 3 and
                                    // LOV_TYPE other than 1; a field with no matching definition
                                    // keeps its text.
                                    oDrLovRow = oDsCustom.Tables[0].Select("FIELD_NAME ='" + oDrForNonLovType["FIELD_NAME"].ToString() + "'AND DATA_TYPE = 3 AND LOV_TYPE <> 1");
                                    if (oDrLovRow != null && oDrLovRow.Length > 0)
                                    {
                                        oDrForNonLovType["DEFAULT_VALUE"] = Convert.ToDateTime(oDrForNonLovType["DEFAULT_VALUE"].ToString()).ToString(oTools.sLocalDateFormat);
                                    }
                                }
                            }
                        }
                    }                
            }
            catch (Exception ex)
            {
                // Errors here are only logged, with no message box, and a failure of the logger
                // itself is swallowed.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ConvertDateTimetoLocalDateTime", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Fetches the basic Genealogy view ID
        /// </summary>
        private void GetBasicViewID()
        {
            string[] strQryArr = new string[1];
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            int iRetCode = -1;
            try
            {
                // Loads every view with CUSTOMIZE_VIEW 2; the Part-Basic row is then picked out of
                // the result by name on the client.
                strQryArr[0] = "*,SELECT VIEW_ID,VIEW_NAME FROM OBJECT_GENO_VIEWS WHERE CUSTOMIZE_VIEW=2";
                iRetCode = oTools.GetData(oTools.Native, strQryArr, ref oDs, ref sErr);
                // GetData reports success with 1; any other code turns sErr into an exception so
                // the catch shows and logs it.
                if (iRetCode != 1)
                    throw new Exception(sErr);
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    // If no row is named exactly Part-Basic, iBasicViewID keeps whatever value it
                    // held before this call.
                    DataRow[] dr = oDs.Tables[0].Select("VIEW_NAME='Part-Basic'");
                    // TryParse writes 0 into iBasicViewID when the VIEW_ID text is not a number.
                    if (dr != null && dr.Length > 0)
                        Int32.TryParse(dr[0]["VIEW_ID"].ToString(), out iBasicViewID);
                }
            }
            catch (Exception ex)
            {
                // The message box comes before logging, so the user sees the error even when
                // ErrorLog itself fails.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetBasicViewID", this.Name, "Partmaster");
                }
                catch (Exception) { }
            }
            finally
            {
                oDs = null;
                strQryArr = null;
            }
        }
        /// <summary>
        /// Collects the Genealogy hierarchy Data,
        /// Need to display only typeA parts for tasklink.
        /// N1793 - Hide tasklink unrelated genealogy through tasklink
        /// </summary>
        private void ShowGenealogyLevel()
        {
            string[] strQryArray = new string[2];
            string sErr = string.Empty;
            string sExpNode = string.Empty;
            DataSet oDs = new DataSet();
            DataRow[] oDrTypeA = null;
            DataRow[] oDrExp = null;
            DataTable oDtComp = new DataTable();
            try
            {
                // Two stored procedures run in one GetData call for the current login; the code
                // reads the level rows that feed the tree as table 0 and the tree rows with their
                // ROOT_TREE paths as table 1.
                strQryArray[0] = "*,COLLECT_GENEALOGY_LEVELS_PART '" + oTools.CompileSQL(oTools.LoginName) + "'";
                strQryArray[1] = "*,COLLECT_GENEALOGY_TREE_PART '" + oTools.CompileSQL(oTools.LoginName) + "'";                

                // On a failed call or fewer than two tables, oDtPartGen and oDtGenealogyTree keep
                // their previous contents, and the row check below judges those.
                if (oTools.GetData(oTools.Native, strQryArray, ref oDs, ref sErr) == 1)
                {
                    if (oDs != null && oDs.Tables.Count > 1)
                    {
                        //Copying the collected tables to Datatables.
                        oDtPartGen = oDs.Tables[0].Copy();
                        // Copy gives tables detached from oDs, so the filtering, sorting and
                        // column additions below do not touch the fetched dataset.
                        oDtGenealogyTree = oDs.Tables[1].Copy();
                    }
                }
                if (oDtPartGen != null && oDtPartGen.Rows.Count > 0)
                {
                    
                    #region --- Add a Filter to show only TYPE A Genealogies in PardMaster when we ADD part through tasklink---

                    // Narrowing only happens for a task-linked part with a positive genealogy key;
                    // otherwise oDrTypeA stays null, sExpNode stays empty and the whole tree is
                    // shown.
                    if (TaskLinked && iPartGenKey>0)
                    {
                        // Matches the tree row of the key itself and every row whose ROOT_TREE
                        // lists the key as a comma-delimited entry at the start or in the middle;
                        // for key 15, values starting with "15," or containing ",15," match, while
                        // one containing ",115," does not.
                        oDrTypeA = oDtGenealogyTree.Select("GENO_KEY IN (" + iPartGenKey + ") OR ROOT_TREE LIKE '%," + iPartGenKey + ",%' OR ROOT_TREE LIKE '" + iPartGenKey + ",%'");
                    }
                    if (oDrTypeA != null && oDrTypeA.Length > 0)
                    {

                        // The key list always starts with 8, so the row with key 8 is kept, and
                        // each matched ROOT_TREE is appended after a comma to form the list used
                        // by the IN filter below.
                        sExpNode = "8";
                        foreach (DataRow dr in oDrTypeA)
                        {
                            sExpNode = sExpNode + "," + dr["ROOT_TREE"].ToString();
                        }


                    }
                    if (sExpNode.Length > 0)
                    {
                        // The filtered view is copied into a standalone table so it can replace
                        // oDtPartGen.
                        oDtPartGen.DefaultView.RowFilter = "GENO_KEY IN (" + sExpNode + ")";
                        oDtComp = oDtPartGen.DefaultView.ToTable();
                        // oDtPartGen is replaced only when the filter kept rows; the new copy
                        // carries no RowFilter of its own, so the sort and binding below start
                        // from its full contents.
                        if (oDtComp != null && oDtComp.Rows.Count > 0)
                        {
                            oDtPartGen.Rows.Clear();
                            oDtPartGen = oDtComp.Copy();
                            oDtComp = null;
                        }
                    }
                    #endregion
                                       
                    // Key and parent columns let the tree list build the hierarchy from the flat
                    // rows: each row sits under the row whose GENO_KEY equals its PARENT_GENO_KEY.
                    xtlGenealogy.KeyFieldName = "GENO_KEY";
                    xtlGenealogy.ParentFieldName = "PARENT_GENO_KEY";
                    // Icons are resolved before binding because FillIconsforGenealogy sets the
                    // IMAGE_INDEX values that the tree reads through ImageIndexFieldName.
                    FillIconsforGenealogy();
                    // Sorting the bound view by LEVEL_CODE decides the order in which sibling
                    // nodes appear.
                    oDtPartGen.DefaultView.Sort = "LEVEL_CODE";
                    xtlGenealogy.DataSource = oDtPartGen.DefaultView;
                    xtlGenealogy.ImageIndexFieldName = "IMAGE_INDEX";

                    xtlGenealogy.SelectImageList = imageList16;
                    // The tree's Tag holds the part's genealogy key alongside the bound data.
                    xtlGenealogy.Tag = iPartGenKey;
                    try
                    {
                        // The focus handler is detached while the tree expands so these
                        // programmatic focus changes do not run it; the finally block re-attaches
                        // it even when ExpandAll throws, and the empty catch hides such a throw.
                        xtlGenealogy.FocusedNodeChanged -= xtlGenealogy_FocusedNodeChanged;
                        xtlGenealogy.ExpandAll();
                    }
                    catch { }
                    finally
                    {
                        xtlGenealogy.FocusedNodeChanged += xtlGenealogy_FocusedNodeChanged;
                    }
                    if (iPartGenKey > 0)
                    {
                        // The part's own node is focused only when its key is present in the bound
                        // rows, which after task-link filtering may not be the case.
                        oDrExp = oDtPartGen.Select("GENO_KEY=" + iPartGenKey);
                        if (oDrExp.Length > 0)
                        {
                            xtlGenealogy.Selection.Clear();
                            TreeListNode oTreeNode = xtlGenealogy.FindNodeByFieldValue("GENO_KEY", iPartGenKey);

                            try
                            {
                                xtlGenealogy.FocusedNodeChanged -= xtlGenealogy_FocusedNodeChanged;
                                // Collapsing everything first and then expanding only the focused
                                // node's subtree leaves the part's branch open and the rest
                                // folded, with MakeNodeVisible scrolling the node into view.
                                xtlGenealogy.CollapseAll();
                                if (oTreeNode != null)
                                {
                                    xtlGenealogy.SetFocusedNode(oTreeNode);
                                    oTreeNode.Selected = true;
                                    xtlGenealogy.MakeNodeVisible(oTreeNode);
                                    if (xtlGenealogy.FocusedNode != null)
                                        xtlGenealogy.FocusedNode.ExpandAll();
                                }
                            }
                            catch { }
                            finally
                            {
                                xtlGenealogy.FocusedNodeChanged += xtlGenealogy_FocusedNodeChanged;                                
                            }
                        }
                    }
                    if (iPartGenKey <= 0)
                    {
                        // With no part key, focus goes to the node with key 8, and after
                        // CollapseAll only that node is opened, one level deep.
                        TreeListNode oTreeNode = xtlGenealogy.FindNodeByFieldValue("GENO_KEY", 8);
                        if (oTreeNode != null)
                        {
                            xtlGenealogy.FocusedNode = oTreeNode;
                            oTreeNode.Selected = true;
                            xtlGenealogy.MakeNodeVisible(oTreeNode);
                            xtlGenealogy.CollapseAll();
                            if (oTreeNode != null)
                                oTreeNode.Expanded = true;
                        }
                        
                    }                    
                }
                else
                {
                    // An empty level table closes the form and throws, so the catch below shows
                    // the rights message to the user and logs it.
                    this.Close();
                    throw new Exception("Please contact your Administrator to avail rights for adding parts");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowGenealogyLevel", this.Name, "Partmaster");
                }
                catch (Exception) { }
            }
        }


        /// <summary>
        /// Inserting the Project id if the part has genealogy type as PARTL
        /// </summary>

        private void insertProjectID()
        {
   
            int iRetCode = -1;
            int iResLt = -1;
            int iPartRevNo = -1;
            int iProjectID = -1;
            DataSet oDSExist = new DataSet();
            List<string> strList = new List<string>();
            string[] strCollQry = new string[1];
            try
            {
                #region Genealogy Type Part Latest.
                // The part's current INT_REV_NO is read first, because every link row stores it
                // together with the part ID.
                strCollQry[0] = "*,SELECT INT_REV_NO FROM PART_MASTER WHERE PART_ID=" + iPartID;
                iRetCode = oTools.GetData(oTools.Native, strCollQry, ref oDSExist, ref sErr);
                if (oDSExist.Tables.Count > 0 && oDSExist.Tables[0] != null && oDSExist.Tables[0].Rows.Count > 0)
                {
                    // strArr is sized to the returned row count and handed to ExecuteSQL by
                    // reference.
                    string[] strArr = new string[oDSExist.Tables[0].Rows.Count];
                    // Only the first row's revision is used; a null or non-numeric value makes
                    // Convert.ToInt32 throw, which is logged and shown through the catch.
                    iPartRevNo =  Convert.ToInt32(oDSExist.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    // sProjectID is split on commas and one INSERT is built per entry; for
                    // sProjectID "12,40" with part 7 at revision 2, the rows (7,2,12) and (7,2,40)
                    // are queued.
                    foreach (string s in sProjectID.Split(','))
                    {
                        // An entry that does not parse leaves iProjectID at 0, so it is inserted
                        // with ORDER_ID 0; an empty sProjectID gives one such entry.
                        Int32.TryParse(s, out iProjectID);
                        strList.Add("INSERT INTO PART_ORDER_LINK (PART_ID, PART_REV_NO, ORDER_ID) VALUES (" + iPartID + "," + iPartRevNo + "," + iProjectID + ")");
                    }
                    // All INSERTs are sent to ExecuteSQL in a single call, and its return code
                    // lands in iResLt.
                    iResLt = oTools.ExecuteSQL(oTools.Native, strList.ToArray(), ref strArr, ref sErr);        
                }
                else
                {
                    // When no part row is found, sErr is set to message M_6750 and no link rows
                    // are built.
                    sErr = WMsg.MsgManager.GetMessage("M_6750");
                }

                #endregion
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "insertProjectID.", this.Name, "partmaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            finally
            {
                oDSExist = null;
                strList = null;
            }
        }
        /// <summary>
        /// Fills the icons associated with the Genealogy based on the icon_image_id.
        /// </summary>
        private void FillIconsforGenealogy()
        {
            int iVersionNo = -1;
            string sLocalPath = string.Empty;
            string sErr = string.Empty;
            // FileManager is built on the shared oTools and is used below to copy icon files into
            // the local cache.
            FileManager.FileManager fmRand = new FileManager.FileManager(ref oTools);
            int iLen = -1;
            DataRow[] drImageRows = null;
            DataRow[] drImageRowsNew = null;
            try
            {
                // IMAGE_SET is added on first use; it marks rows whose IMAGE_INDEX already points
                // at a loaded image, so later rows with the same icon reuse that index instead of
                // loading the file again.
                if (!oDtPartGen.Columns.Contains("IMAGE_SET"))
                    oDtPartGen.Columns.Add("IMAGE_SET", typeof(int));

                // The row with key 8 is given image index 2 and marked as set without any file
                // lookup.
                drImageRowsNew = oDtPartGen.Select("GENO_KEY = 8");
                if (drImageRowsNew != null && drImageRowsNew.Length > 0)
                {
                    drImageRowsNew[0]["IMAGE_INDEX"] = 2;
                    drImageRowsNew[0]["IMAGE_SET"] = 1;
                }

                // Only rows with a non-null, non-zero small icon file ID get a custom icon; all
                // other rows keep the IMAGE_INDEX they came with.
                DataRow[] drRows = oDtPartGen.Select("ISNULL(SMALL_ICON_FILE_ID,0) <> 0 ");
                if (drRows.Length > 0)
                {
                    DataRow drPartGenRow = null;
                    for (int iRows = 0; iRows < drRows.Length; iRows++)
                    {
                        drPartGenRow = drRows[iRows];

                        drImageRows = null;
                        if (drPartGenRow["SMALL_ICON_FILE_ID"].ToString().Trim().Length > 0)
                        {

                            // Looks for a row with the same icon file ID that already loaded its
                            // image; for two rows sharing ID 40, the first loads the file and
                            // records its index, and the second finds the first here and copies
                            // that index, since its own IMAGE_SET is still unset.
                            drImageRows = oDtPartGen.Select("SMALL_ICON_FILE_ID =" + Convert.ToInt32(drPartGenRow["SMALL_ICON_FILE_ID"].ToString()) + "AND IMAGE_SET = 1");
                            if (drImageRows != null && drImageRows.Length > 0)
                            {
                                if (drImageRows[0]["IMAGE_INDEX"].ToString().Length > 0)
                                    drPartGenRow["IMAGE_INDEX"] = Convert.ToInt32(drImageRows[0]["IMAGE_INDEX"].ToString());
                            }
                            else
                            {
                                // The file ID serves both as the version number passed to
                                // FileManager.Copy and as the cache file name under
                                // LocalUserAppDataPath\Cache.
                                iVersionNo = Convert.ToInt32(drPartGenRow["SMALL_ICON_FILE_ID"].ToString());
                                sLocalPath = oTools.LocalUserAppDataPath + "\\Cache\\" + drPartGenRow["SMALL_ICON_FILE_ID"].ToString();

                                // A file already in the cache is reused; only a missing one is
                                // copied, and a failed copy leaves the file absent.
                                if (!File.Exists(sLocalPath))
                                {
                                    fmRand.Copy(iVersionNo, sLocalPath, ref sErr);
                                }
                                // If the file is still missing after the copy attempt, the row
                                // falls back to image index 0 and stays unmarked.
                                if (File.Exists(sLocalPath))
                                {
                                    // The image is appended, so its index is Count - 1; with 5
                                    // images already in imageList16 the row gets index 5, and
                                    // IMAGE_SET lets later rows with the same ID reuse it.
                                    imageList16.Images.Add(Image.FromFile(sLocalPath));
                                    drPartGenRow["IMAGE_INDEX"] = imageList16.Images.Count - 1;
                                    drPartGenRow["IMAGE_SET"] = 1;
                                    oDtPartGen.AcceptChanges();
                                }
                                else
                                    drPartGenRow["IMAGE_INDEX"] = 0;
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillIconsforGenealogy.", this.Name, "partmaster");
                }
                catch { }
            }
            finally
            {
                fmRand = null;
            }
        }
       
        /// <summary>
        /// 23/05/2011 - Fetching all View informations in a single statement.
        /// </summary>
        /// <param name="iGENO_KEY">iGeno_Key</param>       
        private void ShowObjectProperties(int iGENO_KEY,int iViewID)
        {
            string[] sQryArr = null;
            StringBuilder strQuery;         
            DataSet oDs = null;
            string sErr = string.Empty;
            DataSet oDsObjectProps = new DataSet();
            DataTable oDtTemp = new DataTable();
            LevelTools ltTools = new LevelTools(ref oTools);
            int iReturn = -1;
            try
            {
                // A key of -1 leaves all datasets and the grid untouched; any other key rebuilds
                // them.
                if (iGENO_KEY != -1)
                {

                    // The genealogy string is only fetched for positive keys and is stored in the
                    // form field sGenoString.
                    if (iGENO_KEY > 0)
                        iReturn = ltTools.Get_Genealogy_String(Shared.Enumerators.Objects.PART, iGENO_KEY, ref sGenoString, ref sErr);

                    // The three datasets are replaced up front so data from a previously shown
                    // genealogy does not mix in; if a later step fails or returns nothing, they
                    // stay empty.
                    oDsPartpropCommon = new DataSet();
                    oDsAttribute = new DataSet();
                    oDsCustom = new DataSet();

                    

                    strQuery = new StringBuilder();
                    // With a view ID of 0 the view is resolved here from four statements sent as
                    // one batch: the cached view for this key and login, the login's personalized
                    // views, the customized view marked selected, and the non-basic views. iViewID
                    // is a by-value parameter, so the resolved ID is used only within this call,
                    // while iViewType and the view ID fields persist on the form.
                    if (iViewID == 0)
                    {
                        strQuery.Append(" *,SELECT DISTINCT VIEW_ID,IS_PERSONALIZE FROM OBJECT_VIEWS_CACHE ");
                        strQuery.Append(" WHERE GENO_KEY=" + iGENO_KEY + " AND LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "'");                                                
                        strQuery.Append (" AND CUSTOMIZE_OBJECT =" +(int)Shared.Enumerators.CustomObject.PART);
                        // "Personalize Views"                        
                        strQuery.Append(" SELECT DISTINCT VIEW_ID FROM OBJECT_GENO_FIELDS_PERSONALIZE WHERE GENO_KEY=" + iGENO_KEY + " AND LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "'");
                        strQuery.Append(" AND CUSTOMIZE_OBJECT =" + (int)Shared.Enumerators.CustomObject.PART);
                        strQuery.Append(";");

                        //"Customize Views"
                        strQuery.Append(" SELECT OGV.VIEW_ID,OGV.VIEW_NAME  FROM OBJECT_GENO_FIELDS OGF ");
                        strQuery.Append(" INNER JOIN OBJECT_GENO_VIEWS OGV  ON OGF.VIEW_ID = OGV.VIEW_ID ");
                        strQuery.Append(" WHERE GENO_KEY=" + iGENO_KEY + "AND IS_SELECTED_VIEW= 1 AND OGF.CUSTOMIZE_OBJECT=" + (int)Shared.Enumerators.CustomObject.PART + ";");
                        //Non Customized Version
                        strQuery.Append(" SELECT VIEW_ID,VIEW_NAME,IS_BASIC FROM  OBJECT_GENO_VIEWS  WHERE IS_BASIC = 0 AND CUSTOMIZE_VIEW=2 ;");

                        sQryArr = new string[1];
                        sQryArr[0] = strQuery.ToString();
                        // The batch results are read as tables 0 to 3 in the order of the
                        // statements.
                        if (oTools.GetData(oTools.Native, sQryArr, ref oDs, ref sErr) == 1)
                        {
                            if (oDs != null && oDs.Tables.Count > 0)
                            {
                                // Initialising

                                if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                                {
                                    // iPersonalizeViewID is taken from the first personalized view
                                    // whenever one exists, before any other choice is made.
                                    Int32.TryParse(oDs.Tables[1].Rows[0]["VIEW_ID"].ToString(), out iPersonalizeViewID);
                                }
                                if (oDs.Tables[0].Rows.Count > 0)
                                {
                                    // A cached row wins: its VIEW_ID becomes the view and
                                    // IS_PERSONALIZE the view type; it is kept in iCachedViewID
                                    // only when the ID is not -2, and type 1 also records it as
                                    // the personalized view.
                                    Int32.TryParse(oDs.Tables[0].Rows[0]["VIEW_ID"].ToString(), out iViewID);
                                    Int32.TryParse(oDs.Tables[0].Rows[0]["IS_PERSONALIZE"].ToString(), out iViewType);
                                    if (iViewID != -2)
                                    {
                                        //Initialising the view id to a global variwable.
                                        iCachedViewID = iViewID;
                                        if (iViewType == 1)
                                            iPersonalizeViewID = iViewID;
                                    }
                                }
                                else if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                                {
                                    // Without a cached row, the first personalized view is used
                                    // with view type 1 when its ID is positive; otherwise the type
                                    // becomes 0 and iViewID keeps the parsed value.
                                    Int32.TryParse(oDs.Tables[1].Rows[0]["VIEW_ID"].ToString(), out iViewID);
                                    if (iViewID > 0)
                                    {
                                        iViewType = 1;
                                        iPersonalizeViewID = iViewID;
                                    }
                                    else
                                        iViewType = 0;

                                }
                                else if (oDs.Tables.Count > 2 && oDs.Tables[2].Rows.Count > 0)
                                {
                                    // Next in order come the selected customized view and then the
                                    // first non-basic view, both with view type 0.
                                    Int32.TryParse(oDs.Tables[2].Rows[0]["VIEW_ID"].ToString(), out iViewID);
                                    iViewType = 0;

                                }
                                else if (oDs.Tables.Count > 3 && oDs.Tables[3].Rows.Count > 0)
                                {
                                    Int32.TryParse(oDs.Tables[3].Rows[0]["VIEW_ID"].ToString(), out iViewID);
                                    iViewType = 0;

                                }
                                // A cached ID of -2 is replaced by the selected customized view or
                                // else the first non-basic view; if neither exists iViewID stays
                                // -2.
                                if (iViewID == -2)
                                    if (oDs.Tables.Count > 2 && oDs.Tables[2].Rows.Count > 0)
                                    {
                                        Int32.TryParse(oDs.Tables[2].Rows[0]["VIEW_ID"].ToString(), out iViewID);
                                        iViewType = 0;
                                    }
                                    else if (oDs.Tables.Count > 3 && oDs.Tables[3].Rows.Count > 0)
                                    {
                                        Int32.TryParse(oDs.Tables[3].Rows[0]["VIEW_ID"].ToString(), out iViewID);
                                        iViewType = 0;
                                    }
                            }
                        }
                    }
                   // Fetching all View informations in a single statement
                    strQuery = new StringBuilder();
                    // The main batch starts with every part field from the field master as a
                    // template row for the basic view: view ID iBasicViewID, view type 0, empty
                    // default values and zeroed custom columns.
                    strQuery.Append("*,SELECT 0 AS  IS_CUSTOM,0 AS CLASS_ID,0 AS CHAR_ID,0 AS DATA_TYPE, " + iBasicViewID + " AS VIEW_ID,0 AS  GENO_KEY,'' AS  DEFAULT_VALUE_INTERNAL , 0 AS DEFAULT_VALUE_INTERNAL_ID , ");
                    strQuery.Append (" '' DEFAULT_VALUE ,FIELD_NAME,FIELD_DESCRIPTION,IS_MANDATORY,IS_CORRESPONDENCE,DOC_BASIC,CORR_BASIC, 0  IS_GROUP_EDITED ,OGD.GROUP_ID,OGD.GROUP_DESCRIPTION, 0 AS VIEW_TYPE "); 
                    strQuery.Append (" FROM OBJECT_FIELD_MSTR OFM LEFT JOIN OBJECT_GENO_GROUP OGD ON OFM.GROUP_ID=OGD.GROUP_ID where CUSTOMIZE_OBJECT= " + ((int)Shared.Enumerators.CustomObject.PART) + " ;");
                    // The second statement returns this genealogy's displayed fields for all its
                    // views in SL_NO order, tagged view type 0.
                    strQuery.Append (" SELECT OFM.FIELD_DESCRIPTION,OGF.FIELD_NAME,OGG.GROUP_DESCRIPTION,GENO_KEY,OGG.GROUP_ID,OGF.IS_MANDATORY, DEFAULT_VALUE,OGF.IS_CORRESPONDENCE,VIEW_ID,IS_SELECTED_VIEW,");
                    strQuery.Append (" IS_MODIFIED,DEFAULT_VALUE_INTERNAL,DEFAULT_VALUE_INTERNAL_ID,IS_CUSTOM,OGF.SL_NO,0 AS VIEW_TYPE  FROM OBJECT_GENO_FIELDS OGF");
                    strQuery.Append(" LEFT OUTER JOIN OBJECT_GENO_GROUP OGG ON OGG.GROUP_ID = OGF.GROUP_ID");
                    strQuery.Append(" LEFT OUTER JOIN OBJECT_FIELD_MSTR OFM ON OGF.FIELD_NAME = OFM.FIELD_NAME   AND OGF.CUSTOMIZE_OBJECT = OFM.CUSTOMIZE_OBJECT");
                    strQuery.Append (" WHERE GENO_KEY= " + iGENO_KEY  + " AND DISPLAY = 1  AND OGF.CUSTOMIZE_OBJECT= " + ((int)Shared.Enumerators.CustomObject.PART ) + " ORDER BY OGF.SL_NO ;");
                    // The third statement lists the views that this genealogy's fields belong to;
                    // it feeds the view list built below.
                    strQuery.Append(" SELECT VIEW_ID, VIEW_NAME,IS_BASIC FROM OBJECT_GENO_VIEWS WHERE  VIEW_ID IN (");
                    strQuery.Append(" SELECT VIEW_ID FROM OBJECT_GENO_FIELDS WHERE GENO_KEY = " + iGENO_KEY + " and CUSTOMIZE_OBJECT = " + ((int)Shared.Enumerators.CustomObject.PART) + " );");

                    //Personalize view
                    strQuery.Append (" SELECT OFM.FIELD_DESCRIPTION,OGF.FIELD_NAME,OGG.GROUP_DESCRIPTION,GENO_KEY,OGG.GROUP_ID,OGF.IS_MANDATORY, DEFAULT_VALUE,OGF.IS_CORRESPONDENCE, ");
                    // The fourth statement returns the login's personalized fields for this
                    // genealogy, tagged view type 1, so they can share one table with the
                    // customized fields and be told apart by VIEW_TYPE.
                    strQuery.Append (" VIEW_ID,IS_SELECTED_VIEW,IS_MODIFIED,DEFAULT_VALUE_INTERNAL,DEFAULT_VALUE_INTERNAL_ID,IS_CUSTOM,OGF.SL_NO, 1 AS VIEW_TYPE  FROM OBJECT_GENO_FIELDS_PERSONALIZE OGF");
                    strQuery.Append (" LEFT OUTER JOIN OBJECT_GENO_GROUP OGG ON OGG.GROUP_ID = OGF.GROUP_ID ");
                    strQuery.Append (" LEFT OUTER JOIN OBJECT_FIELD_MSTR OFM ON OGF.FIELD_NAME = OFM.FIELD_NAME  and OGF.CUSTOMIZE_OBJECT = OFM.CUSTOMIZE_OBJECT ");
                    strQuery.Append (" WHERE GENO_KEY= " +  iGENO_KEY  + " AND DISPLAY = 1 AND LOGIN_NAME= '" + oTools.CompileSQL(oTools.LoginName) + "' and OGF.CUSTOMIZE_OBJECT = " + ((int)Shared.Enumerators.CustomObject.PART) + " ORDER BY OGF.SL_NO ;");
                    
                    // Four more queries run in the same call, and the code reads their results as
                    // tables 4 to 7: custom characteristic details, visible attributes, and the
                    // Custom Details and Plant Related Data groups.
                    sQryArr = new string[5];
                    sQryArr[0] = strQuery.ToString();
                    sQryArr[1] = " *,GET_CUSTOM_CHAR_DETAILS "  + iGENO_KEY + " ," + ((int)Shared.Enumerators.CustomObject.PART) + ",'" + oTools.CompileSQL(oTools.LoginName) + "'";
                    sQryArr[2] = "*,SELECT * FROM ATTRIBUTE_MASTER WHERE VISIBLE = 1";
                    sQryArr[3] = "*,select * from OBJECT_GENO_GROUP where GROUP_DESCRIPTION = 'Custom Details' and CUSTOMIZE_GROUP = " + ((int)Shared.Enumerators.CustomObject.PART) + "";
                    sQryArr[4] = "*,select * from OBJECT_GENO_GROUP where GROUP_DESCRIPTION = 'Plant Related Data' and CUSTOMIZE_GROUP = " + ((int)Shared.Enumerators.CustomObject.PART) + "";
                    iReturn = oTools.GetData(oTools.Native, sQryArr, ref oDsObjectProps, ref sErr);
                    if (iReturn != 1)
                        throw new Exception(sErr);


                    // The two group rows supply the group IDs and captions stored in
                    // iCusPropGrpID, sCustomPropsGroupCaption, iPlantPropGrpID and
                    // sPlantPropsGroupCaption.
                    if (oDsObjectProps != null && oDsObjectProps.Tables.Count > 6)
                    {
                        if (oDsObjectProps.Tables[6].Rows.Count > 0)
                        {
                            Int32.TryParse(oDsObjectProps.Tables[6].Rows[0]["GROUP_ID"].ToString(), out iCusPropGrpID);
                            sCustomPropsGroupCaption = oDsObjectProps.Tables[6].Rows[0]["GROUP_DESCRIPTION"].ToString();
                        }
                        if (oDsObjectProps.Tables[7].Rows.Count > 0)
                        {
                            Int32.TryParse(oDsObjectProps.Tables[7].Rows[0]["GROUP_ID"].ToString(), out iPlantPropGrpID);
                            sPlantPropsGroupCaption = oDsObjectProps.Tables[7].Rows[0]["GROUP_DESCRIPTION"].ToString();
                        }
                    }

                    //Concating the Personalize for "Personalize view"
                    if (oDsObjectProps != null && oDsObjectProps.Tables.Count > 3 && oDsObjectProps.Tables[3].Rows.Count > 0)
                    {
                        oDtTemp = null;
                        oDtTemp = oDsObjectProps.Tables[3].Copy();
                        // Merging the personalized rows into the customized field table leaves one
                        // table holding both view types.
                        oDsObjectProps.Tables[1].Merge(oDtTemp);
                        //for ConvertDateTimetoLocalDateTime function
                        oDtPersonalize = oDtTemp.Copy();
                        oDtTemp = null;
                    }
                    if (oDsObjectProps != null && oDsObjectProps.Tables.Count > 4 && oDsObjectProps.Tables[4].Rows.Count > 0)
                    {
                        //Add Custom Lov values
                        DataTable dtCustomClass = new DataTable();                        
                        oDsCustom = new DataSet();
                        // oDsCustom and oDsAttribute are rebuilt only when their result tables
                        // have rows; otherwise they remain the empty datasets created above.
                        dtCustomClass = oDsObjectProps.Tables[4].DefaultView.ToTable();
                        oDsCustom.Merge(dtCustomClass);
                        oDsCustom.AcceptChanges();
                        dtCustomClass = null;
                    }

                    if (oDsObjectProps != null && oDsObjectProps.Tables.Count > 5 && oDsObjectProps.Tables[5].Rows.Count > 0)
                    {
                        oDtTemp = null;
                        oDsAttribute = new DataSet();
                        oDtTemp = oDsObjectProps.Tables[5].DefaultView.ToTable();
                        oDsAttribute.Merge(oDtTemp);
                        oDsAttribute.AcceptChanges();

                        oDtTemp = null;
                    }
                    
                    DataRow row = oDsObjectProps.Tables[0].NewRow();
                    for (int i = 0; i < oDsObjectProps.Tables[0].Rows.Count; i++)
                    {
                        row = oDsObjectProps.Tables[0].Rows[i];
                        // Every template row is stamped with iPartGenKey, the form's part key,
                        // rather than the iGENO_KEY passed in.
                        row["GENO_KEY"] = iPartGenKey;
                    }
                    // ------ To create view with the basic fields ( no changes created based on view level properties ) ---------
                    if (oDsObjectProps != null && oDsObjectProps.Tables.Count > 1 && oDsObjectProps.Tables[1].Rows.Count > 0)
                    {                                                
                        oDtTemp = null;
                        oDtTemp = oDsObjectProps.Tables[1].DefaultView.ToTable();
                        //For Customize Basic view is basic is available no need to merge from master table 
                        DataRow[] drRow = oDtTemp.Select("VIEW_ID = " + iBasicViewID + " AND VIEW_TYPE = 0");
                        if (drRow.Length == 0)
                        {
                            oDtTemp.Merge(oDsObjectProps.Tables[0].DefaultView.ToTable());
                        }
                        // Merging into the freshly created, empty oDsPartpropCommon makes this
                        // table its Tables[0], which is filtered and bound to the grid below.
                        oDsPartpropCommon.Merge(oDtTemp);
                        oDsPartpropCommon.AcceptChanges();
                        oDtTemp = null;
                    }
                    else
                    {
                        oDtTemp = null;
                        // A genealogy with no displayed fields at all gets only the template rows
                        // for the basic view.
                        oDtTemp = oDsObjectProps.Tables[0].DefaultView.ToTable();
                        oDsPartpropCommon.Merge(oDtTemp);
                        oDsPartpropCommon.AcceptChanges();
                        oDtTemp = null;
                    }
                    //----------------------------------------------------------------------
                    //Adding the view dataset.
                    //1st for combobox
                    if (oDsObjectProps.Tables.Count > 2 && oDsObjectProps.Tables[2].Rows.Count > 0)
                    {
                        oDsViewCommon = new DataSet();
                        oDtTemp = null;
                        oDtTemp = oDsObjectProps.Tables[2].DefaultView.ToTable();
                        if (oDtTemp != null && oDtTemp.Rows.Count > 0)
                        {
                            DataRow dr = null;
                            // A Part-Basic entry with iBasicViewID and IS_BASIC 1 is added only
                            // when the returned views lack one; an existing entry is left
                            // unchanged.
                            if (oDtTemp.Select("VIEW_NAME='Part-Basic'").Length <= 0)
                            {
                                dr = oDtTemp.NewRow();
                                dr["VIEW_NAME"] = "Part-Basic";
                                dr["VIEW_ID"] = iBasicViewID;

                            }
                            if (dr != null)
                            {
                                dr["IS_BASIC"] = 1;
                                oDtTemp.Rows.Add(dr);
                                oDtTemp.AcceptChanges();
                            }
                        }
                        oDsViewCommon.Merge(oDtTemp);
                        oDsViewCommon.AcceptChanges();

                        oDtTemp = null;
                    }
                    else
                    {
                        //Added Basic view for droploist all time
                        if (oDs != null && oDs.Tables.Count > 3 && oDs.Tables[3].Rows.Count > 0)
                        {
                            // With no view rows returned, the list is taken from the earlier
                            // view-resolution batch filtered to the basic view; that batch only
                            // ran when the view ID was 0, so otherwise oDs is null and
                            // oDsViewCommon keeps its previous contents.
                            oDs.Tables[3].DefaultView.RowFilter = " VIEW_ID =" + iBasicViewID;
                            DataTable oDtViewTemp = oDs.Tables[3].DefaultView.ToTable();
                            if (oDtViewTemp != null && oDtViewTemp.Rows.Count > 0)
                            {
                                oDsViewCommon = new DataSet();                               
                                oDsViewCommon.Merge(oDtViewTemp);
                                oDsViewCommon.AcceptChanges();
                            }
                        }
                    }
                    //--------------
                    
                    oDsPartpropCommon.Tables[0].DefaultView.RowFilter = " VIEW_ID =" + iViewID + " AND VIEW_TYPE = " + iViewType;            
                    //Filling Custom and attribute properties fetched from
                    FillCustomProperties(iViewID);
                    // Custom and attribute properties are filled for the resolved view after
                    // oDsPartpropCommon's row filter has limited its default view to that view ID
                    // and view type.
                    FillAttributeProperties(iViewID);
                    row = null;
                    if (oDsViewCommon != null && oDsViewCommon.Tables.Count > 0)
                        row = oDsViewCommon.Tables[0].NewRow();
                    if (oDsViewCommon != null && oDsViewCommon.Tables.Count > 0 && oDsViewCommon.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < oDsViewCommon.Tables[0].Rows.Count; i++)
                        {
                            row = oDsViewCommon.Tables[0].Rows[i];

                            if (row["VIEW_ID"].ToString().Length > 0)
                            {
                                // Group-caption handling runs once for every view in the list, not
                                // only for the one being displayed.
                                PropertiesShowBasedOnGroupCaption(Convert.ToInt32(row["VIEW_ID"].ToString()));
                            }
                        }
                    }
                    // The grid binds to the filtered default view, so it shows only the rows of
                    // the resolved view ID and view type.
                    gcPartProperties.DataSource = oDsPartpropCommon.Tables[0].DefaultView;
                    
                    gvPartproperties.SetRowExpanded(-1, true);
                    ShowNavBarOptions();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowObjectProperties.", this.Name, "partmaster");
                }
                catch { }
            }
            finally
            {
                ltTools = null; oDsObjectProps = null;
            }
        }
    }
}
