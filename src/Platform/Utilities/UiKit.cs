using System.Drawing;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>Building blocks of the module's plain dialogs.</summary>
    internal static class UiKit
    {
        /// <summary>Makes a fixed dialog of the given size and caption.</summary>
        public static void Dialog(Form roForm, string rsCaption, int riWidth, int riHeight)
        {
            roForm.Text = rsCaption;
            roForm.ClientSize = new Size(riWidth, riHeight);
            roForm.StartPosition = FormStartPosition.CenterParent;
            roForm.MinimizeBox = false;
            roForm.MaximizeBox = false;
            roForm.ShowInTaskbar = false;
            roForm.Font = SystemFonts.MessageBoxFont;
        }

        /// <summary>A bottom bar with the buttons, right-aligned in the given order.</summary>
        public static FlowLayoutPanel ButtonBar(Form roForm, params Button[] raButtons)
        {
            var oBar = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
            for (int i = raButtons.Length - 1; i >= 0; i--) oBar.Controls.Add(raButtons[i]);
            roForm.Controls.Add(oBar);
            return oBar;
        }

        public static Button Button(string rsText, DialogResult reResult)
        {
            return new Button { Text = rsText, DialogResult = reResult, Width = 90, Height = 27 };
        }

        /// <summary>A read-only grid filling its parent.</summary>
        public static DataGridView Grid()
        {
            return new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = SystemColors.Window
            };
        }

        /// <summary>A label docked at the top, wrapping its text.</summary>
        public static Label Caption(string rsText)
        {
            return new Label { Text = rsText, Dock = DockStyle.Top, AutoSize = false, Height = 40, Padding = new Padding(6, 6, 6, 0) };
        }
    }
}
