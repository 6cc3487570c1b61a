/*
 * Holds one record of flat values, each private field exposed through a public snake_case property
 * with an unchecked getter and setter. Every property is marked ReadOnly(true), so designer-style
 * views show it without allowing edits, while code can still assign it.
 */
using System;
using System.ComponentModel;

namespace DrameTix.AD.API
{
    /// <summary>
    /// Internal and without a constructor, so a new instance starts with null strings, zero numbers
    /// and DateTime.MinValue until a caller sets each property.
    /// </summary>
    internal class SubAccount
    {
        private string accCode;

        private string nickName;

        private int treatyNo;

        /// <summary>
        /// toyValue and allowDebet are kept as raw strings; nothing here interprets them, so any
        /// meaning lies with the code that reads them.
        /// </summary>
        private string toyValue;

        private string allowDebet;

        private DateTime iLastUpdate;

        /// <summary>
        /// The four limit and margin doubles have no range or order check, so nothing stops
        /// min_margin from exceeding start_margin or a limit from being negative; an unset one
        /// reads as 0.
        /// </summary>
        private double unsecuredLimit;

        private double startMargin;

        private double msgMargin;

        private double minMargin;

        [ReadOnly(true)]
        public string acc_code
        {
            get
            {
                return this.accCode;
            }
            set
            {
                this.accCode = value;
            }
        }

        [ReadOnly(true)]
        public string nick_name
        {
            get
            {
                return this.nickName;
            }
            set
            {
                this.nickName = value;
            }
        }

        /// <summary>
        /// The public name treaty differs from the field treatyNo, and views and by-name lookups
        /// see only the property name.
        /// </summary>
        [ReadOnly(true)]
        public int treaty
        {
            get
            {
                return this.treatyNo;
            }
            set
            {
                this.treatyNo = value;
            }
        }

        [ReadOnly(true)]
        public string toy
        {
            get
            {
                return this.toyValue;
            }
            set
            {
                this.toyValue = value;
            }
        }

        [ReadOnly(true)]
        public string allow_debet
        {
            get
            {
                return this.allowDebet;
            }
            set
            {
                this.allowDebet = value;
            }
        }

        [ReadOnly(true)]
        public DateTime i_last_update
        {
            get
            {
                return this.iLastUpdate;
            }
            set
            {
                this.iLastUpdate = value;
            }
        }

        [ReadOnly(true)]
        public double unsecured_limit
        {
            get
            {
                return this.unsecuredLimit;
            }
            set
            {
                this.unsecuredLimit = value;
            }
        }

        [ReadOnly(true)]
        public double start_margin
        {
            get
            {
                return this.startMargin;
            }
            set
            {
                this.startMargin = value;
            }
        }

        [ReadOnly(true)]
        public double msg_margin
        {
            get
            {
                return this.msgMargin;
            }
            set
            {
                this.msgMargin = value;
            }
        }

        [ReadOnly(true)]
        public double min_margin
        {
            get
            {
                return this.minMargin;
            }
            set
            {
                this.minMargin = value;
            }
        }
    }
}
