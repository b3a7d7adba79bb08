/*
 * Declares nested types for the part workspace form: a delegate signature over a GridView with two
 * ArrayLists passed by reference and a field name, and a search-direction enum.
 */
using System.Collections;

using System.Windows.Forms;
using DevExpress.Data.Summary;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;

using PartMasterUI;
using Shared;
using WMstLogics;
using WMsg;
using System.Data.SqlClient;

namespace PartMaster {
    public partial class frmPartWorkspace : Form, IPartWorkspace {
        #region TYPEDEF

        public delegate void KeepaExpand(GridView oGrid, ref System.Collections.ArrayList oLidtId, ref System.Collections.ArrayList oListHandle, string sFieldName);

        /// <summary>
        /// Explicit values fix Next at 0 and Previous at 1 when cast to int.
        /// </summary>
        private enum SearchType : int {
            Next = 0,
            Previous = 1,
        }

        #endregion
    }
}
