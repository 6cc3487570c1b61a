/*
 * Delegate with the same shape as CompareCallback: two raw pointers in, an int out.
 */
using System;
using System.Runtime.InteropServices;

namespace Callbacks.Filter;

internal delegate int FilterCallback(IntPtr pYourParam, [In] IntPtr pNcTF);
