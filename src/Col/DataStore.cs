using System;
using VL1.Table;

namespace VL1.Col
{
    /// <summary>
    /// The keepers of one collection. Each keeper is saved in a folder of its own.
    /// </summary>
    public class DataStore
    {
        /// <summary>
        /// Open collections are shown in the main window; the flag is saved with the collection.
        /// </summary>
        public bool isOpen;
        public BookKeeper books;
        public AuthorKeeper authors;
        public CharacterKeeper chars;
        public NoteKeeper notes;
        public PublisherKeeper pubs;
        public SeriesKeeper series;
        public WorkKeeper works;
        public GenreKeeper genres;
        public FormatKeeper formats;
        public LocationKeeper locations;
        public MediaKeeper media;

        public DataStore()
        {
            isOpen = false;
            books = new BookKeeper();
            authors = new AuthorKeeper();
            chars = new CharacterKeeper();
            notes = new NoteKeeper();
            pubs = new PublisherKeeper();
            series = new SeriesKeeper();
            works = new WorkKeeper();
            genres = new GenreKeeper();
            formats = new FormatKeeper();
            locations = new LocationKeeper();
            media = new MediaKeeper();
        }

        private RecordKeeper[] keepers()
        {
            return new RecordKeeper[] { books, authors, chars, notes, pubs, series, works, genres, formats, locations, media };
        }

        private static string[] folders = { "books", "authors", "chars", "notes", "pubs", "series", "works", "genres", "formats", "locations", "media" };

        /// <summary>
        /// dir must end in a separator.
        /// </summary>
        public void save(string dir)
        {
            for (int i = 0; i < folders.Length; i++)
                keepers()[i].save(dir + folders[i] + "\\");
        }

        public void load(string dir)
        {
            for (int i = 0; i < folders.Length; i++)
                keepers()[i].load(dir + folders[i] + "\\");
        }
    }
}
