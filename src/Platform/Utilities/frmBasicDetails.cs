/*
 * Shows one user from USER_MSTR as a read-only, two-column grid of names and values, with the
 * user's group codes and plants joined into comma-separated lists. The user is found by login name
 * or user name, ignoring case. A query failure becomes an Error row in the grid instead of an
 * exception.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    /// <summary>Shows a user's details (USER_MSTR, groups, plants).</summary>
    public class frmBasicDetails : Form
    {
        private Tools oTools;

        /// <summary>rsUser: the login name (or the user name) of the user to show.</summary>
        public frmBasicDetails(ref Tools roTools, string rsUser)
        {
            oTools = roTools;
            UiKit.Dialog(this, "User Details", 420, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var oGrid = UiKit.Grid();
            oGrid.ColumnHeadersVisible = false;
            oGrid.Columns.Add("NAME", "Name");
            oGrid.Columns.Add("VALUE", "Value");
            oGrid.Columns[0].FillWeight = 40;
            try
            {
                // When the text matches one user's login name and another user's name, the ORDER
                // BY puts the login-name match first, and LIMIT 1 keeps a single row either way. A
                // null name is searched as an empty string.
                DataTable oUser = DbHelp.Table(oTools,
                    "SELECT LOGIN_NAME, USER_NAME, EXT_MAIL_ID, COALESCE(IS_ACTIVE, 1) AS IS_ACTIVE FROM user_mstr WHERE lower(login_name) = lower($1) OR lower(user_name) = lower($1)"
                    + " ORDER BY (lower(login_name) = lower($1)) DESC LIMIT 1", (rsUser ?? string.Empty).Trim());
                if (oUser.Rows.Count == 0)
                    oGrid.Rows.Add("Login name", (rsUser ?? string.Empty) + " (not a user of this system)");
                else
                {
                    // The stored login name, not the typed text, keys the group and plant lookups,
                    // which compare it exactly, case included.
                    string sLogin = oUser.Rows[0]["LOGIN_NAME"].ToString();
                    oGrid.Rows.Add("Login name", sLogin);
                    oGrid.Rows.Add("User name", DbHelp.Text(oUser.Rows[0]["USER_NAME"]));
                    oGrid.Rows.Add("Mail", DbHelp.Text(oUser.Rows[0]["EXT_MAIL_ID"]));
                    // A null IS_ACTIVE counts as active through the COALESCE, and any value other
                    // than 1 shows No.
                    oGrid.Rows.Add("Active", Convert.ToInt32(oUser.Rows[0]["IS_ACTIVE"]) == 1 ? "Yes" : "No");
                    // string_agg yields NULL for a user with no groups or plants, and the value
                    // goes through DbHelp.Text like the other fields.
                    oGrid.Rows.Add("Groups", DbHelp.Text(DbHelp.Scalar(oTools, "SELECT string_agg(group_code, ', ' ORDER BY group_code) FROM users_in_group WHERE login_name = $1", sLogin)));
                    oGrid.Rows.Add("Plants", DbHelp.Text(DbHelp.Scalar(oTools,
                        "SELECT string_agg(PM.plant_code || ' - ' || COALESCE(PM.plant_desc, ''), ', ' ORDER BY PM.plant_code) FROM plant_user_master PU INNER JOIN plant_master PM ON PM.plant_id = PU.plant_id WHERE PU.login_name = $1", sLogin)));
                }
            }
            catch (Exception ex)
            {
                oGrid.Rows.Add("Error", ex.Message);
                oTools.ErrorLog(ex.ToString(), ex.Message, "frmBasicDetails", "frmBasicDetails", "Utilities");
            }
            Controls.Add(oGrid);
            Button btnOk = UiKit.Button("OK", DialogResult.OK);
            UiKit.ButtonBar(this, btnOk);
            AcceptButton = btnOk;
            // OK is both the accept and the cancel button, so both Enter and Esc close the dialog.
            CancelButton = btnOk;
        }
    }
}
