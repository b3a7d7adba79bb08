/*
 * Two borderless-to-close "please wait" windows: a marquee bar under a centred label, always on
 * top of other windows and centred on the screen. The loading variant reuses the same layout and
 * swaps only the caption and the label text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>The "please wait" window shown while a long import runs.</summary>
    public class frmProcessing : Form
    {
        public frmProcessing()
        {
            UiKit.Dialog(this, "Processing", 320, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Bottom, Height = 18 });
            Controls.Add(new Label { Text = "Processing, please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }

    /// <summary>The "please wait" window shown while the workspace loads.</summary>
    public class frmUtilitiesProcessing : frmProcessing
    {
        public frmUtilitiesProcessing()
        {
            Text = "Loading";
            // Index 1 is the label, because the progress bar was added first; reordering the two
            // Controls.Add calls in the base constructor would rename the bar instead.
            Controls[1].Text = "Loading, please wait...";
        }
    }
}
