/*
 * Wraps a command event for event handlers, fixed once at construction.
 */
using System;

namespace DrameTix.QC
{
  public class CommandEventArgs : EventArgs
  {
    public Data.CommandEvent Command { get; private set; }

    public CommandEventArgs(Data.CommandEvent command)
    {
      this.Command = command;
    }
  }
}
