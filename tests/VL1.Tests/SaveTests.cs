/*
 * Round-trip tests of saving. One Main fills a collection, preferences, reminders, reading logs
 * and recommendations, close writes them beside the executable, and a second Main must read back
 * equal values. Other tests cover a file that cannot be written, decompress overwriting a longer
 * file, and name sorting of records. Startup.clean runs before and after each test, so each Main
 * begins as a first start.
 */
using System;
using System.IO;
using System.Linq;
using VL1.Col;
using VL1.Helpers;
using VL1.Rows;
using VL1.Table;
using Xunit;

namespace VL1.Tests
{
    public class SaveTests : IDisposable
    {
        public SaveTests() { Startup.clean(); }

        public void Dispose() { Startup.clean(); }

        [Fact]
        public void CloseWritesEverythingAndANewMainReadsItBack()
        {
            Main main = new Main();
            Assert.Equal(1, main.collections.size());
            Collection c = main.collections.c[0];
            // Putting the string RecordKeeper.entryBreak returns inside the name, and later inside
            // a note, checks that such text reads back unchanged.
            c.name = "Shelf" + RecordKeeper.entryBreak() + "one";

            Book b = new Book("Dune");
            c.ds.books.add(b);
            b.addAuthor(c.ds.authors.add(new Author("Frank Herbert")), "Author");
            b.addAuthor(c.ds.authors.add(new Author("John Schoenherr")), "Illustrator");
            // The back link from author to book is added separately; the reload check looks for
            // it.
            c.ds.authors.get(b.authorAt(0)).books.add(b.id);
            b.format = c.ds.formats.add(new Format("Hardcover"));
            b.publisher = c.ds.pubs.add(new Publisher("Chilton"));
            b.location = c.ds.locations.getDefault().id;
            b.notes.add(c.ds.notes.add(new Note("line one\nline two" + RecordKeeper.entryBreak())));
            b.coverPic = c.ds.media.add(new Media("Cover", "/covers/dune.jpg", 0));
            b.media.add(b.coverPic);
            // A value containing ": " and an empty value with type 2 check that property fields
            // with separators or nothing in them survive the save.
            b.properties.add("Signed by", "Frank: Herbert", 0);
            b.properties.add("Appraisal", "", 2);
            b.currentPrice = 12.5;
            // An empty edition, like the empty property value, exercises empty fields in the saved
            // form.
            b.edition = "";
            b.datePublished = Date.parse("1965-08-01");
            c.ds.books.add(new Book("Empty"));

            main.prefs.viewType = 2;
            main.prefs.colorGroup = 1;
            main.prefs.openRLOnAdd = false;
            main.reminders.reminders.add(new Reminder("Return Dune", 46000));
            main.reminders.webReminders.add(new WebReminder("127.0.0.1/page"));
            main.reminders.webReminders.add(new WebReminder("https://127.0.0.1/page"));
            main.readingLogs.add(new Log(b.id, c.name, 412));
            main.recommend.titles.add("Children of Dune");
            main.close();

            // Each part has its own file: main.vl, one .col per collection numbered from 0, plus
            // prefs, rem, logs and rec.
            foreach (string f in new string[] { "main.vl", "0.col", "prefs.vl", "rem.vl", "logs.vl", "rec.vl" })
                Assert.True(File.Exists(Startup.dir + f), f);
            // A successful close leaves no temp folder, unlike the failing-write test below.
            Assert.False(Directory.Exists(Startup.dir + "temp"));

            Main again = new Main();
            Assert.Equal(1, again.collections.size());
            Collection c2 = again.collections.c[0];
            Assert.Equal(c.name, c2.name);
            Assert.True(c2.ds.isOpen);
            Assert.Equal(2, c2.ds.books.size());
            Book b2 = c2.ds.books.bookAt(0);
            // Comparing the save() strings checks every saved field of the book at once.
            Assert.Equal(b.save(), b2.save());
            Assert.Equal("Empty", c2.ds.books.bookAt(1).title);
            Assert.Equal("Frank Herbert, John Schoenherr", c2.ds.authors.display(b2.getAuthorIndex()));
            Assert.Equal("Illustrator", b2.typeAt(1));
            Assert.True(c2.ds.authors.get(b2.authorAt(0)).books.contains(b2.id));
            Assert.Equal("Hardcover", c2.ds.formats.get(b2.format).name);
            Assert.Equal("Chilton", c2.ds.pubs.get(b2.publisher).name);
            Assert.Equal("Default", c2.ds.locations.get(b2.location).name);
            Assert.Equal("line one\nline two" + RecordKeeper.entryBreak(), c2.ds.notes.get(b2.notes.elementAt(0)).note);
            Assert.Equal("/covers/dune.jpg", c2.ds.media.get(b2.coverPic).location);
            Assert.Equal("Frank: Herbert", b2.properties.valueAt(0));
            Assert.Equal("", b2.properties.valueAt(1));
            Assert.Equal(2, b2.properties.typeAt(1));

            Assert.Equal(2, again.prefs.viewType);
            Assert.Equal(1, again.prefs.colorGroup);
            Assert.False(again.prefs.openRLOnAdd);
            Assert.Equal("Return Dune", ((Reminder)again.reminders.reminders.elementAt(0)).name);
            Assert.Equal("http://127.0.0.1/page", ((WebReminder)again.reminders.webReminders.elementAt(0)).url);
            Assert.Equal("https://127.0.0.1/page", ((WebReminder)again.reminders.webReminders.elementAt(1)).url);
            Assert.Equal(412, again.readingLogs.logAt(0).pages);
            Assert.Equal(c.name, again.readingLogs.logAt(0).collectionName);
            Assert.Equal("Children of Dune", again.recommend.titles.elementAt(0));

            // Ids go on from the highest one read, so a new book does not take an old id.
            Assert.Equal(2, c2.ds.books.add(new Book("Next")));
        }

        [Fact]
        public void AFileThatCannotBeWrittenIsReportedAndTheOthersAreSaved()
        {
            Main main = new Main();
            main.recommend.titles.add("Dune");
            // prefs.vl cannot be written where a folder has its name.
            Directory.CreateDirectory(Startup.dir + "prefs.vl");
            // closingDialog closes the ErrorDialog that close shows; its lines are the dialog
            // title followed by the texts of its labels.
            string[] lines = Shelf.closingDialog(main.close);
            Directory.Delete(Startup.dir + "prefs.vl");
            Assert.Equal(new string[] { "Sorry", "Not everything could be saved" }, lines);
            // When a write fails, the temp folder stays in place.
            Assert.True(Directory.Exists(Startup.dir + "temp"));
            // The recommendations were saved even though prefs.vl failed.
            Assert.Equal("Dune", new Main().recommend.titles.elementAt(0));
        }

        [Fact]
        public void DecompressReplacesALongerFileOfTheSameName()
        {
            string dir = Startup.dir + "temp/packed/";
            FileHelper.writeFile(dir + "collection.vl", "short");
            Assert.True(FileHelper.compress(dir, Startup.dir + "packed.col"));
            // A longer text is written over the file before decompressing, so the unpacked "short"
            // must replace the whole file and not leave the tail of the longer text.
            FileHelper.writeFile(dir + "collection.vl", "a longer text than before");
            Assert.True(FileHelper.decompress(Startup.dir + "packed.col", dir));
            Assert.Equal("short", File.ReadAllText(dir + "collection.vl"));
        }

        [Fact]
        public void RecordsSortByNameFromAToZ()
        {
            Genre[] genres = { new Genre("Poetry"), new Genre("Drama"), new Genre("Fantasy") };
            Work[] works = { new Work("Dune"), new Work("Anathem") };
            // Array.Sort uses the records' own comparison, which is expected to order them by name
            // from A to Z.
            Array.Sort(genres);
            Array.Sort(works);
            Assert.Equal(new string[] { "Drama", "Fantasy", "Poetry" }, genres.Select(g => g.name));
            Assert.Equal("Anathem", works[0].name);
        }
    }
}
