/*
 * Lists the states an import can be in, stored as the integers 0, 1 and 2.
 */
namespace PartMaster
{
    using System.Windows.Forms;
    using PartMaster;
    using DevExpress.XtraGrid;
    using DevExpress.XtraEditors;
    using DevExpress.XtraTreeList;
    using System.Data.OleDb;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.Utils;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraLayout;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.Localization;

    internal enum EWBS_IMPORT_STATUS
    {
        OPEN = 0,
        ABORTED = 1,
        COMPLETED = 2,
        /// <summary>
        /// CREATED shares the value 0 with OPEN, so the two cannot be told apart at run time.
        /// </summary>
        CREATED = OPEN
    }
}
