using System;

namespace DrameTix.AD {
  /// <summary>
  /// The kinds of message the provider logs; one per reply mode.
  /// </summary>
  [Flags]
  public enum LogCategory {
    Null = 0,
    System = 1,
    MarketInfo = 2,
    MarketData = 4,
    Execution = 8
  }
}
