using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>The shell's registry of open module windows, by window name.</summary>
    public static class UIOperations
    {
        public enum ExpViewOprTypes { REFRESH_EXPLORER }

        private static readonly Dictionary<string, Form> oWindows = new Dictionary<string, Form>();

        /// <summary>Raised when a module asks the shell's explorer view to do something.</summary>
        public static event Action<ExpViewOprTypes> ExplorerViewRequested;

        /// <summary>Registers a window under its name; rbOperationCancel is cleared once it is registered.</summary>
        public static void Load(string rsName, Form roForm, ref bool rbOperationCancel)
        {
            oWindows[rsName] = roForm;
            roForm.FormClosed += (s, e) => { Form oOpen; if (oWindows.TryGetValue(rsName, out oOpen) && oOpen == roForm) oWindows.Remove(rsName); };
            rbOperationCancel = false;
        }

        /// <summary>Unregisters and closes a window.</summary>
        public static void Close(string rsName, Form roForm)
        {
            oWindows.Remove(rsName);
            roForm.Close();
        }

        public static void ExplorerViewOperations(ExpViewOprTypes eOperation)
        {
            ExplorerViewRequested?.Invoke(eOperation);
        }
    }

    /// <summary>Window look: the visual styles of the running system.</summary>
    public static class WidowsXP
    {
        public static void XPVisualize(Form roForm)
        {
            foreach (Control oControl in roForm.Controls)
            {
                var oButton = oControl as ButtonBase;
                if (oButton != null) oButton.FlatStyle = FlatStyle.System;
            }
        }
    }

    /// <summary>Numbers of the screen messages (for Tools.GetMessage).</summary>
    public static class ScreenMsgID
    {
        public static int IDS_MSGID_FAILEDTOADD { get { return 1100101; } }
        public static int IDS_MSGID_FAILTOSAVE { get { return 1100102; } }
        public static int IDS_MSGID_SAVESUCCESSFUL { get { return 1100103; } }
    }

    /// <summary>Column and value names shared by the business logic.</summary>
    public class CConstant
    {
        public static class FieldConstants
        {
            public const string CAN_APPROVE = "CAN_APPROVE";
        }

        public static class StringConstants
        {
            public const string CHAR_VALUE = "CHAR_VALUE";
            public const string DEFAULT_VALUE = "DEFAULT_VALUE";
        }
    }
}
