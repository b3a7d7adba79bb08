/*
 * Prepares the part-property grid for display and picks the in-cell editor for the focused
 * property row. The methods work on the form's shared property table, oDsPartpropCommon, where
 * each row describes one field in a view. FillCustomProperties and FillAttributeProperties add,
 * relabel or remove the rows that come from oDsCustom (IS_CUSTOM=1) and oDsAttribute
 * (IS_CUSTOM=2). PropertiesShowBasedOnGroupCaption marks mandatory rows with a '*' and prefixes
 * each group caption with a letter, and LocaliseItems hides some flag rows in oDsDefaultProperties
 * according to an optional XML file. When the grid's focused row changes, SelectEditor points the
 * DEFAULT_VALUE column's single editor at the one that suits that row.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using WBizLogics;
using DevExpress.XtraRichEdit.Fields.Expression;



#endregion

namespace PartMaster
{
    public partial class frmPartMaster : Form
    {
        #region Declaration

        /// <summary>
        /// Works on the rows of oDsPartpropCommon for the given view and the form's iViewType. It
        /// finds their distinct group captions, numbers them A, B, C and so on, and rewrites each
        /// matching row's GROUP_DESCRIPTION as "&lt;letter&gt;.&lt;caption&gt;". Mandatory rows
        /// also get a trailing '*' on FIELD_DESCRIPTION. Any exception is logged and swallowed, so
        /// a failure can leave the table partly relabelled.
        /// </summary>
        private void PropertiesShowBasedOnGroupCaption(int iSelectedView)
        {
            DataSet dsData = null;
            DataTable hashTName = null;
            DataRow[] dataCollection = null;
            int iTabGroupNumber = 0;
            string sValue = string.Empty;
            string rsErr = string.Empty;
            try
            {
                DataRow[] ArraySelectRows;
                // The filter values are integers joined straight into the expression, so no
                // quoting is needed here.
                ArraySelectRows = oDsPartpropCommon.Tables[0].Select("VIEW_ID=" + iSelectedView + " AND VIEW_TYPE=" + iViewType);
                if ((ArraySelectRows != null) && (ArraySelectRows.Length > 0))
                {
                    dsData = new DataSet();
                    // The selected rows are merged into a separate DataSet, so sorting and taking
                    // distinct values below works on this working table rather than on the view of
                    // oDsPartpropCommon.
                    dsData.Merge(ArraySelectRows);
                    // Only views other than the basic view are ordered by SL_NO. The basic view
                    // keeps the order in which the rows were selected, and that order decides
                    // which group gets which letter.
                    if (iSelectedView != this.iBasicViewID)
                    {
                        dsData.Tables[0].DefaultView.Sort = "SL_NO";
                    }
                }

                if ((dsData != null) && (dsData.Tables.Count > 0) && dsData.Tables[0].Rows.Count > 0)
                {
                    hashTName = new DataTable();

                    // Distinct GROUP_DESCRIPTION values, taken in the view's order. Each distinct
                    // value becomes one letter, so three groups get A, B and C.
                    hashTName = dsData.Tables[0].DefaultView.ToTable(true, "GROUP_DESCRIPTION");
                }
                if ((hashTName != null) && (hashTName.Rows.Count > 0))
                {

                    foreach (DataRow oDataRow in hashTName.Rows)
                    {
                        // The counter starts at 1 for the first group, so the first group is
                        // lettered 'A'.
                        iTabGroupNumber++;
                        ConvertValuetoString(iTabGroupNumber, ref sValue, ref rsErr);

                        // Single quotes in the caption are doubled so that a caption such as
                        // O'Ring is still a valid string literal in the filter expression.
                        dataCollection = oDsPartpropCommon.Tables[0].Select("GROUP_DESCRIPTION ='" + oDataRow["GROUP_DESCRIPTION"].ToString().Replace("'", "''") + "'" + "AND VIEW_ID=" + iSelectedView + " AND VIEW_TYPE=" + iViewType);

                        foreach (DataRow FieldDataRow in dataCollection)
                        {

                            // Only mandatory rows whose description has no '*' yet are changed.
                            // That keeps a second call from turning "Weight*" into "Weight**".
                            if (!FieldDataRow["FIELD_DESCRIPTION"].ToString().EndsWith("*") && FieldDataRow["IS_MANDATORY"].ToString().Equals("1"))
                            {
                                // An empty description is first filled from the source definition:
                                // CHAR_NAME from oDsCustom for IS_CUSTOM=1, or ATTRIBUTE_LABEL
                                // from oDsAttribute for IS_CUSTOM=2. If no definition matches, the
                                // description stays empty and becomes just "*".
                                if (FieldDataRow["FIELD_DESCRIPTION"].ToString().Equals(string.Empty))
                                {
                                    if (FieldDataRow["IS_CUSTOM"].ToString().Equals("1"))
                                    {
                                        if (oDsCustom.Tables[0].Select("FIELD_NAME = '" + FieldDataRow["FIELD_NAME"].ToString() + "'").Length > 0)
                                        {
                                            FieldDataRow["FIELD_DESCRIPTION"] = oDsCustom.Tables[0].Select("FIELD_NAME = '" + FieldDataRow["FIELD_NAME"].ToString() + "'")[0]["CHAR_NAME"].ToString();
                                        }
                                    }
                                    else
                                        if (FieldDataRow["IS_CUSTOM"].ToString().Equals("2"))
                                        {
                                            if ((oDsAttribute.Tables[0].Select("ATTRIBUTE_NAME = '" + FieldDataRow["FIELD_NAME"].ToString() + "'").Length > 0))
                                            {
                                                FieldDataRow["FIELD_DESCRIPTION"] = oDsAttribute.Tables[0].Select("ATTRIBUTE_NAME = '" + FieldDataRow["FIELD_NAME"].ToString() + "'")[0]["ATTRIBUTE_LABEL"].ToString();
                                            }
                                        }
                                }
                                // The star is appended whether or not a label was found above.
                                FieldDataRow["FIELD_DESCRIPTION"] = FieldDataRow["FIELD_DESCRIPTION"] + "*";
                            }

                            // Rows already carrying this group's letter prefix are skipped. With
                            // sValue "B", a row reading "B.General" is left as it is.
                            if (!FieldDataRow["GROUP_DESCRIPTION"].ToString().StartsWith(sValue + "."))
                            {
                                string GroupNameHeader = string.Empty;

                                // With no dot, the letter is simply prepended, so "General"
                                // becomes "A.General" when sValue is "A".
                                if (FieldDataRow["GROUP_DESCRIPTION"].ToString().Contains("."))
                                {


                                    // Takes everything after the first dot, which drops an older
                                    // letter prefix. For "A.General", IndexOf is 1 and Length is
                                    // 9, so the substring starts at 2 with length 9-1-1=7, gives
                                    // "General", and the row becomes "B.General" when sValue is
                                    // "B".
                                    GroupNameHeader = FieldDataRow["GROUP_DESCRIPTION"].ToString().Substring(FieldDataRow["GROUP_DESCRIPTION"].ToString().IndexOf(".") + 1,
                                      FieldDataRow["GROUP_DESCRIPTION"].ToString().Length - 1 - FieldDataRow["GROUP_DESCRIPTION"].ToString().IndexOf("."));
                                    FieldDataRow["GROUP_DESCRIPTION"] = sValue + "." + GroupNameHeader;
                                }
                                else
                                    FieldDataRow["GROUP_DESCRIPTION"] = sValue + "." + FieldDataRow["GROUP_DESCRIPTION"].ToString();

                            }


                        }
                    }
                }
            }
            catch (Exception errExc)
            {
                // Logging is itself guarded so that a failing logger cannot raise a second
                // exception out of the method.
                try
                {
                    oTools.ErrorLog(errExc.ToString(), errExc.Message, "ShowBasedOnGroupCaption", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                // Only local references are cleared. The rows edited in oDsPartpropCommon keep
                // their changes.
                hashTName = null;
                dsData = null;
                dataCollection = null;
            }
        }

        /// <summary>
        /// Turns a 1-based group count into a one-character string through its character code,
        /// count + 64, and hands it back in sValue. The method returns 1 on success and -1 after
        /// logging an error, and the caller ignores that value. Examples: 1 gives 65, which is 'A';
        /// 3 gives 67, which is 'C'. Counts from 1 to 26 give the letters A to Z.
        /// </summary>
        private int ConvertValuetoString(int iCount, ref string sValue, ref string rsErr)
        {
            
            int i = 0;
           
            try
            {
                if (iCount == 1)
                    i = 65;
                else
                    i = iCount + 64;

                // Builds a string holding one copy of the computed character.
                sValue = new string((char)i, 1);

                return 1;
            }
            catch (Exception errexc)
            {
                try
                {
                    oTools.ErrorLog(errexc.ToString(), errexc.Message, "ConVertValuetoStrig", this.Name, "Document");
                }
                catch
                {
                }
                return -1;


            }
            finally
            {

            }

        }  // end of convert.



        /// <summary>
        /// This will Localise DataGrid Items based on UI_Customisation.xml File        
        /// </summary>
        private void LocaliseItems()
        {
            // Reads UI_Customisation.xml from the application folder. Only the rows for this
            // assembly and this form are used. For each recognised UI_ELEMENT, a UI_Visibility of
            // 0 sets IS_VISIBLE to 0 on the matching flag row in oDsDefaultProperties. With no
            // file, the method returns without changing anything, and every exception is swallowed
            // without logging.
            DataSet dsUiCustomisation = new DataSet();
            DataTable dtCloned = null;
            int iAssemblyVisibility = 0;
            DataRow[] drFltrdRows;
            try
            {
                //UI element visibility
                if (!File.Exists(Application.StartupPath + "\\UI_Customisation.xml"))
                    return;

                // ReadXml builds the tables from the file, and the rows are accepted so that they
                // count as unchanged data.
                dsUiCustomisation.ReadXml(Application.StartupPath + "\\UI_Customisation.xml");
                dsUiCustomisation.AcceptChanges();

                // The module name comes from the running assembly and the form name from
                // this.Name, so one XML file can hold entries for several forms.
                dsUiCustomisation.Tables[0].DefaultView.RowFilter = "UI_MODULE = '" + Assembly.GetExecutingAssembly().GetName().Name + "' AND UI_FORM = '" + this.Name + "'";
                dtCloned = dsUiCustomisation.Tables[0].DefaultView.ToTable();
                DataRow dr;
                foreach (DataRow dataRow in dtCloned.Rows)
                {
                    string sUIElement = dataRow["UI_ELEMENT"].ToString();

                    // Each known element maps to a single FIELD_NAME: IsAssembly to IS_ASSEMBLY,
                    // IsWorkFlow to IS_WF_REQD, IsConfigurable to IS_CONFIGURABLE and
                    // IsAssemblyDriven to IS_ASSEMBLY_DRIVEN. Any other element is ignored.
                    switch (sUIElement)
                    {
                        case "IsAssembly":
                            if ((dataRow["UI_Visibility"] != DBNull.Value)
                                && (dataRow["UI_Visibility"].ToString() != string.Empty))
                            {
                                // A missing, empty or non-numeric visibility, or any value other
                                // than 0, leaves the row visible.
                                if (int.TryParse(dataRow["UI_Visibility"].ToString(), out iAssemblyVisibility))
                                {
                                    if (iAssemblyVisibility == 0)
                                    {
                                        // Every default-property row with this field name is
                                        // hidden, not only the first one found.
                                        drFltrdRows = oDsDefaultProperties.Tables[0].Select("FIELD_NAME='IS_ASSEMBLY'");
                                        foreach (DataRow dataRow1 in drFltrdRows)
                                        {
                                            dr = dataRow1;
                                            dr["IS_VISIBLE"] = 0;
                                        }
                                        // Accepting the changes makes the hidden state part of the
                                        // DataSet's original values, so it is not reported as a
                                        // pending edit.
                                        oDsDefaultProperties.AcceptChanges();
                                    }
                                }
                            }
                            break;

                        case "IsWorkFlow":
                            if ((dataRow["UI_Visibility"] != DBNull.Value)
                                && (dataRow["UI_Visibility"].ToString() != string.Empty))
                            {
                                if (int.TryParse(dataRow["UI_Visibility"].ToString(), out iAssemblyVisibility))
                                {
                                    if (iAssemblyVisibility == 0)
                                    {
                                        drFltrdRows = oDsDefaultProperties.Tables[0].Select("FIELD_NAME='IS_WF_REQD'");
                                        foreach (DataRow dataRow1 in drFltrdRows)
                                        {
                                            dr = dataRow1;
                                            dr["IS_VISIBLE"] = 0;
                                        }
                                        oDsDefaultProperties.AcceptChanges();
                                    }
                                }
                            }
                            break;

                        case "IsConfigurable":
                            if ((dataRow["UI_Visibility"] != DBNull.Value)
                                && (dataRow["UI_Visibility"].ToString() != string.Empty))
                            {
                                if (int.TryParse(dataRow["UI_Visibility"].ToString(), out iAssemblyVisibility))
                                {
                                    if (iAssemblyVisibility == 0)
                                    {
                                        drFltrdRows = oDsDefaultProperties.Tables[0].Select("FIELD_NAME='IS_CONFIGURABLE'");
                                        foreach (DataRow dataRow1 in drFltrdRows)
                                        {
                                            dr = dataRow1;
                                            dr["IS_VISIBLE"] = 0;
                                        }
                                        oDsDefaultProperties.AcceptChanges();
                                    }
                                }
                            }
                            break;

                        case "IsAssemblyDriven":
                            if ((dataRow["UI_Visibility"] != DBNull.Value)
                                && (dataRow["UI_Visibility"].ToString() != string.Empty))
                            {
                                if (int.TryParse(dataRow["UI_Visibility"].ToString(), out iAssemblyVisibility))
                                {
                                    if (iAssemblyVisibility == 0)
                                    {
                                        drFltrdRows = oDsDefaultProperties.Tables[0].Select("FIELD_NAME='IS_ASSEMBLY_DRIVEN'");
                                        foreach (DataRow dataRow1 in drFltrdRows)
                                        {
                                            dr = dataRow1;
                                            dr["IS_VISIBLE"] = 0;
                                        }
                                        oDsDefaultProperties.AcceptChanges();
                                    }
                                }
                            }
                            break;
                    }

                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Fills the Custom properties based on view id in DataSet.
        /// </summary>
        /// <param name="iViewId"></param>
        private void FillCustomProperties(int iViewId)
        {
            DataRow drCommRow = null;
            DataRow[] drFilterRowsBasic = null;
            DataRow drRowCustom = null;
            DataRow drParent = null;

            try
            {
                // The branch depends on whether any custom property definitions are loaded. With
                // none, every custom row is removed from the common table.
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                {
                    // Returns quietly when the common table is missing, and leaves all rows
                    // untouched.
                    if (oDsPartpropCommon == null || oDsPartpropCommon.Tables.Count == 0) return;
                    // The basic view with view type 0 is the one that gets rows created. Other
                    // views only have existing custom rows relabelled or dropped.
                    if (iViewId == iBasicViewID && iViewType == 0)
                    {
                        for (int i = 0; i < oDsCustom.Tables[0].Rows.Count; i++)
                        {
                            drRowCustom = oDsCustom.Tables[0].Rows[i];
                            // Looks for this custom field's row in the current basic view.
                            // FIELD_NAME goes into the filter between quotes without escaping.
                            drFilterRowsBasic = oDsPartpropCommon.Tables[0].Select("FIELD_NAME='" + drRowCustom["FIELD_NAME"].ToString() + "' AND VIEW_ID = " + iViewId + " AND VIEW_TYPE=" + iViewType + " AND IS_CUSTOM=1");
                            if (drFilterRowsBasic == null || drFilterRowsBasic.Length == 0)
                            {
                                // A custom field with no row yet gets a new one, placed in the
                                // custom-properties group (iCusPropGrpID,
                                // sCustomPropsGroupCaption) and tied to this view, view type and
                                // part key.
                                drCommRow = oDsPartpropCommon.Tables[0].NewRow();
                                drCommRow["FIELD_NAME"] = drRowCustom["FIELD_NAME"];
                                // A mandatory definition ("1") gives a label with a trailing '*',
                                // so PropertiesShowBasedOnGroupCaption later sees it already
                                // marked and adds no second star.
                                if (drRowCustom["IS_MANDATORY"].ToString().Length > 0 && drRowCustom["IS_MANDATORY"].ToString() == "1")
                                    drCommRow["FIELD_DESCRIPTION"] = drRowCustom["CHAR_NAME"] + "*";
                                else
                                    drCommRow["FIELD_DESCRIPTION"] = drRowCustom["CHAR_NAME"];
                                // A null default is stored as an empty string, so the grid cell
                                // starts blank rather than as DBNull.
                                if (drRowCustom["DEFAULT_VALUE"] == DBNull.Value)
                                {
                                    drCommRow["DEFAULT_VALUE"] = "";
                                }
                                else
                                {
                                    drCommRow["DEFAULT_VALUE"] = drRowCustom["DEFAULT_VALUE"];
                                }
                                drCommRow["IS_MANDATORY"] = drRowCustom["IS_MANDATORY"];
                                drCommRow["IS_CUSTOM"] = 1;
                                drCommRow["GROUP_ID"] = iCusPropGrpID;
                                drCommRow["VIEW_ID"] = iViewId;
                                drCommRow["GENO_KEY"] = iPartGenKey;
                                drCommRow["VIEW_TYPE"] = iViewType;
                                drCommRow["GROUP_DESCRIPTION"] = sCustomPropsGroupCaption;
                                oDsPartpropCommon.Tables[0].Rows.Add(drCommRow);
                            }
                            else if (drFilterRowsBasic != null && drFilterRowsBasic.Length > 0)
                            {
                                // An existing row keeps its other values, and only the first match
                                // has its label refreshed from the current CHAR_NAME, with the
                                // mandatory star rule applied.
                                if (drRowCustom["IS_MANDATORY"].ToString().Length > 0 && drRowCustom["IS_MANDATORY"].ToString() == "1")
                                    drFilterRowsBasic[0]["FIELD_DESCRIPTION"] = drRowCustom["CHAR_NAME"] + "*";
                                else
                                    drFilterRowsBasic[0]["FIELD_DESCRIPTION"] = drRowCustom["CHAR_NAME"];
                            }
                        }
                    }
                    else
                    {
                        // First pass: custom rows with a blank description are labelled from their
                        // definition's CHAR_NAME. This filter does not limit VIEW_ID or VIEW_TYPE,
                        // so blank rows in every view are filled.
                        for (int i = 0; i < oDsCustom.Tables[0].Rows.Count; i++)
                        {
                            drParent = oDsCustom.Tables[0].Rows[i];
                            // ISNULL treats a null IS_CUSTOM as 0 and a null description as '', so
                            // rows with nulls are handled like non-custom rows and like blank
                            // labels.
                            DataRow[] drPartpropfilter = oDsPartpropCommon.Tables[0].Select("FIELD_NAME='" + drParent["FIELD_NAME"].ToString() + "' AND ISNULL(IS_CUSTOM,0)=1  AND ISNULL(FIELD_DESCRIPTION,'') ='' ");
                            if (drPartpropfilter != null && drPartpropfilter.Length > 0)
                            {
                                for (int l = 0; l < drPartpropfilter.Length; l++)
                                {
                                    drCommRow = drPartpropfilter[l];
                                    drCommRow["FIELD_DESCRIPTION"] = drParent["CHAR_NAME"];
                                }
                            }
                        }
                        try
                        {
                            // Second pass: custom rows in this view that are still unlabelled have
                            // no matching definition in oDsCustom, and they are deleted.
                            DataRow[] dataRow = oDsPartpropCommon.Tables[0].Select("ISNULL(FIELD_DESCRIPTION,'') ='' " + "AND ISNULL(IS_CUSTOM,0)=1 AND VIEW_TYPE=" + iViewType + "AND VIEW_ID=" + iViewId);
                            // remove all the rows where has the blank of description of the field
                            if (dataRow != null && dataRow.Length > 0)
                            {
                                // Select returns an array, so rows can be removed from the table
                                // while this loop walks it.
                                for (int j = 0; j < dataRow.Length; j++)
                                {
                                    drCommRow = dataRow[j];
                                    oDsPartpropCommon.Tables[0].Rows.Remove(drCommRow);
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            try
                            {
                                oTools.ErrorLog(exc.ToString(), exc.Message, "FillCustomProperties.", this.Name, "partmaster");
                            }
                            catch { }
                        }
                    }
                }
                else
                {
                    // With no custom definitions loaded, the custom rows are taken out of the
                    // common table instead.
                    if (oDsPartpropCommon == null || oDsPartpropCommon.Tables.Count == 0) return;
                    DataRow[] drfltr = null;
                    // ISNULL(IS_CUSTOM,1)=1 also matches rows whose IS_CUSTOM is null, so those
                    // rows are removed along with the custom ones, in every view.
                    drfltr = oDsPartpropCommon.Tables[0].Select("ISNULL(IS_CUSTOM,1)=1");
                    if (drfltr != null && drfltr.Length > 0)
                    {
                        for (int j = 0; j < drfltr.Length; j++)
                        {
                            drCommRow = drfltr[j];
                            oDsPartpropCommon.Tables[0].Rows.Remove(drCommRow);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Errors are shown to the user as well as logged. The table may already hold some
                // of the added or removed rows.
                System.Windows.Forms.MessageBox.Show(err.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "FillCustomProperties.", this.Name, "partmaster");
                }
                catch { }
            }
        }

        /// <summary>
        /// Fills the plantmaster attribute description based on view id in DataSet.
        /// </summary>
        /// <param name="iViewId"></param>
        private void FillAttributeProperties(int iViewId)
        {
            DataRow drCommRow = null;
            DataRow[] drFilterRowsBasic = null;
            DataRow drRowAttr = null;
            DataRow drParent = null;
            try
            {

                // Does for plant attributes (IS_CUSTOM=2, taken from oDsAttribute) what
                // FillCustomProperties does for custom fields. The columns used are
                // ATTRIBUTE_NAME, ATTRIBUTE_LABEL and MANDATORY, and new rows go into the
                // plant-properties group.
                if (oDsAttribute != null && oDsAttribute.Tables.Count > 0 && oDsAttribute.Tables[0].Rows.Count > 0)
                {
                    if (oDsPartpropCommon == null || oDsPartpropCommon.Tables.Count == 0) return;
                    if (iViewId == iBasicViewID && iViewType == 0)
                    {
                        for (int i = 0; i < oDsAttribute.Tables[0].Rows.Count; i++)
                        {
                            drRowAttr = oDsAttribute.Tables[0].Rows[i];
                            // Finds the attribute's existing row in the basic view. The attribute
                            // name is joined into the filter without escaping.
                            drFilterRowsBasic = oDsPartpropCommon.Tables[0].Select("FIELD_NAME='" + drRowAttr["ATTRIBUTE_NAME"].ToString() + "' AND VIEW_ID = " + iViewId + " AND VIEW_TYPE=" + iViewType + " AND IS_CUSTOM=2");
                            if (drFilterRowsBasic == null || drFilterRowsBasic.Length == 0)
                            {
                                drCommRow = oDsPartpropCommon.Tables[0].NewRow();
                                drCommRow["FIELD_NAME"] = drRowAttr["ATTRIBUTE_NAME"];
                                if (drRowAttr["MANDATORY"].ToString().Length > 0 && drRowAttr["MANDATORY"].ToString() == "1")
                                    drCommRow["FIELD_DESCRIPTION"] = drRowAttr["ATTRIBUTE_LABEL"] + "*";
                                else
                                    drCommRow["FIELD_DESCRIPTION"] = drRowAttr["ATTRIBUTE_LABEL"];
                                if (drRowAttr["DEFAULT_VALUE"] == DBNull.Value)
                                {
                                    drCommRow["DEFAULT_VALUE"] = "";
                                }
                                else
                                {
                                    drCommRow["DEFAULT_VALUE"] = drRowAttr["DEFAULT_VALUE"];
                                }
                                drCommRow["IS_MANDATORY"] = drRowAttr["MANDATORY"];
                                // New attribute rows are tagged 2, which keeps them apart from the
                                // IS_CUSTOM=1 rows managed by FillCustomProperties.
                                drCommRow["IS_CUSTOM"] = 2;
                                drCommRow["GROUP_ID"] = iPlantPropGrpID;
                                drCommRow["VIEW_ID"] = iViewId;
                                drCommRow["GENO_KEY"] = iPartGenKey;
                                drCommRow["VIEW_TYPE"] = iViewType;
                                drCommRow["GROUP_DESCRIPTION"] = sPlantPropsGroupCaption;
                                oDsPartpropCommon.Tables[0].Rows.Add(drCommRow);
                            }
                            else if (drFilterRowsBasic != null && drFilterRowsBasic.Length > 0)
                            {
                                // Every matching existing row is relabelled, and the label has no
                                // star even for a mandatory attribute. A star is added later by
                                // PropertiesShowBasedOnGroupCaption only when the row's own
                                // IS_MANDATORY is "1".
                                for (int l = 0; l < drFilterRowsBasic.Length; l++)
                                {
                                    drCommRow = drFilterRowsBasic[l];
                                    drCommRow["FIELD_DESCRIPTION"] = drRowAttr["ATTRIBUTE_LABEL"];
                                }
                            }
                        }
                    }
                    else
                    {
                        drFilterRowsBasic = null;
                        for (int i = 0; i < oDsAttribute.Tables[0].Rows.Count; i++)
                        {
                            drParent = oDsAttribute.Tables[0].Rows[i];
                            // Fills blank labels of attribute rows in every view, because this
                            // filter has no VIEW_ID or VIEW_TYPE condition.
                            drFilterRowsBasic = oDsPartpropCommon.Tables[0].Select("FIELD_NAME='" + drParent["ATTRIBUTE_NAME"].ToString() + "' AND ISNULL(IS_CUSTOM,0)=2  AND ISNULL(FIELD_DESCRIPTION,'') ='' ");
                            if (drFilterRowsBasic != null && drFilterRowsBasic.Length > 0)
                            {
                                for (int l = 0; l < drFilterRowsBasic.Length; l++)
                                {
                                    drCommRow = drFilterRowsBasic[l];
                                    drCommRow["FIELD_DESCRIPTION"] = drParent["ATTRIBUTE_LABEL"];
                                }
                            }
                        }
                        try
                        {
                            drFilterRowsBasic = null;
                            // Attribute rows in this view that are still unlabelled have no
                            // definition in oDsAttribute, and they are removed.
                            DataRow[] dr = oDsPartpropCommon.Tables[0].Select("ISNULL(FIELD_DESCRIPTION,'') ='' " + "AND ISNULL(IS_CUSTOM,0)=2 AND VIEW_TYPE=" + iViewType + "AND VIEW_ID=" + iViewId);
                            if (dr != null && dr.Length > 0)
                            {
                                for (int l = 0; l < dr.Length; l++)
                                {
                                    drCommRow = dr[l];
                                    oDsPartpropCommon.Tables[0].Rows.Remove(drCommRow);
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            try
                            {
                                oTools.ErrorLog(exc.ToString(), exc.Message, "FillAttributeProperties.", this.Name, "partmaster");
                            }
                            catch { }
                        }
                    }
                }
                else
                {
                    if (oDsPartpropCommon == null || oDsPartpropCommon.Tables.Count == 0) return;
                    DataRow[] drfltr = null;
                    // ISNULL(IS_CUSTOM,2)=2 also matches rows with a null IS_CUSTOM, so those rows
                    // are removed along with every attribute row.
                    drfltr = oDsPartpropCommon.Tables[0].Select("ISNULL(IS_CUSTOM,2)=2");
                    if (drfltr != null && drfltr.Length > 0)
                    {
                        for (int l = 0; l < drfltr.Length; l++)
                        {
                            drCommRow = drfltr[l];
                            oDsPartpropCommon.Tables[0].Rows.Remove(drCommRow);
                        }
                    }
                }
            }
            catch (Exception errExc)
            {
                // Errors are shown and logged, and the rows changed before the failure stay
                // changed.
                System.Windows.Forms.MessageBox.Show(errExc.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(errExc.ToString(), errExc.Message, "FillAttributeProperties.", this.Name, "partmaster");
                }
                catch { }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Event to handle FocusedRowChanged
        /// </summary>
        private void gvPartproperties_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                // Reads the row handles selected in the focused grid view.
                oSelectedRow = new int[100];
                oSelectedRow = (gcPartProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();

                // Only the first selected row is passed on. The array is sized to the selection,
                // but only element 0 is filled.
                if (oSelectedRow.Length > 0)
                {
                    oSelectedDataRows = new DataRow[oSelectedRow.Length];
                    oSelectedDataRows[0] = (gcPartProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(oSelectedRow[0]);
                    // Every focus change re-runs the editor choice, because one editor serves the
                    // whole DEFAULT_VALUE column and has to match the row now in focus.
                    SelectEditor(oSelectedDataRows, ref sErr);
                }
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "gvPartproperties_FocusedRowChanged.", this.Name, "partmaster");
                }
                catch { }
            }
        }

        #endregion


        #region Functions
        /// <summary>
        /// Function to Select Editor
        /// </summary>
        /// <param name="oSelectedRow"></param>
        /// <param name="sErr"></param>
        private void SelectEditor(DataRow[] oSelectedRow, ref string sErr)
        {
            try
            {
                // Does nothing when no row is given. Otherwise it stores the row's field name,
                // view id and custom flag in form fields, then lets each Manage method decide
                // whether the row is its kind.
                if ((oSelectedRow != null) && (oSelectedRow.Length > 0) && oSelectedRow[0] != null)
                {
                    sFieldName = oSelectedRow[0]["FIELD_NAME"].ToString();
                    // TryParse leaves 0 in iCurrentViewID or iIsCustom when the value is empty or
                    // not numeric.
                    int.TryParse(oSelectedRow[0]["VIEW_ID"].ToString(), out iCurrentViewID);
                    int.TryParse(oSelectedRow[0]["IS_CUSTOM"].ToString(), out iIsCustom);
                    // The calls run in a fixed order. When more than one of them assigns the
                    // column's ColumnEdit, the last one to do so decides the editor.
                    ManageTextEditer(oSelectedRow[0]);
                    ManageButtonEditer(oSelectedRow[0]);
                    ManageSpinEditer(oSelectedRow[0]);
                    ManageDateEditer(oSelectedRow[0]);
                    ManageComboEditer(oSelectedRow[0], ref sErr);
                    ManageCustomEditer(oSelectedRow[0]);
                    ManageAttributeEditor(oSelectedRow[0]);
                }

            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "SelectEditor.", this.Name, "partmaster");
                }
                catch { }
            }
        }

        //Function to Manage  Text Editer
        private void ManageTextEditer(DataRow oDataRow)
        { try {

            //Manage  Part description Editer
            if (oDataRow["FIELD_NAME"].ToString().Equals("PART_DESC")
                || oDataRow["FIELD_NAME"].ToString().Equals("PART_LONG_DESC")
                || oDataRow["FIELD_NAME"].ToString().Equals("GENO_KEY")
                || oDataRow["FIELD_NAME"].ToString().Equals("MANUFACTURER_PART_NO")
                || oDataRow["FIELD_NAME"].ToString().Equals("CLBTR_PART_NO")
                || oDataRow["FIELD_NAME"].ToString().Equals("EXTERNAL_REV_NO"))
            {

                // Six standard text fields share one text editor. For any other field this method
                // makes no changes.
                gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiTextEdit;
                // Entry is capped at 255 characters for every field this method covers.
                rpiTextEdit.MaxLength = 255;
                // GENO_KEY and EXTERNAL_REV_NO are shown but cannot be edited. Their ReadOnly
                // option is left as it was.
                if (oDataRow["FIELD_NAME"].ToString().Equals("GENO_KEY") || oDataRow["FIELD_NAME"].ToString().Equals("EXTERNAL_REV_NO"))
                {
                    gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = false;
                }
                else
                {
                    gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                    gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                }
            }
        }
        catch (Exception err)
        {
            System.Windows.Forms.MessageBox.Show(err.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            try
            {
                oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "PartMaster");
            }
            catch { }
        }
		finally { 
       }
    }

        /// <summary>
        /// Function to handle Combo Edit opearation
        /// </summary>
        /// <param name="oDataRow"></param>
        /// <param name="sErr"></param>
        private void ManageComboEditer(DataRow oDataRow, ref string sErr)
        {
            int iRetVal = -1;
            int iTotPaths = -1;
            // The field name is read from the row into a local variable here, rather than taken
            // from the form's sFieldName field.
            string sFieldName = oDataRow["FIELD_NAME"].ToString();
            WBizLogics.CPartMaster oCPartMaster = new WBizLogics.CPartMaster();
            // oDsRevSeries is replaced with an empty DataSet on every call, even when the field is
            // not one of the combo fields.
            oDsRevSeries = new DataSet();
            try
            {
                // Seven Yes/No flag fields use the combo editor. For any other field, the editor
                // and the edit options are left unchanged.
                if (sFieldName.Equals("IS_DESIGN_DRIVEN") ||
                    sFieldName.Equals("IS_ASSEMBLY") ||
                    sFieldName.Equals("IS_ASSEMBLY_DRIVEN") ||
                    sFieldName.Equals("IS_CONFIGURABLE") ||
                    sFieldName.Equals("IS_WF_REQD") ||
                    sFieldName.Equals("IS_CIR_REF_REQD") ||
                    sFieldName.Equals("IS_APPROVAL_REQD"))
                {
                    if (sFieldName.Equals("IS_DESIGN_DRIVEN") ||
                    sFieldName.Equals("IS_ASSEMBLY") ||
                    sFieldName.Equals("IS_ASSEMBLY_DRIVEN") ||
                    sFieldName.Equals("IS_CONFIGURABLE") ||
                    sFieldName.Equals("IS_WF_REQD") ||
                    sFieldName.Equals("IS_CIR_REF_REQD") ||
                    sFieldName.Equals("IS_APPROVAL_REQD"))
                    {
                        // Clearing first stops Yes and No from piling up in the list each time
                        // focus moves between flag rows.
                        rpiComboEdit.Items.Clear();
                        gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                        gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;

                        // Hiding the text editor means the user can only pick Yes or No and cannot
                        // type a value.
                        rpiComboEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
                        rpiComboEdit.Items.Add("Yes");
                        rpiComboEdit.Items.Add("No");
                        // IS_ASSEMBLY shows the Yes/No choice but cannot be changed here.
                        if (sFieldName.Equals("IS_ASSEMBLY"))
                        {
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = false;
                        }
                        if (sFieldName.Equals("IS_WF_REQD"))
                        {
                            // IS_WF_REQD can be edited only when iIsApprvlReqd is non-zero. When
                            // it is 0 the cell is both non-editable and read-only.
                            if (iIsApprvlReqd == 0)
                            {
                                gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = false;
                                gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = true;
                            }
                            else
                            {
                                gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                                gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                            }
                        }


                    }
                    // The combo is attached after it has been set up, so the focused cell opens
                    // with the list for this field.
                    gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiComboEdit;
                }

            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "ManageComboEditer", this.Name, "PART_MASTER");
                }
                catch { }
            }
            finally
            {
                oCPartMaster = null;
            }


        }

        #endregion







    }
}
