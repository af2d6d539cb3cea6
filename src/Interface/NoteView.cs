using System;
using System.Drawing;
using System.Windows.Forms;
using VL1.Rows;

namespace VL1.Interface
{
    /// <summary>
    /// Shows the text of a note.
    /// </summary>
    public class NoteView : Form
    {
        public TextBox text;

        public NoteView(Note note)
        {
            this.Text = "Note";
            this.Size = new Size(420, 300);
            text = new TextBox();
            text.Multiline = true;
            text.ReadOnly = true;
            text.ScrollBars = ScrollBars.Vertical;
            text.Dock = DockStyle.Fill;
            // A TextBox breaks lines only at "\r\n".
            text.Text = note.note.Replace("\r\n", "\n").Replace("\n", "\r\n");
            this.Controls.Add(text);
        }
    }
}
