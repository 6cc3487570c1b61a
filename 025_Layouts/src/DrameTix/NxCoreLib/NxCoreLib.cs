/*
 * Declares a callback interface for status, trade and quote events, a hook that finds assemblies
 * the runtime cannot locate, and a set of fixed-layout structs for native interop.
 * RegisterResolver attaches OnAssemblyResolve to the current AppDomain. On each request that
 * handler takes a lock on a shared Hashtable and returns a cached result first. If there is none,
 * it returns an already loaded assembly with the same short name, or else it loads one from an
 * embedded resource whose name is derived from a hash of that short name, writing the bytes to a
 * temp file if loading them from memory fails. The structs use explicit byte offsets so that each
 * field sits where the native memory layout expects it, and several of them overlay different
 * views at offset 0.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography;
using System.Threading;

namespace DrameTix.NxCoreLib
{
    /// <summary>
    /// Implementations receive three kinds of events: a bare status timestamp, a trade with one
    /// price and size, and a quote with bid and ask sides.
    /// </summary>
    public interface IMessageReceiver
    {
        void OnStatus(DateTime datetime);

        /// <summary>
        /// A trade's size is unsigned, while both quote sizes below are signed ints, so converting
        /// between the two needs a cast.
        /// </summary>
        void OnTrade(string symbol, DateTime datetime, double price, uint size);

        void OnQuote(string symbol, DateTime datetime, double bidPrice, int bidSize, double askPrice, int askSize);
    }
}

namespace App.Bootstrap
{
    /// <summary>
    /// Both members have empty bodies, and NoInlining keeps each one as a distinct call that the
    /// JIT will not fold into its caller.
    /// </summary>
    internal class Bootstrapper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bootstrapper()
        {
        }
    }
}

namespace App.AssemblyLoading
{
    internal class AssemblyResolver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterResolver()
        {
            // The static flag keeps the handler from being attached a second time when this is
            // called again.
            bool flag = !registered;
            if (flag)
            {
                registered = true;
                AppDomain currentDomain = AppDomain.CurrentDomain;
                // The runtime raises AssemblyResolve only after normal probing fails, and it uses
                // whatever Assembly the handler returns, with null meaning not found.
                currentDomain.AssemblyResolve += OnAssemblyResolve;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Every lookup and insertion below runs under this lock on the shared cache. Passing
            // lockTaken by ref lets the finally block release the lock only if it was actually
            // acquired.
            Hashtable cache = loadedAssemblies;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(cache, ref lockTaken);
                string fullName = args.Name.Trim();
                object cached = loadedAssemblies[fullName];
                if (cached != null)
                {
                    return (Assembly)cached;
                }

                try
                {
                    // Short names are compared after upper-casing, so a request for "foo" is
                    // satisfied by a loaded "Foo" whatever its version. A match found here is
                    // returned without being cached, and any exception skips straight to the
                    // resource lookup.
                    string shortName = GetShortName(fullName);
                    Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                    foreach (Assembly assembly in assemblies)
                    {
                        if (assembly.GetName().Name.ToUpper() == shortName.ToUpper())
                        {
                            return assembly;
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    // This sets the process-wide RSACryptoServiceProvider flag before the resource
                    // name is hashed.
                    RSACryptoServiceProvider.UseMachineKeyStore = true;
                    string name = GetShortName(fullName);
                    // The short name is encoded as UTF-16 bytes, so names that differ only in case
                    // produce different hashes and different resource names.
                    byte[] nameBytes = Encoding.Unicode.GetBytes(name);
                    // The resource name is a stored prefix string followed by the Base64 text of
                    // the digest from ComputeHash. The same short name therefore always maps to
                    // the same resource name.
                    string resourceName = HiddenStrings.ResourceStrings.GetString(14) + Convert.ToBase64String(HiddenStrings.ResourceStrings.ComputeHash(nameBytes));
                    Stream manifestResourceStream = typeof(AssemblyResolver).Assembly.GetManifestResourceStream(resourceName);
                    // A null stream means no embedded resource exists for this name, and control
                    // falls through to return null.
                    if (manifestResourceStream != null)
                    {
                        try
                        {
                            BinaryReader binaryReader = new BinaryReader(manifestResourceStream);
                            // The whole stream is read into a buffer sized by its Length, and the
                            // reader is closed before the bytes are loaded.
                            binaryReader.BaseStream.Position = 0L;
                            byte[] rawAssembly = new byte[manifestResourceStream.Length];
                            binaryReader.Read(rawAssembly, 0, rawAssembly.Length);
                            binaryReader.Close();
                            bool loadFailed = false;
                            Assembly loaded = null;
                            try
                            {
                                // Loading from a byte array keeps nothing on disk. Only
                                // FileLoadException and BadImageFormatException trigger the file
                                // fallback; any other exception is swallowed by the surrounding
                                // catch and the handler returns null.
                                loaded = Assembly.Load(rawAssembly);
                            }
                            catch (FileLoadException)
                            {
                                loadFailed = true;
                            }
                            catch (BadImageFormatException)
                            {
                                loadFailed = true;
                            }
                            if (loadFailed)
                            {
                                // The fallback folder is named after the resource name inside the
                                // temp path, and the file name is the short name plus a stored
                                // suffix string. The same assembly is therefore always written to
                                // the same path.
                                string directory = Path.Combine(Path.GetTempPath(), resourceName);
                                string filePath = Path.Combine(directory, name + HiddenStrings.ResourceStrings.GetString(46));
                                // An existing file is reused as is and not rewritten, so later
                                // fallbacks for the same name skip the write.
                                if (!File.Exists(filePath))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                                    FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                                    fileStream.Write(rawAssembly, 0, rawAssembly.Length);
                                    fileStream.Close();
                                }
                                // LoadFile loads from the disk path.
                                loaded = Assembly.LoadFile(filePath);
                                // Hashtable.Add throws on a duplicate key. Because the cache check
                                // above runs under the same lock, any name already stored has
                                // returned before this point.
                                loadedAssemblies.Add(fullName, loaded);
                            }
                            else
                            {
                                loadedAssemblies.Add(fullName, loaded);
                            }
                            return loaded;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                // Returning null tells the runtime this handler could not supply the assembly.
                return null;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(cache);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetShortName(string name)
        {
            string text = name.Trim();
            int num = text.IndexOf(',');
            bool flag = num >= 0;
            if (flag)
            {
                text = text.Substring(0, num);
            }

            return text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AssemblyResolver()
        {
        }

        /// <summary>
        /// Maps the trimmed full name to the Assembly loaded from a resource. It is shared by every
        /// thread that resolves, and all access goes through the lock in OnAssemblyResolve.
        /// </summary>
        private static Hashtable loadedAssemblies = new Hashtable();

        private static bool registered = false;
    }
}

namespace Interop.HeaderLayouts
{
    /// <summary>
    /// A 52-byte record: an 8-byte Id, a 4-byte Flags, four single bytes at 12 to 15, then nine
    /// ints from offset 16 to 48 that end exactly at 52.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 52)]
    internal struct HeaderRecord
    {
        [FieldOffset(0)]
        public ulong Id;

        [FieldOffset(8)]
        public uint Flags;

        [FieldOffset(12)]
        public byte Mode;

        [FieldOffset(13)]
        public byte Level;

        [FieldOffset(14)]
        public byte Reserved1;

        [FieldOffset(15)]
        public byte Reserved2;

        [FieldOffset(16)]
        public int X;

        [FieldOffset(20)]
        public int Y;

        [FieldOffset(24)]
        public int Width;

        [FieldOffset(28)]
        public int Height;

        [FieldOffset(32)]
        public int Left;

        [FieldOffset(36)]
        public int Top;

        [FieldOffset(40)]
        public int Right;

        [FieldOffset(44)]
        public int Bottom;

        [FieldOffset(48)]
        public int Extra;
    }
}

namespace Interop.WindowCallbacks
{
    /// <summary>
    /// Receives two native pointers and returns an int. The [In] marks tell the marshaller that
    /// both are inputs only.
    /// </summary>
    internal delegate int SystemMessageHandler([In] nint pSys, [In] nint pMsg);
}

namespace Interop.UnionRecordA
{
    /// <summary>
    /// All six fields start at offset 0, so they are alternative views of the same 88 bytes, and
    /// writing through one changes what the others read.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 88)]
    internal struct UnionRecordA2
    {
        [FieldOffset(0)]
        public Layouts.Context84.ContextBlock Header;

        [FieldOffset(0)]
        public Interop.ProcessRecord.ProcessRecord2 Payload;

        [FieldOffset(0)]
        public Layouts.Buffer84.BufferDescriptor Detail;

        [FieldOffset(0)]
        public Layouts.Ref10.RefBlock Extension;

        [FieldOffset(0)]
        public Layouts.Frame14.FrameHeader Footer;

        [FieldOffset(0)]
        public Layouts.Hash20.HashDigest Trailer;
    }
}

namespace Interop.RecordB
{
    /// <summary>
    /// The private Reserved byte at 7 fills the gap so that Length starts 4-aligned at offset 8.
    /// The four flag bytes close the record at 24.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct RecordB2
    {
        [FieldOffset(0)]
        public int Code;

        [FieldOffset(4)]
        public byte Kind;

        [FieldOffset(5)]
        public byte Status;

        [FieldOffset(6)]
        public byte Option;

        [FieldOffset(7)]
        private byte Reserved;

        [FieldOffset(8)]
        public uint Length;

        [FieldOffset(12)]
        public int Offset;

        [FieldOffset(16)]
        public int Count;

        [FieldOffset(20)]
        public byte Flag1;

        [FieldOffset(21)]
        public byte Flag2;

        [FieldOffset(22)]
        public byte Flag3;

        [FieldOffset(23)]
        public byte Flag4;
    }
}

namespace Interop.PairRecord
{
    /// <summary>
    /// Two unsigned 32-bit values packed into 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct PairRecord2
    {
        [FieldOffset(0)]
        public uint First;

        [FieldOffset(4)]
        public uint Second;
    }
}

namespace Interop.SmallRecord
{
    /// <summary>
    /// No Size is given, so the runtime derives it from the last field, which ends after byte 10,
    /// together with field alignment.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct SmallRecord2
    {
        [FieldOffset(0)]
        public int Left;

        [FieldOffset(4)]
        public int Right;

        [FieldOffset(8)]
        public ushort Index;

        [FieldOffset(10)]
        public sbyte Delta;
    }
}

namespace Interop.SurfaceRecord
{
    /// <summary>
    /// The pointer fields sit at 0 and 8, leaving 8 bytes for each. Bounds takes 16 bytes from 16
    /// to 32, Region takes 32 to 48, and the trailing fields fill 48 to 56.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 56)]
    internal struct SurfaceRecord
    {
        [FieldOffset(0)]
        public unsafe Layouts.Node.NodeInfo* Node;

        [FieldOffset(8)]
        public unsafe Interop.HandleRecord.HandleRecord2* Buffer;

        [FieldOffset(16)]
        public Interop.RectRecord.RectRecord2 Bounds;

        [FieldOffset(32)]
        public NativeHeaderRecords.HeaderRecord Region;

        [FieldOffset(48)]
        public ushort Width;

        [FieldOffset(50)]
        public ushort Height;

        [FieldOffset(52)]
        public byte Depth;

        [FieldOffset(53)]
        private byte Reserved;

        [FieldOffset(54)]
        public ushort Mode;
    }
}

namespace Interop.MatrixRecord
{
    /// <summary>
    /// Eight ints fill bytes 0 to 31, four channel bytes fill 32 to 35, and the private Reserved
    /// uint pads the record to 40.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal struct MatrixRecord2
    {
        [FieldOffset(0)]
        public int M11;

        [FieldOffset(4)]
        public int M12;

        [FieldOffset(8)]
        public int M13;

        [FieldOffset(12)]
        public int M14;

        [FieldOffset(16)]
        public int M21;

        [FieldOffset(20)]
        public int M22;

        [FieldOffset(24)]
        public int M23;

        [FieldOffset(28)]
        public int M24;

        [FieldOffset(32)]
        public byte Red;

        [FieldOffset(33)]
        public byte Green;

        [FieldOffset(34)]
        public byte Blue;

        [FieldOffset(35)]
        public byte Alpha;

        [FieldOffset(36)]
        private uint Reserved;
    }
}

namespace Interop.ColorRecord
{
    /// <summary>
    /// Four ints, a ushort Count at 16 and a Flag at 18. Byte 19 has no field and is padding up to
    /// the declared 20.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 20)]
    internal struct QuoteEntry
    {
        [FieldOffset(0)]
        public int Value1;

        [FieldOffset(4)]
        public int Value2;

        [FieldOffset(8)]
        public int Value3;

        [FieldOffset(12)]
        public int Value4;

        [FieldOffset(16)]
        public ushort Count;

        [FieldOffset(18)]
        public byte Flag;
    }
}

namespace Interop.RectRecord
{
    /// <summary>
    /// This 16-byte record is embedded in SurfaceRecord, LargeRecord2, WideRecord2 and
    /// HandleRecord2, and the offset of the next field in each assumes exactly 16 bytes. Changing
    /// its size would shift those layouts.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    internal struct RectRecord2
    {
        [FieldOffset(0)]
        public uint Flags;

        [FieldOffset(4)]
        public ushort Type;

        [FieldOffset(6)]
        public byte Mode;

        [FieldOffset(7)]
        public byte Level;

        [FieldOffset(8)]
        public byte Red;

        [FieldOffset(9)]
        public byte Green;

        [FieldOffset(10)]
        public ushort Depth;

        [FieldOffset(12)]
        public uint Extra;
    }
}

namespace Interop.StatRecord
{
    /// <summary>
    /// Four ints, a ushort sample count at 16 and a Valid byte at 18, inside a declared 20 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 20)]
    internal struct StatRecord2
    {
        [FieldOffset(0)]
        public int Min;

        [FieldOffset(4)]
        public int Max;

        [FieldOffset(8)]
        public int Mean;

        [FieldOffset(12)]
        public int Deviation;

        [FieldOffset(16)]
        public ushort Samples;

        [FieldOffset(18)]
        public byte Valid;
    }
}

namespace Interop.SignedRecord
{
    /// <summary>
    /// Has the same shape as SmallRecord2, with two ints, a ushort at 8 and a signed byte at 10,
    /// and likewise leaves its size to the runtime.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct SignedRecord2
    {
        [FieldOffset(0)]
        public int Low;

        [FieldOffset(4)]
        public int High;

        [FieldOffset(8)]
        public ushort Code;

        [FieldOffset(10)]
        public sbyte Sign;
    }
}

namespace Interop.LargeRecord
{
    /// <summary>
    /// Only the first byte of the 260-byte region starting at offset 0 has a named field. The rest
    /// is reached only through raw memory, and named fields resume at 260.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 304)]
    internal struct LargeRecord2
    {
        [FieldOffset(0)]
        public sbyte Tag;

        [FieldOffset(260)]
        public int Count;

        [FieldOffset(264)]
        public int Index;

        [FieldOffset(268)]
        public uint Size;

        [FieldOffset(272)]
        public ulong Address;

        [FieldOffset(280)]
        public Interop.RectRecord.RectRecord2 Bounds;

        [FieldOffset(296)]
        public sbyte Trailer;
    }
}

namespace Interop.PointerRecord
{
    /// <summary>
    /// Two pointers occupy 0 to 15, eight flag bytes occupy 16 to 23, and Details starts at 24
    /// within the declared 40 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal struct PointerRecord2
    {
        [FieldOffset(0)]
        public unsafe sbyte* NamePointer;

        [FieldOffset(8)]
        public unsafe sbyte* ValuePointer;

        [FieldOffset(16)]
        public byte Flag1;

        [FieldOffset(17)]
        public byte Flag2;

        [FieldOffset(18)]
        public byte Flag3;

        [FieldOffset(19)]
        public byte Flag4;

        [FieldOffset(20)]
        public byte Flag5;

        [FieldOffset(21)]
        public byte Flag6;

        [FieldOffset(22)]
        public byte Flag7;

        [FieldOffset(23)]
        public byte Flag8;

        [FieldOffset(24)]
        public Layouts.Union16.ValueUnion Details;
    }
}

namespace Interop.UnionRecordB
{
    /// <summary>
    /// Like UnionRecordA2, this overlays six different record types at offset 0 over 88 bytes, so
    /// only one view is meaningful at a time.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 88)]
    internal struct UnionRecordB2
    {
        [FieldOffset(0)]
        public NativeQuoteRecords.QuoteSnapshot Header;

        [FieldOffset(0)]
        public Layouts.Entry52.EntryBlock Payload;

        [FieldOffset(0)]
        public NativeOrderRecords.OrderRecord Detail;

        [FieldOffset(0)]
        public Layouts.Link18.LinkHeader Extension;

        [FieldOffset(0)]
        public Layouts.Packet26.PacketHeader Footer;

        [FieldOffset(0)]
        public NativeSmallRecords.SmallRecord2 Trailer;
    }
}

namespace Interop.WideRecord
{
    /// <summary>
    /// Bytes 52 to 55 after Flags have no field, so the first pointer starts 8-aligned at 56. Six
    /// 8-byte pointer slots then run from 56 to 104, the declared size.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 104)]
    internal struct WideRecord2
    {
        [FieldOffset(0)]
        public int Version;

        [FieldOffset(4)]
        public int Revision;

        [FieldOffset(8)]
        public Interop.RectRecord.RectRecord2 Bounds;

        [FieldOffset(24)]
        public NativeHeaderRecords.HeaderRecord Region;

        [FieldOffset(40)]
        public int Left;

        [FieldOffset(44)]
        public int Top;

        [FieldOffset(48)]
        public int Flags;

        [FieldOffset(56)]
        public unsafe sbyte* NameBuffer;

        [FieldOffset(64)]
        public unsafe sbyte* ValueBuffer;

        [FieldOffset(72)]
        public unsafe void* Handle;

        [FieldOffset(80)]
        public unsafe void* Context;

        [FieldOffset(88)]
        public unsafe sbyte* TextBuffer;

        [FieldOffset(96)]
        public unsafe NativeTradeRecords.TradeRecord* Trade;
    }
}

namespace Interop.HugeRecord
{
    /// <summary>
    /// Shares LargeRecord2's prefix up to Address at 272. EventRecord2 then fills 280 to 296,
    /// Details starts at 296, and two flags plus a ushort Code end the record at 316.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 316)]
    internal struct HugeRecord2
    {
        [FieldOffset(0)]
        public sbyte Tag;

        [FieldOffset(260)]
        public int Count;

        [FieldOffset(264)]
        public int Index;

        [FieldOffset(268)]
        public uint Size;

        [FieldOffset(272)]
        public ulong Address;

        [FieldOffset(280)]
        public Interop.EventRecord.EventRecord2 Bounds;

        [FieldOffset(296)]
        public Layouts.Meta16.MetaBlock Details;

        [FieldOffset(312)]
        public byte Flag1;

        [FieldOffset(313)]
        public byte Flag2;

        [FieldOffset(314)]
        public ushort Code;
    }
}

namespace Interop.ContextRecordB
{
    /// <summary>
    /// Four edge ints, a pointer at 16, and two flag bytes at 24 and 25, inside 32 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    internal struct ContextRecordB2
    {
        [FieldOffset(0)]
        public int Left;

        [FieldOffset(4)]
        public int Top;

        [FieldOffset(8)]
        public int Right;

        [FieldOffset(12)]
        public int Bottom;

        [FieldOffset(16)]
        public unsafe Layouts.Node.NodeInfo* Handle;

        [FieldOffset(24)]
        public byte Flag1;

        [FieldOffset(25)]
        public byte Flag2;
    }
}

namespace Interop.WindowCallbacksB
{
    /// <summary>
    /// Unlike SystemMessageHandler, the first pointer here has no [In] mark.
    /// </summary>
    internal delegate int ParamCallbackHandler(nint pYourParam, [In] nint pNcDF);
}

namespace Interop.HandleRecord
{
    /// <summary>
    /// Four pointer slots fill 0 to 31, followed by size, position and four flag bytes. The
    /// embedded 16-byte Bounds at 48 fills the record exactly to 64.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 64)]
    internal struct HandleRecord2
    {
        [FieldOffset(0)]
        public unsafe NativeFlagRecords.FlagRecord* Owner;

        [FieldOffset(8)]
        public unsafe Layouts.Node.NodeInfo* Parent;

        [FieldOffset(16)]
        public unsafe Layouts.Node.NodeInfo* Next;

        [FieldOffset(24)]
        public unsafe Layouts.Node.NodeInfo* Previous;

        [FieldOffset(32)]
        public ushort Width;

        [FieldOffset(34)]
        public ushort Height;

        [FieldOffset(36)]
        public int X;

        [FieldOffset(40)]
        public int Y;

        [FieldOffset(44)]
        public byte Flag1;

        [FieldOffset(45)]
        public byte Flag2;

        [FieldOffset(46)]
        public byte Flag3;

        [FieldOffset(47)]
        public byte Flag4;

        [FieldOffset(48)]
        public Interop.RectRecord.RectRecord2 Bounds;
    }
}

namespace Interop.EventRecord
{
    /// <summary>
    /// A 16-byte event header. HugeRecord2 embeds it at 280 and expects Details at 296, which
    /// relies on this size.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    internal struct EventRecord2
    {
        [FieldOffset(0)]
        public uint Timestamp;

        [FieldOffset(4)]
        public ushort Source;

        [FieldOffset(6)]
        public byte Kind;

        [FieldOffset(7)]
        public byte Severity;

        [FieldOffset(8)]
        public byte Category;

        [FieldOffset(9)]
        public byte Priority;

        [FieldOffset(10)]
        public ushort Code;

        [FieldOffset(12)]
        public uint Data;
    }
}

namespace Interop.ProcessRecord
{
    /// <summary>
    /// Name owns the first 40 bytes. Module starts at 40, and the two flags at 44 and 45 close the
    /// record within 48 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 48)]
    internal struct ProcessRecord2
    {
        [FieldOffset(0)]
        public NativeDefinitionRecords.DefinitionRecord Name;

        [FieldOffset(40)]
        public unsafe Interop.SignedRecord.SignedRecord2* Module;

        [FieldOffset(44)]
        public byte Flag1;

        [FieldOffset(45)]
        public byte Flag2;
    }
}

namespace Interop.PairRecordB
{
    /// <summary>
    /// Flag sits at 4, and bytes 5 to 7 have no field but are kept by the declared size of 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct PairRecordB2
    {
        [FieldOffset(0)]
        public int Id;

        [FieldOffset(4)]
        public byte Flag;
    }
}
