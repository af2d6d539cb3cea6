/*
 * Holds one author row and turns it to and from a single string: save writes ten fields in a fixed
 * order, each followed by RecordKeeper.entryBreak(), and load splits on that break and reads them
 * back by position, so the two methods must keep the same order. The four Index fields and the
 * PropertyList save and load their own parts.
 */
using System;
using System.Text;
using System.Windows.Forms;
using VL1.Helpers;
using VL1.Table;
namespace VL1 {
	namespace Rows {
        public class Author : Record, IComparable {
			public int id;
            public int coverPic;
			public string name;
			public double birth, death;
            public Index notes, media, books, pseudonyms;
            public PropertyList properties;
            /// <summary>
            /// id and coverPic start at -1 and birth and death at 0 until load or the caller sets
            /// them.
            /// </summary>
            public Author(string name) {
				this.id = -1;
                this.coverPic = -1;
                this.name = name;
                this.birth = 0;
                this.death = 0;
                this.notes = new Index();
                this.media = new Index();
                this.books = new Index();
                this.pseudonyms = new Index();
                this.properties = new PropertyList();
			}
			public override int getID() { return id; }
			public override byte type() { return 0; }
			public override string getName() { return name; }
			/// <summary>
			/// Compares this name to the other one, so sorting puts names in ascending order.
			/// </summary>
			public override int CompareTo(object o) { return name.CompareTo(((Record)o).getName()); }
			public override string save() {
				StringBuilder sb = new StringBuilder();
				sb.Append(id.ToString());						sb.Append(RecordKeeper.entryBreak());
                sb.Append(coverPic.ToString());                 sb.Append(RecordKeeper.entryBreak());
				// name is the only text field passed through replaceBreaks, which load reverses
				// with unreplaceBreaks.
				sb.Append(RecordKeeper.replaceBreaks(name));	sb.Append(RecordKeeper.entryBreak());
				// birth and death use the current culture both here and in Double.Parse during
				// load.
				sb.Append(birth.ToString());					sb.Append(RecordKeeper.entryBreak());
				sb.Append(death.ToString());					sb.Append(RecordKeeper.entryBreak());
                sb.Append(notes.save());                        sb.Append(RecordKeeper.entryBreak());
                sb.Append(media.save());                        sb.Append(RecordKeeper.entryBreak());
                sb.Append(books.save());                        sb.Append(RecordKeeper.entryBreak());
                sb.Append(pseudonyms.save());                   sb.Append(RecordKeeper.entryBreak());
                sb.Append(properties.save());                   sb.Append(RecordKeeper.entryBreak());
                // The trailing break means a split yields eleven pieces, the last one empty and
                // ignored by load.
                return sb.ToString();
			}
			public override void load(string file) {
				// Any parse failure stops loading and is swallowed; fields read before it keep
				// their new values and the rest keep their old ones.
				try {
					// StringSplitOptions.None keeps empty pieces, so each field stays at its fixed
					// index.
					string[] separators = { RecordKeeper.entryBreak() }, x = file.Split(separators, StringSplitOptions.None);
					this.id = Int32.Parse(x[0]);
                    this.coverPic = Int32.Parse(x[1]);
                    this.name = RecordKeeper.unreplaceBreaks(x[2]);
					this.birth = Double.Parse(x[3]);
					this.death = Double.Parse(x[4]);
                    this.notes.load(x[5]);
                    this.media.load(x[6]);
                    this.books.load(x[7]);
                    this.pseudonyms.load(x[8]);
                    this.properties.load(x[9]);
				} catch (Exception) { }
			}
		}
    }
}
