using System;

namespace VL1.Table
{
    /// <summary>
    /// A row kept by a RecordKeeper. Each kind has its own type code and saves itself as text.
    /// </summary>
    public abstract class Record : IComparable
    {
        public abstract int getID();
        public abstract byte type();
        public abstract String getName();
        public abstract int CompareTo(Object o);
        public abstract String save();
        public abstract void load(String file);
    }
}
