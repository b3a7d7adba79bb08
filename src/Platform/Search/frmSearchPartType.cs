using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Search
{
    /// <summary>Picks a part type (only assembly types for a configurable part); the pick is in coDs.</summary>
    public class frmSearchPartType : Form
    {
        private readonly Tools oTools;
        private readonly Enumerators.SearchSelection eSelection;
        private readonly string sFindText;
        private readonly PickListControl ctlList;

        /// <summary>1: the part is configurable, so only assembly part types are offered.</summary>
        public int IsConfigurable { get; set; }

        /// <summary>The picked rows: PART_TYPE_ID, PART_TYPE_CODE, PART_TYPE_DESC, IS_ASSEMBLY (YES / NO); null when cancelled.</summary>
        public DataSet coDs { get; private set; }

        public frmSearchPartType(ref Tools roTools, Enumerators.SearchIds reSearch, Enumerators.SearchSelection reSelection, string rsFindText)
        {
            oTools = roTools;
            eSelection = reSelection;
            sFindText = rsFindText;
            ctlList = SearchLists.Prepare(this, "Search Part Type", () => coDs = SearchLists.AsDataSet(ctlList.Selected));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DataTable oTable = null;
            string[] aColumns = null, aCaptions = null;
            string sErr = string.Empty;
            if (SearchLists.Load(oTools, Enumerators.SearchIds.PartType, IsConfigurable == 1, ref oTable, ref aColumns, ref aCaptions, ref sErr) != 1)
            {
                oTools.ErrorLog(sErr, sErr, "OnLoad", Name, "Search");
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                DialogResult = DialogResult.Cancel;
                return;
            }
            ctlList.Bind(oTable, aColumns, aCaptions, eSelection == Enumerators.SearchSelection.Multiple);
            ctlList.SetFilterText(sFindText);
        }
    }
}
