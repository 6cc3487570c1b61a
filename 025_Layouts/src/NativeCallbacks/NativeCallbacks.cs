/*
 * Defines the int-returning delegate that the native library calls back with two native pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeCallbacks;

internal delegate int MessageCallback([In] nint pSys, [In] nint pMsg);
