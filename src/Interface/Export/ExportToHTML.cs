/*
 * Exports a collection as a set of static HTML pages built from user-chosen templates, plus an
 * index page that links to them. The constructor shows a modal dialog, and only if it is not
 * canceled does it record the output folder and template paths and call start, which handles up to
 * seven entity kinds in a fixed order. Each create method reads its template and finds every "<VL
 * ...>" tag with getTagLocations and getTags. For each entity it then copies the template,
 * replaces each tag with a field value or an HTML fragment from a make...Table helper, and writes
 * the page. The shared report and index builders gather status lines and index links across all
 * sections, and they are shown and written only after every section has run.
 */
using System;
using System.Text;
using System.Diagnostics;

namespace VL1.Interface.Export
{
    /// <summary>
    /// Holds all state for one export run. The only non-private member is the constructor, and it
    /// performs the whole run, so an instance does nothing further once constructed.
    /// </summary>
    class ExportToHTML
    {
        /// <summary>
        /// After the constructor, dir always ends with a path separator, so getFileName and
        /// makeIndex can append file names to it directly. imageDir is dir plus an images
        /// subfolder, and copyMedia puts copied image files there.
        /// </summary>
        private string dir, imageDir;
        /// <summary>
        /// Both arrays come from the dialog and are read by position: 0 author, 1 book, 2
        /// character, 3 note, 4 publisher, 5 series, 6 work. start and the create methods rely on
        /// these same indexes.
        /// </summary>
        private string[] templateLocations;
        private bool[] availableTemplates;
        /// <summary>
        /// Set from the constructor argument. Every page, table and media lookup reads rows through
        /// it.
        /// </summary>
        private VL1.Col.Collection c;
        /// <summary>
        /// report collects one plain-text status line for each section that start runs and is shown
        /// at the end. index collects the body of index.html: one heading and link list for each
        /// section that had a non-empty template.
        /// </summary>
        StringBuilder report, index;

        /// <summary>Creates an Export to HTML Object.</summary>
        /// <param name="c">The Collection to be exported.</param>
        /// <param name="main">The main form.</param>
        public ExportToHTML(VL1.Col.Collection c, VL1.Main main)
        {
            this.c = c;
            report = new StringBuilder();
            index = new StringBuilder();
            // The dialog is modal, so the save folder and template choices are final before any of
            // the code below runs.
            HTMLDialog d = new HTMLDialog(main);
            d.ShowDialog();
            // On cancel nothing is exported and no report or index is produced. dir, imageDir and
            // the template arrays then stay null.
            if (!d.wasCanceled())
            {
                dir = d.saveDir();
                // Adds a trailing backslash when the chosen folder has none. For example, C:\out
                // becomes C:\out\, while C:\out\ and C:/out/ are kept as they are, so later string
                // concatenation yields paths inside the folder.
                if (dir[dir.Length - 1] != '/' && dir[dir.Length - 1] != '\\')
                {
                    dir += "\\";
                }
                // The images subfolder is only named here. copyMedia passes paths inside it to
                // FileHelper.copyFile.
                imageDir = dir + "images\\";
                templateLocations = d.templateLocations();
                availableTemplates = d.availableTemplates();
                // The whole export, including file writes and the browser launch, runs
                // synchronously inside this constructor call.
                start();
            }
        }

        /// <summary>Starts the exportation.</summary>
        private void start()
        {   
            // Sections run in a fixed order, and each one is skipped when its flag is false. A
            // skipped section adds nothing to report or index.
            if (this.availableTemplates[0])
            {
                this.createAuthorPages();
            }
            if (availableTemplates[1])
            {
                createBookPages();
            }
            if (availableTemplates[2])
            {
                createCharacterPages();
            }
            if (availableTemplates[3])
            {
                createNotePages();
            }
            if (availableTemplates[4])
            {
                createPublisherPages();
            }
            if (availableTemplates[5])
            {
                createSeriesPages();
            }
            if (availableTemplates[6])
            {
                createWorkPages();
            }
            // The report is shown after every section has run, so it covers all of them. makeIndex
            // must come last because index is complete only once every create method has appended
            // its links.
            displayReport();
            makeIndex();
        }

        /// <summary>Creates a web page for all of the Collection's Authors.</summary>
        private void createAuthorPages()
        {
            // Each create method follows the same pattern: read the template, parse its tags once,
            // then fill and write one page per row.
            string template; //template is set to the string version of the template.
            template = VL1.Helpers.FileHelper.readFile(this.templateLocations[0]);
            // An empty string from readFile counts as a missing template. An error line goes into
            // report, and the section gets no index heading or links.
            if (template.CompareTo("") == 0) //If the file is empty
            {
                report.Append("Error: Unable to find Author Template at " + templateLocations[0] + ".  No Author pages created.\n");
            }
            else //If the file is not empty
            {   
                index.Append("<H2>Authors</H2>\n<P>");
                VL1.Rows.Author author; //The author is set to the current Author being printed.
                string fileName; //fileName is set to the location of the current webpage.
                string page; //page is set to the current webpage being printed.
                // Tag positions and parsed tags are computed once per template and reused for
                // every author, since each page starts from the same template text.
                VL1.Helpers.Index tagLocations = getTagLocations(template);
                // Each tags[j] is laid out by parts: [0] is the exact tag text including the
                // closing >, [1] is <VL, [2] is the field name, and any later items are flags such
                // as link.
                string[][] tags = getTags(template, tagLocations);
                for (int i = 0; i < c.ds.authors.size(); i++)
                {
                    author = c.ds.authors.authorAt(i);
                    // Pages are named by a type letter and the row id. For example, author id 12
                    // in folder C:\out\ gives C:\out\a12.html, and pages in other sections link to
                    // these same names.
                    fileName = this.getFileName('a', author.id);
                    // The index link uses the same full path the page is written to, so the links
                    // in index.html are absolute file paths.
                    index.Append("<A href='" + fileName + "'>" + author.name + "</A><BR>");
                    // page starts as the unfilled template. Each matching tag below replaces page
                    // with a new string that has that tag filled in.
                    page = copy(template);
                    // Replace substitutes every occurrence of the tag text, so a tag written twice
                    // is filled on its first match. A tag whose field name matches no branch stays
                    // in the output unchanged.
                    for (int j = 0; j < tags.Length; j++)
                    {
                        // Field names are compared case-insensitively, so <VL Birth> and <VL
                        // birth> both reach this branch.
                        if (tags[j][2].ToLower().CompareTo("birth") == 0)
                        {
                            // A birth value of 0 prints Unknown instead of being passed to
                            // Date.toString. The death branch below uses the same rule.
                            if (author.birth == 0)
                            {
                                page = page.Replace(tags[j][0], "Unknown");
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], VL1.Helpers.Date.toString(author.birth));
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("death") == 0)
                        {
                            if (author.death == 0)
                            {
                                page = page.Replace(tags[j][0], "Unknown");
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], VL1.Helpers.Date.toString(author.death));
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("name") == 0)
                        {
                            page = page.Replace(tags[j][0], author.name);
                        }
                        else if (tags[j][2].ToLower().CompareTo("coverpic") == 0)
                        {
                            // A coverPic of -1 gives an empty replacement. Any other value goes to
                            // copyMedia, which copies an image file and returns the markup for it.
                            if (author.coverPic != -1)
                            {
                                page = page.Replace(tags[j][0], this.copyMedia(author.coverPic));
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], "");
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("books") == 0)
                        {
                            // The link flag on the tag decides whether the book titles become
                            // links to the b pages.
                            page = page.Replace(tags[j][0], this.makeBookTable(author.books, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("media") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeMediaTable(author.media));
                        }
                        else if (tags[j][2].ToLower().CompareTo("notes") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeNotesTable(author.notes, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("pseudonyms") == 0)
                        {
                            // Pseudonyms are always rendered as links to author pages, whatever
                            // flags the tag carries.
                            page = page.Replace(tags[j][0], this.makeAuthorTable(author.pseudonyms, true));
                        }
                        else if (tags[j][2].ToLower().CompareTo("properties") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makePropertyTable(author.properties));
                        }
                    }
                    // The tag from vlTag is appended after the filled template on every written
                    // page.
                    VL1.Helpers.FileHelper.writeFile(fileName, page + this.vlTag());
                }
                index.Append("</P><BR>");
                // The count is the total number of authors, because every author in the loop gets
                // a page.
                this.report.Append("Successfully created " + c.ds.authors.size().ToString() + " author web pages.\n");
            }
        }

        /// <summary>Creates a web page for all of the Collection's Books.</summary>
        private void createBookPages()
        {
            string template;
            template = VL1.Helpers.FileHelper.readFile(templateLocations[1]);
            if (template.CompareTo("") == 0)
            {
                report.Append("Error: Unable to find Book Template at " + templateLocations[1] + ".  No Book pages created.\n");
            }
            else
            {
                index.Append("<H2>Books</H2>\n<P>");
                VL1.Rows.Book book;
                string fileName;
                string page;
                // The parsing is the same as in the author section: the tags are found once and
                // reused for each book.
                VL1.Helpers.Index tagLocations = getTagLocations(template);
                string[][] tags = getTags(template, tagLocations);
                for (int i = 0; i < c.ds.books.size(); i++)
                {
                    book = c.ds.books.bookAt(i);
                    fileName = this.getFileName('b', book.id);
                    index.Append("<A href='" + fileName + "'>" + book.title + "</A><BR>");
                    page = copy(template);
                    for (int j = 0; j < tags.Length; j++)
                    {
                        if (tags[j][2].ToLower().CompareTo("author") == 0)
                        {
                            // Only the tag's last item is compared. <VL author link displayrole>
                            // ends in displayrole and gets the name-and-role rows from
                            // makeAuthorTable(Book, ...). A tag whose last item is anything else
                            // gets the plain name rows built from the book's author index.
                            if (tags[j][tags[j].Length - 1].ToLower().CompareTo("displayrole") == 0)
                            {
                                page = page.Replace(tags[j][0], this.makeAuthorTable(book, link(tags[j])));
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], this.makeAuthorTable(book.getAuthorIndex(), link(tags[j])));
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("catalognumber") == 0)
                        {
                            page = page.Replace(tags[j][0], book.catalogID);
                        }
                        else if (tags[j][2].ToLower().CompareTo("catalognumbertype") == 0)
                        {
                            // catalogType 0 prints ISBN, and any other value prints LCCN.
                            if (book.catalogType == 0)
                            {
                                page = page.Replace(tags[j][0], "ISBN");
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], "LCCN");
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("characters") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeCharTable(book.characters, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("collectible") == 0)
                        {
                            // Boolean fields become fixed words, here Collectible or Not
                            // Collectible. The forsale and signed branches follow the same
                            // pattern, and firstedition prints nothing when false.
                            if (book.collectible)
                            {
                                page = page.Replace(tags[j][0], "Collectible");
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], "Not Collectible");
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("condition") == 0)
                        {
                            //Condition
                            page = page.Replace(tags[j][0], book.condition);
                        }
                        else if (tags[j][2].ToLower().CompareTo("copies") == 0)
                        {
                            page = page.Replace(tags[j][0], book.copies.ToString());
                        }
                        else if (tags[j][2].ToLower().CompareTo("coverpic") == 0)
                        {
                            if (book.coverPic != -1)
                            {
                                page = page.Replace(tags[j][0], this.copyMedia(book.coverPic));
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], "");
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("currentprice") == 0)
                        {
                            // The price is prefixed with a dollar sign and otherwise printed in
                            // the value's default string form. pricepaid below does the same.
                            page = page.Replace(tags[j][0], "$" + book.currentPrice);
                        }
                        else if (tags[j][2].ToLower().CompareTo("datepublished") == 0)
                        {
                            page = page.Replace(tags[j][0], VL1.Helpers.Date.toString(book.datePublished));
                        }
                        else if (tags[j][2].ToLower().CompareTo("edition") == 0)
                        {
                            page = page.Replace(tags[j][0], book.edition);
                        }
                        else if (tags[j][2].ToLower().CompareTo("firstedition") == 0)
                        {
                            if (book.firstEdition)
                            {
                                page = page.Replace(tags[j][0], "First Edition");
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], "");
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("format") == 0)
                        {
                            // A format of -1 prints Unknown. Any other value is looked up among
                            // the format rows by id, and that row's name is printed.
                            if (book.format == -1)
                            {
                                page = page.Replace(tags[j][0], "Unknown");
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], this.c.ds.formats.get(book.format).name);
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("forsale") == 0)
                        {
                            if (book.forSale)
                            {
                                page = page.Replace(tags[j][0], "For Sale");
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], "Not For Sale");
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("genres") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeGenreTable(book.genre));
                        }
                        else if (tags[j][2].ToLower().CompareTo("issue") == 0)
                        {
                            page = page.Replace(tags[j][0], book.issue.ToString());
                        }
                        else if (tags[j][2].ToLower().CompareTo("location") == 0)
                        {
                            page = page.Replace(tags[j][0], this.c.ds.locations.get(book.location).name);
                        }
                        else if (tags[j][2].ToLower().CompareTo("media") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeMediaTable(book.media));
                        }
                        else if (tags[j][2].ToLower().CompareTo("notes") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeNotesTable(book.notes, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("pages") == 0)
                        {
                            page = page.Replace(tags[j][0], book.pages.ToString());
                        }
                        else if (tags[j][2].ToLower().CompareTo("pricepaid") == 0)
                        {
                            page = page.Replace(tags[j][0], "$" + book.pricePaid.ToString());
                        }
                        else if (tags[j][2].ToLower().CompareTo("properties") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makePropertyTable(book.properties));
                        }
                        else if (tags[j][2].ToLower().CompareTo("publisher") == 0)
                        {
                            // A publisher of -1 leaves an empty string. Otherwise the publisher's
                            // name is printed, wrapped in a link to its p page when the tag has
                            // the link flag.
                            if (book.publisher == -1)
                            {
                                page = page.Replace(tags[j][0], "");
                            }
                            else
                            {
                                if (link(tags[j]))
                                {
                                    page = page.Replace(tags[j][0], "<A href='" + this.getFileName('p', book.publisher) + "'>" + c.ds.pubs.get(book.publisher).name + "</A>");
                                }
                                else
                                {
                                    page = page.Replace(tags[j][0], this.c.ds.pubs.get(book.publisher).name);
                                }
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("rating") == 0)
                        {
                            // The rating is printed out of five. For example, a rating of 4 gives
                            // 4/5.
                            page = page.Replace(tags[j][0], book.rating.ToString() + "/5");
                        }
                        else if (tags[j][2].ToLower().CompareTo("reviews") == 0)
                        {
                            // Reviews are stored as note ids, so they use the same table builder
                            // as notes.
                            page = page.Replace(tags[j][0], this.makeNotesTable(book.review, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("series") == 0)
                        {
                            // Series follows the same rule as publisher: -1 prints nothing, and
                            // otherwise the series name is printed, linked to its s page when the
                            // tag has the link flag.
                            if (book.series != -1)
                            {
                                if (link(tags[j]))
                                {
                                    page = page.Replace(tags[j][0], "<A href='" + this.getFileName('s', book.series) + "'>" + c.ds.series.get(book.series).name + "</A>");
                                }
                                else
                                {
                                    page = page.Replace(tags[j][0], c.ds.series.get(book.series).name);
                                }
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], "");
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("signed") == 0)
                        {
                            if (book.signed)
                            {
                                page = page.Replace(tags[j][0], "Signed");
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], "Not Signed");
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("sources") == 0)
                        {
                            // Source books are always linked, whatever flags the tag carries.
                            page = page.Replace(tags[j][0], this.makeBookTable(book.sources, true));
                        }
                        else if (tags[j][2].ToLower().CompareTo("title") == 0)
                        {
                            page = page.Replace(tags[j][0], book.title);
                        }
                        else if (tags[j][2].ToLower().CompareTo("type") == 0)
                        {
                            // Types 0, 1 and 2 print Book, Magazine and Newspaper. Any other value
                            // leaves the tag text in the page.
                            switch (book.bookType)
                            {
                                case 0:
                                    page = page.Replace(tags[j][0], "Book");
                                    break;
                                case 1:
                                    page = page.Replace(tags[j][0], "Magazine");
                                    break;
                                case 2:
                                    page = page.Replace(tags[j][0], "Newspaper");
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("volume") == 0)
                        {
                            page = page.Replace(tags[j][0], book.volume.ToString());
                        }
                        else if (tags[j][2].ToLower().CompareTo("works") == 0)
                        {
                            // Works use the tag's link flag to choose between links to w pages and
                            // plain names.
                            page = page.Replace(tags[j][0], this.makeWorkTable(book.work, link(tags[j])));
                        }
                    }
                    VL1.Helpers.FileHelper.writeFile(fileName, page + this.vlTag());
                }
                index.Append("</P><BR>");
                // As with authors, the count is the number of book rows, each of which was written
                // out.
                this.report.Append("Successfully created " + c.ds.books.size().ToString() + " book web pages.\n");
            }
        }

        /// <summary>Creates a web page for all of the Collection's Characters.</summary>
        private void createCharacterPages()
        {
            string template;
            template = VL1.Helpers.FileHelper.readFile(templateLocations[2]);
            if (template.CompareTo("") == 0)
            {
                report.Append("Error: Unable to find Character Template at " + templateLocations[2] + ".  No Character pages created.\n");
            }
            else
            {
                index.Append("<H2>Characters</H2>\n<P>");
                VL1.Rows.Characterr chara;
                string fileName;
                string page;
                VL1.Helpers.Index tagLocations = getTagLocations(template);
                string[][] tags = getTags(template, tagLocations);
                for (int i = 0; i < c.ds.chars.size(); i++)
                {
                    chara = c.ds.chars.charAt(i);
                    fileName = this.getFileName('c', chara.id);
                    index.Append("<A href='" + fileName + "'>" + chara.name + "</A><BR>");
                    page = copy(template);
                    // Character pages fill coverpic, books, name, media, notes and properties. Any
                    // other field name stays as a literal tag.
                    for (int j = 0; j < tags.Length; j++)
                    {
                        if (tags[j][2].ToLower().CompareTo("coverpic") == 0)
                        {
                            if (chara.coverPic == -1)
                            {
                                page = page.Replace(tags[j][0], "");
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], this.copyMedia(chara.coverPic));
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("books") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeBookTable(chara.books, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("name") == 0)
                        {
                            page = page.Replace(tags[j][0], chara.name);
                        }
                        else if (tags[j][2].ToLower().CompareTo("media") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeMediaTable(chara.media));
                        }
                        else if (tags[j][2].ToLower().CompareTo("notes") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeNotesTable(chara.notes, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("properties") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makePropertyTable(chara.properties));
                        }
                    }
                    VL1.Helpers.FileHelper.writeFile(fileName, page + this.vlTag());
                }
                index.Append("</P><BR>");
                this.report.Append("Successfully created " + c.ds.chars.size().ToString() + " character web pages.\n");
            }
        }

        /// <summary>Creates a web page for all of the Collection's Notes.</summary>
        private void createNotePages()
        {
            string template;
            template = VL1.Helpers.FileHelper.readFile(templateLocations[3]);
            if (template.CompareTo("") == 0)
            {
                report.Append("Error: Unable to find Note Template at " + templateLocations[3] + ".  No Note pages created.\n");
            }
            else
            {
                index.Append("<H2>Notes</H2>\n<P>");
                VL1.Rows.Note note;
                string fileName;
                string page;
                VL1.Helpers.Index tagLocations = getTagLocations(template);
                string[][] tags = getTags(template, tagLocations);
                for (int i = 0; i < c.ds.notes.size(); i++)
                {
                    note = c.ds.notes.noteAt(i);
                    fileName = this.getFileName('n', note.id);
                    // A note of exactly 20 characters takes the else branch. Substring(0, 20) then
                    // returns the whole note, so either branch shows at most 20 characters as link
                    // text.
                    if (note.note.Length < 20)
                    {
                        index.Append("<A href='" + fileName + "'>" + note.note + "</A><BR>");
                    }
                    else //Longer notes are cut to their first 20 characters
                    {
                        index.Append("<A href='" + fileName + "'>" + note.note.Substring(0, 20) + "</A><BR>");
                    }
                    page = copy(template);
                    for (int j = 0; j < tags.Length; j++)
                    {
                        // Note pages understand only the note field, which is replaced with the
                        // full note text.
                        if (tags[j][2].ToLower().CompareTo("note") == 0)
                        {
                            page = page.Replace(tags[j][0], note.note);
                        }
                    }
                    VL1.Helpers.FileHelper.writeFile(fileName, page + this.vlTag());
                }
                index.Append("</P><BR>");
                this.report.Append("Successfully created " + c.ds.notes.size().ToString() + " note web pages.\n");
            }
        }

        /// <summary>Creates a web page for all of the Collection's Publishers.</summary>
        private void createPublisherPages()
        {
            string template;
            template = VL1.Helpers.FileHelper.readFile(templateLocations[4]);
            if (template.CompareTo("") == 0)
            {
                report.Append("Error: Unable to find Publisher Template at " + templateLocations[4] + ".  No Publisher pages created.\n");
            }
            else
            {
                index.Append("<H2>Publishers</H2>\n<P>");
                VL1.Rows.Publisher pub;
                string fileName;
                string page;
                VL1.Helpers.Index tagLocations = getTagLocations(template);
                string[][] tags = getTags(template, tagLocations);
                for (int i = 0; i < c.ds.pubs.size(); i++)
                {
                    pub = c.ds.pubs.publisherAt(i);
                    fileName = this.getFileName('p', pub.id);
                    index.Append("<A href='" + fileName + "'>" + pub.name + "</A><BR>");
                    page = copy(template);
                    // Publisher pages fill coverpic, name, notes, media and properties.
                    for (int j = 0; j < tags.Length; j++)
                    {
                        if (tags[j][2].ToLower().CompareTo("coverpic") == 0)
                        {
                            if (pub.coverPic == -1)
                            {
                                page = page.Replace(tags[j][0], "");
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], this.copyMedia(pub.coverPic));
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("name") == 0)
                        {
                            page = page.Replace(tags[j][0], pub.name);
                        }
                        else if (tags[j][2].ToLower().CompareTo("notes") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeNotesTable(pub.notes, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("media") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeMediaTable(pub.media));
                        }
                        else if (tags[j][2].ToLower().CompareTo("properties") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makePropertyTable(pub.properties));
                        }
                    }
                    VL1.Helpers.FileHelper.writeFile(fileName, page + this.vlTag());
                }
                index.Append("</P><BR>");
                this.report.Append("Successfully created " + c.ds.pubs.size().ToString() + " publisher web pages.\n");
            }
        }

        /// <summary>Creates a web page for all of the Collection's Series'.</summary>
        private void createSeriesPages()
        {
            string template;
            template = VL1.Helpers.FileHelper.readFile(templateLocations[5]);
            if (template.CompareTo("") == 0)
            {
                report.Append("Error: Unable to find Series Template at " + templateLocations[5] + ".  No Series pages created.\n");
            }
            else
            {
                index.Append("<H2>Series</H2>\n<P>");
                VL1.Rows.Series s;
                string fileName;
                string page;
                VL1.Helpers.Index tagLocations = getTagLocations(template);
                string[][] tags = getTags(template, tagLocations);
                for (int i = 0; i < c.ds.series.size(); i++)
                {
                    s = c.ds.series.seriesAt(i);
                    fileName = this.getFileName('s', s.id);
                    index.Append("<A href='" + fileName + "'>" + s.name + "</A><BR>");
                    page = copy(template);
                    for (int j = 0; j < tags.Length; j++)
                    {
                        // Series pages also list authors and books. The tag's link flag decides
                        // whether those rows are links.
                        if (tags[j][2].ToLower().CompareTo("authors") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeAuthorTable(s.authors, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("books") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeBookTable(s.books, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("coverpic") == 0)
                        {
                            if (s.coverPic == -1)
                            {
                                page = page.Replace(tags[j][0], "");
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], this.copyMedia(s.coverPic));
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("media") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeMediaTable(s.media));
                        }
                        else if (tags[j][2].ToLower().CompareTo("name") == 0)
                        {
                            page = page.Replace(tags[j][0], s.name);
                        }
                        else if (tags[j][2].ToLower().CompareTo("notes") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeNotesTable(s.notes, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("properties") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makePropertyTable(s.properties));
                        }
                    }
                    VL1.Helpers.FileHelper.writeFile(fileName, page + this.vlTag());
                }
                index.Append("</P><BR>");
                this.report.Append("Successfully created " + c.ds.series.size().ToString() + " series web pages.\n");
            }
        }

        /// <summary>Creates a web page for all of the Collection's Works.</summary>
        private void createWorkPages()
        {
            string template;
            template = VL1.Helpers.FileHelper.readFile(templateLocations[6]);
            if (template.CompareTo("") == 0)
            {
                report.Append("Error: Unable to find Work Template at " + templateLocations[6] + ".  No Work pages created.\n");
            }
            else
            {
                index.Append("<H2>Works</H2>\n<P>");
                VL1.Rows.Work work;
                string fileName;
                string page;
                VL1.Helpers.Index tagLocations = getTagLocations(template);
                string[][] tags = getTags(template, tagLocations);
                for (int i = 0; i < c.ds.works.size(); i++)
                {
                    work = c.ds.works.workAt(i);
                    fileName = this.getFileName('w', work.id);
                    index.Append("<A href='" + fileName + "'>" + work.name + "</A><BR>");
                    page = copy(template);
                    for (int j = 0; j < tags.Length; j++)
                    {
                        // Work pages fill authors, books, characters, coverpic, media, name,
                        // notes, properties and rating, with rating printed out of five as on book
                        // pages.
                        if (tags[j][2].ToLower().CompareTo("authors") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeAuthorTable(work.authors, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("books") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeBookTable(work.books, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("characters") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeCharTable(work.characters, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("coverpic") == 0)
                        {
                            if (work.coverPic == -1)
                            {
                                page = page.Replace(tags[j][0], "");
                            }
                            else
                            {
                                page = page.Replace(tags[j][0], this.copyMedia(work.coverPic));
                            }
                        }
                        else if (tags[j][2].ToLower().CompareTo("media") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeMediaTable(work.media));
                        }
                        else if (tags[j][2].ToLower().CompareTo("name") == 0)
                        {
                            page = page.Replace(tags[j][0], work.name);
                        }
                        else if (tags[j][2].ToLower().CompareTo("notes") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makeNotesTable(work.notes, link(tags[j])));
                        }
                        else if (tags[j][2].ToLower().CompareTo("properties") == 0)
                        {
                            page = page.Replace(tags[j][0], this.makePropertyTable(work.properties));
                        }
                        else if (tags[j][2].ToLower().CompareTo("rating") == 0)
                        {
                            page = page.Replace(tags[j][0], work.rating.ToString() + "/5");
                        }
                    }
                    VL1.Helpers.FileHelper.writeFile(fileName, page + this.vlTag());
                }
                index.Append("</P><BR>");
                this.report.Append("Successfully created " + c.ds.works.size().ToString() + " work web pages.\n");
            }
        }

        /// <summary>Shows the report of the exportation.</summary>
        private void displayReport()
        {
            // The accumulated report text is wrapped in a new Note row and displayed in a
            // NoteView, so errors and success counts for every section appear together.
            NoteView v = new NoteView(new VL1.Rows.Note(this.report.ToString()));
            v.Show();
        }

        /// <summary>Displays the index page.</summary>
        private void makeIndex()
        {
            // index.html receives only the concatenated section fragments. No html, head or body
            // wrapper is added here.
            VL1.Helpers.FileHelper.writeFile(dir + "index.html", index.ToString());
            // The path is quoted so that a folder containing spaces reaches the browser as one
            // argument.
            Process.Start("IExplore.exe", "\"" + dir + "index.html\"");
        }

        /// <summary>Creates a table made of book titles.</summary>
        /// <param name="books">The list of books to be put into the table.</param>
        /// <param name="makeLinks">If true, the entries in the table will be links to the book pages.</param>
        /// <returns>A table of book titles.</returns>
        private string makeBookTable(VL1.Helpers.Index books, bool makeLinks)
        {
            // Each id that resolves to a book adds one row. Ids for which the lookup returns null
            // are skipped, so the table can have fewer rows than books.size().
            StringBuilder table = new StringBuilder();
            for (int i = 0; i < books.size(); i++)
            {
                if (makeLinks)
                {
                    if (this.c.ds.books.get(books.elementAt(i)) != null)
                    {
                        // Rows hold a bare anchor or title inside TR with no TD cell. The caller's
                        // template supplies any surrounding table element.
                        table.Append("<TR><A href='" + this.getFileName('b', books.elementAt(i)) + "'>" + this.c.ds.books.get(books.elementAt(i)).title + "</A></TR>");
                    }
                }
                else
                {
                    if (this.c.ds.books.get(books.elementAt(i)) != null)
                    {
                        table.Append("<TR>" + this.c.ds.books.get(books.elementAt(i)).title + "</TR>");
                    }
                }
            }
            return table.ToString();
        }

        /// <summary>Creates a table of media locations.</summary>
        /// <param name="media">A list of media IDs.</param>
        /// <returns>A table of media locations.</returns>
        private string makeMediaTable(VL1.Helpers.Index media)
        {
            // Two builders keep links and images apart, so the returned string lists all link rows
            // first and then all image rows, whatever the order of ids.
            StringBuilder table = new StringBuilder();
            StringBuilder links = new StringBuilder();
            VL1.Rows.Media m;
            for (int i = 0; i < media.size(); i++)
            {
                m = this.c.ds.media.get(media.elementAt(i));
                // Type 0 is copied and shown as an image through copyMedia. Type 1 becomes a link
                // to its location, labelled with its description. Other types add nothing.
                if (m.mediaType == 0)
                {
                    table.Append("<TR>" + this.copyMedia(m.id) + "</TR>");
                }
                else if (m.mediaType == 1)
                {
                    links.Append("<TR><A href='" + m.location + "'>" + m.descr + "</A></TR>");
                }
            }
            return links.ToString() + table.ToString();
        }

        /// <summary>Creates a table of notes.</summary>
        /// <param name="notes">A list of note IDs.</param>
        /// <param name="makeLinks">If true, the notes will have links to the note pages.</param>
        /// <returns>A table of notes.</returns>
        private string makeNotesTable(VL1.Helpers.Index notes, bool makeLinks)
        {
            StringBuilder table = new StringBuilder();
            VL1.Rows.Note n;
            for (int i = 0; i < notes.size(); i++)
            {
                n = this.c.ds.notes.get(notes.elementAt(i));
                if (makeLinks)
                {
                    // Linked notes longer than 20 characters are labelled with their first 20
                    // characters. Unlinked rows carry the full note text.
                    if (n.note.Length > 20)
                    {
                        table.Append("<TR><A href='" + this.getFileName('n', n.id) + "'>" + n.note.Substring(0, 20) + "</A></TR>");
                    }
                    else
                    {
                        table.Append("<TR><A href='" + this.getFileName('n', n.id) + "'>" + n.note + "</A></TR>");
                    }
                }
                else
                {
                    table.Append("<TR>" + n.note + "</TR>");
                }
            }
            return table.ToString();
        }

        /// <summary>Creates a table of authors.</summary>
        /// <param name="authors">A list of author ids.</param>
        /// <param name="makeLinks">If true, the authors will have links to the author pages.</param>
        /// <returns>A table of authors.</returns>
        private string makeAuthorTable(VL1.Helpers.Index authors, bool makeLinks)
        {
            StringBuilder table = new StringBuilder();
            VL1.Rows.Author a;
            for (int i = 0; i < authors.size(); i++)
            {
                // Each author id is looked up and added as one row. The link flag decides between
                // an anchor to the a page and the bare name.
                a = this.c.ds.authors.get(authors.elementAt(i));
                if (makeLinks)
                {
                    table.Append("<TR><A href='" + this.getFileName('a', a.id) + "'>" + a.name + "</A></TR>");
                }
                else
                {
                    table.Append("<TR>" + a.name + "</TR>");
                }
            }
            return table.ToString();
        }

        /// <summary>Adds authors to the author table.</summary>
        /// <param name="book">The book.</param>
        /// <param name="makeLinks">If true, the authors will have links to the author pages.</param>
        /// <returns>A table with authors in it.</returns>
        private string makeAuthorTable(VL1.Rows.Book book, bool makeLinks)
        {
            // Builds two-cell rows holding the author's name and book.typeAt(i) for the same
            // position. authorAt and typeAt are therefore read as parallel lists up to
            // authorCount.
            StringBuilder table = new StringBuilder();
            for(int i = 0; i < book.authorCount(); i++)
            {
                if(makeLinks)
                {
                    table.Append("<TR><TD><A href='" + this.getFileName('a', book.authorAt(i)) + "'>" + this.c.ds.authors.get(book.authorAt(i)).name + "</A></TD><TD>" + book.typeAt(i) + "</TD></TR>");
                }
                else
                {
                    table.Append("<TR><TD>" + this.c.ds.authors.get(book.authorAt(i)).name + "</TD><TD>" + book.typeAt(i) + "</TD></TR>");
                }
            }
            return table.ToString();
        }


        /// <summary>Creates a property table.</summary>
        /// <param name="p">A list of properties.</param>
        /// <returns>A property table.</returns>
        private string makePropertyTable(VL1.Helpers.PropertyList p)
        {
            StringBuilder table = new StringBuilder();
            for (int i = 0; i < p.size(); i++)
            {
                // Property values of type 2 get a dollar sign in front, so a value of 12.50 is
                // shown as $12.50. Every other type prints the value as it is.
                if(p.typeAt(i) != 2)
                {
                    table.Append("<TR><TD>" + p.nameAt(i) + "</TD><TD>" + p.valueAt(i) + "</TD></TR>");
                }
                else
                {
                    table.Append("<TR><TD>" + p.nameAt(i) + "</TD><TD> $" + p.valueAt(i) + "</TD></TR>");
                }
            }
            return table.ToString();
        }

        /// <summary>Creates a table of characters.</summary>
        /// <param name="chars">A list of character ids.</param>
        /// <param name="makeLinks">If true, the characters will have links to the character pages.</param>
        /// <returns>A table of characters.</returns>
        private string makeCharTable(VL1.Helpers.Index chars, bool makeLinks)
        {
            StringBuilder table = new StringBuilder();
            for (int i = 0; i < chars.size(); i++)
            {
                if(makeLinks)
                {
                    // The same id is looked up twice, once for the file name and once for the name
                    // shown.
                    table.Append("<TR><A href='" + this.getFileName('c', chars.elementAt(i)) + "'>" + this.c.ds.chars.get(chars.elementAt(i)).name + "</A></TR>");
                }
                else
                {
                    table.Append("<TR>" + this.c.ds.chars.get(chars.elementAt(i)).name + "</TR>");
                }
            }
            return table.ToString();
        }

        /// <summary>Creates a work table.</summary>
        /// <param name="works">A list of work ids.</param>
        /// <param name="makeLinks">If true, links will link to the work pages.</param>
        /// <returns>A table of works.</returns>
        private string makeWorkTable(VL1.Helpers.Index works, bool makeLinks)
        {
            StringBuilder table = new StringBuilder();
            VL1.Rows.Work w;
            for (int i = 0; i < works.size(); i++)
            {
                // Each work id is looked up once, and the row's own id builds the link.
                w = this.c.ds.works.get(works.elementAt(i));
                if (makeLinks)
                {
                    table.Append("<TR><A href='" + this.getFileName('w', w.id) + "'>" + w.name + "</A></TR>");
                }
                else
                {
                    table.Append("<TR>" + w.name + "</TR>");
                }
            }
            return table.ToString();
        }

        /// <summary>Creates a genre table.</summary>
        /// <param name="genres">A list of genre ids.</param>
        /// <returns>A table of genres.</returns>
        private string makeGenreTable(VL1.Helpers.Index genres)
        {
            StringBuilder table = new StringBuilder();
            for (int i = 0; i < genres.size(); i++)
            {
                // Each genre id gives one row showing the genre name. There is no link option
                // because no genre pages are made.
                table.Append("<TR>" + this.c.ds.genres.get(genres.elementAt(i)).name + "</TR>");
            }
            return table.ToString();
        }

        /// <summary>
        /// Returns a fixed META tag that every create method appends after the filled template.
        /// </summary>
        private string vlTag()
        {
            return ("<META help='VLGenCol'>");
        }

        /// <summary>Returns the location of a filename.</summary>
        /// <param name="type">A letter representing the type.</param>
        /// <param name="id">The id.</param>
        /// <returns>A location of a file.</returns>
        private string getFileName(char type, int id)
        {
            // The type letter and id are joined with no separator, so ('w', 5) gives dir +
            // w5.html. The letters used in this class are a, b, c, n, p, s and w.
            return this.dir + type + id + ".html";
        }

        /// <summary>Copies a media file and returns the HTML for showing it.</summary>
        /// <param name="mediaID">The id of the media.</param>
        /// <returns>The HTML for showing the media.</returns>
        private string copyMedia(int mediaID)
        {
            // Image media (type 0) are copied into imageDir under the media id followed by
            // whatever FileHelper.getFileName returns for the source location. The returned IMG
            // tag points at that copy.
            VL1.Rows.Media media = this.c.ds.media.get(mediaID);
            if (media.mediaType == 0)
            {
                VL1.Helpers.FileHelper.copyFile(media.location, this.imageDir + mediaID + VL1.Helpers.FileHelper.getFileName(media.location));
                return "<IMG src='" + this.imageDir + mediaID + VL1.Helpers.FileHelper.getFileName(media.location) + "'>";
            }
            else if (media.mediaType == 1)
            {
                // Type 1 becomes a link labelled with its description. Any other type returns an
                // empty string and copies nothing.
                return "<A href='" + media.location + "'>" + media.descr + "</A>";
            }
            return "";
        }

        /// <summary>
        /// Records the index of each &lt; that starts the exact, case-sensitive sequence &lt;VL
        /// followed by a space. The loop bound keeps i + 3 inside the string.
        /// </summary>
        private VL1.Helpers.Index getTagLocations(string template)
        {
            VL1.Helpers.Index tagLocations = new VL1.Helpers.Index();
            for (int i = 0; i < template.Length - 4; i++)
            {
                if (template[i] == '<' && template[i + 1] == 'V' && template[i + 2] == 'L' && template[i + 3] == ' ')
                {
                    tagLocations.add(i);
                }
            }
            return tagLocations;
        }

        /// <summary>
        /// For each recorded start, copies the characters up to but not including the next &gt; and
        /// splits them with parts. For example, &lt;VL name link&gt; gives the text &lt;VL name
        /// link, which becomes [&lt;VL name link&gt;, &lt;VL, name, link].
        /// </summary>
        private string[][] getTags(string template, VL1.Helpers.Index locations)
        {
            string[][] tags = new string[locations.size()][];
            StringBuilder singleTag;
            for (int i = 0; i < tags.Length; i++)
            {
                singleTag = new StringBuilder();
                for (int j = locations.elementAt(i); j < template.Length; j++)
                {
                    if (template[j] == '>')
                    {
                        // Setting j to the length ends the scan at the first >. If no > follows,
                        // the tag runs to the end of the template.
                        j = template.Length;
                    }
                    else
                    {
                        singleTag.Append(template[j]);
                    }
                }
                tags[i] = parts(singleTag.ToString());
            }
            return tags;
        }

        /// <summary>
        /// Puts the full tag text, with its &gt; restored, at index 0 so it can be passed to
        /// Replace. The space-separated items follow from index 1, which puts the field name at
        /// index 2.
        /// </summary>
        private string[] parts(string tag)
        {
            char[] delims = {' '};
            // Splitting on single spaces keeps empty items, so two spaces in a row produce an
            // empty entry that shifts every later position by one.
            string[] oldParts = tag.Split(delims);
            string[] parts = new string[oldParts.Length + 1];
            parts[0] = tag + ">";
            for (int i = 0; i < oldParts.Length; i++)
            {
                parts[i + 1] = oldParts[i];
            }
            return parts;
        }

        /// <summary>
        /// single, link and displayRole each search every item of a parsed tag for one flag word,
        /// case-insensitively. Element 0 always ends in &gt; and so never equals a flag word.
        /// </summary>
        private bool single(string[] tag)
        {
            for (int i = 0; i < tag.Length; i++)
            {
                if (tag[i].ToLowerInvariant().CompareTo("single") == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The create methods call this to read the link flag, which is found at any position in
        /// the tag.
        /// </summary>
        private bool link(string[] tag)
        {
            for (int i = 0; i < tag.Length; i++)
            {
                if (tag[i].ToLowerInvariant().CompareTo("link") == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same search as link, for the word displayrole.
        /// </summary>
        private bool displayRole(string[] tag)
        {
            for (int i = 0; i < tag.Length; i++)
            {
                if (tag[i].ToLowerInvariant().CompareTo("displayrole") == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a new string with the same characters as s, one char at a time. An empty s gives
        /// an empty string.
        /// </summary>
        private string copy(string s)
        {
            char[] copy = new char[s.Length];

            for (int i = 0; i < s.Length; i++)
            {
                copy[i] = s[i];
            }
            return new string(copy);
        }
    }
}
