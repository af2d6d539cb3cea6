/*
 * Builds a fixed dialog with a folder box and, for each of the seven page kinds, a check box and a
 * template path box on one row. The caller shows it, then reads wasCanceled, saveDir,
 * templateLocations and availableTemplates. The last two return arrays indexed in the order of
 * kinds, so slot i of each belongs to kinds[i]. OK closes the dialog only when the folder is not
 * blank. Cancel closes it through its own DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VL1.Helpers;

namespace VL1.Interface.Export
{
    /// <summary>
    /// Asks for the folder to export to and, for each kind of page, whether to make it and the
    /// template to make it from. The templates shipped beside VL1.exe are the defaults.
    /// </summary>
    public class HTMLDialog : Form, ColorForm
    {
        /// <summary>
        /// The kinds in ExportToHTML's template slots: 0 author, 1 book, 2 character, 3 note, 4
        /// publisher, 5 series, 6 work.
        /// </summary>
        private static string[] kinds = { "author", "book", "character", "note", "publisher", "series", "work" };
        private Main main;
        public TextBox folder;
        public CheckBox[] make;
        public TextBox[] templates;
        public Button ok, cancel;

        public HTMLDialog(Main main)
        {
            this.main = main;
            this.Text = "Export to HTML";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new Size(480, 290);
            Label folderLabel = new Label();
            folderLabel.Text = "Folder";
            folderLabel.Location = new Point(8, 11);
            folderLabel.AutoSize = true;
            folder = new TextBox();
            folder.Location = new Point(100, 8);
            folder.Width = 370;
            // The default folder is "export" under the program's folder. It ends in a backslash,
            // which saveDir keeps, since Trim removes only white space.
            folder.Text = Application.StartupPath + "\\export\\";
            this.Controls.Add(folderLabel);
            this.Controls.Add(folder);
            make = new CheckBox[kinds.Length];
            templates = new TextBox[kinds.Length];
            for (int i = 0; i < kinds.Length; i++)
            {
                make[i] = new CheckBox();
                make[i].Text = kinds[i];
                make[i].Checked = true;
                // Rows start at y 40 and step down 28 pixels. The seventh kind (i 6) lands at 40 +
                // 6 * 28 = 208, above the buttons at 250.
                make[i].Location = new Point(8, 40 + i * 28);
                make[i].Width = 90;
                templates[i] = new TextBox();
                templates[i].Location = new Point(100, 40 + i * 28);
                templates[i].Width = 370;
                // For i 1 the default is the program's folder followed by "\templates\book.html".
                templates[i].Text = Application.StartupPath + "\\templates\\" + kinds[i] + ".html";
                this.Controls.Add(make[i]);
                this.Controls.Add(templates[i]);
            }
            ok = new Button();
            ok.Text = "OK";
            ok.Location = new Point(310, 250);
            ok.Click += new EventHandler(this.ok_Click);
            cancel = new Button();
            cancel.Text = "Cancel";
            cancel.Location = new Point(395, 250);
            // Only Cancel has a DialogResult of its own. OK has none, so its clicks go through
            // ok_Click, which can leave the dialog open.
            cancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(ok);
            this.Controls.Add(cancel);
            // Enter presses OK and Escape presses Cancel, so both keys follow the same rules as
            // the buttons.
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            setColorScheme();
        }

        /// <summary>
        /// The export needs a folder, so OK does nothing while the folder is blank.
        /// </summary>
        private void ok_Click(object sender, EventArgs e)
        {
            // The text is trimmed before the check, so a folder of only spaces counts as blank.
            if (folder.Text.Trim().CompareTo("") != 0)
            {
                // On a form shown with ShowDialog, setting DialogResult closes it.
                this.DialogResult = DialogResult.OK;
            }
        }

        public void setColorScheme()
        {
            this.BackColor = ColorHelper.getSet(main.prefs.colorGroup)[5];
        }

        public bool wasCanceled()
        {
            // Any result other than OK counts as canceled, including a close from the title bar.
            return this.DialogResult != DialogResult.OK;
        }

        public string saveDir()
        {
            return folder.Text.Trim();
        }

        /// <summary>
        /// The paths are returned as typed, untrimmed, one per kind.
        /// </summary>
        public string[] templateLocations()
        {
            string[] locations = new string[kinds.Length];
            for (int i = 0; i < kinds.Length; i++)
                locations[i] = templates[i].Text;
            return locations;
        }

        /// <summary>
        /// A false slot means the page kind was unchecked.
        /// </summary>
        public bool[] availableTemplates()
        {
            bool[] available = new bool[kinds.Length];
            for (int i = 0; i < kinds.Length; i++)
                available[i] = make[i].Checked;
            return available;
        }
    }
}
