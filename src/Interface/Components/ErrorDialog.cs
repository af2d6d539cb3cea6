/*
 * Builds a fixed-size dialog in code: a top-down panel of labels fills the window and a single
 * button along its bottom closes it with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VL1.Interface.Components
{
    /// <summary>
    /// A message with one button. The two extra lines are shown under the message when they are
    /// not empty.
    /// </summary>
    public class ErrorDialog : Form
    {
        public ErrorDialog(string title, string message, string extra1, string extra2, string buttonText)
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(300, 120);
            FlowLayoutPanel lines = new FlowLayoutPanel();
            lines.FlowDirection = FlowDirection.TopDown;
            lines.Dock = DockStyle.Fill;
            lines.Padding = new Padding(8);
            foreach (string line in new string[] { message, extra1, extra2 })
            {
                // Only non-empty lines get a label; a null line throws here, since CompareTo is
                // called on it.
                if (line.CompareTo("") != 0)
                {
                    Label label = new Label();
                    label.Text = line;
                    label.AutoSize = true;
                    lines.Controls.Add(label);
                }
            }
            Button button = new Button();
            button.Text = buttonText;
            // When the dialog is shown with ShowDialog, this button closes it with OK, and
            // AcceptButton lets Enter do the same.
            button.DialogResult = DialogResult.OK;
            button.Dock = DockStyle.Bottom;
            this.AcceptButton = button;
            // The fill panel is added before the bottom-docked button, so the button keeps its
            // strip and the panel fills the space left.
            this.Controls.Add(lines);
            this.Controls.Add(button);
        }
    }
}
