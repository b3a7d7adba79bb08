/*
 * Drives the part workspace end to end: each test creates parts, routes them through the workflow
 * as another user, opens the shell for a desk user and acts on the workspace by calling its
 * handlers through reflection. Desk owns a user, its session, the shell and a Ui that answers
 * dialogs; Answer is swapped per test, often through OnDialog, to work the dialogs a handler
 * opens. Results are read back both from the workspace grid (Row) and from the routing table
 * (Open). Desk must be opened before Select, Click or Row are used, and disposed last so the shell
 * closes and a generated user is deactivated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Shared;
using Xunit;

namespace PartMaster.Tests
{
    /// <summary>
    /// The jobs of the part workspace (frmPartWorkspace), opened by the start's shell, each on a user and parts of its own.
    /// </summary>
    public class WorkspaceTests
    {
        /// <summary>
        /// A user of its own (active, no auto refresh), its session, and once opened the shell with its workspace and
        /// the Ui that answers its dialogs.
        /// </summary>
        private sealed class Desk : IDisposable
        {
            /// <summary>
            /// Either the given login or a generated one of the form "ws" plus eight hex digits,
            /// for example "ws3f9a0c1b", so each test routes to a user no other test sees.
            /// </summary>
            public readonly string Login;
            /// <summary>
            /// True only for a generated login; only such a user is inserted here and deactivated
            /// in Dispose, so existing users such as clerk or admin stay untouched.
            /// </summary>
            private readonly bool bOwnUser;
            public readonly Tools Tools;
            /// <summary>
            /// Created on the first Open and kept on later ones, so Answer and Messages carry over
            /// when the shell is reopened.
            /// </summary>
            public Ui Ui;
            public Form Shell;
            /// <summary>
            /// The shell's workspace; reassigned by a test when the shell builds a new one.
            /// </summary>
            public frmPartWorkspace Ws;

            public Desk(string rsLogin = null)
            {
                Login = rsLogin ?? "ws" + Guid.NewGuid().ToString("N").Substring(0, 8);
                bOwnUser = rsLogin == null;
                if (bOwnUser)
                    Session.Execute(Session.SignIn(), "INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, AUTO_REFRESH_WS, IS_ACTIVE) VALUES ('" + Login + "', 'User " + Login + "', 0, 1)");
                Tools = Session.SignIn(Login);
            }

            /// <summary>Starts the shell as the program does: it opens the workspace at start-up.</summary>
            public frmPartWorkspace Open()
            {
                if (Ui == null) Ui = new Ui();
                Shell = new PartMasterApp.frmShell(Tools);
                Shell.Show();
                // A longer pump gives the shell time to open the workspace at start-up before its
                // field is read.
                Ui.Pump(500);
                Ws = Ui.Field<frmPartWorkspace>(Shell, "oWorkspace");
                return Ws;
            }

            public GridView View { get { return Ui.Field<GridView>(Ws, "gvPart"); } }

            /// <summary>The workspace's row of the part, or null.</summary>
            public DataRow Row(int riPartId)
            {
                // Ui.Rows copies a DataView into a new table, so the row is a snapshot; callers
                // fetch it again after each action to see changes.
                return Ui.Rows(Ui.Field<object>(Ws, "grdPart")).Select("PART_ID = " + riPartId).FirstOrDefault();
            }

            /// <summary>Selects the rows of the parts, as a click (with Ctrl) does.</summary>
            public void Select(params int[] raPartIds)
            {
                GridView oView = View;
                // Clearing first makes the selection hold only the parts asked for.
                oView.ClearSelection();
                var oSource = (DataView)oView.DataSource;
                bool bFirst = true;
                // Walks the view's visible row indexes and maps each to a handle; handles without
                // a data row are skipped.
                for (int i = 0; i < oSource.Count; i++)
                {
                    int iHandle = oView.GetRowHandle(i);
                    DataRow oRow = oView.GetDataRow(iHandle);
                    if (oRow == null || !raPartIds.Contains(Convert.ToInt32(oRow["PART_ID"]))) continue;
                    // Focusing a row selects it alone; the others are added to the selection.
                    if (bFirst) oView.FocusedRowHandle = iHandle;
                    else oView.SelectRow(iHandle);
                    bFirst = false;
                }
                // The pump lets the view's focus and selection handlers run, for example the
                // preview pane's update.
                Ui.Pump();
            }

            /// <summary>Runs a handler of the workspace as its control does.</summary>
            public void Click(string rsHandler)
            {
                MethodInfo oMethod = typeof(frmPartWorkspace).GetMethod(rsHandler, BindingFlags.Instance | BindingFlags.NonPublic);
                // The handler gets a null sender and, when its second parameter is exactly
                // EventArgs, EventArgs.Empty; for other argument types it gets null. Only
                // non-public instance handlers with two parameters can be run this way.
                oMethod.Invoke(Ws, new object[] { null, oMethod.GetParameters()[1].ParameterType == typeof(EventArgs) ? EventArgs.Empty : null });
                Ui.Pump();
            }

            public void Dispose()
            {
                // The shell is closed and its closing handlers are pumped before the Ui is
                // disposed, because Ui.Dispose disposes leftover dialogs and runs pending
                // finalizers.
                if (Shell != null && !Shell.IsDisposed) Shell.Close();
                Ui.Pump();
                if (Ui != null) Ui.Dispose();
                // The user stays for the rows that name it, out of the lists of users to send to.
                if (bOwnUser) Session.Execute(Tools, "UPDATE USER_MSTR SET IS_ACTIVE = 0 WHERE LOGIN_NAME = '" + Login + "'");
            }
        }

        /// <summary>
        /// Returns the single value as text; a non-1 return fails the test with the gateway's
        /// error.
        /// </summary>
        private static string Value(Tools roTools, string rsSql)
        {
            string sValue = string.Empty, sErr = string.Empty;
            Assert.True(roTools.GetSingleValue(rsSql, ref sValue, ref sErr) == 1, sErr);
            return sValue;
        }

        private static int NewPart(string rsPrefix)
        {
            Tools oTools = Session.SignIn();
            // A prefix plus eight upper-case hex digits, for example "WS1-3F9A0C1B", keeps part
            // numbers unique, so the PART_ID can be looked up by number afterwards.
            string sNo = rsPrefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            Session.Execute(oTools, "INSERT INTO PART_MASTER (PART_NO, PART_DESC, GENO_KEY, PART_TYPE_ID, UOM_CODE, REV_SERIES_ID, INT_REV_NO, PART_STATUS, CREATED_BY, CREATED_ON)"
                + " VALUES ('" + sNo + "', 'Part " + sNo + "', 9, 1, 'NOS', 1, 0, 0, 'admin', GETDATE())");
            return int.Parse(Value(oTools, "SELECT PART_ID FROM PART_MASTER WHERE PART_NO = '" + sNo + "'"));
        }

        /// <summary>
        /// Starts the part's workflow (team 1: Review, then Approve) as rsFrom does, with rsTo chosen for the stages
        /// (or, rbManual, a manual workflow to the users).
        /// </summary>
        private static void Send(string rsFrom, int riPartId, bool rbManual, params string[] raTo)
        {
            // Signing in as rsFrom makes that user the sender the routing rows record.
            Tools oTools = Session.SignIn(rsFrom);
            var oDs = new DataSet();
            DataTable oUsers = oDs.Tables.Add("USERS");
            // The recipient table is keyed by SEQUENCE for a manual workflow and by STAGE_ID
            // otherwise.
            oUsers.Columns.Add(rbManual ? "SEQUENCE" : "STAGE_ID");
            oUsers.Columns.Add("LOGIN_NAME");
            foreach (string sTo in raTo)
            {
                oUsers.Rows.Add(1, sTo);
                // For a staged send each recipient is given both stages: Send("clerk", p, false,
                // "wsab") adds rows (1, wsab) and (2, wsab). A manual send with two users adds (1,
                // u1) and (1, u2).
                if (!rbManual) oUsers.Rows.Add(2, sTo);
            }
            string sErr = string.Empty;
            Assert.True(new Workflow.cWorkFlow(ref oTools).Assign(riPartId, "PRT", rbManual ? 0 : 1, 0, 0, 0, 0, rbManual ? 0 : 3, 0, oDs, "Please review", 0, ref sErr) == 1, sErr);
        }

        /// <summary>The open routing row of the part for the login: "ROUTE_SUB_TYPE/IS_READ/SENT_BY", or empty.</summary>
        private static string Open(int riPartId, string rsLogin)
        {
            // The three columns are joined with SQL's || into one string such as "2/1/clerk"; the
            // descending ROUTING_SUB_ID order puts the newest routing row first.
            return Value(Session.SignIn(), "SELECT H.ROUTE_SUB_TYPE || '/' || H.IS_READ || '/' || H.SENT_BY FROM WF_RUN_ROUTING_HISTORY H JOIN WF_RUN R ON R.RUN_ID = H.RUN_ID"
                + " WHERE R.OBJECT_ID = " + riPartId + " AND R.OBJECT_TYPE = 'PRT' AND H.SENT_TO = '" + rsLogin + "' AND H.STATUS = 0 ORDER BY H.ROUTING_SUB_ID DESC");
        }

        /// <summary>
        /// Runs the action on each dialog of the type once it is shown, outside the check that found it; a failure
        /// closes the dialog and is recorded with the messages.
        /// </summary>
        private static Func<Form, DialogResult?> OnDialog(Ui roUi, string rsType, Action<Form> roAction)
        {
            // Ui's timer keeps calling Answer for a modal form that has no result yet, so oDone
            // keeps the action from being queued twice for the same dialog.
            var oDone = new HashSet<Form>();
            return f =>
            {
                if (f.GetType().Name != rsType || oDone.Contains(f)) return null;
                oDone.Add(f);
                // BeginInvoke queues the action on the dialog's message loop, so it runs after the
                // timer tick returns rather than nested in it.
                f.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        roAction(f);
                    }
                    catch (Exception ex)
                    {
                        // Recording the exception among the messages lets a test's message
                        // assertions show it, and Cancel ends the dialog so the handler that
                        // opened it returns instead of waiting.
                        roUi.Messages.Add("Test: " + ex);
                        f.DialogResult = DialogResult.Cancel;
                    }
                }));
                // Returning null leaves the dialog unanswered by Ui; the queued action decides how
                // it closes.
                return null;
            };
        }

        private static void Call(object roOwner, string rsMethod)
        {
            Type oType = roOwner.GetType();
            while (oType.GetMethod(rsMethod, BindingFlags.Instance | BindingFlags.NonPublic) == null) oType = oType.BaseType;
            oType.GetMethod(rsMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(roOwner, null);
        }

        /// <summary>Presses the key in the control as the program's message loop hands it on: pre-processing first, then the control's window.</summary>
        private static void Press(Control roControl, Keys reKey)
        {
            roControl.Focus();
            // 0x100 is the Win32 WM_KEYDOWN message, with the key code as wParam.
            Message oMsg = Message.Create(roControl.Handle, 0x100, (IntPtr)(int)reKey, IntPtr.Zero);
            if (roControl.PreProcessControlMessage(ref oMsg) != PreProcessControlState.MessageProcessed)
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(roControl, new object[] { oMsg });
            Ui.Pump();
        }

        private static void Wait(Func<bool> roDone)
        {
            // Polls up to 50 times with a 100 ms pump each, about five seconds, and returns
            // quietly on timeout; the caller's assertion then fails.
            for (int i = 0; i < 50 && !roDone(); i++) Ui.Pump(100);
        }

        [Fact]
        public void PendingPartShowsWithItsStageAndSenderAndTheBackgroundReloadBringsNewOnes()
        {
            int iPart = NewPart("WS1");
            using (var oDesk = new Desk())
            {
                // The part is sent before the workspace opens, so the first load lists it.
                Send("clerk", iPart, false, oDesk.Login);
                oDesk.Open();
                DataRow oRow = oDesk.Row(iPart);
                Assert.NotNull(oRow);
                Assert.Equal("Review", oRow["STAGE_NAME"]);
                Assert.Equal("Clerk", oRow["USER_NAME"]);
                // The shared tools are expected to hold 7 as the active form value once the
                // workspace is open.
                Assert.Equal(7, oDesk.Tools.WSActiveForm);

                int iNext = NewPart("WS1");
                Send("clerk", iNext, false, oDesk.Login);
                // The reload runs in the background, so the new row is awaited by polling before
                // it is asserted.
                oDesk.Ws.AutoRefreshWS();
                Wait(() => oDesk.Row(iNext) != null);
                Assert.NotNull(oDesk.Row(iNext));
            }
        }

        [Fact]
        public void ShowDetailsOpensThePartAndMarksItRead()
        {
            int iPart = NewPart("WS2");
            using (var oDesk = new Desk())
            {
                Send("clerk", iPart, false, oDesk.Login);
                oDesk.Open();
                int iShown = 0;
                // The details screen is cancelled as soon as it shows, after its iPartId is
                // recorded, so the test can check which part the action opened.
                oDesk.Ui.Answer = f =>
                {
                    if (!(f is frmPartDetails)) return null;
                    iShown = Ui.Field<int>(f, "iPartId");
                    return DialogResult.Cancel;
                };
                oDesk.Select(iPart);
                oDesk.Click("toolStripMenuItem9_Click");
                Assert.Equal(iPart, iShown);
                // Showing the details is expected to set IS_READ to 1 on the user's open routing
                // row.
                Assert.Equal("2/1/clerk", Open(iPart, oDesk.Login));

                // Enter in the list (no editor open) opens the part through the view's KeyDown.
                iShown = 0;
                // "Grid" is the control inside grdPart that receives the key, as it would from the
                // keyboard.
                Press(Ui.Field<Control>(Ui.Field<Control>(oDesk.Ws, "grdPart"), "Grid"), Keys.Enter);
                Assert.Equal(iPart, iShown);
            }
        }

        [Fact]
        public void RouteAndRouteAllActOnTheStepsInTheWorkflowWindow()
        {
            int iOne = NewPart("WS3"), iTwo = NewPart("WS3"), iThree = NewPart("WS3");
            using (var oDesk = new Desk())
            {
                foreach (int iPart in new[] { iOne, iTwo, iThree }) Send("clerk", iPart, false, oDesk.Login);
                oDesk.Open();
                int iWindows = 0;
                // Each workflow window opened is counted, its Accept button pressed, and the
                // window then closed with Cancel.
                oDesk.Ui.Answer = OnDialog(oDesk.Ui, "frmWorkFlow", f =>
                {
                    iWindows++;
                    AllControls(f).OfType<Button>().First(b => b.Text == "Accept").PerformClick();
                    f.DialogResult = DialogResult.Cancel;
                });
                oDesk.Select(iOne);
                oDesk.Click("toolStripMenuItem3_Click");
                // One selected part opens one window and moves it from Review to Approve.
                Assert.Equal(1, iWindows);
                Assert.Equal("Approve", oDesk.Row(iOne)["STAGE_NAME"]);
                // The first click's "Done." is removed so the final check counts only the second
                // click's messages.
                oDesk.Ui.Messages.RemoveAll(m => m == "Done.");

                oDesk.Select(iTwo, iThree);
                oDesk.Click("toolStripMenuItem3_Click");
                // Two selected parts open two more windows, three in all, and each ends with its
                // own "Done." message.
                Assert.Equal(3, iWindows);
                Assert.Equal("Approve", oDesk.Row(iTwo)["STAGE_NAME"]);
                Assert.Equal("Approve", oDesk.Row(iThree)["STAGE_NAME"]);
                Assert.Equal(new[] { "Done.", "Done." }, oDesk.Ui.Messages);
            }
        }

        private static IEnumerable<Control> AllControls(Control roParent)
        {
            foreach (Control oControl in roParent.Controls)
            {
                yield return oControl;
                foreach (Control oChild in AllControls(oControl)) yield return oChild;
            }
        }

        [Fact]
        public void ForwardedPartShowsInTheRecipientsWorkspaceWhoClosesIt()
        {
            int iPart = NewPart("WS4");
            using (var oDesk = new Desk())
            {
                Send("clerk", iPart, false, oDesk.Login);
                oDesk.Open();
                // The forward dialog ticks the entry ending in "(clerk)" and runs its Send.
                oDesk.Ui.Answer = OnDialog(oDesk.Ui, "frmSendObject", f =>
                {
                    var lstUsers = Ui.Field<CheckedListBox>(f, "lstUsers");
                    lstUsers.SetItemChecked(lstUsers.Items.Cast<object>().ToList().FindIndex(o => o.ToString().EndsWith("(clerk)")), true);
                    Call(f, "Send");
                });
                oDesk.Select(iPart);
                oDesk.Click("tsmForward_Click");
                Assert.True(oDesk.Ui.Messages.Count == 0, string.Join(" | ", oDesk.Ui.Messages));
                // After forwarding, the desk user's own row is read with clerk still as sender,
                // and clerk gets a new unread row sent by the desk user.
                Assert.Equal("2/1/clerk", Open(iPart, oDesk.Login));
                Assert.Equal("0/0/" + oDesk.Login, Open(iPart, "clerk"));
            }
            // Clerk's desk uses the existing login, so Dispose leaves that user active.
            using (var oClerk = new Desk("clerk"))
            {
                oClerk.Open();
                // The forwarded row is expected to carry OPERATION_TYPE 0, which tsmClose then
                // accepts.
                Assert.Equal(0, Convert.ToInt32(oClerk.Row(iPart)["OPERATION_TYPE"]));
                oClerk.Select(iPart);
                oClerk.Click("tsmClose_Click");
                Assert.True(oClerk.Ui.Messages.Count == 0, string.Join(" | ", oClerk.Ui.Messages));
                Assert.Null(oClerk.Row(iPart));
                // Closing removes the part from clerk's list and leaves clerk no open routing row.
                Assert.Equal(string.Empty, Open(iPart, "clerk"));
            }
        }

        [Fact]
        public void CloseRefusesAStepOnlyTheUserHoldsAndClosesOneAnotherStillHolds()
        {
            int iMine = NewPart("WS5"), iShared = NewPart("WS5");
            // oOther is declared first, so it is disposed after oDesk.
            using (var oOther = new Desk())
            using (var oDesk = new Desk())
            {
                Send("clerk", iMine, false, oDesk.Login);
                // The shared part goes to both users in one manual workflow, while iMine goes
                // through the staged workflow to the desk user alone.
                Send("admin", iShared, true, oDesk.Login, oOther.Login);
                oDesk.Open();
                oDesk.Select(iMine);
                oDesk.Click("tsmClose_Click");
                // A part routed to the desk user alone cannot be closed: a message naming the
                // stage appears and the row stays.
                Assert.Contains("is waiting for you at the stage 'Review'", string.Join(" | ", oDesk.Ui.Messages));
                Assert.NotNull(oDesk.Row(iMine));

                oDesk.Ui.Messages.Clear();
                oDesk.Select(iShared);
                oDesk.Click("tsmClose_Click");
                Assert.True(oDesk.Ui.Messages.Count == 0, string.Join(" | ", oDesk.Ui.Messages));
                Assert.Null(oDesk.Row(iShared));
                // Closing the shared part clears only the desk user's row; the other user's row
                // remains open and unread.
                Assert.Equal("2/0/admin", Open(iShared, oOther.Login));
            }
        }

        [Fact]
        public void ActionsWithoutASelectedPartAskForOne()
        {
            int iPart = NewPart("WS6");
            using (var oDesk = new Desk())
            {
                Send("clerk", iPart, false, oDesk.Login);
                oDesk.Open();
                // With nothing selected, each handler is expected to show one message, in click
                // order.
                oDesk.View.ClearSelection();
                oDesk.Click("toolStripMenuItem3_Click");
                oDesk.Click("tsmForward_Click");
                oDesk.Click("toolStripMenuItem9_Click");
                // The forward message is expected to be two catalog messages joined together.
                Assert.Equal(new[] { WMsg.MsgManager.GetMessage("M_2613"), WMsg.MsgManager.GetMessage("M_1308") + WMsg.MsgManager.GetMessage("M_6327"),
                    WMsg.MsgManager.GetMessage("M_2861") }, oDesk.Ui.Messages);
            }
        }

        [Fact]
        public void AnEmptyWorkspaceTurnsTheItemOptionsOffUntilAPartArrives()
        {
            using (var oDesk = new Desk())
            {
                // A new user has no routings, so the workspace opens empty.
                oDesk.Open();
                var nbiRoute = Ui.Field<DevExpress.XtraNavBar.NavBarItem>(oDesk.Ws, "monbiRoute");
                Assert.False(nbiRoute.Enabled);
                Assert.False(Ui.Field<ToolStripMenuItem>(oDesk.Ws, "tsmForward").Enabled);

                int iPart = NewPart("WS7");
                Send("clerk", iPart, false, oDesk.Login);
                // Refreshing after a send brings the part in and turns the options back on.
                oDesk.Click("tsbRefresh_Click");
                Assert.NotNull(oDesk.Row(iPart));
                Assert.True(nbiRoute.Enabled);
                Assert.True(Ui.Field<ToolStripMenuItem>(oDesk.Ws, "tsmForward").Enabled);
            }
        }

        [Fact]
        public void SendToPersonalFolderFilesTheSelectedParts()
        {
            int iPart = NewPart("WS8");
            // The admin login is used because the seed gives its personal folder to admin; as an
            // existing user it is not deactivated afterwards.
            using (var oDesk = new Desk("admin"))
            {
                Send("clerk", iPart, false, oDesk.Login);
                // The folder seed.sql gives the user.
                string sFolder = Value(oDesk.Tools, "SELECT FOLDER_ID FROM EXPLORER_FOLDER WHERE LOGIN_NAME = 'admin' AND FOLDER_TYPE = 2");
                oDesk.Open();
                // Closed and opened again from the shell's menu, the workspace binds the shell's items once more.
                oDesk.Click("tsbClose_Click");
                Ui.Field<ToolStripMenuItem>(oDesk.Shell, "mnuParts").DropDownItems["mnuWorkspace"].PerformClick();
                Ui.Pump();
                // Reopening creates a new workspace, so the field is read from the shell again.
                oDesk.Ws = Ui.Field<frmPartWorkspace>(oDesk.Shell, "oWorkspace");
                int iShown = 0;
                oDesk.Ui.Answer = OnDialog(oDesk.Ui, "frmPersonalFolderList", f => { iShown++; Call(f, "Pick"); });
                oDesk.Select(iPart);
                // RaiseLinkClicked is non-public, so it is invoked to act as a click on the
                // navigation item.
                typeof(DevExpress.XtraNavBar.NavBarItem).GetMethod("RaiseLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Ui.Field<DevExpress.XtraNavBar.NavBarItem>(oDesk.Ws, "monbiSendToPFolder"), null);
                Ui.Pump();
                Assert.Equal(1, iShown);
                // One folder dialog is expected, and the part's send-to row is expected to name
                // admin's folder.
                Assert.Equal(sFolder, Value(oDesk.Tools, "SELECT FOLDER_ID FROM EXPLORER_PF_SEND_TO WHERE OBJECT_ID = " + iPart));
            }
        }

        [Fact]
        public void PreviewPaneShowsTheSelectedItemsWorkflowAndTurnsOff()
        {
            int iPart = NewPart("WS9");
            using (var oDesk = new Desk())
            {
                Send("clerk", iPart, false, oDesk.Login);
                oDesk.Open();
                oDesk.Select(iPart);
                var oPreview = Ui.Field<Workflow.frmWorkspacePreview>(oDesk.Ws, "ofWFPreview");
                // Selecting the part fills the preview with the sender's name and login and the
                // stage.
                Assert.StartsWith("From Clerk (clerk) on ", Ui.Field<TextBox>(oPreview, "txtRequest").Text);
                Assert.Contains("stage Review", Ui.Field<TextBox>(oPreview, "txtRequest").Text);
                oDesk.Click("tsmPreviewOnOff_Click");
                // Turning the preview off collapses the second panel of the split.
                Assert.True(Ui.Field<SplitContainer>(oDesk.Ws, "spltMain").Panel2Collapsed);
            }
        }

        [Fact]
        public void ASavedViewReopensWithTheWorkspace()
        {
            string sView = "View " + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (var oDesk = new Desk())
            {
                oDesk.Open();
                oDesk.Click("tsmChooseColumns_Click");
                // The column chooser is found by its caption among the open forms and closed at
                // once.
                Form oChooser = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Customization");
                Assert.NotNull(oChooser);
                oChooser.Close();

                // The save dialog is given the generated name and saved through its SaveView
                // method.
                oDesk.Ui.Answer = OnDialog(oDesk.Ui, "frmSaveView", f =>
                {
                    Ui.Field<TextBox>(f, "txtName").Text = sView;
                    Call(f, "SaveView");
                });
                oDesk.Click("tsmCustomViews_Click");
                var lblView = Ui.Field<Label>(oDesk.Ws, "lblSelectedView");
                Assert.Equal("Workspace View: " + sView, lblView.Text);
                // Closing and reopening the shell shows that the chosen view is stored for the
                // user, not kept in the form.
                oDesk.Shell.Close();
                Ui.Pump();

                oDesk.Open();
                Assert.Equal("Workspace View: " + sView, Ui.Field<Label>(oDesk.Ws, "lblSelectedView").Text);
                // Switching back to the normal view changes the label again.
                oDesk.Click("tsmNormal_Click");
                Assert.Equal("Workspace View: Normal View", Ui.Field<Label>(oDesk.Ws, "lblSelectedView").Text);
            }
        }

        [Fact]
        public void AdvancedViewShowsThePartsAttributesAndCustomCharacteristics()
        {
            int iPart = NewPart("WS10");
            using (var oDesk = new Desk())
            {
                Send("clerk", iPart, false, oDesk.Login);
                // A custom characteristic row for the part, with material Steel.
                Session.Execute(oDesk.Tools, "INSERT INTO CUSTOM_OBJECT_CHAR_DETAILS (OBJECT_ID, OBJECT_TYPE, OBJECT_REV_NO, CHAR_MATERIAL) VALUES (" + iPart + ", 2, 0, 'Steel')");
                oDesk.Open();
                // The part type column is expected to be hidden in the normal view and shown in
                // the advanced one.
                Assert.False(Ui.Field<DevExpress.XtraGrid.Columns.GridColumn>(oDesk.Ws, "gcPartType").Visible);
                oDesk.Click("tsmAdvancedView_Click");
                Assert.True(Ui.Field<DevExpress.XtraGrid.Columns.GridColumn>(oDesk.Ws, "gcPartType").Visible);
                // The CHAR_MATERIAL column is expected to be captioned MATERIAL.
                Assert.Equal("MATERIAL", oDesk.View.Columns["CHAR_MATERIAL"].Caption);
                DataRow oRow = oDesk.Row(iPart);
                Assert.Equal("STD", oRow["PART_TYPE_CODE"]);
                Assert.Equal("Steel", oRow["CHAR_MATERIAL"]);
                Assert.Equal("Workspace View: Advanced View", Ui.Field<Label>(oDesk.Ws, "lblSelectedView").Text);
            }
        }

        [Fact]
        public void CollapseAllAndExpandAllFoldTheGroups()
        {
            int iPart = NewPart("WS11");
            using (var oDesk = new Desk())
            {
                Send("clerk", iPart, false, oDesk.Login);
                oDesk.Open();
                // Display is read as the view's list of shown row handles; a non-negative handle
                // is a data row, so this is false when only group rows are shown.
                Func<bool> fRowsShown = () => Ui.Field<List<int>>(oDesk.View, "Display").Any(h => h >= 0);
                oDesk.Click("tsmCollapseAll_Click");
                Assert.False(fRowsShown());
                oDesk.Click("tsmExpandAll_Click");
                Assert.True(fRowsShown());
            }
        }

        [Fact]
        public void MarkAsUnreadAndReadKeepTheReadStatus()
        {
            int iPart = NewPart("WS12");
            using (var oDesk = new Desk())
            {
                Send("clerk", iPart, false, oDesk.Login);
                oDesk.Open();
                oDesk.Select(iPart);
                oDesk.Click("mnuMarkAsRead_Click");
                // Marking as read sets IS_READ to 1 and the grid shows Read; unread sets it back
                // to 0 and shows Unread.
                Assert.Equal("2/1/clerk", Open(iPart, oDesk.Login));
                Assert.Equal("Read", oDesk.Row(iPart)["READ_UNREAD"]);
                oDesk.Click("tsmMarkAsUnread_Click");
                Assert.Equal("2/0/clerk", Open(iPart, oDesk.Login));
                Assert.Equal("Unread", oDesk.Row(iPart)["READ_UNREAD"]);
            }
        }

        [Fact]
        public void RefreshListsNewPartsAndHelpAsksTheShell()
        {
            using (var oDesk = new Desk())
            {
                oDesk.Open();
                int iPart = NewPart("WS13");
                Send("clerk", iPart, false, oDesk.Login);
                // A generated user has AUTO_REFRESH_WS 0, so a part sent after opening is not
                // listed until refresh.
                Assert.Null(oDesk.Row(iPart));
                oDesk.Click("tsbRefresh_Click");
                Assert.NotNull(oDesk.Row(iPart));
                oDesk.Click("tsbHelp_Click");
                // Help is expected to show a message containing "ShowHelp", recorded by the Ui.
                Assert.Contains("ShowHelp", string.Join(" | ", oDesk.Ui.Messages));
            }
        }

        [Fact]
        public void ClosingSavesThePreviewSettingAndFreesTheNavigationBar()
        {
            using (var oDesk = new Desk())
            {
                oDesk.Open();
                oDesk.Click("tsmPreviewOnOff_Click");
                // The navigation bar's internal group list is read once and checked again after
                // the workspace has closed.
                var oGroups = Ui.Field<List<DevExpress.XtraNavBar.NavBarGroup>>(Ui.Field<DevExpress.XtraNavBar.NavBarControl>(oDesk.Shell, "nbcItems").Groups, "List");
                Assert.Contains(oGroups, g => g.Name == "nbgTWDetails");
                oDesk.Click("tsbClose_Click");
                Assert.True(oDesk.Ws.IsDisposed);
                // Closing is expected to save the preview setting as 0 in the user's TYPE 2 row
                // and to remove the workspace's group from the shell's navigation bar.
                Assert.Equal("0", Value(oDesk.Tools, "SELECT IS_WF_PANE FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME = '" + oDesk.Login + "' AND TYPE = 2"));
                Assert.DoesNotContain(oGroups, g => g.Name == "nbgTWDetails");
            }
        }
    }
}
