/*
 * Shows part search results in a tree list and a grid, and reloads saved searches and the current
 * user's recently accessed parts. A search result passes through ShowSearchResults, which fills
 * status text, keys the table on PART_ID, adds or removes plant attribute columns through
 * AddPlantAttribute, and binds both views to the same DefaultView. Saved search names are loaded
 * into cboSearches with a padded one-letter tag, and picking one runs ShowSearch, which strips the
 * tag and copies the stored values into the property grids. StartProgress and ThreadProc share
 * oThread to keep the progress bar repainting during long work.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Shared;
using Search;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using LevelManager;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Repository;

using WMsg;
using WSecurity;

using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid.Columns;
using WMstLogics;

namespace PartMaster
{
	#region Class frmPartSearch
	public partial class frmPartSearch : System.Windows.Forms.Form
	{
		#region Neccessary Functions
		private void PositionWindow()
		{
			try
			{
				// The size is fixed here, and the progress bar is centred again afterwards because
				// its place depends on where xtlSR sits.
				this.Width = 900;
				this.Height = 600;
				if (iMDI_ChildMode == 0)
				{
					this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				}
				else
				{
					this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				}
				PositionProgressBar(); 
			}
			catch
			{

			}
		}//end of PositionWindow()
		private void PositionProgressBar()
		{
			try
			{
				// Centres the bar over xtlSR using integer division, e.g. Top 100, Height 400 and
				// bar height 20 give 100 + 200 - 10 = 290.
				this.pbWorkInProgress.Top = Convert.ToInt32(this.xtlSR.Top + (this.xtlSR.Height / 2) - (this.pbWorkInProgress.Height / 2));
				this.pbWorkInProgress.Left = Convert.ToInt32(this.xtlSR.Left + (this.xtlSR.Width / 2) - (this.pbWorkInProgress.Width / 2)); 
			}
			catch
			{

			}
		} 
		#endregion Neccessary Functions

		#region Common Search
		public void ShowSearchResults(DataSet voDs)
		{
			int iCntr = new int();
			int iRowCount = new int();
			int iStatus = new int();
			try
			{
				// A null or tableless dataset is only logged, and the views keep whatever they
				// showed before.
				if (voDs == null)
				{
					try
					{
						this.oTools.ErrorLog("Error", "Dataset was null. so return",  "", this.Name, "PartSearch");
					}
					catch
					{

					}
					return;
				}

				if (voDs.Tables.Count == 0)
				{
					try
					{
						this.oTools.ErrorLog("Error","Table count was Zero. so return" ,  "", this.Name, "PartSearch");
					}
					catch
					{

					}
					return;
				}
				
				// An empty result hides the progress bar before the message box, so the bar does
				// not stay over the results while the message is open.
				if (voDs.Tables[0].Rows.Count == 0)
				{
					pbWorkInProgress.Visible= false;
					MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3206"),713032,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}				

				iRowCount = voDs.Tables[0].Rows.Count ;


				iCntr = 0;
				for (iCntr = 0; iCntr < iRowCount; iCntr++)
				{
					// A non-numeric PART_STATUS throws here and drops to the outer catch, so
					// nothing from this result is bound.
					iStatus = Convert.ToInt32(voDs.Tables[0].Rows[iCntr]["PART_STATUS"].ToString()) ;

					// Only statuses 0 to 3 get display text, and any other value leaves
					// PART_STATUS_DISP as it came.
					switch (iStatus)
					{
						case 0: 
							voDs.Tables[0].Rows[iCntr]["PART_STATUS_DISP"] = "Work In Progress";
							break;

						case 1: 
							voDs.Tables[0].Rows[iCntr]["PART_STATUS_DISP"] = "Approved";
							break;

						case 2: 
							voDs.Tables[0].Rows[iCntr]["PART_STATUS_DISP"] = "Released";
							break;
						
						case 3: 
							voDs.Tables[0].Rows[iCntr]["PART_STATUS_DISP"] = "Obsoleted";
							break;
					}
				}
				
				try
				{
					// Keys the table on PART_ID. If that cannot be set, for instance because
					// PART_ID values repeat, the failure is only logged and binding still goes
					// ahead.
					voDs.Tables[0].PrimaryKey = new DataColumn[] {voDs.Tables[0].Columns["PART_ID"]};
				}
				catch
				{
					try
					{
						this.oTools.ErrorLog("Part Search Issue", "Part Search Issue", "", this.Name, "PartSearch");
					}
					catch
					{

					}
				}

				// Clears the tree list root before the data source changes, so the new table is
				// laid out from the top level.
				xtlSR.RootValue = null;
				// iSearchFlag is a reentrancy guard. It is set while the new data is bound and
				// reset afterwards, also when the binding fails, and a second result arriving
				// during binding is refused with message M_3162.
				if (this.iSearchFlag == 0)
				{
					this.iSearchFlag = 1;
					try
					{
						this.AddPlantAttribute(voDs);

						// Both views share one DefaultView, so filtering or sorting that view
						// shows in the tree list and the grid alike.
						xtlSR.DataSource = voDs.Tables[0].DefaultView;
						grdSR.DataSource = voDs.Tables[0].DefaultView;
						oDsResult = voDs;
					}
					finally
					{
						this.iSearchFlag = 0;
					}

					// oDs gets a separate copy, while oDsResult holds the bound set itself, so
					// later edits to the bound table do not reach oDs.
					this.oDs = voDs.Copy();
				}
				else
				{
					MessageBox.Show (oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3162"),713032,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;

				}
			}
			catch(Exception e)
			{
				try
				{
					this.oTools.ErrorLog(e.ToString(),e.Message,"", this.Name,"PartSearch");
				}
				catch
				{

				}
			}			
		}

		/// <summary>
		/// Reads the visible attribute definitions and, depending on chkIncludePlantAttrib, adds
		/// one column per attribute to both views or removes those columns. Nothing changes unless
		/// the query returns status 1.
		/// </summary>
		private void AddPlantAttribute(DataSet voDs)
		{
			List<TreeListColumn> colCollection = new List<TreeListColumn>();
			List<GridColumn> gridColumnCollection = new List<GridColumn>();

			TreeListColumn column = null;
			GridColumn gridColumn = null;
			string[] sqry = new string[1];
			DataSet dsAttribute = new DataSet();
			string errorMessage = string.Empty;
			int rowCount = 0;
			int iStatus = -1;
			int colCount = -1;
			string sAddColumnFlag = string.Empty;

			sqry[0] = "*, SELECT * FROM ATTRIBUTE_MASTER WHERE VISIBLE=1";

			iStatus = oTools.GetData(oTools.Native, sqry, ref dsAttribute, ref errorMessage);

			// Commits pending row changes, such as the status text written by ShowSearchResults,
			// before the views are rebuilt.
			voDs.AcceptChanges();

			if (iStatus == 1)
			{
				if (chkIncludePlantAttrib.Checked)
				{
					if (dsAttribute != null)
					{
						if (dsAttribute.Tables.Count > 0)
						{
							if (dsAttribute.Tables[0].Rows.Count > 0)
							{
								// New columns go after the existing visible ones, e.g. 10 visible
								// columns and 3 attributes give indices 10, 11 and 12.
								rowCount = xtlSR.VisibleColumns.Count;
								for (int rCount = 0; rCount < dsAttribute.Tables[0].Rows.Count; rCount++)
								{
									column = new TreeListColumn();
									column.Caption = dsAttribute.Tables[0].Rows[rCount]["ATTRIBUTE_LABEL"].ToString();
									// The trimmed ATTRIBUTE_NAME is the field name, so a column
									// shows data only when the result table has a column of that
									// name.
									column.FieldName = dsAttribute.Tables[0].Rows[rCount]["ATTRIBUTE_NAME"].ToString().Trim();
									column.Name = ("tlcPlntAttrib_" + dsAttribute.Tables[0].Rows[rCount]["ATTRIBUTE_NAME"].ToString().Trim());
									column.OptionsColumn.AllowEdit = false;
									column.OptionsColumn.FixedWidth = true;
									column.BestFit();
									column.VisibleIndex = rowCount;
									colCollection.Add(column);

									gridColumn = new GridColumn();
									gridColumn.Caption = dsAttribute.Tables[0].Rows[rCount]["ATTRIBUTE_LABEL"].ToString();
									gridColumn.FieldName = dsAttribute.Tables[0].Rows[rCount]["ATTRIBUTE_NAME"].ToString().Trim();
									gridColumn.Name = ("gcPlntAttrib_" + dsAttribute.Tables[0].Rows[rCount]["ATTRIBUTE_NAME"].ToString().Trim());
									gridColumn.OptionsColumn.AllowEdit = false;
									gridColumn.OptionsColumn.FixedWidth = true;
									gridColumn.BestFit();
									gridColumn.VisibleIndex = rowCount;
									gridColumnCollection.Add(gridColumn);
									rowCount++;
								}

								if (colCollection.Count > 0)
								{ 
									TreeListColumn[] col = colCollection.ToArray();

									TreeListColumn oldcol = null;
									// Any tree list column that already has the same name is
									// removed first, so a repeated search replaces the attribute
									// columns instead of adding them twice.
									foreach (TreeListColumn item in col)
									{
										oldcol = null;
										oldcol = xtlSR.Columns.ColumnByName(item.Name);

										if (oldcol != null)
										{
											xtlSR.Columns.Remove(oldcol);
											colCollection.Remove(oldcol);
										}
									}

									xtlSR.BeginUpdate();
									xtlSR.Columns.AddRange(col);
									xtlSR.EndUpdate();
								}

								if (gridColumnCollection.Count > 0)
								{
									GridColumn[] col = gridColumnCollection.ToArray();

									GridColumn oldcol = null;
									foreach (GridColumn item in col)
									{
										oldcol = null;
										oldcol = this.gridViewSR.Columns.ColumnByName(item.Name);

										if (oldcol != null)
										{
											this.gridViewSR.Columns.Remove(oldcol);
											gridColumnCollection.Remove(item);
										}
									}

									gridViewSR.BeginUpdate();
									gridViewSR.Columns.AddRange(col);
									gridViewSR.EndUpdate();
								}
							}		
						}						
					}
				}
				else
				{
					// With the box unchecked, columns are found by field name rather than by the
					// prefixed name, and each match is removed from both views.
					if (dsAttribute != null && dsAttribute.Tables.Count > 0 && dsAttribute.Tables[0].Rows.Count > 0)
					{
						gridColumn = null;
						column = null;
						for (int atrCount = 0; atrCount < dsAttribute.Tables[0].Rows.Count; atrCount++)
						{
							gridColumn = this.gridViewSR.Columns.ColumnByFieldName(dsAttribute.Tables[0].Rows[atrCount]["ATTRIBUTE_NAME"].ToString().Trim());

							if (gridColumn != null)
							{
								this.gridViewSR.Columns.Remove(gridColumn);
							}

							column = this.xtlSR.Columns.ColumnByFieldName(dsAttribute.Tables[0].Rows[atrCount]["ATTRIBUTE_NAME"].ToString().Trim());

							if (column != null)
							{
								this.xtlSR.Columns.Remove(column);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads the saved search named in cboSearches into oDsLocal and oDsCustomProperties, then
		/// refreshes the two property grids. An empty name only clears the UI and leaves iRetVal at
		/// -1, which skips the refresh.
		/// </summary>
		private void ShowSearch()
		{
			int iString = 0;
			int iRetVal = -1;
			int iItem = 0;
			string sSearch = "";
			string sELementName = "";
			string sELementValue = "";
			string sSearchName = "";
			string sTemp = string.Empty;
			string sSearchName1 = string.Empty;
			string sTemp1 = string.Empty;
			bool bRefreshGrids = true;

			DataSet oDsValues = new DataSet();
			DataSet oDsCustValues = new DataSet();
			CommomSearch oSaveSearch = new CommomSearch(ref oTools);
			LevelTools oLevelTool = new LevelTools(ref oTools);

			oTools.Msg("Reading Searches");
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				sSearchName = cboSearches.Text.ToString().Trim();
				if(sSearchName.Equals(""))
				{
					ClearUI();
				}
				else
				{
					// Names carry the padding and the tag added in FillSavedSearchDetails. For
					// example, "Pumps" plus 1000 spaces plus "M" has length 1006 and ends in M, so
					// iItem is 0. Substring(0, 1004) leaves "Pumps" plus 999 spaces, and Trim
					// gives "Pumps".
					iItem = ((sSearchName[sSearchName.Length - 1]).ToString().Equals("M")) ? 0 : 1;
					sSearchName = sSearchName.Substring(0, sSearchName.Length - 2).ToString().Trim();
					iRetVal = oSaveSearch.Open_SaveSearch(sSearchName, iItem, 2, ref oDsValues, ref oDsCustValues, ref sSearch);
				}
				if (iRetVal == -1)
				{
					bRefreshGrids = false;
				}
				if (iRetVal > 0)
				{
					// The UI is cleared only when the saved search or the custom property table
					// has rows, so an empty saved search keeps the values already entered.
					if ((oDsValues.Tables[0].Rows.Count > 0) || (oDsCustomProperties.Tables[0].Rows.Count > 0))
					ClearUI();
					
					foreach (DataRow oValuesRow in oDsLocal.Tables[0].Rows)
					{
						foreach (DataRow sValuesRow in oDsValues.Tables[0].Rows)
						{
							// Fields are matched to SEARCH_LOCATION without regard to case or
							// outer spaces, and every match copies its value.
							if (oValuesRow["FIELD"].ToString().Trim().ToUpper().Equals(sValuesRow["SEARCH_LOCATION"].ToString().Trim().ToUpper()))
							{
								if (oValuesRow["FIELD"].ToString().Trim().ToUpper().Equals("GENO_KEY"))
								{
									// A genealogy value is copied only when Get_Genealogy_Key
									// returns 1, and that same call sets iGeno, which the custom
									// property list below depends on.
									if (oLevelTool.Get_Genealogy_Key(Enumerators.Objects.Part, ref this.iGeno, sValuesRow["SEARCH_VALUE"].ToString(), ref sSearch) == 1)
									{
										oValuesRow["VALUE"] = sValuesRow["SEARCH_VALUE"].ToString();
									}
								}
								else
								{
									oValuesRow["VALUE"] = sValuesRow["SEARCH_VALUE"].ToString();
								}
							}
							else
							{
								continue;
							}
						}

					}
					
					oDsLocal.AcceptChanges();

					// The custom property list is loaded for iGeno only when the genealogy field
					// ended up holding a value. This has to happen before the custom values are
					// applied, because they are matched against oDsCustomProperties.
					foreach (DataRow oItemRow in oDsLocal.Tables[0].Rows)
					{
						if(oItemRow["FIELD"].ToString().Trim().ToUpper().Equals("GENO_KEY"))
						{
							if (!oItemRow["VALUE"].ToString().Trim().Equals(""))
							{
								ShowCustomPropertyList(iGeno);
							}
						}
					}

					if((oDsCustValues.Tables[0].Rows.Count > 0) && (oDsCustomProperties.Tables[0].Rows.Count >0))
					{

						foreach (DataRow oCustomRow in oDsCustomProperties.Tables[0].Rows)
						{
							foreach (DataRow sCustomRow in oDsCustValues.Tables[0].Rows)
							{
								// SEARCH_LOCATION holds CHAR_ID and CLASS_ID joined by a hyphen,
								// e.g. "12-4" matches CHAR_ID 12 and CLASS_ID 4. A location with
								// no hyphen makes Substring throw, and the catch below ends the
								// loading there.
								iString = sCustomRow["SEARCH_LOCATION"].ToString().IndexOf("-");
								sELementName = sCustomRow["SEARCH_LOCATION"].ToString().Substring(0, iString);
								sELementValue = sCustomRow["SEARCH_LOCATION"].ToString().Substring(iString + 1);

								if ((Convert.ToInt32(oCustomRow["CHAR_ID"].ToString()) == Convert.ToInt32(sELementName)) && (Convert.ToInt32(oCustomRow["CLASS_ID"].ToString()) == Convert.ToInt32(sELementValue)))
								{
									oCustomRow["CHAR_VALUE"] = sCustomRow["SEARCH_VALUE"].ToString();
								}
								else
								{
									continue;
								}
							}
						}
					}
				}
			}
			catch
			{
			}
			
			// Refresh runs even after a caught exception when iRetVal was positive, so the grids
			// show whatever values were copied before the failure.
			if (bRefreshGrids)
			{
				grdWrenchProperty.RefreshDataSource();
				grdWrenchProperty.Refresh();

				this.grdCustProperty.RefreshDataSource();
				this.grdCustProperty.Refresh();
			}

			oTools.Msg(); 
			System.Windows.Forms.Cursor.Current = Cursors.Default;
	
		}

		/// <summary>
		/// Loads the parts in RECENT_PART_ACCESS_LIST for the current login and binds them to both
		/// views. The views and oDsResult change only when at least one row comes back.
		/// </summary>
		private void FillSavedSearchData()
		{
			int iStatus = -1;
			string[] sqry = new String[1];
			string errorMessage = string.Empty;
			string sTopRec = string.Empty;
			string sBOMColumn = string.Empty;
			string sBOMTable = string.Empty;

			try
			{
				oDsSavedSearchresult = new DataSet();

				// A positive row limit becomes the TOP clause, e.g. 250 gives " TOP 250 ", while 0
				// falls back to 1000.
				if (nudMaxRecords.Value > 0)
				{
					sTopRec = " TOP " + Convert.ToInt32(nudMaxRecords.Value) + " ";
				}
				else
				{ // Default Max Records
					sTopRec = " TOP  1000 ";
				}

				// The PROCESS_EXISTS column and its OUTER APPLY are added together, so one is
				// never present without the other.
				if (this.oTools.IntegrateProcessStructure == 1)
				{
					// Check Process Flag, and show it in the grid if Process flag is On
					sBOMColumn = "(CASE ISNULL(PH.PART_ID,0) WHEN 0  THEN 'No' ELSE 'Yes' END) AS PROCESS_EXISTS,";
					sBOMTable = " OUTER APPLY (SELECT PART_ID FROM PROCESS_HEADER WHERE PART_ID=PART_MASTER .PART_ID) PH ";
				}

				// Status and flag display texts are worked out in SQL here rather than in code as
				// in ShowSearchResults. OVA.* brings in the attribute value columns that
				// AddPlantAttribute's field names can bind to. Quotes in the login name are
				// doubled before it is placed in the string.
				sqry[0] = "*," +
						"SELECT  DISTINCT " + sTopRec +
						"" + sBOMColumn + "" +
						// Show Part Image
						" 1 AS PART_IMAGE," +
						// Show Link to Reference Documents, If atleast one document is linked
						"CASE WHEN(SELECT TOP 1 PART_DOCUMENTS.IDOC_ID FROM PART_DOCUMENTS WHERE PART_DOCUMENTS.PART_ID =PART_MASTER.PART_ID)>0 THEN 1 ELSE 0 END AS " +
						"LINK_REFER, " +
						// Show Link to Attached Document
						"CASE WHEN(SELECT TOP 1 P1.IDOC_ID FROM PART_DOCUMENTS P1 WHERE P1.LINK_TYPE=0 AND P1.PART_ID =PART_MASTER.PART_ID)>0 THEN 1 ELSE 0 END AS " +
						"LINK_DOC, " +
						// Show Link to Reference Document
						"CASE WHEN (SELECT TOP 1 P2.IDOC_ID FROM PART_DOCUMENTS P2 WHERE P2.LINK_TYPE=1 AND P2.PART_ID =PART_MASTER.PART_ID)>0 THEN 1 ELSE 0 END AS " +
						"REFER_DOC, " +
						"PART_MASTER.PART_ID,PART_MASTER.PART_NO, PART_MASTER.PART_DESC,  " +
						"(CASE ISNULL(BH.PARENT_PART_ID,0) WHEN 0  THEN 'No' ELSE 'Yes' END) AS BOM_EXISTS, " +
						"PART_MASTER.PART_LONG_DESC,PART_MASTER.GENO_KEY,GENEALOGY.GENEALOGY_STRING,  " +
						"PART_MASTER.REV_SERIES_ID,REV_SERIES_HDR_MST.DESCR as REV_SERIES ," +
						"PART_MASTER.INT_REV_NO,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO AS USER_REV_NO,PART_MASTER.UOM_CODE,UOM_MSTR.UOM, " +
						"PART_MASTER.SOURCE_ID ,SOURCE_MASTER.SOURCE_CODE, SOURCE_MASTER.SOURCE_NAME , " +
						"PART_MASTER.PART_TYPE_ID,PART_TYPE_MASTER.PART_TYPE_CODE , " +
						"PART_MASTER.PART_STATUS,PLM.PLANT_ID,PLM.PLANT_CODE,PLM.PLANT_DESC,PART_MASTER.SHAPE_ID,  " +
						"(SELECT CASE PART_MASTER.PART_STATUS WHEN '0' THEN 'Work In Progress' WHEN '1' THEN  'Approved' WHEN '2' " +
						"THEN  'Released' WHEN '3' THEN  'Obsoleted' ELSE 'Work In Progress' END) AS PART_STATUS_DISP,  " +
						"PART_MASTER.IS_UNDER_REV,PART_MASTER.IS_DESIGN_DRIVEN,PART_MASTER.IS_ASSEMBLY_DRIVEN, " +
						"PART_MASTER.IS_CONFIGURABLE,PART_MASTER.IS_APPROVAL_REQD,PART_MASTER.IS_CIR_REF_REQD, " +
						"PART_MASTER.IS_ASSEMBLY, PART_MASTER.IS_WF_REQD , " +
						"(SELECT CASE PART_MASTER.IS_UNDER_REV WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_UNDER_REV_DISP, " +
						"(SELECT CASE PART_MASTER.IS_DESIGN_DRIVEN WHEN '1' THEN 'Yes' ELSE 'No' END) AS " +
						"IS_DESIGN_DRIVEN_DISP, " +
						"(SELECT CASE PART_MASTER.IS_ASSEMBLY_DRIVEN WHEN '1' THEN 'Yes' ELSE 'No' END) AS" +
						" IS_ASSEMBLY_DRIVEN_DISP, " +
						"(SELECT CASE PART_MASTER.IS_CONFIGURABLE WHEN '1' THEN 'Yes' ELSE 'No' END) AS " +
						"IS_CONFIGURABLE_DISP, " +
						"(SELECT CASE PART_MASTER.IS_APPROVAL_REQD WHEN '1' THEN 'Yes' ELSE 'No' END) AS " +
						"IS_APPROVAL_REQD_DISP, " +
						"(SELECT CASE PART_MASTER.IS_CIR_REF_REQD WHEN '1' THEN 'Yes' ELSE 'No' END) AS" +
						" IS_CIR_REF_REQD_DISP, " +
						"(SELECT CASE PART_MASTER.IS_ASSEMBLY WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_ASSEMBLY_DISP, " +
						"(SELECT CASE PART_MASTER.IS_WF_REQD WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_WF_REQD_DISP, " +
						"PART_MASTER.WORK_FLOW_TEAM_ID,WF_TEAM_MST.WF_TEAM_NAME,PART_MASTER.OLD_PART_NO," +
						"PART_MASTER.HAS_DOCUMENTS , " +
						"PART_MASTER.COMMENT_ON_CURRENT_STATUS,PART_MASTER.END_OF_LIFE, " +
						"PART_MASTER.CREATED_BY,PART_MASTER.CREATED_ON , " +
						"PART_MASTER.LAST_EDITED_BY,PART_MASTER.LAST_EDITED_ON, " +
						"PART_MASTER.APPROVED_BY, PART_MASTER.APPROVED_ON , " +
						"PART_MASTER.REJECTED_BY, PART_MASTER.REJECTED_ON,PART_MASTER.RELEASED_BY,PART_MASTER.RELEASED_ON , " +
						"PART_MASTER.REVISED_BY,PART_MASTER.REVISED_ON,PART_MASTER.OBSOLETED_BY,PART_MASTER.OBSOLETED_ON , " +
						"PART_MASTER.REVOKED_BY,PART_MASTER.REVOKED_ON,PART_MASTER.SRV_ID,PART_MASTER.PART_ORIGIN, " +
						"PART_MASTER.CLBTR_PART_NO,PART_MASTER.MANUFACTURER_PART_NO, PART_MASTER.COST,PART_MASTER.IMAGE_ID, " +
						"PART_MASTER.DIM_VALUE_1,PART_MASTER.DIM_VALUE_2,PART_MASTER.DIM_VALUE_3,PART_MASTER.DIM_VALUE_4," +
						"PART_MASTER.DIM_VALUE_5,PART_MASTER.DIM_VALUE_6,PART_MASTER.DIM_VALUE_7,PART_MASTER.DIM_VALUE_8," +
						"PART_MASTER.DIM_VALUE_9 ,  " +
						"SHAPE_MASTER.SHAPE_CODE,SHAPE_MASTER.SHAPE_DESC,SHAPE_MASTER.DIMENSION1," +
						"SHAPE_MASTER.DIMENSION2,SHAPE_MASTER.DIMENSION3,SHAPE_MASTER.DIMENSION4,SHAPE_MASTER.DIMENSION5," +
						"SHAPE_MASTER.DIMENSION6,SHAPE_MASTER.DIMENSION7,SHAPE_MASTER.DIMENSION8,SHAPE_MASTER.DIMENSION9 , " +
						"SHAPE_MASTER.CONSTANT1,SHAPE_MASTER.CONSTANT2,SHAPE_MASTER.CONSTANT3,SHAPE_MASTER.CONSTANT4," +
						"SHAPE_MASTER.CONSTANT5,SHAPE_MASTER.CONSTANT6,SHAPE_MASTER.CONSTANT7,SHAPE_MASTER.CONSTANT8," +
						"SHAPE_MASTER.CONSTANT9,SHAPE_MASTER.FORMULA, PART_SOURCE_VENDOR_DETAILS.VENDOR_REMARKS," +
						"SHAPE_MASTER.UOM_CODE AS SHAPE_UOM_CODE, PART_MASTER.UNIT_WEIGHT,  " +
						"(SELECT CASE PART_MASTER.ERP_STATUS WHEN '0' THEN 'Created in Wrench' WHEN '1' THEN 'Available in Wrench' " +
						"WHEN '2' THEN 'Available in Interface Tables' " +
						"ELSE 'Data Error' END) AS ERP_STATUS, ERP_STATUS AS ERP_STATUS_CODE, PART_MASTER.WEIGHT_UOM ,OVA.* " +
						"FROM PART_MASTER   " +
						"" + sBOMTable + "" +
						"   OUTER APPLY (SELECT PARENT_PART_ID FROM BOM_HDR  WHERE PARENT_PART_ID=PART_MASTER .PART_ID) BH  " +
						"LEFT OUTER JOIN SHAPE_MASTER  " +
						"ON SHAPE_MASTER.SHAPE_ID=PART_MASTER.SHAPE_ID  " +
						"LEFT OUTER JOIN PLANT_OBJECTS PO ON PART_MASTER.PART_ID = PO.OBJECT_ID  " +
						"LEFT OUTER JOIN PLANT_MASTER PLM ON PO.PLANT_ID = PLM.PLANT_ID  " +
						"LEFT OUTER JOIN SOURCE_MASTER  " +
						"ON SOURCE_MASTER.SOURCE_ID=PART_MASTER.SOURCE_ID  " +
						"LEFT OUTER JOIN REV_SERIES_DTL_MSTR   " +
						"ON REV_SERIES_DTL_MSTR.REV_SERIES_ID=PART_MASTER.REV_SERIES_ID and " +
						"REV_SERIES_DTL_MSTR.INTERNAL_REV_NO=PART_MASTER.INT_REV_NO_INDEX  " +
						"LEFT OUTER JOIN PART_TYPE_MASTER  " +
						"ON PART_TYPE_MASTER.PART_TYPE_ID=PART_MASTER.PART_TYPE_ID  " +
						"LEFT OUTER JOIN UOM_MSTR  " +
						"ON UOM_MSTR.UOM_CODE=PART_MASTER.UOM_CODE  " +
						"LEFT OUTER JOIN REV_SERIES_HDR_MST  " +
						"ON REV_SERIES_HDR_MST.REV_SERIES_ID=PART_MASTER.REV_SERIES_ID   " +
						"LEFT OUTER JOIN WF_TEAM_MST  " +
						"ON WF_TEAM_MST.WF_TEAM_ID=PART_MASTER.WORK_FLOW_TEAM_ID   " +
						"LEFT OUTER JOIN GENEALOGY ON PART_MASTER.GENO_KEY = GENEALOGY.GENO_KEY  " +
						"INNER JOIN RECENT_PART_ACCESS_LIST ON RECENT_PART_ACCESS_LIST.PART_ID=PART_MASTER.PART_ID AND " +
						"LOGIN_NAME = '" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "' " +
						"LEFT OUTER JOIN PART_SOURCE_VENDOR_DETAILS ON PART_SOURCE_VENDOR_DETAILS.PART_ID=PART_MASTER.PART_ID " +
						"LEFT OUTER JOIN VENDOR_HDR_MST ON  VENDOR_HDR_MST.VENDOR_CODE=PART_SOURCE_VENDOR_DETAILS.VENDOR_CODE " +
						"LEFT JOIN OBJECT_ATTRIBUTE_VALUES OVA  on OVA.OBJECT_ID=PART_MASTER.PART_ID AND " +
						"PART_MASTER.INT_REV_NO=OVA.OBJECT_REV_NO AND OVA.PLANT_ID=PO.PLANT_ID AND OVA.OBJECT_TYPE=2 ";

				// Binding depends on the dataset contents, not on iStatus.
				iStatus = this.oTools.GetData(this.oTools.Native, sqry, ref oDsSavedSearchresult, ref errorMessage);
				if (oDsSavedSearchresult != null && oDsSavedSearchresult.Tables.Count > 0)
				{
					if (oDsSavedSearchresult.Tables[0].Rows.Count > 0)
					{
						xtlSR.RootValue = null;
						// The grid is bound to the table while the tree list uses its DefaultView,
						// unlike ShowSearchResults, which binds both to the view.
						grdSR.DataSource = oDsSavedSearchresult.Tables[0];
						xtlSR.DataSource = oDsSavedSearchresult.Tables[0].DefaultView;
						grdSR.Refresh();
						xtlSR.Refresh();
						oDsResult = oDsSavedSearchresult;
						this.lblMessage.Text = oDsSavedSearchresult.Tables[0].Rows.Count + "  Part(s) which found in last search";
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Rebuilds the cboSearches list from the saved searches of type 2. Rows from the first
		/// returned table are tagged "M", and rows from the second are tagged "C". The tag sits
		/// after 1000 spaces of padding, which ShowSearch relies on to read the tag and strip it.
		/// The list stays empty unless status 1 is returned.
		/// </summary>
		private void FillSavedSearchDetails()
		{
			int iStatus = -1;
			int iCntr = 0;
			int iRowCount = 0;
			string sUserLogin = "";
			DataSet oMergedDataSet = new DataSet();
			DataSet oDsSearch = new DataSet();
			try
			{
				cboSearches.Items.Clear();
				CommomSearch oSearch = new CommomSearch(ref this.oTools);
				iStatus = oSearch.Get_Saved_Searches(2, ref oDsSearch, ref sUserLogin);
				if (iStatus == 1)
				{
					oMergedDataSet.Tables.Add("MergedTable");
					oMergedDataSet.Tables["MergedTable"].Columns.Add("SearchName", typeof(string));
					iRowCount = oDsSearch.Tables[0].Rows.Count;
					for (iCntr = 0; iCntr < iRowCount; iCntr++)
					{
						DataRow oRow = oMergedDataSet.Tables[0].NewRow();
						oRow["SearchName"] = oDsSearch.Tables[0].Rows[iCntr]["SEARCH_NAME"].ToString() + oTools.GetString(" ", 1000) + "M";
						oMergedDataSet.Tables[0].Rows.Add(oRow);
					}
					iRowCount = oDsSearch.Tables[1].Rows.Count;
					for (iCntr = 0; iCntr < iRowCount; iCntr++)
					{
						DataRow oRow = oMergedDataSet.Tables[0].NewRow();
						oRow["SearchName"] = oDsSearch.Tables[1].Rows[iCntr]["SEARCH_NAME"].ToString() + oTools.GetString(" ", 1000) + "C";
						oMergedDataSet.Tables[0].Rows.Add(oRow);
					}
					foreach (DataRow oItemRow in oMergedDataSet.Tables[0].Rows)
					{
						cboSearches.Items.Add(oItemRow["SearchName"].ToString());
					}
				}
			}
			catch
			{
			}
		}

		private void ThreadProc()
		{
			// This runs until the thread is aborted by StartProgress. The sleep keeps repainting
			// at about 20 times a second. The repaint runs on the form's thread (painting from this
			// background thread crashes the drawing library).
			while (true)
			{
				// Exceptions from the repaint are swallowed so the loop keeps going. An abort
				// still ends the loop, because the runtime raises ThreadAbortException again when
				// the catch finishes.
				try
				{
					if(pbWorkInProgress.Visible)
					{
						pbWorkInProgress.BeginInvoke(new MethodInvoker(pbWorkInProgress.Refresh));
					}
					Thread.Sleep(50);
				}

				catch
				{

				}
			}

		}

		/// <summary>
		/// Setting true shows the bar and starts the repaint thread only if none is alive. Setting
		/// false hides the bar only when a live thread is there to abort.
		/// </summary>
		private bool StartProgress
		{
			set
			{
				if (value == true)
				{
					// The form is repainted first, so the bar is drawn over a fully painted form.
					this.Refresh();
					this.pbWorkInProgress.Visible = true;

					pbWorkInProgress.BringToFront();
					this.pbWorkInProgress.Refresh();

					if (oThread != null && oThread.IsAlive )
					{
					}
					else
					{
						oThread = new Thread(new ThreadStart(ThreadProc));
						// A background thread does not keep the process running if the form closes
						// while it is still looping.
						oThread.IsBackground = true;
						oThread.Start();
					}
				}
				else
				{
					if (oThread != null && oThread.IsAlive)
					{
						oThread.Abort();
						oThread = null;
						this.pbWorkInProgress.Visible = false;
						pbWorkInProgress.SendToBack();
						this.pbWorkInProgress.Refresh();
					}
				}
			} 
		}
		#endregion Common Search
		//---------------------------------------------------------------------------------
		//---------------------------------------------------------------------------------

		#region ToolBarCommandEvents
		private void tsbtnSearch_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The stop button appears before the search starts, so it is already available
				// while SearchParts runs.
				tsbtnStopSearch.Visible = true;
				// This reads the first selected row of the focused property view, and throws if
				// nothing is selected. When that row's field column is PART_NO and the autofill box
				// is shown, the autofill text is written into its value column before searching.
				DataRow foundRow = ((DevExpress.XtraGrid.Views.Grid.GridView)grdWrenchProperty.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Grid.GridView)grdWrenchProperty.FocusedView).GetSelectedRows()[0]);

				if ("PART_NO".Equals(foundRow[1]) && txtPartNoAutofill.Visible)
				{
					foundRow[2] = txtPartNoAutofill.Text;
					// AcceptChanges marks the written autofill value as unchanged before
					// SearchParts reads the rows.
					foundRow.AcceptChanges();
					string sText = foundRow[2].ToString();
				}

				this.SearchParts();
			}
			catch (Exception ex)
			{
				try
				{
					this.oTools.ErrorLog(ex.ToString(),ex.Message,"", this.Name,"PartSearch");
				}
				catch
				{
				}
			}
		}

		private void chkShowCustomView_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Only one of the two result views is visible at a time, and the shown one is
				// brought to the front.
				if(this.chkShowCustomView.Checked)
				{
					grdSR.Visible = true;
					xtlSR.Visible = false;
					grdSR.BringToFront();
				}
				else
				{
					grdSR.Visible = false;
					xtlSR.Visible = true;
					xtlSR.BringToFront();
					// Going back to the tree list re-enables the select button, but only when that
					// button is shown.
					if (btnSelect.Visible)
					{
						btnSelect.Enabled = true;
					}
				}
			}
			catch
			{

			}
		}

		private void btnSelect_Click(object sender, System.EventArgs e)
		{
			try 
			{this.SelectParts();
			}
			catch(Exception ex) 
			{
				try
				{
					this.oTools.ErrorLog(ex.ToString(),ex.Message,"", this.Name,"PartMaster");
				}
				catch
				{

				}

				// Failures in SelectParts are logged under the PartMaster module and also shown to
				// the user.
				MessageBox.Show (ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
		}

		private void tsbtnSaveSearch_Click(object sender, EventArgs e)
		{
			try
			{
				// Focus moves through the results, custom and property grids, so it ends on the
				// property grid before the dialog opens.
				grdSR.Focus();
				grdCustProperty.Focus();
				grdWrenchProperty.Focus();

				ShowOpenSaveSearch(0, 2);
				// The combo list is rebuilt after the dialog, so its entries match the searches
				// stored at that point.
				FillSavedSearchDetails();
			}
			catch
			{

			}
		}

		private void tsbtnClear_Click(object sender, EventArgs e)
		{
			try
			{
				// Clearing the selection comes first. The genealogy and personal folder state is
				// then reset, and -1 marks that no folder is chosen.
				cboSearches.SelectedIndex = -1;

				this.sGenealogyString  = string.Empty;
				this.sDocPersonalFolder = string.Empty;
				this.iPersonalFolderId = -1;
				// PostEditor commits any value still open in the property grid's editor before
				// ClearUI runs.
				this.grdWrenchProperty.MainView.PostEditor();
				this.ClearUI();
				this.txtPartNoAutofill.Text = "";
				this.Validate();
			}
			catch
			{

			}
		}

		private void tsbtnStopSearch_Click(object sender, EventArgs e)
		{
			ManageSearch();
		}
		#endregion ToolBarCommandEvents

		private void cboSearches_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Each selection change reloads through ShowSearch, which clears the UI when the combo
			// text is empty.
			this.ShowSearch();
		}
	}
	#endregion Class frmPartSearch
}
