using System;
using System.Data;
using System.Windows.Forms;
using System.Data.Common;

using DevExpress.XtraEditors;

namespace PartMaster
{
	public partial class frmPartDetails : System.Windows.Forms.Form
	{
		#region ShapeColumns

		/// <summary>
		///Dataset Columns
		/// </summary>
		/// <remarks></remarks>
		public static class ShapeColumns
		{
			/// <summary>
			/// PropertyName.
			/// </summary>
			public const string PropertyName = "PROPERTY_NAME";

			/// <summary>
			/// Value.
			/// </summary>
			public const string ColumnValue = "COLUMN_VALUE";

			/// <summary>
			/// FiledName.
			/// </summary>
			public const string FiledName = "FIELD_NAME";

			/// <summary>
			/// IsMandatory.
			/// </summary>
			public const string IsMandatory = "IS_MANDATORY";
		}

		#endregion


		#region Delegate Declaration
		/// <summary>
		/// Delegate declaration for the function ShowProgressBlank.
		/// </summary>
		private delegate void ShowProgressBlank();
		
		/// <summary>
		/// Delegate declaration for the function ShowProgressBool.
		/// </summary>
		private delegate void ShowProgressBool(bool bParam);

		/// <summary>
		/// Delegate declaration for the function ShowProgressDataSet.
		/// </summary>
		private delegate void ShowProgressDataSet(DataSet oDsBulkImport);

		/// <summary>
		/// Delegate declaration for the function ShowProgressString.
		/// </summary>
		private delegate void ShowProgressString(string sParam);
		
		/// <summary>
		/// Delegate declaration for the function ShowProgressTree.
		/// </summary>
		private delegate void ShowProgressTree(DevExpress.XtraTreeList.TreeList oTreeList);

		#endregion
	}
}
