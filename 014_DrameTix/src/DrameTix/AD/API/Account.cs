/*
 * Holds one account's values (its treaty number, full name, last update time and three margin
 * amounts) as plain read/write properties, with no checks, conversions or derived values between
 * them.
 */
namespace DrameTix.AD.API {
    internal class Account {
        /// <summary>
        /// Starts at 0 until a value is assigned.
        /// </summary>
        private int treatyNumber;
        private string fullName;
        /// <summary>
        /// Stays DateTime.MinValue until set, since DateTime defaults to it.
        /// </summary>
        private System.DateTime lastUpdate;
        /// <summary>
        /// The three margins are independent doubles that each start at 0; nothing here compares
        /// them or keeps them in any order.
        /// </summary>
        private double startMargin;
        private double msgMargin;
        private double minMargin;

        /// <summary>
        /// ReadOnly(true) from System.ComponentModel makes designers and property grids show the
        /// property as read-only, but code can still assign it through the public setter.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public int treaty {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return treatyNumber; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { treatyNumber=value; }
        }

        [System.ComponentModel.ReadOnly(true)]
        public string full_name {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return fullName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { fullName=value; }
        }

        [System.ComponentModel.ReadOnly(true)]
        public System.DateTime i_last_update {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return lastUpdate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { lastUpdate=value; }
        }

        [System.ComponentModel.ReadOnly(true)]
        public double start_margin {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return startMargin; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { startMargin=value; }
        }

        [System.ComponentModel.ReadOnly(true)]
        public double msg_margin {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return msgMargin; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { msgMargin=value; }
        }

        [System.ComponentModel.ReadOnly(true)]
        public double min_margin {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return minMargin; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { minMargin=value; }
        }
    }
}
