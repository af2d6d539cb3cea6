/*
 * Holds one media row: id, descr, location and mediaType, saved in that order, each ended by
 * RecordKeeper.entryBreak, with both strings escaped by replaceBreaks. getName gives descr, so
 * CompareTo orders media by description.
 */
using System;
using System.Text;
using VL1.Table;

namespace VL1.Rows
{
    /// <summary>
    /// An image file (mediaType 0) or a link (mediaType 1). location is the file's path or the
    /// link's address.
    /// </summary>
    public class Media : Record, IComparable
    {
        public int id, mediaType;
        public String descr, location;

        public Media(String descr, String location, int mediaType) : base()
        {
            // id stays -1 until MediaKeeper.setID gives one through RecordKeeper.add.
            this.id = -1;
            this.descr = descr;
            this.location = location;
            this.mediaType = mediaType;
        }

        public override int getID() { return id; }

        public override byte type() { return 6; }

        public override String getName() { return descr; }

        /// <summary>
        /// Two media with the same descr compare as 0 whatever their locations.
        /// </summary>
        public override int CompareTo(Object o) { return descr.CompareTo(((Record)o).getName()); }

        public override String save()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(id); sb.Append(RecordKeeper.entryBreak());
            sb.Append(RecordKeeper.replaceBreaks(descr)); sb.Append(RecordKeeper.entryBreak());
            sb.Append(RecordKeeper.replaceBreaks(location)); sb.Append(RecordKeeper.entryBreak());
            sb.Append(mediaType); sb.Append(RecordKeeper.entryBreak());
            return sb.ToString();
        }

        public override void load(String file)
        {
            // mediaType is read last, so any earlier failure leaves it as constructed; the empty
            // catch swallows the error.
            try
            {
                string[] separators = { RecordKeeper.entryBreak() }, x = file.Split(separators, StringSplitOptions.None);
                this.id = Int32.Parse(x[0]);
                this.descr = RecordKeeper.unreplaceBreaks(x[1]);
                this.location = RecordKeeper.unreplaceBreaks(x[2]);
                this.mediaType = Int32.Parse(x[3]);
            }
            catch (Exception) { }
        }
    }
}
