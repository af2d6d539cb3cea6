using System;
using System.Windows.Forms;
using VL1.Helpers;
using VL1.Interface.Components.Prefs;
using VL1.Rows;
using VL1.Table;

namespace VL1.Col
{
    /// <summary>
    /// A named collection of books. While open it is kept in a folder of its own under
    /// StartupPath\temp\; its .col file is that folder packed by FileHelper.compress.
    /// </summary>
    public class Collection
    {
        public string name;
        public DataStore ds;
        private string dir;
        private static int folderCount = 0;

        /// <summary>
        /// An empty path gives a new, empty collection; otherwise the .col file at path is read.
        /// </summary>
        public Collection(Register register, string path)
        {
            name = "New Collection";
            ds = new DataStore();
            dir = Application.StartupPath + "\\temp\\" + folderCount + "\\";
            folderCount++;
            if (path.CompareTo("") != 0)
            {
                load(path);
            }
        }

        private void load(string path)
        {
            FileHelper.delDir(dir);
            FileHelper.decompress(path, dir);
            string[] separators = { RecordKeeper.entryBreak() }, x = FileHelper.readFile(dir + "collection.vl").Split(separators, StringSplitOptions.None);
            name = RecordKeeper.unreplaceBreaks(x[0]);
            ds.isOpen = Boolean.Parse(x[1]);
            ds.load(dir);
        }

        /// <summary>
        /// Writes the collection to its folder and packs the folder into the .col file at path;
        /// false when either could not be written.
        /// </summary>
        public bool close(Register register, string path)
        {
            FileHelper.delDir(dir);
            bool written = FileHelper.writeFile(dir + "collection.vl", RecordKeeper.replaceBreaks(name) + RecordKeeper.entryBreak() + ds.isOpen + RecordKeeper.entryBreak());
            ds.save(dir);
            return FileHelper.compress(dir, path) && written;
        }

        /// <summary>
        /// Removes the book, and its id from the authors, characters, series, works and books that
        /// list it.
        /// </summary>
        public void deleteBook(int id, Prefs prefs)
        {
            ds.books.remove(id);
            for (int i = 0; i < ds.authors.size(); i++)
                ds.authors.authorAt(i).books.remove(id);
            for (int i = 0; i < ds.chars.size(); i++)
                ds.chars.charAt(i).books.remove(id);
            for (int i = 0; i < ds.series.size(); i++)
                ds.series.seriesAt(i).books.remove(id);
            for (int i = 0; i < ds.works.size(); i++)
                ds.works.workAt(i).books.remove(id);
            for (int i = 0; i < ds.books.size(); i++)
                ds.books.bookAt(i).sources.remove(id);
        }

        /// <summary>
        /// Copies a book of another collection into this one, with its authors and their roles,
        /// format, publisher, notes, reviews and media, each under a new id here. Lists that point
        /// at records the copy does not bring (characters, genres, sources, works, series) are left
        /// empty, and the location is this collection's default one. Returns the new book's id.
        /// </summary>
        public int importBook(Book b, Collection from)
        {
            Book nb = new Book("");
            nb.load(b.save());
            ds.books.add(nb);
            nb.format = (b.format == -1) ? -1 : ds.formats.add(new Format(from.ds.formats.get(b.format).name));
            nb.publisher = (b.publisher == -1) ? -1 : ds.pubs.add(new Publisher(from.ds.pubs.get(b.publisher).name));
            nb.location = ds.locations.getDefault().id;
            nb.series = -1;
            nb.characters = new Index();
            nb.genre = new Index();
            nb.sources = new Index();
            nb.work = new Index();
            // The roles stay at their positions; only the ids are replaced.
            for (int i = 0; i < nb.authorCount(); i++)
            {
                Author a = new Author(from.ds.authors.get(nb.authorAt(i)).name);
                a.books.add(nb.id);
                nb.getAuthorIndex().setElementAt(ds.authors.add(a), i);
            }
            importNotes(nb.notes, from);
            importNotes(nb.review, from);
            nb.coverPic = -1;
            for (int i = 0; i < nb.media.size(); i++)
            {
                Media m = from.ds.media.get(nb.media.elementAt(i));
                int mID = ds.media.add(new Media(m.descr, m.location, m.mediaType));
                if (m.id == b.coverPic)
                    nb.coverPic = mID;
                nb.media.setElementAt(mID, i);
            }
            return nb.id;
        }

        private void importNotes(Index notes, Collection from)
        {
            for (int i = 0; i < notes.size(); i++)
                notes.setElementAt(ds.notes.add(new Note(from.ds.notes.get(notes.elementAt(i)).note)), i);
        }
    }
}
