/*
 * Delegate taking two raw pointers, the second marked [In], and returning an int.
 */
using System;
using System.Runtime.InteropServices;

namespace Callbacks.Compare;

internal delegate int CompareCallback(IntPtr pYourParam, [In] IntPtr pNcTF);
