using System;
using System.Collections;
using System.Collections.Generic;

using DrameTix.Data;
using DrameTix.File.Indexing;

namespace DrameTix.File
{
    /// <summary>
    /// A named series of data objects kept in a DataFile in time order. The objects are held in
    /// blocks in the file's .data; changes stay in memory until Flush (or the file's Flush or
    /// Close) writes the changed blocks and the file's header.
    /// </summary>
    public class FileSeries : IDataSeries, IEnumerable
    {
        private DataFile file;
        private string name;
        private Indexer indexer;
        private bool indexValid;
        private List<Block> blocks;
        private int count;
        private bool modified;
        private Block cached;

        internal FileSeries(DataFile file, int id, string name, Indexer indexer, List<Block> blocks, bool indexValid)
        {
            this.file = file;
            this.Id = id;
            this.name = name;
            this.indexer = indexer;
            this.indexValid = indexValid;
            this.blocks = blocks;
            this.Stored = Block.Snapshot(blocks);
            foreach (Block block in blocks)
                count += block.Count;
        }

        internal int Id { get; private set; }

        /// <summary>
        /// The blocks as the file's header lists them, so a header written for another series'
        /// sake keeps this series as it was last flushed.
        /// </summary>
        internal List<Block> Stored { get; private set; }

        internal bool IndexWritten
        {
            get { return indexer != Indexer.None && indexValid; }
        }

        public string Name
        {
            get { return name; }
            internal set { name = value; }
        }

        public int Count
        {
            get { return count; }
        }

        public Indexer Indexer
        {
            get { return indexer; }
        }

        public IndexStatus IndexStatus
        {
            get { return indexer == Indexer.None || indexValid ? IndexStatus.Valid : IndexStatus.Invalid; }
        }

        public DateTime FirstDateTime
        {
            get
            {
                if (count == 0)
                    throw new InvalidOperationException("The series " + name + " is empty");
                return Dates(blocks[0]).First;
            }
        }

        public DateTime LastDateTime
        {
            get
            {
                if (count == 0)
                    throw new InvalidOperationException("The series " + name + " is empty");
                return Dates(blocks[blocks.Count - 1]).Last;
            }
        }

        public object this[int index]
        {
            get
            {
                int position;
                Block block = Locate(index, out position);
                return Objects(block)[position];
            }
        }

        /// <summary>
        /// Adds the object after every object of an earlier or equal time.
        /// </summary>
        public void Add(DateTime dateTime, object obj)
        {
            IDataObject dataObject = (IDataObject)obj;
            file.GetTypeId(obj.GetType());
            Block block;
            int position;
            if (count == 0 || dateTime >= LastDateTime)
            {
                block = blocks.Count == 0 ? null : blocks[blocks.Count - 1];
                if (block == null || block.Count >= file.DefaultBlockSize)
                {
                    block = new Block();
                    block.Objects = new List<IDataObject>();
                    blocks.Add(block);
                }
                position = block.Count;
            }
            else
            {
                int index = Bound(dateTime, true);
                block = Locate(index, out position);
            }
            Objects(block).Insert(position, dataObject);
            Changed(block);
            count++;
        }

        /// <summary>
        /// Puts the object in place of the one at the index. An object whose time would break the
        /// order is moved to its place by time.
        /// </summary>
        public void Update(int index, object obj)
        {
            IDataObject dataObject = (IDataObject)obj;
            file.GetTypeId(obj.GetType());
            if ((index > 0 && ((IDataObject)this[index - 1]).DateTime > dataObject.DateTime) || (index < count - 1 && ((IDataObject)this[index + 1]).DateTime < dataObject.DateTime))
            {
                RemoveAt(index);
                Add(dataObject.DateTime, obj);
                return;
            }
            int position;
            Block block = Locate(index, out position);
            Objects(block)[position] = dataObject;
            Changed(block);
        }

        /// <summary>
        /// Puts the object in place of the first one of the same time, or adds it if none has that
        /// time.
        /// </summary>
        public void Update(DateTime dateTime, object obj)
        {
            int index = IndexOf(dateTime, SearchOption.EXACT);
            if (index == -1)
                Add(dateTime, obj);
            else
                Update(index, obj);
        }

        public void RemoveAt(int index)
        {
            int position;
            Block block = Locate(index, out position);
            Objects(block).RemoveAt(position);
            count--;
            if (block.Objects.Count == 0)
            {
                blocks.Remove(block);
                if (cached == block)
                    cached = null;
                modified = true;
            }
            else
                Changed(block);
        }

        /// <summary>
        /// Empties the series; an empty series has nothing its index could miss, so an invalid
        /// index becomes valid.
        /// </summary>
        public void Clear()
        {
            blocks.Clear();
            cached = null;
            count = 0;
            indexValid = true;
            modified = true;
        }

        /// <summary>
        /// EXACT gives the first object of that time; CLOSEST_LEFT the first of that time, else
        /// the last before it. -1 when there is none.
        /// </summary>
        public int IndexOf(DateTime dateTime, SearchOption option)
        {
            int first = Bound(dateTime, false);
            bool found = first < count && ((IDataObject)this[first]).DateTime == dateTime;
            if (option == SearchOption.CLOSEST_LEFT)
                return found ? first : first - 1;
            return found ? first : -1;
        }

        /// <summary>
        /// Writes the changed blocks to the file's .data, then the file's header and index.
        /// </summary>
        public void Flush()
        {
            if (!modified)
                return;
            foreach (Block block in blocks)
                if (block.Dirty)
                {
                    file.WriteBlock(this, block);
                    block.Objects = null;
                }
            Stored = Block.Snapshot(blocks);
            modified = false;
            file.WriteHeader();
        }

        /// <summary>
        /// Sets the indexer and, for DateTime, rebuilds the index from the data; the change is
        /// written at once. A block that can't be read throws and leaves the index as it was.
        /// </summary>
        public void Reindex(Indexer indexer)
        {
            if (indexer != Indexer.None)
            {
                foreach (Block block in blocks)
                    if (block.Objects == null)
                        file.ReadBlock(this, block);
            }
            this.indexer = indexer;
            indexValid = indexer != Indexer.None;
            modified = true;
            Flush();
        }

        public IEnumerator GetEnumerator()
        {
            foreach (Block block in blocks.ToArray())
                foreach (IDataObject obj in Objects(block).ToArray())
                    yield return obj;
        }

        /// <summary>
        /// Puts the blocks a defragmentation wrote in place of the old ones.
        /// </summary>
        internal void Replace(List<Block> newBlocks)
        {
            blocks = newBlocks;
            Stored = Block.Snapshot(newBlocks);
            cached = null;
            modified = false;
            indexValid = true;
        }

        /// <summary>
        /// The first index whose time is after (or, with after false, not before) the given time;
        /// Count when there is none.
        /// </summary>
        private int Bound(DateTime dateTime, bool after)
        {
            int start = 0;
            foreach (Block block in blocks)
            {
                DateTime last = Dates(block).Last;
                if (after ? last > dateTime : last >= dateTime)
                {
                    List<IDataObject> objects = Objects(block);
                    int low = 0, high = objects.Count;
                    while (low < high)
                    {
                        int middle = (low + high) / 2;
                        DateTime time = objects[middle].DateTime;
                        if (after ? time > dateTime : time >= dateTime)
                            high = middle;
                        else
                            low = middle + 1;
                    }
                    return start + low;
                }
                start += block.Count;
            }
            return count;
        }

        /// <summary>
        /// The block that holds the index, and the index within that block.
        /// </summary>
        private Block Locate(int index, out int position)
        {
            if (index < 0 || index >= count)
                throw new ArgumentOutOfRangeException("index", index, "The series " + name + " has " + count + " objects");
            int start = 0;
            foreach (Block block in blocks)
            {
                if (index < start + block.Count)
                {
                    position = index - start;
                    return block;
                }
                start += block.Count;
            }
            throw new InvalidOperationException("The blocks of the series " + name + " hold fewer objects than its count");
        }

        private List<IDataObject> Objects(Block block)
        {
            if (block.Objects == null)
            {
                List<IDataObject> objects = file.ReadBlock(this, block);
                if (cached != null && !cached.Dirty)
                    cached.Objects = null;
                cached = block;
                block.Objects = objects;
            }
            return block.Objects;
        }

        private Block Dates(Block block)
        {
            if (!block.DatesKnown)
                file.ReadBlockDates(this, block);
            return block;
        }

        private void Changed(Block block)
        {
            block.Count = block.Objects.Count;
            block.First = block.Objects[0].DateTime;
            block.Last = block.Objects[block.Objects.Count - 1].DateTime;
            block.DatesKnown = true;
            block.Dirty = true;
            if (cached == block)
                cached = null;
            modified = true;
        }
    }

    /// <summary>
    /// A run of a series' objects stored together in .data. Objects is null while the block is
    /// not read; a dirty block keeps its objects until it is written.
    /// </summary>
    internal class Block
    {
        public long Offset = -1;
        public int Length;
        public int Count;
        public DateTime First;
        public DateTime Last;
        public bool DatesKnown;
        public bool Dirty;
        public List<IDataObject> Objects;

        public static List<Block> Snapshot(List<Block> blocks)
        {
            List<Block> copy = new List<Block>();
            foreach (Block block in blocks)
                copy.Add(new Block { Offset = block.Offset, Length = block.Length, Count = block.Count, First = block.First, Last = block.Last, DatesKnown = block.DatesKnown });
            return copy;
        }
    }
}
