/*
 * Holds one bar definition, a type, a size and an enabled flag, that BarFactory reads on every
 * tick; the parameterless constructor gives an enabled 60-second time bar. CompareTo orders items
 * by size alone.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using DrameTix;
using DrameTix.Data;

namespace DrameTix.Providers
{
    public class BarFactoryItem : IComparable
    {
        private BarType barType;

        private long barSize;

        private bool enabled;

        [DefaultValue(BarType.Time)]
        public BarType BarType
        {
            get
            {
                return this.barType;
            }
            set
            {
                this.barType = value;
            }
        }

        /// <summary>
        /// BarFactory reads the size as seconds for Time bars, ticks for Tick bars, total volume
        /// for Volume bars and units of 0.0001 of price for Range bars.
        /// </summary>
        [DefaultValue(60L)]
        public long BarSize
        {
            get
            {
                return this.barSize;
            }
            set
            {
                this.barSize = value;
            }
        }

        [DefaultValue(true)]
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }

        public BarFactoryItem(BarType barType, long barSize, bool enabled)
        {
            this.barType = barType;
            this.barSize = barSize;
            this.enabled = enabled;
        }

        public BarFactoryItem(): this(BarType.Time, 60L, true)
        {
        }

        /// <summary>
        /// Compares only barSize and ignores the bar type, so items of different types with equal
        /// sizes compare as 0; a null or non-item argument also returns 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            BarFactoryItem barFactoryItem = obj as BarFactoryItem;
            if (barFactoryItem != null)
            {
                if (this.barSize > barFactoryItem.barSize)
                {
                    return 1;
                }
                if (this.barSize < barFactoryItem.barSize)
                {
                    return -1;
                }
            }
            return 0;
        }

        public override string ToString()
        {
            return string.Format(Resource.BarFactory010, this.barType, this.barSize, this.enabled);
        }
    }
}
