/*
 * Wraps the native ADAPI library for certificate loading, context handling, signing, encoding and
 * decoding. It converts between .NET strings and the byte arrays the library works on. Every text
 * conversion goes through one shared Encoding set in the static constructor, so outgoing and
 * returned text use the same code page. Native calls that allocate a result report its length; the
 * wrapper copies that many bytes into a managed array and then releases the native buffer with
 * FreeMemory. A context id comes from a certificate handle returned by LoadCertificateHandle and
 * is then passed to MakeSignatureText.
 */
namespace Native.Adapi
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;
    using Responses;
    using NativeErrors;

    internal static class AdapiNative
    {
        /// <summary>
        /// Set once in the static constructor and used by every string conversion in this class.
        /// </summary>
        private static Encoding encoding;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static AdapiNative()
        {
            // The code page is chosen by number, and Encoding.Default is kept if no encoding
            // object comes back.
            encoding = Encoding.GetEncoding(0x4e3);
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }
        }

        [DllImport("ADAPI.dll", EntryPoint="FreeMemory")]
        private static extern bool NativeFreeMemory(IntPtr p1);
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] CopyBytes(IntPtr p, uint len)
        {
            // len comes from the native call, and the full length is copied from p, so the native
            // side must have written at least that many bytes.
            byte[] buffer = new byte[len];
            Marshal.Copy(p, buffer, 0, buffer.Length);
            return buffer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EncodeText(byte[] key, byte[] p7596, string content)
        {
            IntPtr ptr;
            uint num = 0;
            byte[] bytes = encoding.GetBytes(content);
            // num carries the output length back from the native side; on failure nothing is
            // copied or freed and an empty string is returned.
            if (NativeEncode(key, (uint) key.Length, p7596, bytes, (uint) bytes.Length, out ptr, ref num))
            {
                byte[] buffer2 = CopyBytes(ptr, num);
                // Freed right after copying, so ptr must not be used past this point.
                NativeFreeMemory(ptr);
                return encoding.GetString(buffer2);
            }
            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ReleaseContext(uint p)
        {
            // Releases a context id obtained from ReadContextId.
            NativeUnloadContext(p);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] StringToBytes(string content)
        {
            return encoding.GetBytes(content);
        }

        [DllImport("ADAPI.dll", EntryPoint="UnloadContext")]
        private static extern bool NativeUnloadContext(uint p1);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ByteSegment DecodeData(byte[] k, byte[] ek, byte[] data)
        {
            IntPtr ptr;
            uint num = 0;
            uint num2 = 0;
            // num receives the length of the decoded buffer and num2 a second count that becomes
            // the ByteSegment's integer argument; both start at zero.
            if (NativeDecode(k, (uint) k.Length, ek, data, (uint) data.Length, out ptr, ref num, ref num2))
            {
                // A successful call that still returns a null pointer is handled like a failure.
                if (ptr != IntPtr.Zero)
                {
                    byte[] buffer = CopyBytes(ptr, num);
                    NativeFreeMemory(ptr);
                    return new ByteSegment(buffer, (int) num2);
                }
                // Both failure paths give a segment with a null array and zero, so callers must
                // check the array before reading it.
                return new ByteSegment(null, 0);
            }
            return new ByteSegment(null, 0);
        }

        [DllImport("ADAPI.dll", EntryPoint="GetConnectionType")]
        private static extern bool NativeGetConnectionType(byte[] p1, ref uint p2);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadProtocolVersion()
        {
            // Offers 32 bytes; bufferLength goes in as the capacity and comes back as the count
            // actually written, which bounds the decoded string.
            byte[] buffer = new byte[0x20];
            uint bufferLength = (uint) buffer.Length;
            if (NativeGetProtocolVersion(buffer, ref bufferLength))
            {
                return encoding.GetString(buffer, 0, (int) bufferLength);
            }
            // Unlike the encode and sign wrappers, a failure here throws NativeException instead
            // of returning an empty string.
            throw new NativeException(ResourceStrings.StringTable.GetResource(0x1264));
        }

        [DllImport("ADAPI.dll", EntryPoint="LoadContext")]
        private static extern bool NativeLoadContext(IntPtr p1, out uint p2);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint ReadContextId(IntPtr hCert)
        {
            uint num;
            if (!NativeLoadContext(hCert, out num))
            {
                // Zero signals that no context could be loaded, so callers must treat 0 as invalid
                // and not as a real id.
                num = 0;
            }
            return num;
        }

        [DllImport("ADAPI.dll", EntryPoint="MakeSignature")]
        private static extern bool NativeMakeSignature(uint p1, IntPtr p2, byte[] p3, uint p4, out IntPtr p5, out uint p6);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MakeSignatureText(uint context, IntPtr pHashingFunction, string hash)
        {
            IntPtr ptr;
            uint num;
            byte[] bytes = encoding.GetBytes(hash);
            // num is the length of the signature bytes the library allocated; they are decoded as
            // text in the shared encoding.
            if (NativeMakeSignature(context, pHashingFunction, bytes, (uint) bytes.Length, out ptr, out num))
            {
                byte[] buffer2 = CopyBytes(ptr, num);
                NativeFreeMemory(ptr);
                return encoding.GetString(buffer2);
            }
            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadConnectionType()
        {
            byte[] buffer = new byte[0x20];
            uint bufferLength = (uint) buffer.Length;
            // Uses the same 32-byte buffer as ReadProtocolVersion, with its own failure message.
            if (NativeGetConnectionType(buffer, ref bufferLength))
            {
                return encoding.GetString(buffer, 0, (int) bufferLength);
            }
            throw new NativeException(ResourceStrings.StringTable.GetResource(0x128c));
        }

        [DllImport("ADAPI.dll", EntryPoint="Encode")]
        private static extern bool NativeEncode(byte[] p1, uint p2, byte[] p3, byte[] p4, uint p5, out IntPtr p6, ref uint p7);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BytesToStringRange(byte[] data, int count)
        {
            // count must not exceed data.Length or GetString throws; BytesToString passes the full
            // length.
            return encoding.GetString(data, 0, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BytesToString(byte[] data)
        {
            return BytesToStringRange(data, data.Length);
        }

        [DllImport("ADAPI.dll", EntryPoint="GetProtocolVersion")]
        private static extern bool NativeGetProtocolVersion(byte[] p1, ref uint p2);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IntPtr LoadCertificateHandle(string path)
        {
            byte[] bytes = encoding.GetBytes(path);
            IntPtr ptr;
            if (!NativeLoadCertificate(bytes, (uint) bytes.Length, out ptr))
            {
                // Failure is reported as IntPtr.Zero instead of an exception, so callers must
                // check for it before passing the handle to ReadContextId or
                // UnloadCertificateHandle.
                ptr = IntPtr.Zero;
            }
            return ptr;
        }

        [DllImport("ADAPI.dll", EntryPoint="LoadCertificate")]
        private static extern bool NativeLoadCertificate(byte[] p1, uint p2, out IntPtr p3);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UnloadCertificateHandle(IntPtr pCert)
        {
            NativeUnloadCertificate(pCert);
        }

        [DllImport("ADAPI.dll", EntryPoint="Decode")]
        private static extern bool NativeDecode(byte[] p1, uint p2, byte[] p3, byte[] p4, uint p5, out IntPtr p6, ref uint p7, ref uint p8);
        [DllImport("ADAPI.dll", EntryPoint="UnloadCertificate")]
        private static extern bool NativeUnloadCertificate(IntPtr p1);
    }
}
