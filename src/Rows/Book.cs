/*
 * Holds one book row and turns it to and from the text of its record file. save writes 35 fixed
 * fields, from id at position 0 to the author ids at 34, then one role per author from 35 on. Each
 * field is ended by RecordKeeper.entryBreak, and free text is escaped with replaceBreaks. load
 * splits on the same break and reads each position back, rebuilding authors and roles through
 * addAuthor so the two stay paired.
 */
using System;
using System.Text;
using VL1.Helpers;
using VL1.Table;

namespace VL1.Rows
{
    /// <summary>
    /// A book, magazine or newspaper. format, publisher, location, series and coverPic hold ids,
    /// -1 meaning none. Each author is kept with a role, at the same position in authors and roles.
    /// </summary>
    public class Book : Record, IComparable
    {
        /// <summary>
        /// The number fields not set in the constructor, such as pages, copies and rating, start at
        /// 0.
        /// </summary>
        public int id, catalogType, format, publisher, location, series, coverPic, pages, copies,
            issue, volume, rating, bookType;
        public String title, catalogID, language, edition, condition;
        /// <summary>
        /// Dates and prices are written with double.ToString and read with Double.Parse, both in
        /// the current culture's number format.
        /// </summary>
        public double datePublished, currentPrice, doCurrentPrice, pricePaid;
        public bool collectible, firstEdition, forSale, signed;
        /// <summary>
        /// Each list starts empty and is saved and loaded as one field.
        /// </summary>
        public Index review, media, notes, characters, genre, sources, work;
        public PropertyList properties;
        /// <summary>
        /// authors and roles grow together in addAuthor; roles holds the role String for the author
        /// id at the same position.
        /// </summary>
        private Index authors;
        private Vector roles;

        /// <summary>
        /// Gives id -1 until a keeper assigns one, -1 for every reference field, empty strings and
        /// empty lists.
        /// </summary>
        public Book(String title) : base()
        {
            this.id = -1;
            this.title = title;
            this.catalogType = 0;
            this.catalogID = "";
            this.format = -1;
            this.publisher = -1;
            this.location = -1;
            this.series = -1;
            this.coverPic = -1;
            this.language = "";
            this.edition = "";
            this.condition = "";
            this.review = new Index();
            this.media = new Index();
            this.notes = new Index();
            this.characters = new Index();
            this.genre = new Index();
            this.sources = new Index();
            this.work = new Index();
            this.properties = new PropertyList();
            this.authors = new Index();
            this.roles = new Vector();
        }

        /// <summary>
        /// An author already on the book is not added again, so its first role stays.
        /// </summary>
        public void addAuthor(int id, String role)
        {
            // The id -1, which means none, is never stored, and a role passed with a skipped id is
            // dropped.
            if (!authors.contains(id) && id != -1)
            {
                authors.add(id);
                roles.add(role);
            }
        }

        /// <summary>
        /// Returns the Index the book holds itself, so later additions show through it.
        /// </summary>
        public Index getAuthorIndex()
        {
            return authors;
        }

        public int authorCount()
        {
            return authors.size();
        }

        /// <summary>
        /// i runs from 0 to authorCount() - 1; typeAt(i) gives the same author's role.
        /// </summary>
        public int authorAt(int i)
        {
            return authors.elementAt(i);
        }

        /// <summary>
        /// The role of the author at position i, such as "Author" or "Illustrator".
        /// </summary>
        public String typeAt(int i)
        {
            return (String)roles.elementAt(i);
        }

        public override int getID() { return id; }

        public override byte type() { return 1; }

        public override String getName() { return title; }

        /// <summary>
        /// Orders by title with the culture-sensitive String.CompareTo; o may be any Record, as
        /// only its getName is used.
        /// </summary>
        public override int CompareTo(Object o) { return title.CompareTo(((Record)o).getName()); }

        /// <summary>
        /// Fields go in a fixed order, each followed by a break; the roles come last, one field for
        /// each author. load reads them back by position.
        /// </summary>
        public override String save()
        {
            StringBuilder sb = new StringBuilder();
            // Every field, the last included, ends with b, so Split in load yields one extra empty
            // piece, which is never read.
            String b = RecordKeeper.entryBreak();
            sb.Append(id); sb.Append(b);
            sb.Append(RecordKeeper.replaceBreaks(title)); sb.Append(b);
            sb.Append(catalogType); sb.Append(b);
            sb.Append(RecordKeeper.replaceBreaks(catalogID)); sb.Append(b);
            sb.Append(format); sb.Append(b);
            sb.Append(publisher); sb.Append(b);
            sb.Append(location); sb.Append(b);
            sb.Append(series); sb.Append(b);
            sb.Append(coverPic); sb.Append(b);
            sb.Append(pages); sb.Append(b);
            sb.Append(copies); sb.Append(b);
            sb.Append(issue); sb.Append(b);
            sb.Append(volume); sb.Append(b);
            sb.Append(rating); sb.Append(b);
            sb.Append(bookType); sb.Append(b);
            sb.Append(datePublished.ToString()); sb.Append(b);
            sb.Append(currentPrice.ToString()); sb.Append(b);
            sb.Append(doCurrentPrice.ToString()); sb.Append(b);
            sb.Append(pricePaid.ToString()); sb.Append(b);
            sb.Append(RecordKeeper.replaceBreaks(language)); sb.Append(b);
            sb.Append(RecordKeeper.replaceBreaks(edition)); sb.Append(b);
            sb.Append(RecordKeeper.replaceBreaks(condition)); sb.Append(b);
            // Booleans are written as "True" or "False", which Boolean.Parse reads back.
            sb.Append(collectible); sb.Append(b);
            sb.Append(firstEdition); sb.Append(b);
            sb.Append(forSale); sb.Append(b);
            sb.Append(signed); sb.Append(b);
            // Each list's own text fills one field, so it must hold no entryBreak or every later
            // position would shift.
            sb.Append(review.save()); sb.Append(b);
            sb.Append(media.save()); sb.Append(b);
            sb.Append(notes.save()); sb.Append(b);
            sb.Append(characters.save()); sb.Append(b);
            sb.Append(genre.save()); sb.Append(b);
            sb.Append(sources.save()); sb.Append(b);
            sb.Append(work.save()); sb.Append(b);
            sb.Append(properties.save()); sb.Append(b);
            sb.Append(authors.save()); sb.Append(b);
            // One role per author: a book with author ids 4 and 9 ends with role fields at
            // positions 35 and 36.
            for (int i = 0; i < authors.size(); i++)
            {
                sb.Append(RecordKeeper.replaceBreaks(typeAt(i))); sb.Append(b);
            }
            return sb.ToString();
        }

        public override void load(String file)
        {
            // A bad number, a bad boolean or a missing field throws; the catch swallows it,
            // keeping the fields read before it and leaving later ones as they were.
            try
            {
                // StringSplitOptions.None keeps empty fields, such as a blank edition, in place.
                string[] separators = { RecordKeeper.entryBreak() }, x = file.Split(separators, StringSplitOptions.None);
                this.id = Int32.Parse(x[0]);
                this.title = RecordKeeper.unreplaceBreaks(x[1]);
                this.catalogType = Int32.Parse(x[2]);
                this.catalogID = RecordKeeper.unreplaceBreaks(x[3]);
                this.format = Int32.Parse(x[4]);
                this.publisher = Int32.Parse(x[5]);
                this.location = Int32.Parse(x[6]);
                this.series = Int32.Parse(x[7]);
                this.coverPic = Int32.Parse(x[8]);
                this.pages = Int32.Parse(x[9]);
                this.copies = Int32.Parse(x[10]);
                this.issue = Int32.Parse(x[11]);
                this.volume = Int32.Parse(x[12]);
                this.rating = Int32.Parse(x[13]);
                this.bookType = Int32.Parse(x[14]);
                this.datePublished = Double.Parse(x[15]);
                this.currentPrice = Double.Parse(x[16]);
                this.doCurrentPrice = Double.Parse(x[17]);
                this.pricePaid = Double.Parse(x[18]);
                this.language = RecordKeeper.unreplaceBreaks(x[19]);
                this.edition = RecordKeeper.unreplaceBreaks(x[20]);
                this.condition = RecordKeeper.unreplaceBreaks(x[21]);
                this.collectible = Boolean.Parse(x[22]);
                this.firstEdition = Boolean.Parse(x[23]);
                this.forSale = Boolean.Parse(x[24]);
                this.signed = Boolean.Parse(x[25]);
                this.review.load(x[26]);
                this.media.load(x[27]);
                this.notes.load(x[28]);
                this.characters.load(x[29]);
                this.genre.load(x[30]);
                this.sources.load(x[31]);
                this.work.load(x[32]);
                this.properties.load(x[33]);
                // Ids are read into a fresh Index and paired with the role at x[35 + i]; if this
                // book already has authors, the loaded ones are appended after them.
                Index ids = new Index();
                ids.load(x[34]);
                for (int i = 0; i < ids.size(); i++)
                {
                    addAuthor(ids.elementAt(i), RecordKeeper.unreplaceBreaks(x[35 + i]));
                }
            }
            catch (Exception) { }
        }
    }
}
