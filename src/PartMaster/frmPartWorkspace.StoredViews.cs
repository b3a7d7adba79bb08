/*
 * Manages the stored grid layouts ("views") of the part workspace and the form's surrounding menu,
 * nav bar and closing logic. InitailOperation saves the grid's starting layout to
 * NormalPartWorkspaceView.xml, then getView rebuilds the View drop-down from the database, and
 * GetDefaultView applies the user's default view. A view is applied by copying its stored file
 * into CurrentWorkspaceView.xml and letting SetCurrentViewLayout restore the grid from it; the
 * iNoraml flag decides which of the two cache files is read. Get_View handles later menu picks,
 * saves the pick as the default and sets the workflow preview pane, and the closing handler saves
 * the preview setting. The file also forwards nav bar links and grid double clicks to part
 * actions, and provides a sort-based DataTable distinct helper.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WMstLogics;
using Shared;

namespace PartMaster
{
    public partial class frmPartWorkspace : System.Windows.Forms.Form, Shared.IPartWorkspace
    {
        #region EVENTS & FUNCTIONS

        /// <summary>
        /// Restores the grid from one of two cache files. When iNoraml is 1 it reads the
        /// normal-view snapshot and clears the flag, so the next call reads
        /// CurrentWorkspaceView.xml again; callers set the flag to 1 just before calling when they
        /// want the normal layout. Any exception is swallowed, so a bad layout file leaves the grid
        /// as it was.
        /// </summary>
        private void SetCurrentViewLayout()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string sCurrentViewXml = "";
                if (iNoraml == 1)
                {
                    sCurrentViewXml = oTools.LocalUserAppDataPath + @"\Cache\NormalPartWorkspaceView.xml";
                    iNoraml = 0;
                }
                else
                {
                    sCurrentViewXml = oTools.LocalUserAppDataPath + @"\Cache\CurrentWorkspaceView.xml";
                }

                // A missing file is not an error: the grid keeps its current layout, which is what
                // happens after a view file copy that wrote nothing.
                if (File.Exists(sCurrentViewXml))
                    this.gvPart.RestoreLayoutFromXml(sCurrentViewXml);
                
            }
            catch { }
        }

        /// <summary>
        /// InitailOperation
        /// </summary>
        private void InitailOperation()
        {
            string sPath = "";
            try
            {
                tsmView.Enabled = true;

                // Captures the designer layout before any stored view has changed the grid. This
                // file is the only way back to the normal view, so this save must come before
                // getView and GetDefaultView.
                sPath = oTools.LocalUserAppDataPath + @"\Cache\NormalPartWorkspaceView.xml";
                gvPart.SaveLayoutToXml(sPath);

                // The normal item's designed image becomes the bullet that marks the selected
                // view. It must be captured here, because GetDefaultView and getView later
                // overwrite tsmNormal.Image with the blank image or the bullet.
                oBullet = tsmNormal.Image;

                // getView deletes CurrentWorkspaceView.xml and GetDefaultView then copies the
                // default view into it, so this order matters: reversed, the freshly copied file
                // would be deleted again.
                getView();
                GetDefaultView();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Reads the user's default part view row to get its FILE_ID and preview flag. It then
        /// restores the normal snapshot (lookup failed) or copies the view file into the cache and
        /// restores from it.
        /// </summary>
        private void GetDefaultView()
        {
            string[] sSQL = new string[2];
            string sErrMsg = string.Empty;
            int iRetVal = -1;
            DataSet dsDefaultView = new DataSet();
            Utilities.DocumentTools oDocTools;
            int iFileId = 0;
            string sView = string.Empty;
            try
            {
                oDocTools = new Utilities.DocumentTools(ref oTools);
                // The normal item's bullet is cleared up front and only put back on the
                // normal-view path below.
                tsmNormal.Image = oBlankImage;
                try
                {

                    // The login name goes through CompileSQL before it is embedded in the query;
                    // the same pattern is used by every query in this file.
                    sSQL[0] = "*,SELECT FILE_ID,IS_WF_PANE FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Shared.Enumerators.ObjectType.PART + "";
                    iRetVal = oTools.GetData(oTools.Native, sSQL, ref dsDefaultView, ref sErrMsg);
                    if (iRetVal != 1) throw (new Exception(sErrMsg));
                    // With no row for the user, Rows[0] throws; the catch below turns that into
                    // iFileId -1. A DBNull FILE_ID fails the cast the same way. In each case the
                    // user gets the normal view.
                    iFileId = (int)dsDefaultView.Tables[0].Rows[0]["FILE_ID"];
                    // TryParse sets iWSPreview to 0 when the value does not parse, so an empty or
                    // null IS_WF_PANE shows "Preview On". Values other than 0 or 1 leave the menu
                    // text unchanged.
                    int.TryParse(dsDefaultView.Tables[0].Rows[0]["IS_WF_PANE"].ToString(), out iWSPreview);

                    if (iWSPreview == 1)
                    {
                        tsmPreviewOnOff.Text = "Preview Off";
                        tsmPreviewOnOff.ToolTipText = "Click here to turn off the preview.";
                    }
                    else if (iWSPreview == 0)
                    {
                        tsmPreviewOnOff.Text = "Preview On";
                        tsmPreviewOnOff.ToolTipText = "Click here to turn on the preview.";
                    }
                }
                catch (Exception err)
                {
                    try
                    {
                        oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Part");
                    }
                    catch { }
                    // Any failure in the lookup, including a query error, is logged and then
                    // handled the same way as "no default".
                    iFileId = -1;
                }
                if (iFileId == -1)
                {
                    tsmNormal.Image = oBullet;

                    lblSelectedView.Text = "Workspace View: Normal View";
                    // Tells SetCurrentViewLayout to read the normal snapshot instead of the
                    // current-view file.
                    iNoraml = 1;
                    SetCurrentViewLayout();
                }
                else
                {
                    // The old cache file is removed first, so a copy that writes nothing cannot
                    // leave a previous view's layout to be restored.
                    sView = this.oTools.LocalUserAppDataPath + @"\Cache\CurrentWorkspaceView.xml";
                    if (File.Exists(sView))
                        File.Delete(sView);
                    // Copy_File writes the stored file for this id to sView. A result other than 1
                    // throws to the outer catch, which logs under "BOM" and applies no layout.
                    iRetVal = oDocTools.Copy_File(iFileId, ref sView, ref sErrMsg);
                    if (iRetVal != 1) throw (new Exception(sErrMsg));

                    // For view type 1 the normal flag is cleared and iActiveView is set to 1;
                    // other types leave both fields as they were.
                    if (oDocTools.GetWorkspaceViewType(iFileId) == 1) // ADVANCED VIEW
                    {
                        iNoraml = 0;
                        iActiveView = 1;
                    }
                    // A failed copy has already thrown above, so iRetVal is 1 here and the layout
                    // restore always runs on this path.
                    if (iRetVal != 1)
                    {
                        throw (new Exception(sErrMsg));
                    }
                    else
                    {
                        SetCurrentViewLayout();
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch { }
            }
        }
        /// <summary>
        /// Rebuilds the dynamic part of the View drop-down. One call runs four queries whose result
        /// tables map to sSQL by index: 0 is the user's USER_MSTR view joined to WS_VIEWS, 1 is the
        /// public part views, 2 is this user's private part views, and 3 is the user's default-view
        /// row. All errors are swallowed.
        /// </summary>
        private void getView()
        {
            int iRetVal = -1;
            string sErrMsg = "";
            string Source = "";
            string[] sSQL = new string[4];
            string[] res = new string[2];
            string[] sSQLs = new string[1];
            string[] sTemp = new string[2];
            DataSet dsView = new DataSet();
            DataSet dsAllCharecteristics = new DataSet();
            DataSet dsGridCharecteristics = new DataSet();
            Utilities.DocumentTools oDocTools;
            ToolStripItem tsmItem = null;

            try
            {
                oDocTools = new Utilities.DocumentTools(ref oTools);
                
                // Clears the cache file so that no stale view layout can be restored before
                // GetDefaultView or Get_View writes a fresh one.
                Source = this.oTools.LocalUserAppDataPath + @"\Cache\CurrentWorkspaceView.xml";
                if (File.Exists(Source))
                    File.Delete(Source);

                sSQL[0] = "*,SELECT USER_MSTR.WBS_VIEW_FILE_ID, WS_VIEWS.VIEW_TYPE,WS_VIEWS.TYPE" +
                 " " +
                " FROM USER_MSTR LEFT OUTER JOIN " +
                          " WS_VIEWS ON USER_MSTR.WBS_VIEW_FILE_ID = WS_VIEWS.FILE_ID" +
                " WHERE USER_MSTR.LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "'";


                sSQL[1] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE" +
                " FROM WS_VIEWS" +
                " WHERE  IS_PUBLIC=" + (int)Shared.Enumerators.YesNo.Yes + "" +
                "  AND TYPE=" + (int)Shared.Enumerators.ObjectType.PART + "";

                sSQL[2] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE" +
                " FROM WS_VIEWS" +
                " WHERE  IS_PUBLIC=" + (int)Shared.Enumerators.YesNo.No + "  AND LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + " ' " +
                " AND TYPE=" + (int)Shared.Enumerators.ObjectType.PART + "";

                sSQL[3] = "*,SELECT FILE_ID,IS_WF_PANE " +
                " FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Shared.Enumerators.ObjectType.PART + "";
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref dsView, ref sErrMsg);
                if (iRetVal != 1)
                    throw (new Exception(sErrMsg));
                // If the user has no USER_MSTR row, the method returns before the menu is rebuilt,
                // so any items from an earlier call stay in place.
                if (dsView == null || dsView.Tables.Count == 0 || dsView.Tables[0].Rows.Count == 0)
                    return;

                // The selected view id comes from the default-view table (index 3), not from table
                // 0, which only serves as the guard above. If table 3 is empty, iViewFileId keeps
                // its previous value.
                if (dsView != null && dsView.Tables.Count > 0 && dsView.Tables[3].Rows.Count > 0)
                {
                    iViewFileId = (int)dsView.Tables[3].Rows[0]["FILE_ID"];
                    int.TryParse(dsView.Tables[3].Rows[0]["IS_WF_PANE"].ToString(), out iShowWFPane);                    
                }

                // Removes every item whose name lacks one of the fixed prefixes, which includes
                // unnamed separators and the view items added by an earlier call. Decrementing i
                // compensates for the shift after Remove: with [tsmNormal, separator, ViewA],
                // index 1 is removed, i goes back to 0, and then ViewA at the new index 1 is
                // removed too.
                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    tsmItem = tsmView.DropDownItems[i];
                    if (!((tsmItem.Name.StartsWith("tsmView")) || (tsmItem.Name.StartsWith("tsmNormal")) || (tsmItem.Name.StartsWith("tsmChooseColumns")) || (tsmItem.Name.StartsWith("tsmCustomViews")) || (tsmItem.Name.StartsWith("tsmAdvancedView")) || (tsmItem.Name.StartsWith("tsmWFPane"))))
                    {
                        tsmView.DropDownItems.Remove(tsmItem);
                        i--;
                    }

                }

                // Public views come first, after a separator. Tag holds FILE_ID and AccessibleName
                // holds VIEW_TYPE, both as strings; Get_View parses them back to integers.
                if (dsView.Tables[1].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());

                    foreach (DataRow dr in dsView.Tables[1].Rows)
                    {
                        tsmItem = new System.Windows.Forms.ToolStripMenuItem();
                        tsmItem.Tag = dr["FILE_ID"].ToString();
                        tsmItem.AccessibleName = dr["VIEW_TYPE"].ToString();
                        // Only the item whose FILE_ID equals iViewFileId gets the bullet and has
                        // its name written to the label; the other items get the blank image.
                        if (iViewFileId == Convert.ToInt32(dr["FILE_ID"].ToString()))
                        {
                            ((ToolStripMenuItem)tsmItem).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + (dr["VIEW_NAME"].ToString());
                        }
                        else
                        {
                            ((ToolStripMenuItem)tsmItem).Image = oBlankImage;
                        }
                        tsmItem.Text = dr["VIEW_NAME"].ToString();
                        // Every rebuilt item routes its click to Get_View; the earlier items were
                        // removed from the menu above, so their handlers no longer fire.
                        tsmItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(tsmItem);
                    }

                }
                // Private views follow in a second separated block, built the same way as the
                // public block.
                if (dsView.Tables[2].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (DataRow dr in dsView.Tables[2].Rows)
                    {
                        tsmItem = new System.Windows.Forms.ToolStripMenuItem();
                        tsmItem.Tag = dr["FILE_ID"].ToString();
                        tsmItem.AccessibleName = dr["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(dr["FILE_ID"].ToString()))
                        {
                            ((ToolStripMenuItem)tsmItem).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + (dr["VIEW_NAME"].ToString());
                        }
                        else
                        {
                            ((ToolStripMenuItem)tsmItem).Image = oBlankImage;
                        }

                        tsmItem.Text = dr["VIEW_NAME"].ToString();
                        tsmItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(tsmItem);
                    }
                }
                // If the view file id is -1 i.e Normal View
                if (iViewFileId == -1)
                {
                    tsmNormal.Image = oBullet;
                    lblSelectedView.Text = "Workspace View: Normal View";
                }
                else    // If any custom view or advanced view is opened
                {
                    // A type 1 (advanced) view sets iAdvancedView. Get_View later reads that flag
                    // to remove the advanced columns before it switches views.
                    if (oDocTools.GetWorkspaceViewType(iViewFileId) == 1)   // Advanced View
                    {
                        iNoraml = 0;
                        iAdvancedView = 1;
                    }
                }

            }
            catch
            {
            }

        }
        /// <summary>
        /// Click handler for the view items built by getView. It copies the chosen view file into
        /// the cache, moves the bullet, tears down the advanced columns if the previous view had
        /// them, saves the choice as the user's default, sets the workflow preview pane and finally
        /// restores the layout.
        /// </summary>
        private void Get_View(object sender, System.EventArgs e)
        {
            int iRetVal = -1;
            string sErrMsg = string.Empty;
            string sView = string.Empty;
            string[] res = new string[2];
            string[] sSQLs = new string[2];
            Utilities.DocumentTools oDocTools;
            bool bReportStatus = false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The splitter is reset to the stored panel width before the new view is applied.
                spltMain.SplitterDistance = oTools.WSViewPanelWidth;

                oDocTools = new Utilities.DocumentTools(ref oTools);

                // The Tag and AccessibleName strings set in getView are parsed here. A non-numeric
                // value throws, and the catch shows it in a message box.
                iViewFileId = System.Convert.ToInt32(((ToolStripMenuItem)sender).Tag);
                iActiveView = System.Convert.ToInt32(((ToolStripMenuItem)sender).AccessibleName);
                sView = this.oTools.LocalUserAppDataPath + @"\Cache\CurrentWorkspaceView.xml";
                if (File.Exists(sView))
                    File.Delete(sView);

                iRetVal = oDocTools.Copy_File(iViewFileId, ref sView, ref sErrMsg);
                // Only the vault-missing error is raised. Any other failed copy falls through: the
                // menu, the saved default and the preview state are still updated, and the final
                // restore depends on whether Copy_File left a file at sView.
                if (iRetVal != 1)
                {
                    if (sErrMsg.Contains("Failed to retrieve file from vault."))
                    {
                        throw (new Exception("The selected view cannot be loaded as the specified file does not exist in the vault."));
                    }
                }

                // Blanks every menu item, including tsmNormal. Separators are skipped because the
                // exact runtime type name must match ToolStripMenuItem.
                for (int i = 0; (i < tsmView.DropDownItems.Count); i++)
                {
                    if(tsmView.DropDownItems[i].GetType().ToString()== "System.Windows.Forms.ToolStripMenuItem")
                         ((ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
                }
                ((ToolStripMenuItem)sender).Image = oBullet;
                lblSelectedView.Text = "Workspace View: " + ((ToolStripMenuItem)sender).Text;

                // If the previous view was advanced, its extra columns are removed, and
                // bReportStatus makes DisplayPartDetails run after the new default has been saved.
                if (iAdvancedView == 1)
                {
                    bReportStatus = true;
                    iAdvancedView = 0;
                    HideAdvanceViewColumns();
                    RemoveCustomCharColumns();      
                }

                // The view type is looked up again by file id rather than taken from
                // AccessibleName; type 1 builds the advanced view.
                int iViewType = oDocTools.GetWorkspaceViewType(iViewFileId);
                if (iViewType == 1)
                {
                    AdvanceView();
                }

                // This is an UPDATE only. If the user has no row for this type, no row changes;
                // that row is created by the insert in the closing handler.
                sSQLs[0] = " UPDATE WS_USER_DEFAULT_VIEWS SET FILE_ID=" + this.iViewFileId + " " + " " +
                                    "WHERE LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "'" +
                                    "AND TYPE=" + (int)Shared.Enumerators.ObjectType.PART + "";
                iRetVal = oTools.ExecuteSQL(oTools.Native, sSQLs, ref res, ref sErrMsg);
                if (iRetVal != 1) throw (new Exception(sErrMsg));
                if (bReportStatus)
                    DisplayPartDetails();

                int iIsPreviewPaneAvailable;

                // The preview pane is shown only when the status is 1; any other result, including
                // an error value, hides it and collapses the second panel.
                iIsPreviewPaneAvailable = oDocTools.GetViewsPreviewPaneStatus(iViewFileId, ref sErrMsg);
                if (iIsPreviewPaneAvailable == 1)
                {
                    this.pWF.Visible = true;
                    iDisplayWorkflowPane = 1;
                    spltMain.Panel2Collapsed = false;
                    ShowWorkflowPane();
                    tsmPreviewOnOff.Text = "Preview Off";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn off the preview.";
                    iWSPreview = 1;
                }
                else
                {
                    this.pWF.Visible = false;
                    spltMain.Panel2Collapsed = true;
                    iDisplayWorkflowPane = 0;
                    iWSPreview = 0;
                    tsmPreviewOnOff.Text = "Preview On";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn on the preview.";
                }
                // The layout is restored last, after the column removals and AdvanceView, so it is
                // applied to the grid's final set of columns.
                SetCurrentViewLayout();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                // Unlike the other view methods, this handler shows its errors to the user as well
                // as logging them.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oDocTools = null;
            }
        }
        #endregion

        #region WORKFLOW

        /// <summary>
        /// With more than one selected row the whole selection is routed; with one row or none,
        /// Route handles it.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, System.EventArgs e)
        {
            try
            {
                int[] selectedrow = ((DevExpress.XtraGrid.Views.Base.ColumnView)this.grdPart.FocusedView).GetSelectedRows();
                if (selectedrow.Length > 1)
                {
                    RouteAll();
                    return;
                }
                Route();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        #endregion
        #region PART
        /// <summary>
        /// Opens details for the current part; any exception is swallowed.
        /// </summary>
        private void toolStripMenuItem9_Click(object sender, System.EventArgs e)
        {
            DataRow[] drSelectedRows = new DataRow[1];
            try
            {
                ShowPartDetails();
            }
            catch { }
        }

       

        /// <summary>
        /// Opens the first selected row's part with its routing ids. With no selected row the index
        /// access throws, and a DBNull routing id fails Convert.ToInt32; both are only logged.
        /// </summary>
        private void gridView15_DoubleClick(object sender, EventArgs e)
        {
            string sMessage = "";
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            DataRow row = null;
            int iWFPartId = 0;
            int iRouteID = 0;
            int iRouteSubID = 0;
            try
            {
                oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdPart.FocusedView;
                row = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                iWFPartId = Convert.ToInt32(row["PART_ID"].ToString());
                iRouteID = Convert.ToInt32(row["ROUTING_ID"]);
                iRouteSubID = Convert.ToInt32(row["ROUTING_SUB_ID"]);
                ShowPart(iWFPartId, iRouteID, iRouteSubID);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                sMessage = ex.Message;
            }
        }

        private void gridView15_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                Point oPnt = this.grdPart.PointToScreen(new Point(e.X, e.Y));
                if (e.Button == MouseButtons.Right)
                {
                }
            }
            catch { }
        }
        /// <summary>
        /// Same behaviour as gridView15_DoubleClick: reads the same three columns from the first
        /// selected row of the focused view.
        /// </summary>
        private void gridView14_DoubleClick(object sender, EventArgs e)
        {
            string sMessage = "";
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            DataRow row = null;
            int iWFPartId = 0;
            int iRouteID = 0;
            int iRouteSubID = 0;
            try
            {
                oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdPart.FocusedView;
                row = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                iWFPartId = Convert.ToInt32(row["PART_ID"].ToString());
                iRouteID = Convert.ToInt32(row["ROUTING_ID"]);
                iRouteSubID = Convert.ToInt32(row["ROUTING_SUB_ID"]);
                ShowPart(iWFPartId, iRouteID, iRouteSubID);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                sMessage = ex.Message;
            }
        }

        /// <summary>
        /// Returns a new table that holds only the named columns, with one row for each distinct
        /// combination of their values. The source rows are sorted on those fields and a row is
        /// kept whenever it differs from the last row kept. For example, (A,1),(B,2),(A,1) sorts to
        /// (A,1),(A,1),(B,2) and yields (A,1),(B,2). Errors are swallowed, so the caller may
        /// receive an empty or partly filled table.
        /// </summary>
        public static DataTable SelectDistinct(DataTable SourceTable, params string[] FieldNames)
        {
            object[] lastValues;
            DataTable newTable = new DataTable();
            try
            {
                // This exception is caught by the method's own catch, so a call without field
                // names returns an empty table instead of throwing.
                if (FieldNames == null || FieldNames.Length == 0)
                    throw new ArgumentNullException("FieldNames");

                // lastValues starts all null, which makes fieldValuesAreEqual report "different"
                // for the first sorted row, so that row is always kept.
                lastValues = new object[FieldNames.Length];
                newTable = new DataTable();
                foreach (string fieldName in FieldNames)
                {
                    if (fieldName != null)
                    {
                        newTable.Columns.Add(fieldName, SourceTable.Columns[fieldName].DataType);
                    }
                }

                // An empty filter with a sort string such as "PART_ID, REV" sorts ascending, which
                // places equal combinations next to each other. Comparing each row with only the
                // previous kept row relies on this ordering.
                DataRow[] tblCache = SourceTable.Select("", string.Join(", ", FieldNames));
                foreach (DataRow currentRow in tblCache)
                {
                    if (!fieldValuesAreEqual(lastValues, currentRow, FieldNames))
                    {
                        newTable.Rows.Add(createRowClone(currentRow, newTable.NewRow(), FieldNames));
                        setLastValues(lastValues, currentRow, FieldNames);
                    }
                }
            }
            catch
            {
            }

            return newTable;
        }

        /// <summary>
        /// Compares the remembered values with the row, field by field, using object.Equals. A null
        /// slot means "no previous row" and counts as different. DBNull.Value equals itself, so
        /// database nulls group together. If an exception occurs before any mismatch is found, the
        /// method returns true and the row is skipped.
        /// </summary>
        public static bool fieldValuesAreEqual(object[] lastValues, DataRow currentRow, string[] fieldNames)
        {
            bool areEqual = true;
            try
            {
                for (int i = 0; i < fieldNames.Length; i++)
                {
                    if (lastValues[i] == null || !lastValues[i].Equals(currentRow[fieldNames[i]]))
                    {
                        areEqual = false;
                        break;
                    }
                }
            }
            catch
            {
            }
            return areEqual;
        }

        /// <summary>
        /// Copies each named field into newRow and returns it. After an exception the row is
        /// returned partly filled.
        /// </summary>
        public static DataRow createRowClone(DataRow sourceRow, DataRow newRow, string[] fieldNames)
        {
            try
            {
                foreach (string field in fieldNames)
                    newRow[field] = sourceRow[field];
            }
            catch
            {
            }
            return newRow;
        }

        /// <summary>
        /// Remembers the values of the row just added, so the next sorted row can be compared with
        /// it.
        /// </summary>
        public static void setLastValues(object[] lastValues, DataRow sourceRow, string[] fieldNames)
        {
            try
            {
                for (int i = 0; i < fieldNames.Length; i++)
                    lastValues[i] = sourceRow[fieldNames[i]];
            }
            catch
            {
            }
        }
        #endregion

        #region Part Navigation Tab

        #region IPartWorkspace Members

        /// <summary>
        /// Binds nav bar items by their Name to the fields and LinkClicked handlers, then adds a
        /// "Details" group that holds the view label and the pending-parts label. Each call
        /// subscribes again and adds another group, while the closing handler removes one
        /// subscription per item. Items with unmatched names are ignored, and their fields stay
        /// null.
        /// </summary>
        public void AddMenuItem()
        {
            #region
            try
            {
                foreach (DevExpress.XtraNavBar.NavBarItem monbi in monbCtrl.Items)
                {
                    switch (monbi.Name)
                    {
                        case "nbiPartRoute":
                            {
                                monbiRoute = monbi;
                                monbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiRoute_LinkClicked);
                                break;
                            }
                        case "nbiPartClose":
                            {
                                monbiClose = monbi;
                                monbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiClose_LinkClicked);
                                break;
                            }
                        case "nbiPartForward":
                            {
                                monbiForward = monbi;
                                monbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiForward_LinkClicked);
                                break;
                            }
                        case "nbiPartShowDetails":
                            {
                                monbiShowDetails = monbi;
                                monbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiShowDetails_LinkClicked);
                                break;
                            }
                        case "nbiSendToPFolderPart":
                            {
                                monbiSendToPFolder = monbi;
                                monbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiSendToPFolder_LinkClicked);
                                break;
                            }
                        case "nbiExpandallP":
                            {
                                monbiExplandAll = monbi;
                                monbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiExplandAll_LinkClicked);
                                break;
                            }
                        case "nbiCollapseP":
                            {
                                monbiCollapseAll = monbi;
                                monbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiCollapseAll_LinkClicked);
                                break;
                            }
                    }
                }
                // A ControlContainer group can host ordinary WinForms controls; its container
                // height is fixed at 60.
                monbgDetail = new DevExpress.XtraNavBar.NavBarGroup();
                this.monbCtrl.Groups.Add(monbgDetail);
                monbgDetail.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
                monbgDetail.Name = "nbgTWDetails";
                monbgDetail.Caption = "Details";
                monbgDetail.Expanded = true;
                monbgDetail.ControlContainer.Height = 60;

                // The labels are stacked vertically: the first starts at 10, and each next one
                // starts 5 below the bottom of the previous one. For a label of height 13, the
                // second label sits at 28.
                int iTop = 10;

                int iControlHeight = 0;
                lblSelectedView = new Label();
                lblSelectedView.Text = "Workspace View: Normal View";
                lblSelectedView.AutoSize = true;
                lblSelectedView.BackColor = Color.Transparent;
                lblSelectedView.Top = iTop;
                lblSelectedView.Left = 5;
                this.monbgDetail.ControlContainer.Controls.Add(this.lblSelectedView);
                iControlHeight = lblSelectedView.Top + lblSelectedView.Height + 5;

                lbTotalPart = new Label();
                // The count is copied into the text once, when the label is created; later changes
                // to iTotalPart must update lbTotalPart.Text separately.
                lbTotalPart.Text = "List of Parts pending: " + iTotalPart;
                lbTotalPart.AutoSize = true;
                lbTotalPart.BackColor = Color.Transparent;
                lbTotalPart.Top = iControlHeight;
                lbTotalPart.Left = 5;
                this.monbgDetail.ControlContainer.Controls.Add(this.lbTotalPart);
                iControlHeight = lbTotalPart.Top + lbTotalPart.Height + 5; 
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "WorkSpace");
                }
                catch { }
            }
            #endregion
        }

        /// <summary>
        /// Forwards the nav bar link to the route menu handler, which uses neither sender nor the
        /// null EventArgs.
        /// </summary>
        private void monbiRoute_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs oEventArgs = null;
                toolStripMenuItem3_Click(sender, oEventArgs);
            }
            catch { }
        }

        private void monbiShowDetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs oEventArgs = null;
                toolStripMenuItem9_Click(sender, oEventArgs);
            }
            catch { }
        }

        /// <summary>
        /// Unlike the other two forwarders, this one has no try-catch, so exceptions from
        /// tsmSendToPFolder_Click reach the caller.
        /// </summary>
        private void monbiSendToPFolder_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            EventArgs oEventArgs = null;
            tsmSendToPFolder_Click(sender, oEventArgs);
        }

        #endregion
        #endregion

        /// <summary>
        /// When a preview form exists, copies its main and sub pages, zoom and inner splitter
        /// distance, together with the nav pane state and the main splitter distance, into fields.
        /// It passes them by ref to CachePrviewPage with the Caching operation for parts. The
        /// preview reference is dropped in finally, so a second call does nothing.
        /// </summary>
        private void CachePreviewPages(ref string sErr)
        {
            try
            {
                if (ofWFPreview != null)
                {
                    Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                    this.sMainPage = ofWFPreview.SelectedPreviewPageMain;
                    this.sSubPage = ofWFPreview.SelectedPreviewPageSub;
                    sNavBarStatus = this.nbcContainer.OptionsNavPane.NavPaneState.ToString();
                    sSpliterDis = spltMain.SplitterDistance.ToString();
                    iWFZoom = ofWFPreview.WFZoom;
                    this.sInternalSpliterDistance = ofWFPreview.SplitterDistance;
                    oDocumentTools.CachePrviewPage(ref sMainPage, ref sSubPage, ref sSpliterDis, ref sNavBarStatus, ref iWFZoom, Shared.Enumerators.ObjectType.PART, Utilities.DocumentTools.PreviewCacheOperation.Caching, ref this.sInternalSpliterDistance, ref sErr);
                }
            }
            catch { }
            finally
            {
                if (ofWFPreview != null)
                    ofWFPreview = null;

            }
        }

        /// <summary>
        /// This event is to Save all the updated setting in database like current view , splitter position and the visibility of WF Pane.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmPartWorkspace_FormClosing(object sender, FormClosingEventArgs e)
        {
            string[] sSQLs = new string[1];
            string[] res = null;
            int iRetVal = -1;
            string sErr = string.Empty;
            try
            {
                // The timer is stopped in its own try, so a failure here cannot skip the caching
                // and saving below.
                oPartTimer.Stop();
            }
            catch { }
            try
            {
                // Caches the preview state before the window state is changed and the nav groups
                // are disposed.
                CachePreviewPages(ref sErr);
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                if (monbgTW != null)
                {
                    monbgTW.Dispose();
                    monbgTW = null;
                }
                // Unhooks the handlers bound in AddMenuItem. All seven item fields must have been
                // set, or this throws and the preview setting below is not saved.
                if (monbgDetail != null)
                {
                    monbiRoute.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiRoute_LinkClicked);
                    monbiForward.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiForward_LinkClicked);
                    monbiClose.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiClose_LinkClicked);
                    monbiShowDetails.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiShowDetails_LinkClicked);
                    monbiExplandAll.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiExplandAll_LinkClicked);
                    monbiCollapseAll.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiCollapseAll_LinkClicked);
                    monbiSendToPFolder.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiSendToPFolder_LinkClicked);
                    monbgDetail.Dispose();
                    monbgDetail = null;
                }

                // Saves the preview flag as an upsert: it updates the user's existing part row, or
                // inserts one with FILE_ID -1. GetDefaultView later reads that -1 as the normal
                // view. Values of iWSPreview other than 0 and 1 save nothing.
                if (iWSPreview == 1)
                {
                    sSQLs[0] = "IF EXISTS( SELECT FILE_ID,IS_WF_PANE  FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Shared.Enumerators.ObjectType.PART + ") UPDATE WS_USER_DEFAULT_VIEWS SET IS_WF_PANE = 1 WHERE LOGIN_NAME = '" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Shared.Enumerators.ObjectType.PART + ""
                               + " ELSE INSERT INTO WS_USER_DEFAULT_VIEWS (LOGIN_NAME,FILE_ID,IS_WF_PANE,TYPE ) "
                               + " VALUES ('" + oTools.CompileSQL(oTools.LoginName) + "'," + (int)-1 + "," + (Int16)1 + "," + (int)Shared.Enumerators.ObjectType.PART + ")";

                    iRetVal = oTools.ExecuteSQL(oTools.Native, sSQLs, ref res, ref sErr);
                    // Only a result of -1 counts as a failure here, while the view methods treat
                    // every result other than 1 as a failure.
                    if (iRetVal == -1)
                    {
                        throw (new Exception(sErr));
                    }
                }
                else if (iWSPreview == 0)
                {
                    sSQLs[0] = "IF EXISTS( SELECT FILE_ID,IS_WF_PANE  FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Shared.Enumerators.ObjectType.PART + ") UPDATE WS_USER_DEFAULT_VIEWS SET IS_WF_PANE = 0 WHERE LOGIN_NAME = '" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Shared.Enumerators.ObjectType.PART + ""
                              + " ELSE INSERT INTO WS_USER_DEFAULT_VIEWS (LOGIN_NAME,FILE_ID,IS_WF_PANE,TYPE ) "
                              + " VALUES ('" + oTools.CompileSQL(oTools.LoginName) + "'," + (int)-1 + "," + (Int16)0 + "," + (int)Shared.Enumerators.ObjectType.PART + ")";

                    iRetVal = oTools.ExecuteSQL(oTools.Native, sSQLs, ref res, ref sErr);
                    if (iRetVal == -1)
                    {
                        throw (new Exception(sErr));
                    }
                }

                // The workflow workspace refresh is reached only when no earlier step in this try
                // has thrown.
                this.oTools.RefreshWorkspace_Event(Shared.Tools.RefreshWS.WorkFlow, 0, 0, 0, false);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmPartWorkspace_FormClosing ", this.Name, "Part");
                }
                catch { }
            }
        }

        /// <summary>
        /// Without shift, opens the part details and returns. With shift, it hit-tests the last
        /// mouse position, makes sure the clicked row is selected, and on a click in the SENT_BY
        /// column shows that user's basic details dialog.
        /// </summary>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            EventArgs oEventArgs = null;
            if (bShift == false)
            {
                try
                {
                    toolStripMenuItem9_Click(sender, oEventArgs);
                    return;
                }
                catch { }
            }
            try
            {
                // oMEA holds mouse event args that are stored outside this method; without them
                // there is no position to hit-test, so the method returns.
                if (oMEA == null) return;
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo;
                DataRow oDataRow = null;
                DevExpress.XtraGrid.Views.Grid.GridView gView = null;
                DevExpress.XtraGrid.Views.Grid.GridView gView3 = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                DevExpress.XtraGrid.Views.Grid.GridView gView2 = sender as DevExpress.XtraGrid.Views.Grid.GridView; DevExpress.XtraGrid.GridControl oGridControl = gView2.GridControl;
                gView = oGridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

                //Check if it is the workspace Grid view. As right now child workspace share the same double click event.
                if (gView3 != gView)
                {
                    return;
                }
                int iCurrentRow;
                // Returns when nothing is selected; int.MinValue is the grid's invalid row handle.
                if (gView.GetSelectedRows() == null || gView.GetSelectedRows().Length < 1 || (iCurrentRow = gView.GetSelectedRows()[0]) == int.MinValue)
                {
                    return;
                }
                System.Drawing.Point oPT = new System.Drawing.Point(oMEA.X, oMEA.Y);
                hitInfo = gvPart.CalcHitInfo(oPT);

                // If the clicked row is not the first selected row, the selection moves to it.
                // With rows 3 and 5 selected, a click on unselected row 7 clears 3 and 5 and
                // selects 7; a click on row 5 keeps the selection and makes 5 current.
                if (hitInfo.RowHandle != iCurrentRow)
                {
                    if (!gView.IsRowSelected(hitInfo.RowHandle))
                    {
                        int[] oSelectedRows = gView.GetSelectedRows();
                        for (int i = 0; i < oSelectedRows.Length; i++)
                        {
                            int iIndex = oSelectedRows[i];
                            gView.UnselectRow(iIndex);
                        }
                    }
                    iCurrentRow = hitInfo.RowHandle;
                    gView.SelectRow(iCurrentRow);
                }


                oDataRow = gView.GetDataRow(iCurrentRow);
                if (oMEA.Clicks >= 1 && oMEA.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    if (bShift == true)
                    {
                        if (hitInfo.Column.FieldName == "SENT_BY")
                        {
                            string sUserName = oDataRow["SENT_BY"].ToString();
                            // An empty sender name returns without showing a dialog and leaves
                            // bShift set.
                            if (sUserName == "") return;
                            Utilities.frmBasicDetails oBasic = new Utilities.frmBasicDetails(ref oTools, sUserName);
                            oBasic.ShowDialog();
                            // bShift is cleared only after the dialog has been shown, so the next
                            // plain double click opens the part details again.
                            bShift = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
