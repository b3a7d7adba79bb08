/*
 * Sends one external mail per selected row of a recipient table through MailDrop.Send, with the
 * sender's address and display name looked up in user_mstr by login name. The Tools instance given
 * to the constructor supplies the current login, the database access for those lookups and the
 * error log. A failure for one recipient is collected and reported with the others without
 * stopping the loop, while a failure during setup replaces the error text and is logged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Mail;
using MailServer;
using Shared;
using Utilities;

namespace WBizLogics
{
    /// <summary>Sends the product's external mails; the mail server is the stand-in MailServer.MailDrop (stubs/Mail).</summary>
    public class CUtilities_Mail
    {
        private Tools oTools;

        public CUtilities_Mail(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Mails each recipient row (EXT_MAIL_ID, SUBJECT, MESSAGE, USER_NAME; only rows with CHECKED = 1 when that column
        /// exists) from the user roFrom about the object. riSent receives the number of mails delivered; rsErr lists the
        /// recipients that could not be mailed ("Failed to send external mail(s) ...").
        /// </summary>
        public void SendMail(DataSet roDsUsers, ref int riSent, object roFrom, string rsObjectType, int riObjectId, Enumerators.Mail.ExternalMailList reList, ref string rsErr)
        {
            // Reset first so the caller reads zero when the table is missing or empty, or when
            // setup throws.
            riSent = 0;
            try
            {
                if (roDsUsers == null || roDsUsers.Tables.Count == 0) return;
                DataTable oUsers = roDsUsers.Tables[0];
                // With no roFrom, the sender is the login currently held by Tools.
                string sFromLogin = roFrom == null ? oTools.LoginName : roFrom.ToString();
                string sFromMail = DbHelp.Text(DbHelp.Scalar(oTools, "SELECT ext_mail_id FROM user_mstr WHERE lower(login_name) = lower($1)", sFromLogin ?? string.Empty));
                string sFromName = DbHelp.Text(DbHelp.Scalar(oTools, "SELECT user_name FROM user_mstr WHERE lower(login_name) = lower($1)", sFromLogin ?? string.Empty));
                // A sender without ext_mail_id gets login@localhost, for example "abc" becomes
                // "abc@localhost", or partmaster@localhost when the login is null; the display
                // name falls back to the login.
                MailAddress oFrom = new MailAddress(sFromMail.Length > 0 ? sFromMail : (sFromLogin ?? "partmaster") + "@localhost", sFromName.Length > 0 ? sFromName : sFromLogin);
                var oFailed = new List<string>();
                foreach (DataRow oRow in oUsers.Rows)
                {
                    // Reading fields of a deleted DataRow throws, so such rows are skipped.
                    if (oRow.RowState == DataRowState.Deleted) continue;
                    // When CHECKED exists, any value whose text is not "1", null included,
                    // excludes the row.
                    if (oUsers.Columns.Contains("CHECKED") && DbHelp.Text(oRow["CHECKED"]) != "1") continue;
                    string sTo = oUsers.Columns.Contains("EXT_MAIL_ID") ? DbHelp.Text(oRow["EXT_MAIL_ID"]) : string.Empty;
                    string sName = oUsers.Columns.Contains("USER_NAME") ? DbHelp.Text(oRow["USER_NAME"]) : string.Empty;
                    // Without a LOGIN_NAME column, the address doubles as the label used in the
                    // mail and in failure messages.
                    string sLogin = oUsers.Columns.Contains("LOGIN_NAME") ? DbHelp.Text(oRow["LOGIN_NAME"]) : sTo;
                    try
                    {
                        // Throwing here sends an empty address to the per-row catch, so it is
                        // reported, e.g. "abc (no mail address)", and the loop continues.
                        if (sTo.Length == 0) throw new Exception("no mail address");
                        using (var oMail = new MailMessage { From = oFrom })
                        {
                            oMail.To.Add(new MailAddress(sTo, sName.Length > 0 ? sName : sLogin));
                            oMail.Subject = oUsers.Columns.Contains("SUBJECT") ? DbHelp.Text(oRow["SUBJECT"]) : string.Empty;
                            oMail.Body = oUsers.Columns.Contains("MESSAGE") ? DbHelp.Text(oRow["MESSAGE"]) : string.Empty;
                            oMail.Headers.Add("X-PartMaster-Object", (rsObjectType ?? string.Empty) + ":" + riObjectId);
                            oMail.Headers.Add("X-PartMaster-Mail-List", reList.ToString());
                            MailDrop.Send(oMail);
                        }
                        // Counted only after Send returns without throwing.
                        riSent++;
                    }
                    catch (Exception exMail)
                    {
                        oFailed.Add((sLogin.Length > 0 ? sLogin : "?") + " (" + exMail.Message + ")");
                    }
                }
                // rsErr is written only when some recipient failed; otherwise the caller's value
                // is left as it was.
                if (oFailed.Count > 0) rsErr = "Failed to send external mail(s) to: " + string.Join(", ", oFailed);
            }
            catch (Exception ex)
            {
                rsErr = "Failed to send external mail(s): " + ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "SendMail", "CUtilities_Mail", "WBizLogics");
            }
        }
    }
}
