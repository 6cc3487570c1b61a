/*
 * Delegate taking two raw pointers, the second marked [In], and returning an int.
 */
using System;
using System.Runtime.InteropServices;

namespace Callbacks.Visit;

internal delegate int VisitCallback(IntPtr pYourParam, [In] IntPtr pNcDF);
