/*
 * Keeps named series of data objects in a folder of files and acts as the storage layer that
 * FileSeries calls into. Opening reads or creates the XML settings and type list, an empty .data
 * and the binary .header, whose read takes block times from .index when they match. WriteBlock
 * appends whole blocks to the end of .data through one shared, lazily opened stream. ReadBlock
 * reads them back, and ReadBlockDates reads only their times; each read checks the block header,
 * and ReadBlock also checks a CRC-32. WriteHeader records every series' flushed blocks, and
 * Defragment rewrites all blocks into a new .data and swaps it in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

using DrameTix.Data;
using DrameTix.File.Indexing;

namespace DrameTix.File
{
    /// <summary>
    /// The store of data series in one folder: file.xml holds the file's settings, types.xml the
    /// ids of the object types, .header the series and where their blocks lie, .data the blocks
    /// and .index the first and last time of each block of the indexed series.
    /// </summary>
    public class DataFile
    {
        /// <summary>
        /// FilePath joins these names to the folder path; the three binary files have only a
        /// leading dot as their name.
        /// </summary>
        private const string SettingsFileName = "file.xml";
        private const string TypesFileName = "types.xml";
        private const string HeaderFileName = ".header";
        private const string DataFileName = ".data";
        private const string IndexFileName = ".index";
        /// <summary>
        /// Each binary file and each block begins with its own one of these ints, so a read can
        /// reject bytes of the wrong kind.
        /// </summary>
        private const int HeaderMagic = 0x48585444;
        private const int IndexMagic = 0x49585444;
        private const int BlockMagic = 0x42585444;
        /// <summary>
        /// 33 bytes of block header (magic, series id and count at 4 bytes each, two 8-byte times,
        /// a 1-byte zip level and a 4-byte payload length) plus the 4-byte CRC-32 that follows
        /// them; ReadBlockDates reads only this many bytes.
        /// </summary>
        private const int BlockHeaderLength = 37;

        private DirectoryInfo directory;
        private FileSeriesList series;
        /// <summary>
        /// NextSeriesId hands these out and WriteHeader saves the next one in .header, so a
        /// reopened file keeps counting from where it stopped.
        /// </summary>
        private int nextSeriesId = 1;
        private int defaultZipLevel = 0;
        private int defaultBlockSize = 1000;
        /// <summary>
        /// Maps the byte id written before each record to its type; ReadTypes fills it from
        /// types.xml.
        /// </summary>
        private Dictionary<int, Type> types = new Dictionary<int, Type>();
        /// <summary>
        /// DataStream opens this on first use, and every block read and write shares it; Close and
        /// Defragment set it back to null so the next use reopens .data.
        /// </summary>
        private FileStream data;

        /// <summary>
        /// Opens the store in the folder, creating the folder and the files it lacks.
        /// </summary>
        public DataFile(string path)
        {
            directory = new DirectoryInfo(path);
            // Create leaves an existing folder as it is.
            directory.Create();
            // The list must exist before ReadHeader loads series into it.
            series = new FileSeriesList(this);
            // A new file writes its defaults, zip level 0 and block size 1000, to file.xml.
            if (System.IO.File.Exists(FilePath(SettingsFileName)))
                ReadSettings();
            else
                WriteSettings();
            // types.xml is written only once, so an existing file keeps the ids and names it was
            // first given.
            if (!System.IO.File.Exists(FilePath(TypesFileName)))
                WriteTypes();
            ReadTypes();
            // Creates an empty .data so a new store has all its files.
            if (!System.IO.File.Exists(FilePath(DataFileName)))
                System.IO.File.Create(FilePath(DataFileName)).Close();
            // A new store writes a header and an index that list no series.
            if (System.IO.File.Exists(FilePath(HeaderFileName)))
                ReadHeader();
            else
                WriteHeader();
        }

        /// <summary>
        /// Raised before and after Defragment rewrites each series.
        /// </summary>
        public event SeriesEventHandler SeriesDefragmentStarted;

        public event SeriesEventHandler SeriesDefragmentFinished;

        /// <summary>
        /// Asked before each series; a handler that sets Cancel ends Defragment without changing
        /// anything.
        /// </summary>
        public event DefragmentCancelEventHandler DefragmentCancelRequest;

        public string Name
        {
            // The folder's own name, not its full path.
            get { return directory.Name; }
        }

        public FileSeriesList Series
        {
            get { return series; }
        }

        /// <summary>
        /// How much new blocks are compressed: 0 not at all, 1 to 9 more and more.
        /// </summary>
        public int DefaultZipLevel
        {
            get { return defaultZipLevel; }
            set
            {
                // Saved to file.xml at once; blocks already written keep the level recorded in
                // their own block header.
                defaultZipLevel = value;
                WriteSettings();
            }
        }

        /// <summary>
        /// How many objects a block takes before a new one is begun.
        /// </summary>
        public int DefaultBlockSize
        {
            get { return defaultBlockSize; }
            set
            {
                // Only later Adds and Defragment use this value; existing blocks keep their
                // counts.
                defaultBlockSize = value;
                WriteSettings();
            }
        }

        public void Flush()
        {
            // Each series writes its dirty blocks and, if anything changed, rewrites .header and
            // .index.
            foreach (FileSeries fileSeries in series)
                fileSeries.Flush();
        }

        public void Close()
        {
            // Flushing first writes every dirty block before the stream closes.
            Flush();
            if (data != null)
                data.Close();
            // A later read reopens .data through DataStream.
            data = null;
        }

        /// <summary>
        /// Writes every series anew into a fresh .data, in blocks of blockSize objects compressed
        /// at zipLevel (-1 keeps the file's default for either, any other value becomes the new
        /// default), so the space of removed and rewritten objects is given back. A cancel request
        /// or an error leaves the file as it was.
        /// </summary>
        public void Defragment(int zipLevel, int blockSize)
        {
            // -1 keeps the current default; for example, Defragment(-1, 500) keeps the zip level
            // and makes 500 the block size.
            if (zipLevel == -1)
                zipLevel = defaultZipLevel;
            if (blockSize == -1)
                blockSize = defaultBlockSize;
            // Writes any dirty blocks to the old .data before it is replaced.
            Flush();
            // New blocks go to a separate file, so the old .data stays readable by the
            // enumerations below until every series is written.
            string tempPath = FilePath(DataFileName + ".defrag");
            // New block lists are held here and given to the series only after the swap, so a
            // cancel or an exception leaves every series pointing at the old .data.
            Dictionary<FileSeries, List<Block>> newBlocks = new Dictionary<FileSeries, List<Block>>();
            try
            {
                using (FileStream output = new FileStream(tempPath, FileMode.Create, FileAccess.Write))
                {
                    foreach (FileSeries fileSeries in series)
                    {
                        // The check runs before each series, so a cancel can fall between series
                        // but not inside one.
                        if (DefragmentCancelRequest != null)
                        {
                            DefragmentCancelEventArgs args = new DefragmentCancelEventArgs();
                            DefragmentCancelRequest(args);
                            if (args.Cancel)
                                return;
                        }
                        if (SeriesDefragmentStarted != null)
                            SeriesDefragmentStarted(new SeriesEventArgs(fileSeries));
                        List<Block> blocks = new List<Block>();
                        Block block = null;
                        // Enumerating the series reads its blocks from the old .data in time order
                        // and cuts them into runs of blockSize; 2500 objects with blockSize 1000
                        // give blocks of 1000, 1000 and 500.
                        foreach (IDataObject obj in fileSeries)
                        {
                            if (block == null)
                                block = new Block { Objects = new List<IDataObject>() };
                            block.Objects.Add(obj);
                            if (block.Objects.Count == blockSize)
                            {
                                WriteBlock(output, fileSeries, block, zipLevel);
                                blocks.Add(block);
                                block = null;
                            }
                        }
                        // Writes the remainder; an empty series writes no block and gets an empty
                        // list.
                        if (block != null)
                        {
                            WriteBlock(output, fileSeries, block, zipLevel);
                            blocks.Add(block);
                        }
                        // Drops the objects so the new blocks are read again from the new .data on
                        // demand instead of all being held in memory.
                        foreach (Block written in blocks)
                            written.Objects = null;
                        newBlocks[fileSeries] = blocks;
                        if (SeriesDefragmentFinished != null)
                            SeriesDefragmentFinished(new SeriesEventArgs(fileSeries));
                    }
                }
                // The old stream must be closed and cleared before the swap; DataStream then opens
                // the renamed file on its next use.
                if (data != null)
                    data.Close();
                data = null;
                // File.Move does not overwrite, so the old .data is deleted first.
                System.IO.File.Delete(FilePath(DataFileName));
                System.IO.File.Move(tempPath, FilePath(DataFileName));
            }
            finally
            {
                // Removes the temporary file when the move did not happen, as after a cancel or an
                // exception; after a successful move it is already gone.
                if (System.IO.File.Exists(tempPath))
                    System.IO.File.Delete(tempPath);
            }
            // Reached only after the swap; these offsets were positions in the temporary file,
            // which is now .data.
            foreach (KeyValuePair<FileSeries, List<Block>> pair in newBlocks)
                pair.Key.Replace(pair.Value);
            // The values used become the defaults, then settings and header are written so .header
            // lists the new offsets.
            defaultZipLevel = zipLevel;
            defaultBlockSize = blockSize;
            WriteSettings();
            // Replace made every series' index valid, so .index gets the new block times of each
            // indexed series.
            WriteHeader();
        }

        internal int NextSeriesId()
        {
            // Returns the current id and moves on; the new value reaches disk at the next
            // WriteHeader.
            return nextSeriesId++;
        }

        internal int GetTypeId(Type type)
        {
            // A linear search that needs the exact runtime type, so Daily needs its own id instead
            // of Bar's; FileSeries.Add and Update call this to reject an unregistered type before
            // storing anything.
            foreach (KeyValuePair<int, Type> pair in types)
                if (pair.Value == type)
                    return pair.Key;
            throw new ArgumentException("The data file has no registered type " + type);
        }

        internal void WriteBlock(FileSeries fileSeries, Block block)
        {
            // Appends at the end of .data and never writes over the block's old bytes, which stay
            // unused until Defragment; the block gets its new offset and is no longer dirty.
            FileStream stream = DataStream();
            stream.Seek(0, SeekOrigin.End);
            WriteBlock(stream, fileSeries, block, defaultZipLevel);
            stream.Flush();
            block.Dirty = false;
        }

        /// <summary>
        /// Writes the block's objects at the stream's position: a block header (series id, count,
        /// first and last time, zip level, payload length and checksum), then the payload.
        /// </summary>
        private void WriteBlock(Stream stream, FileSeries fileSeries, Block block, int zipLevel)
        {
            MemoryStream records = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(records);
            foreach (IDataObject obj in block.Objects)
            {
                // Each record is a one-byte type id followed by the object's fields.
                writer.Write((byte)GetTypeId(obj.GetType()));
                DataObjectFormat.Write(writer, obj);
            }
            writer.Flush();
            byte[] payload = records.ToArray();
            // Level 0 stores the payload as is; 1 to 5 use Fastest deflate and 6 or more Optimal,
            // so 3 gives Fastest and 7 gives Optimal.
            if (zipLevel > 0)
            {
                MemoryStream zipped = new MemoryStream();
                // Disposing the deflate stream writes its last bytes into zipped, so ToArray comes
                // after the using.
                using (DeflateStream deflate = new DeflateStream(zipped, zipLevel <= 5 ? CompressionLevel.Fastest : CompressionLevel.Optimal))
                    deflate.Write(payload, 0, payload.Length);
                payload = zipped.ToArray();
            }
            // The block must hold at least one object; its first and last times go into the block
            // header and later into .index.
            block.Count = block.Objects.Count;
            block.First = block.Objects[0].DateTime;
            block.Last = block.Objects[block.Count - 1].DateTime;
            block.DatesKnown = true;
            // The position in whatever stream is being written, so under Defragment it is a
            // position in the temporary file.
            block.Offset = stream.Position;
            // Counts the 37 header and checksum bytes too, so a 200-byte payload gives 237.
            block.Length = BlockHeaderLength + payload.Length;
            MemoryStream header = new MemoryStream();
            BinaryWriter headerWriter = new BinaryWriter(header);
            headerWriter.Write(BlockMagic);
            headerWriter.Write(fileSeries.Id);
            headerWriter.Write(block.Count);
            headerWriter.Write(block.First.ToBinary());
            headerWriter.Write(block.Last.ToBinary());
            headerWriter.Write((byte)zipLevel);
            headerWriter.Write(payload.Length);
            headerWriter.Flush();
            byte[] headerBytes = header.ToArray();
            BinaryWriter output = new BinaryWriter(stream);
            output.Write(headerBytes);
            // The CRC-32 covers the 33 header bytes and then continues over the payload; ReadBlock
            // recomputes it in the same order.
            output.Write(DataObjectFormat.Crc32(payload, 0, payload.Length, DataObjectFormat.Crc32(headerBytes, 0, headerBytes.Length, 0)));
            output.Write(payload);
            output.Flush();
        }

        /// <summary>
        /// Takes the block's first and last time from its block header in .data.
        /// </summary>
        internal void ReadBlockDates(FileSeries fileSeries, Block block)
        {
            // The 37 header bytes are enough for the times, so the payload is not read.
            ReadBlockHeader(fileSeries, block, BlockHeaderLength);
        }

        /// <summary>
        /// Reads the block's objects; a block whose bytes don't match its checksum or its place in
        /// the header throws.
        /// </summary>
        internal List<IDataObject> ReadBlock(FileSeries fileSeries, Block block)
        {
            // Reads the whole block, header included; the reader then stands just after the two
            // times.
            BinaryReader reader = ReadBlockHeader(fileSeries, block, block.Length);
            int zipLevel = reader.ReadByte();
            int length = reader.ReadInt32();
            uint crc = reader.ReadUInt32();
            // The payload length in the block header must equal the header entry's length less 37.
            if (length != block.Length - BlockHeaderLength)
                throw Damaged(fileSeries, block, "its length differs from the header's");
            // The CRC skips its own 4 bytes: it covers bytes 0 to 32 and then the payload from
            // byte 37.
            byte[] bytes = ((MemoryStream)reader.BaseStream).ToArray();
            if (DataObjectFormat.Crc32(bytes, BlockHeaderLength, length, DataObjectFormat.Crc32(bytes, 0, BlockHeaderLength - 4, 0)) != crc)
                throw Damaged(fileSeries, block, "its checksum does not match");
            Stream records = new MemoryStream(bytes, BlockHeaderLength, length);
            // Any nonzero level in the block header means deflate; for reading, the level itself
            // does not matter.
            if (zipLevel > 0)
                records = new DeflateStream(records, CompressionMode.Decompress);
            BinaryReader recordReader = new BinaryReader(records);
            List<IDataObject> objects = new List<IDataObject>(block.Count);
            // Reads exactly block.Count records, the count that the header lists and that the
            // block header confirmed.
            for (int i = 0; i < block.Count; i++)
            {
                Type type;
                // An unknown id leaves type null, and DataObjectFormat.Read then throws
                // InvalidDataException.
                types.TryGetValue(recordReader.ReadByte(), out type);
                objects.Add(DataObjectFormat.Read(recordReader, type));
            }
            return objects;
        }

        /// <summary>
        /// Reads the first length bytes of the block and checks its block header against the
        /// header's entry, taking the block's times from it.
        /// </summary>
        private BinaryReader ReadBlockHeader(FileSeries fileSeries, Block block, int length)
        {
            FileStream stream = DataStream();
            // The bounds check keeps the read loop below inside the file, because length never
            // exceeds block.Length; a block never written still has Offset -1 and fails here.
            if (block.Offset < 0 || block.Length < BlockHeaderLength || block.Offset + block.Length > stream.Length)
                throw Damaged(fileSeries, block, "it lies outside .data");
            stream.Seek(block.Offset, SeekOrigin.Begin);
            byte[] bytes = new byte[length];
            int read = 0;
            while (read < length)
                read += stream.Read(bytes, read, length - read);
            BinaryReader reader = new BinaryReader(new MemoryStream(bytes));
            // Checks stop at the first mismatch, in this order: magic, series id, object count.
            if (reader.ReadInt32() != BlockMagic || reader.ReadInt32() != fileSeries.Id || reader.ReadInt32() != block.Count)
                throw Damaged(fileSeries, block, "its block header does not match");
            block.First = DateTime.FromBinary(reader.ReadInt64());
            block.Last = DateTime.FromBinary(reader.ReadInt64());
            block.DatesKnown = true;
            return reader;
        }

        private Exception Damaged(FileSeries fileSeries, Block block, string reason)
        {
            // Returned, not thrown, so callers write throw Damaged(...) and the message names the
            // block's offset and series.
            return new InvalidDataException(string.Format("The block at {0} of the series {1} is damaged: {2}", block.Offset, fileSeries.Name, reason));
        }

        private FileStream DataStream()
        {
            // The stream is opened once and kept; the sharing flags let other handles read, write
            // or delete the file while it is open.
            if (data == null)
                data = new FileStream(FilePath(DataFileName), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
            return data;
        }

        private string FilePath(string name)
        {
            return Path.Combine(directory.FullName, name);
        }

        private void ReadSettings()
        {
            XmlDocument document = new XmlDocument();
            document.Load(FilePath(SettingsFileName));
            // Both elements must be present and hold integers, or opening the store throws.
            defaultZipLevel = int.Parse(document.DocumentElement["zipLevel"].InnerText);
            defaultBlockSize = int.Parse(document.DocumentElement["blockSize"].InnerText);
        }

        private void WriteSettings()
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("file");
            document.AppendChild(root);
            root.AppendChild(document.CreateElement("zipLevel")).InnerText = defaultZipLevel.ToString();
            root.AppendChild(document.CreateElement("blockSize")).InnerText = defaultBlockSize.ToString();
            // Rewrites the whole of file.xml each time.
            document.Save(FilePath(SettingsFileName));
        }

        private void ReadTypes()
        {
            XmlDocument document = new XmlDocument();
            document.Load(FilePath(TypesFileName));
            // Each name is looked up in the assembly that defines IDataObject; a name not found
            // there maps its id to null, so records with that id fail to read.
            foreach (XmlElement element in document.DocumentElement.GetElementsByTagName("type"))
                types[int.Parse(element.GetAttribute("id"))] = typeof(IDataObject).Assembly.GetType(element.GetAttribute("name"));
        }

        private void WriteTypes()
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("types");
            document.AppendChild(root);
            // Ids start at 1 and follow the order of DataObjectFormat.Types: Trade 1, Quote 2, Bar
            // 3, Daily 4, MarketDepth 5.
            for (int i = 0; i < DataObjectFormat.Types.Length; i++)
            {
                XmlElement element = document.CreateElement("type");
                element.SetAttribute("id", (i + 1).ToString());
                element.SetAttribute("name", DataObjectFormat.Types[i].FullName);
                root.AppendChild(element);
            }
            document.Save(FilePath(TypesFileName));
        }

        /// <summary>
        /// Reads the series and their blocks, then takes each indexed series' block times from
        /// .index when its entry matches the blocks; otherwise that series' index is invalid.
        /// </summary>
        private void ReadHeader()
        {
            // The index is read first so each series can take its block times as it is loaded.
            Dictionary<int, List<Block>> index = ReadIndex();
            using (BinaryReader reader = new BinaryReader(System.IO.File.OpenRead(FilePath(HeaderFileName))))
            {
                if (reader.ReadInt32() != HeaderMagic)
                    throw new InvalidDataException("The file " + FilePath(HeaderFileName) + " is not a data file header");
                // Skips the int after the magic, which WriteHeader writes as 1.
                reader.ReadInt32();
                nextSeriesId = reader.ReadInt32();
                int seriesCount = reader.ReadInt32();
                for (int i = 0; i < seriesCount; i++)
                {
                    int id = reader.ReadInt32();
                    string name = reader.ReadString();
                    Indexer indexer = (Indexer)reader.ReadByte();
                    List<Block> blocks = new List<Block>();
                    int blockCount = reader.ReadInt32();
                    for (int j = 0; j < blockCount; j++)
                        blocks.Add(new Block { Offset = reader.ReadInt64(), Length = reader.ReadInt32(), Count = reader.ReadInt32() });
                    List<Block> indexed;
                    // The index entry counts only if it lists the same number of blocks at the
                    // same offsets in the same order; header offsets 0 and 900 against index
                    // offsets 0 and 1200 make it invalid, and that series then reads its times
                    // from block headers on demand.
                    bool indexValid = index.TryGetValue(id, out indexed) && indexed.Count == blocks.Count;
                    for (int j = 0; indexValid && j < blocks.Count; j++)
                        indexValid = indexed[j].Offset == blocks[j].Offset;
                    if (indexValid)
                        for (int j = 0; j < blocks.Count; j++)
                        {
                            blocks[j].First = indexed[j].First;
                            blocks[j].Last = indexed[j].Last;
                            blocks[j].DatesKnown = true;
                        }
                    // The series reports Invalid for an indexed series until Reindex, Clear or
                    // Defragment makes its index valid.
                    series.Load(new FileSeries(this, id, name, indexer, blocks, indexValid));
                }
            }
        }

        private Dictionary<int, List<Block>> ReadIndex()
        {
            Dictionary<int, List<Block>> index = new Dictionary<int, List<Block>>();
            try
            {
                using (BinaryReader reader = new BinaryReader(System.IO.File.OpenRead(FilePath(IndexFileName))))
                {
                    // A wrong magic gives an empty map, which leaves each indexed series invalid
                    // instead of failing the open.
                    if (reader.ReadInt32() != IndexMagic)
                        return index;
                    reader.ReadInt32();
                    int entries = reader.ReadInt32();
                    for (int i = 0; i < entries; i++)
                    {
                        int id = reader.ReadInt32();
                        List<Block> blocks = new List<Block>();
                        int blockCount = reader.ReadInt32();
                        for (int j = 0; j < blockCount; j++)
                            blocks.Add(new Block { Offset = reader.ReadInt64(), First = DateTime.FromBinary(reader.ReadInt64()), Last = DateTime.FromBinary(reader.ReadInt64()) });
                        index[id] = blocks;
                    }
                }
            }
            catch (IOException)
            {
                // A missing or cut-short index leaves the series it does not cover invalid.
            }
            return index;
        }

        /// <summary>
        /// Writes .header and .index from the blocks each series last flushed.
        /// </summary>
        internal void WriteHeader()
        {
            // Writes each series' Stored blocks, not its live ones, so unflushed changes never
            // reach the header; File.Create truncates the old file.
            using (BinaryWriter writer = new BinaryWriter(System.IO.File.Create(FilePath(HeaderFileName))))
            {
                writer.Write(HeaderMagic);
                writer.Write(1);
                writer.Write(nextSeriesId);
                writer.Write(series.Count);
                foreach (FileSeries fileSeries in series)
                {
                    writer.Write(fileSeries.Id);
                    writer.Write(fileSeries.Name);
                    writer.Write((byte)fileSeries.Indexer);
                    writer.Write(fileSeries.Stored.Count);
                    foreach (Block block in fileSeries.Stored)
                    {
                        writer.Write(block.Offset);
                        writer.Write(block.Length);
                        writer.Write(block.Count);
                    }
                }
            }
            // An indexed series whose index is invalid is left out, so it comes back invalid on
            // the next open.
            List<FileSeries> indexed = new List<FileSeries>();
            foreach (FileSeries fileSeries in series)
                if (fileSeries.IndexWritten)
                    indexed.Add(fileSeries);
            using (BinaryWriter writer = new BinaryWriter(System.IO.File.Create(FilePath(IndexFileName))))
            {
                writer.Write(IndexMagic);
                writer.Write(1);
                writer.Write(indexed.Count);
                foreach (FileSeries fileSeries in indexed)
                {
                    writer.Write(fileSeries.Id);
                    writer.Write(fileSeries.Stored.Count);
                    foreach (Block block in fileSeries.Stored)
                    {
                        writer.Write(block.Offset);
                        // Saves the times copied into Stored so the next open can take them
                        // without reading block headers.
                        writer.Write(block.First.ToBinary());
                        writer.Write(block.Last.ToBinary());
                    }
                }
            }
        }

        /// <summary>
        /// The folder that holds the store's files.
        /// </summary>
        public DirectoryInfo Directory
        {
            get { return directory; }
        }

        /// <summary>
        /// The object types the file can hold, by the id its records carry.
        /// </summary>
        public IDictionary<int, Type> RegisteredTypes
        {
            // A copy, so callers cannot change the file's own map.
            get { return new Dictionary<int, Type>(types); }
        }
    }
}
