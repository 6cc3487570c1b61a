/*
 * Event arguments carrying one boolean that is fixed at construction and read-only to handlers.
 */
namespace FlagEvents;

using System;
using System.Runtime.CompilerServices;

internal class FlagEventArgs : EventArgs
{
    private bool flag;

    public FlagEventArgs(bool flag)
    {
        this.Flag = flag;
    }

    public bool Flag
    {
        get
        {
            return this.flag;
        }
        private set
        {
            this.flag = value;
        }
    }
}
