/*
 * Runs a modal dialog where the user picks a shape, sees its dimension attributes and its unit
 * conversion factors, and on OK writes the conversion rows back into the caller's part data set.
 * The caller passes Tools and the part data set through the second constructor, and can fill the
 * dimension and conversion data sets through oDsShape and oDsConv before the form is shown,
 * because Load binds the two grids to the first table of each. Browse runs a shape search,
 * rebuilds the dimension rows from the chosen shape, reloads them with stored values and then
 * fetches the conversion types. Clear empties both data sets and the shape, OK replaces the part's
 * Conv_Type_Details table and sets iSaved, and Cancel only closes.
 */
#pragma warning disable 1591

namespace PartMasterUI
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Repository;
    using WMstLogics;
    using Search;
    using Shared;

    /// <summary>
    /// frmShapeDetails class
    /// </summary>
    public partial class frmShapeDetails : Form
    {
        /// <summary>
        /// Backs the dimension grid. Its first table must already have the FIELD_NAME,
        /// IS_MANDATORY, PROPERTY_NAME and COLUMN_VALUE columns, since FillShape and
        /// FillShapeDetail add rows to Tables[0] and never create the table or its columns.
        /// </summary>
        public DataSet oDsShapeProperties = new DataSet();

        /// <summary>
        /// Receives the rows that GetShapeDetails returns for the chosen shape; FillShapeDetail
        /// reads the DIMENSIONn, CONSTANTn and DIM_VALUE_n columns from it.
        /// </summary>
        public DataSet oDsShapeDetails = new DataSet();

        /// <summary>
        /// Backs the conversion grid. Browse fills it through GetConversionTypes, and OK renames
        /// its first table and merges it into oDsPartDetails.
        /// </summary>
        public DataSet oDsConvTypeDetails = new DataSet();

        /// <summary>
        /// The initializer matters when the default constructor is used: OK then removes and merges
        /// tables in this empty data set.
        /// </summary>
        public DataSet oDsPartDetails = new DataSet();

        /// <summary>
        /// Exposes the dimension data set so a caller can supply the table schema or prefilled rows
        /// before Load, and read the edited values afterwards.
        /// </summary>
        public DataSet oDsShape
        {
            get
            {
                return this.oDsShapeProperties;
            }
            set
            {
                this.oDsShapeProperties = value;
            }
        }

        /// <summary>
        /// Exposes the conversion data set in the same way; the set accessor replaces the
        /// reference, so Load and later clicks use the caller's object.
        /// </summary>
        public DataSet oDsConv
        {
            get
            {
                return this.oDsConvTypeDetails;
            }
            set
            {
                this.oDsConvTypeDetails = value;
            }
        }

        /// <summary>
        /// The i shape id.
        /// </summary>
        public int iShapeId = 0;

        /// <summary>
        /// The shape code.
        /// </summary>
        public string sShapeCode = string.Empty;

        /// <summary>
        /// The saved.
        /// </summary>
        public int iSaved = 0;

        /// <summary>
        /// The err.
        /// </summary>
        private string sErr = string.Empty;

        /// <summary>
        /// Supplies ApplicationName for message box titles and ErrorLog for every catch block, and
        /// is passed by ref to the search form in Browse.
        /// </summary>
        private Tools oTools;
        /// <summary>
        /// Holds the search form's result; FillShape reads SHAPE_ID, SHAPE_CODE and the nine
        /// DIMENSIONn and CONSTANTn columns from its first row only.
        /// </summary>
        private DataSet oDsSearchResults;

        /// <summary>
        /// Leaves oTools null, so the catch blocks cannot show their message with this constructor.
        /// </summary>
        public frmShapeDetails()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The Second Constructor for frmShapeDetails class.
        /// </summary>
        /// <param name="orTools">
        /// The or tools.
        /// </param>
        /// <param name="oDspart">
        /// The o dspart.
        /// </param>
        /// <param name="iId">
        /// The i id.
        /// </param>
        /// <param name="sShape">
        /// The s shape.
        /// </param>
        public frmShapeDetails(ref Tools orTools, ref DataSet oDspart, int iId, string sShape)
        {
            // Only the reference is stored, so OK merges conversion rows straight into the
            // caller's part data set. Tools is also kept for message titles and error logging, and
            // the default constructor leaves it null.
            this.oTools = orTools;
            this.oDsPartDetails = oDspart;
            // Browse later overwrites this id with the searched shape's id, and GetConversionTypes
            // reads it; Clear sets it to -1.
            this.iShapeId = iId;
            this.sShapeCode = sShape;
            this.InitializeComponent();
        }

        #region Form Load Event
        /// <summary>
        /// The frm shape details_ load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void frmShapeDetails_Load(object sender, EventArgs e)
        {
            // Load runs on the first show, so data sets assigned after that are not bound here;
            // Browse binds the conversion grid again itself.
            try
            {
                this.txtShape.Text = this.sShapeCode;
                if (this.oDsConvTypeDetails != null && this.oDsConvTypeDetails.Tables.Count > 0)
                {
                    // Binding to DefaultView means later Clear calls on the data set empty the
                    // grid without rebinding.
                    this.grdConvFactor.DataSource = this.oDsConvTypeDetails.Tables[0].DefaultView;
                }

                if (this.oDsShapeProperties != null && this.oDsShapeProperties.Tables.Count > 0)
                {
                    this.grdDimension.DataSource = this.oDsShapeProperties.Tables[0].DefaultView;
                }
            }
            catch (Exception oExp)
            {
                // Every handler follows this pattern: show the message, then log it in an inner
                // try whose empty catch keeps a logging failure from escaping the handler.
                MessageBox.Show(oExp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(oExp.ToString(), oExp.Message, "frmShapeDetails_Load", this.Name, "partmasterUI");
                }
                catch
                {
                }
            }
        }
        #endregion
        #region Browse Button Click
        /// <summary>
        /// The btn browse_click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Created before the try so it is available for both service calls below; it needs no
            // cleanup in finally.
            WMstLogics.CShapeMaster oShape = new WMstLogics.CShapeMaster();
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The search form is shown modally and limited to a single shape, so at most the
                // first result row is used below.
                frmSerach oSearch = new frmSerach(ref this.oTools, Shared.Enumerators.SearchIds.Shape, Shared.Enumerators.SearchSelection.Single, "");
                oSearch.Text = "Search Shape";
                oSearch.ShowDialog();
                this.oDsSearchResults = new DataSet();
                this.oDsSearchResults = (DataSet)oSearch.PropDsSearchResult;
                // Closing the search without a selection is expected to give a null or empty
                // result, in which case nothing on the form changes.
                if (this.oDsSearchResults != null && this.oDsSearchResults.Tables.Count > 0 && this.oDsSearchResults.Tables[0].Rows.Count > 0)
                {
                    // FillShape must run first: it sets iShapeId, which GetConversionTypes reads
                    // two lines further on, and it clears the conversion data set.
                    this.FillShape(ref this.oDsSearchResults, ref this.sErr);
                    // The id is read again from the search row here rather than from iShapeId;
                    // both come from the same row, so they match when FillShape succeeded.
                    oShape.GetShapeDetails(Convert.ToInt32(this.oDsSearchResults.Tables[0].Rows[0]["SHAPE_ID"].ToString()), ref this.oDsShapeDetails, ref this.sErr);
                    // The rows checked here are the ones FillShape just built, so a shape with no
                    // named dimension loads neither stored values nor conversion types and leaves
                    // the conversion grid empty.
                    if (this.oDsShapeProperties != null && this.oDsShapeProperties.Tables.Count > 0 && this.oDsShapeProperties.Tables[0].Rows.Count > 0)
                    {
                        // Replaces the label-only rows from FillShape with rows that also carry
                        // the stored DIM_VALUE_n values, when GetShapeDetails returned any.
                        this.FillShapeDetail(ref this.oDsShapeDetails);
                        oShape.GetConversionTypes(this.iShapeId, ref this.oDsConvTypeDetails, ref this.sErr);
                        if (this.oDsConvTypeDetails != null && this.oDsConvTypeDetails.Tables.Count > 0 && this.oDsConvTypeDetails.Tables[0].Rows.Count > 0)
                        {
                            // This binds the table itself instead of its DefaultView, so the grid
                            // follows whatever table GetConversionTypes left in the data set.
                            this.grdConvFactor.DataSource = this.oDsConvTypeDetails.Tables[0];
                        }
                    }
                }
            }
            catch (Exception oEXP)
            {
                MessageBox.Show(oEXP.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(oEXP.ToString(), oEXP.Message, "btnBrowse_Click", this.Name, "frmShapeDetails");
                }
                catch
                {
                }
            }
            finally
            {
                // Runs on every path, so the wait cursor set before the search is always reset,
                // even after an error.
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
        #region Fill Shape
        /// <summary>
        /// The fill shape.
        /// </summary>
        /// <param name="oDsSearchResults">
        /// The o ds search results.
        /// </param>
        /// <param name="rsErr">
        /// The rs err.
        /// </param>
        /// <returns>
        /// The fill shape.
        /// </returns>
        private int FillShape(ref DataSet oDsSearchResults, ref string rsErr)
        {
            // Returns 1 when no exception occurs, including when the result set is empty and
            // nothing is filled, and -1 when any step throws.
            int iRetVal = -1;
            try
            {
                if (oDsSearchResults != null && oDsSearchResults.Tables.Count > 0 && oDsSearchResults.Tables[0].Rows.Count > 0)
                {
                    // The id and code are set before any row is built, so if a later step throws
                    // they still hold the new shape while the grid rows may be partial.
                    this.iShapeId = int.Parse(oDsSearchResults.Tables[0].Rows[0]["SHAPE_ID"].ToString());
                    this.sShapeCode = oDsSearchResults.Tables[0].Rows[0]["SHAPE_CODE"].ToString();
                    this.txtShape.Text = this.sShapeCode;
                    // DataSet.Clear removes rows but keeps tables and columns, so both grids stay
                    // bound and show no rows. Neither set is cleared if either is null.
                    if (this.oDsShapeProperties != null && this.oDsConvTypeDetails != null)
                    {
                        this.oDsShapeProperties.Clear();
                        this.oDsConvTypeDetails.Clear();
                    }

                    // Each of the nine blocks below maps DIMENSIONn to one grid row whose
                    // FIELD_NAME is VAR_SIZEn. For example, DIMENSION2 = "Width" with CONSTANT2 =
                    // 1 gives FIELD_NAME "VAR_SIZE2", IS_MANDATORY 1 and PROPERTY_NAME "Width *".
                    // An empty DIMENSIONn adds no row, and a blank or non-numeric CONSTANTn throws
                    // and ends in the catch with -1.
                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION1"].ToString() != string.Empty)
                    {
                        // NewRow needs Tables[0] to exist; on a data set with no table this throws
                        // and the method returns -1 with no rows added.
                        DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE1";
                        oDr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT1"].ToString());
                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT1"]) == 1)
                        {
                            // The " *" suffix is the only on-screen mark of a mandatory attribute;
                            // IS_MANDATORY keeps the numeric flag for code that checks it.
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION1"].ToString() + " *";
                        }
                        else
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION1"].ToString();
                        }

                        this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION2"].ToString() != string.Empty)
                    {
                        DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE2";
                        oDr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT2"].ToString());
                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT2"]) == 1)
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION2"].ToString() + " *";
                        }
                        else
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION2"].ToString();
                        }

                        this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION3"].ToString() != string.Empty)
                    {
                        DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE3";
                        oDr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT3"].ToString());
                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT3"]) == 1)
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION3"].ToString() + " *";
                        }
                        else
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION3"].ToString();
                        }

                        this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION4"].ToString() != string.Empty)
                    {
                        DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE4";
                        oDr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT4"].ToString());
                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT4"]) == 1)
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION4"].ToString() + " *";
                        }
                        else
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION4"].ToString();
                        }

                        this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION5"].ToString() != string.Empty)
                    {
                        DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE5";
                        oDr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT5"].ToString());
                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT5"]) == 1)
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION5"].ToString() + " *";
                        }
                        else
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION5"].ToString();
                        }

                        this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION6"].ToString() != string.Empty)
                    {
                        DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE6";
                        oDr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT6"].ToString());
                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT6"]) == 1)
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION6"].ToString() + " *";
                        }
                        else
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION6"].ToString();
                        }

                        this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION7"].ToString() != string.Empty)
                    {
                        DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE7";
                        oDr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT7"].ToString());
                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT7"]) == 1)
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION7"].ToString() + " *";
                        }
                        else
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION7"].ToString();
                        }

                        this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION8"].ToString() != string.Empty)
                    {
                        DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE8";
                        oDr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT8"].ToString());
                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT8"]) == 1)
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION8"].ToString() + " *";
                        }
                        else
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION8"].ToString();
                        }

                        this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION9"].ToString() != string.Empty)
                    {
                        DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE9";
                        oDr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT9"].ToString());
                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT9"]) == 1)
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION9"].ToString() + " *";
                        }
                        else
                        {
                            oDr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION9"].ToString();
                        }

                        this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                    }

                    // Marks the rebuilt rows as unchanged, so afterwards only the values the user
                    // types into COLUMN_VALUE show as changes.
                    this.oDsShapeProperties.AcceptChanges();
                    
                }
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(oExp.ToString(), oExp.Message, "FillShape.", this.Name, "frmshapeDetails");
                }
                catch
                {
                }

                // Leaves early so the success value below is not reached after an error.
                return iRetVal;
            }

            iRetVal = 1;
            return iRetVal;
        }
        #endregion
        #region Fill Shape Detail
        /// <summary>
        /// The fill shape detail.
        /// </summary>
        /// <param name="oDsShapeDetails">
        /// The o ds shape details.
        /// </param>
        private void FillShapeDetail(ref DataSet oDsShapeDetails)
        {
            try
            {
                // When GetShapeDetails returns no rows, the rows FillShape built stay in place
                // with an empty COLUMN_VALUE.
                if (oDsShapeDetails != null && oDsShapeDetails.Tables.Count > 0 && oDsShapeDetails.Tables[0].Rows.Count > 0)
                {
                    // Clears every table of the dimension data set, then rebuilds it; the table
                    // and its columns stay, so NewRow below still works.
                    this.oDsShapeProperties.Clear();
                    // Rows are appended for every detail row, so two detail rows that each name
                    // three dimensions give six grid rows, in detail-row order and then dimension
                    // order.
                    foreach (DataRow oDrRow in oDsShapeDetails.Tables[0].Rows)
                    {
                        // Same mapping as FillShape, plus COLUMN_VALUE taken from DIM_VALUE_n as
                        // text, which the spin editor in the Value column then shows and edits.
                        if (oDrRow["DIMENSION1"].ToString() != string.Empty)
                        {
                            DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                            oDr["FIELD_NAME"] = "VAR_SIZE1";
                            oDr["IS_MANDATORY"] = Convert.ToInt32(oDrRow["CONSTANT1"].ToString());
                            if (Convert.ToInt32(oDrRow["CONSTANT1"]) == 1)
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION1"].ToString() + " *";
                            }
                            else
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION1"].ToString();
                            }

                            oDr["COLUMN_VALUE"] = oDrRow["DIM_VALUE_1"].ToString();
                            this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                        }

                        if (oDrRow["DIMENSION2"].ToString() != string.Empty)
                        {
                            DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                            oDr["FIELD_NAME"] = "VAR_SIZE2";
                            oDr["IS_MANDATORY"] = Convert.ToInt32(oDrRow["CONSTANT2"].ToString());
                            if (Convert.ToInt32(oDrRow["CONSTANT2"]) == 1)
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION2"].ToString() + " *";
                            }
                            else
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION2"].ToString();
                            }

                            oDr["COLUMN_VALUE"] = oDrRow["DIM_VALUE_2"].ToString();
                            this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                        }

                        if (oDrRow["DIMENSION3"].ToString() != string.Empty)
                        {
                            DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                            oDr["FIELD_NAME"] = "VAR_SIZE3";
                            oDr["IS_MANDATORY"] = Convert.ToInt32(oDrRow["CONSTANT3"].ToString());
                            if (Convert.ToInt32(oDrRow["CONSTANT3"]) == 1)
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION3"].ToString() + " *";
                            }
                            else
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION3"].ToString();
                            }

                            oDr["COLUMN_VALUE"] = oDrRow["DIM_VALUE_3"].ToString();
                            this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                        }

                        if (oDrRow["DIMENSION4"].ToString() != string.Empty)
                        {
                            DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                            oDr["FIELD_NAME"] = "VAR_SIZE4";
                            oDr["IS_MANDATORY"] = Convert.ToInt32(oDrRow["CONSTANT4"].ToString());
                            if (Convert.ToInt32(oDrRow["CONSTANT4"]) == 1)
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION4"].ToString() + " *";
                            }
                            else
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION4"].ToString();
                            }

                            oDr["COLUMN_VALUE"] = oDrRow["DIM_VALUE_4"].ToString();
                            this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                        }

                        if (oDrRow["DIMENSION5"].ToString() != string.Empty)
                        {
                            DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                            oDr["FIELD_NAME"] = "VAR_SIZE5";
                            oDr["IS_MANDATORY"] = Convert.ToInt32(oDrRow["CONSTANT5"].ToString());
                            if (Convert.ToInt32(oDrRow["CONSTANT5"]) == 1)
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION5"].ToString() + " *";
                            }
                            else
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION5"].ToString();
                            }

                            oDr["COLUMN_VALUE"] = oDrRow["DIM_VALUE_5"].ToString();
                            this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                        }

                        if (oDrRow["DIMENSION6"].ToString() != string.Empty)
                        {
                            DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                            oDr["FIELD_NAME"] = "VAR_SIZE6";
                            oDr["IS_MANDATORY"] = Convert.ToInt32(oDrRow["CONSTANT6"].ToString());
                            if (Convert.ToInt32(oDrRow["CONSTANT6"]) == 1)
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION6"].ToString() + " *";
                            }
                            else
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION6"].ToString();
                            }

                            oDr["COLUMN_VALUE"] = oDrRow["DIM_VALUE_6"].ToString();
                            this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                        }

                        if (oDrRow["DIMENSION7"].ToString() != string.Empty)
                        {
                            DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                            oDr["FIELD_NAME"] = "VAR_SIZE7";
                            oDr["IS_MANDATORY"] = Convert.ToInt32(oDrRow["CONSTANT7"].ToString());
                            if (Convert.ToInt32(oDrRow["CONSTANT7"]) == 1)
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION7"].ToString() + " *";
                            }
                            else
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION7"].ToString();
                            }

                            oDr["COLUMN_VALUE"] = oDrRow["DIM_VALUE_7"].ToString();
                            this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                        }

                        if (oDrRow["DIMENSION8"].ToString() != string.Empty)
                        {
                            DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                            oDr["FIELD_NAME"] = "VAR_SIZE8";
                            oDr["IS_MANDATORY"] = Convert.ToInt32(oDrRow["CONSTANT8"].ToString());
                            if (Convert.ToInt32(oDrRow["CONSTANT8"]) == 1)
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION8"].ToString() + " *";
                            }
                            else
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION8"].ToString();
                            }

                            oDr["COLUMN_VALUE"] = oDrRow["DIM_VALUE_8"].ToString();
                            this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                        }

                        if (oDrRow["DIMENSION9"].ToString() != string.Empty)
                        {
                            DataRow oDr = this.oDsShapeProperties.Tables[0].NewRow();
                            oDr["FIELD_NAME"] = "VAR_SIZE9";
                            oDr["IS_MANDATORY"] = Convert.ToInt32(oDrRow["CONSTANT9"].ToString());
                            if (Convert.ToInt32(oDrRow["CONSTANT9"]) == 1)
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION9"].ToString() + " *";
                            }
                            else
                            {
                                oDr["PROPERTY_NAME"] = oDrRow["DIMENSION9"].ToString();
                            }

                            oDr["COLUMN_VALUE"] = oDrRow["DIM_VALUE_9"].ToString();
                            this.oDsShapeProperties.Tables[0].Rows.Add(oDr);
                        }
                    }

                    // As in FillShape, the loaded values become the unchanged baseline for the
                    // user's edits.
                    this.oDsShapeProperties.AcceptChanges();
                }
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(oExp.ToString(), oExp.Message, "FillShapeDetail.", this.Name, "frmshapeDetails");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        #endregion
        #region Clear button Click
        /// <summary>
        /// The btn clear_click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing the data sets rather than replacing them keeps the grid bindings and
                // the references the caller holds through oDsShape and oDsConv.
                this.txtShape.Text = "";
                this.oDsShapeProperties.Clear();
                this.oDsConvTypeDetails.Clear();
                // -1 marks that no shape is chosen; Browse sets a real id again. A Clear followed
                // by OK removes the part's Conv_Type_Details table and merges nothing, since the
                // conversion set now has no rows.
                this.iShapeId = -1;
                this.sShapeCode = "";
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(oExp.ToString(), oExp.Message, "btnClear_Click.", this.Name, "frmshapeDetails");
                }
                catch
                {
                }
            }
        }
        #endregion
        #region Ok button Click
        /// <summary>
        /// The btn ok_click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The part's conversion rows are replaced only here, on OK, so Cancel leaves the
                // caller's part data set as it was. Merge would fold rows into an existing table
                // with this name, so the old table is removed first, also when the shape now has
                // no conversion types.
                if (oDsPartDetails.Tables.Contains("Conv_Type_Details"))
                    oDsPartDetails.Tables.Remove(oDsPartDetails.Tables["Conv_Type_Details"]);
                if (this.oDsConvTypeDetails != null && this.oDsConvTypeDetails.Tables.Count > 0 && this.oDsConvTypeDetails.Tables[0].Rows.Count > 0)
                {
                    // The table is renamed before the merge because Merge matches tables by name.
                    this.oDsConvTypeDetails.Tables[0].TableName = "Conv_Type_Details";
                    this.oDsPartDetails.Merge(oDsConvTypeDetails.Tables[0]);
                }
                // Set only after the merge succeeded; an exception above skips this and Close, so
                // the dialog stays open with iSaved unchanged.
                this.iSaved = 1;
                // The caller can read iSaved, iShapeId, sShapeCode and oDsShape after this
                // returns, since they are public members of the form.
                this.Close();
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(oExp.ToString(), oExp.Message, "btnOK_Click.", this.Name, "frmshapeDetails");
                }
                catch
                {
                }
            }
        }
        #endregion
        #region Cancel Button Click
        /// <summary>
        /// The btn cancel_click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without touching oDsPartDetails or iSaved, so the caller can tell this path
            // from OK by iSaved.
            this.Close();
        }
        #endregion
        /// <summary>
        /// Holds the four column names that the dimension grid binds to, the same strings the
        /// designer sets as FieldName values. The fill methods above write these names as literals,
        /// so renaming a column means changing the constants, the literals and the designer
        /// together.
        /// </summary>
        public static class ShapeColumns
        {
            public const string PropertyName = "PROPERTY_NAME";
            public const string ColumnValue = "COLUMN_VALUE";
            public const string FiledName = "FIELD_NAME";
            public const string IsMandatory = "IS_MANDATORY";
        }
    }
}
#pragma warning restore 1591
