/*
 * Turns data objects into the byte records of a block's payload and back, and computes the CRC-32
 * that guards each block. Write and Read must keep the same field order for each type: the shared
 * time and provider id come first, then the type's own fields. Read decodes those fields using the
 * Type that DataFile maps from the record's id byte. Crc32 builds its lookup table on first use
 * and can be chained over several byte ranges.
 */
using System;
using System.IO;

using DrameTix.Data;

namespace DrameTix.File
{
    /// <summary>
    /// Writes and reads the fields of each data-object type the store holds. Every record starts
    /// with the object's time and provider; the rest is the type's own fields.
    /// </summary>
    internal static class DataObjectFormat
    {
        /// <summary>
        /// The types a new file registers in its types.xml, with their ids.
        /// </summary>
        public static readonly Type[] Types = new Type[] { typeof(Trade), typeof(Quote), typeof(Bar), typeof(Daily), typeof(MarketDepth) };

        /// <summary>
        /// Daily objects are Bars, so they take the Bar branch; only the type id that DataFile
        /// writes before the record tells them apart.
        /// </summary>
        public static void Write(BinaryWriter writer, IDataObject obj)
        {
            writer.Write(obj.DateTime.ToBinary());
            writer.Write(obj.ProviderId);
            if (obj is Trade)
            {
                Trade trade = (Trade)obj;
                writer.Write(trade.Price);
                writer.Write(trade.Size);
            }
            else if (obj is Quote)
            {
                Quote quote = (Quote)obj;
                writer.Write(quote.Bid);
                writer.Write(quote.BidSize);
                writer.Write(quote.Ask);
                writer.Write(quote.AskSize);
            }
            else if (obj is Bar)
            {
                Bar bar = (Bar)obj;
                // This field order is the one Read uses; changing one without the other breaks
                // every stored block.
                writer.Write((byte)bar.BarType);
                writer.Write(bar.Size);
                writer.Write(bar.EndTime.ToBinary());
                writer.Write(bar.Open);
                writer.Write(bar.High);
                writer.Write(bar.Low);
                writer.Write(bar.Close);
                writer.Write(bar.Volume);
                writer.Write(bar.OpenInt);
                writer.Write(bar.IsComplete);
            }
            else if (obj is MarketDepth)
            {
                MarketDepth depth = (MarketDepth)obj;
                // A null market maker is stored as an empty string and reads back as empty.
                writer.Write(depth.MarketMaker ?? "");
                writer.Write(depth.Position);
                writer.Write((byte)depth.Operation);
                writer.Write((byte)depth.Side);
                writer.Write(depth.Price);
                writer.Write(depth.Size);
            }
            else
                throw new ArgumentException("The data file cannot store objects of type " + obj.GetType());
        }

        /// <summary>
        /// type comes from the record's id byte; null or any type not handled here throws
        /// InvalidDataException.
        /// </summary>
        public static IDataObject Read(BinaryReader reader, Type type)
        {
            DateTime dateTime = DateTime.FromBinary(reader.ReadInt64());
            byte providerId = reader.ReadByte();
            IDataObject obj;
            if (type == typeof(Trade))
                obj = new Trade(dateTime, reader.ReadDouble(), reader.ReadInt32());
            else if (type == typeof(Quote))
                obj = new Quote(dateTime, reader.ReadDouble(), reader.ReadInt32(), reader.ReadDouble(), reader.ReadInt32());
            else if (type == typeof(Bar) || type == typeof(Daily))
            {
                // Daily and Bar share one layout; only the object created differs.
                Bar bar = type == typeof(Daily) ? new Daily() : new Bar();
                // The leading time that Write stored is read back as the bar's begin time.
                bar.BeginTime = dateTime;
                bar.BarType = (BarType)reader.ReadByte();
                bar.Size = reader.ReadInt64();
                bar.EndTime = DateTime.FromBinary(reader.ReadInt64());
                bar.Open = reader.ReadDouble();
                bar.High = reader.ReadDouble();
                bar.Low = reader.ReadDouble();
                bar.Close = reader.ReadDouble();
                bar.Volume = reader.ReadInt64();
                bar.OpenInt = reader.ReadInt64();
                bar.IsComplete = reader.ReadBoolean();
                obj = bar;
            }
            else if (type == typeof(MarketDepth))
            {
                string marketMaker = reader.ReadString();
                int position = reader.ReadInt32();
                MDOperation operation = (MDOperation)reader.ReadByte();
                MDSide side = (MDSide)reader.ReadByte();
                obj = new MarketDepth(dateTime, marketMaker, position, operation, side, reader.ReadDouble(), reader.ReadInt32());
            }
            else
                throw new InvalidDataException("The data file cannot read objects of type " + (type == null ? "(unknown)" : type.ToString()));
            // Set after construction because none of the constructors used here take it.
            obj.ProviderId = providerId;
            return obj;
        }

        private static uint[] crcTable;

        /// <summary>
        /// The CRC-32 of the bytes, used to tell a damaged block from a sound one. Passing the CRC
        /// of earlier bytes continues it over these.
        /// </summary>
        public static uint Crc32(byte[] bytes, int offset, int count, uint crc)
        {
            // Built on first call: entry n is byte n run through eight shifts with the standard
            // reflected CRC-32 polynomial.
            if (crcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                crcTable = table;
            }
            // The inversions before and after cancel across calls, so passing the CRC of bytes a
            // while hashing bytes b gives the CRC of a followed by b; a start value of 0 begins a
            // fresh CRC.
            crc ^= 0xFFFFFFFF;
            // Covers count bytes from offset; a count of 0 returns the incoming crc unchanged.
            for (int i = offset; i < offset + count; i++)
                crc = crcTable[(crc ^ bytes[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFF;
        }
    }
}
