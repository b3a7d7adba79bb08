/*
 * Opens three screens as the admin user under a Ui recorder and checks what each binds on load:
 * the part search's criteria grid, the new-part screen's genealogy tree and property defaults, and
 * an existing part's details. Each test signs in, shows the form and pumps its window messages so
 * the load handlers run. It then asserts that no message box appeared, reads grids by field name
 * through Ui.Field and Ui.Rows, and closes the form before the Ui is disposed.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using Xunit;

namespace PartMaster.Tests
{
    public class ScreenLoadTests
    {
        [Fact]
        public void PartSearchOpensWithItsPlantCriteriaAndSavedSearches()
        {
            Tools oTools = Session.SignIn();
            using (var oUi = new Ui())
            {
                var oForm = new frmPartSearch(ref oTools);
                oForm.Show();
                Ui.Pump();
                // Ui answers and records each message box, so an empty list means loading raised
                // none; the joined texts explain a failure.
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                DataTable oCriteria = Ui.Rows(Ui.Field<object>(oForm, "grdWrenchProperty"));
                Assert.Equal("P1", oCriteria.Select("FIELD = 'PLANT_CODE'")[0]["VALUE"]);
                // Besides the plant row, the criteria grid is expected to hold more than 40 rows.
                Assert.True(oCriteria.Rows.Count > 40);
                oForm.Close();
            }
        }

        [Fact]
        public void NewPartOpensWithItsGenealogyViewsAndDefaults()
        {
            Tools oTools = Session.SignIn();
            using (var oUi = new Ui())
            {
                var oForm = new frmPartMaster(ref oTools);
                oForm.Show();
                Ui.Pump();
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                var oGenealogy = Ui.Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlGenealogy");
                // The tree's first root is expected to carry key 8 and to have two child nodes.
                Assert.Equal(8, oGenealogy.Nodes[0]["GENO_KEY"]);
                Assert.Equal(2, oGenealogy.Nodes[0].Nodes.Count);
                DataTable oProperties = Ui.Rows(Ui.Field<object>(oForm, "gcPartProperties"));
                Assert.Equal("Numbers", oProperties.Select("FIELD_NAME = 'UOM'")[0]["DEFAULT_VALUE"]);
                Assert.Equal("A", oProperties.Select("FIELD_NAME = 'EXTERNAL_REV_NO'")[0]["DEFAULT_VALUE"]);
                oForm.Close();
            }
        }

        [Fact]
        public void PartDetailsOpensWithThePartsProperties()
        {
            Tools oTools = Session.SignIn();
            // Deleting by the part number first lets the insert succeed on a rerun; PART_ID is
            // left to the database and read back below.
            Session.Execute(oTools, "DELETE FROM PART_MASTER WHERE PART_NO = 'LOAD-0001'",
                "INSERT INTO PART_MASTER (PART_NO, PART_DESC, GENO_KEY, PART_TYPE_ID, UOM_CODE, REV_SERIES_ID, INT_REV_NO, PART_STATUS, CREATED_BY, CREATED_ON) VALUES ('LOAD-0001', 'Load test part', 9, 1, 'NOS', 1, 0, 0, 'admin', GETDATE())");
            string sPartId = string.Empty, sErr = string.Empty;
            oTools.GetFieldValue("PART_ID", "PART_MASTER", "PART_NO = 'LOAD-0001'", ref sPartId, ref sErr);
            using (var oUi = new Ui())
            {
                // The screen is opened on the PART_ID just read back, so it shows the part
                // inserted above.
                var oForm = new frmPartDetails(int.Parse(sPartId), ref oTools);
                oForm.Show();
                Ui.Pump();
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                DataTable oProperties = Ui.Rows(Ui.Field<object>(oForm, "grdPartProperties"));
                Assert.Equal("Load test part", oProperties.Select("FIELD_NAME = 'PART_DESC'")[0]["VALUE"]);
                // The part is stored with GENO_KEY 9, yet the grid is expected to show a text
                // value for that field rather than the key.
                Assert.Equal("PARTS/MECH", oProperties.Select("FIELD_NAME = 'GENO_KEY'")[0]["VALUE"]);
                oForm.Close();
            }
        }
    }
}
