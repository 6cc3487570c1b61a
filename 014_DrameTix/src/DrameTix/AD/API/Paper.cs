/*
 * Holds one record of flat values, each private field exposed through a public snake_case property
 * with a plain getter and setter and no checks, so any code holding the object can overwrite any
 * value. Every data property carries ReadOnly(true), which only stops editing in designer-style
 * views such as a PropertyGrid and does not block assignment from code. The one computed member,
 * IsExpired, reads the expired string and compares it with a marker value, and Browsable(false)
 * hides it from such views. No method enforces ranges, an order of calls or consistency between
 * fields.
 */
using System;
using System.ComponentModel;

namespace DrameTix.AD.API
{
    /// <summary>
    /// Internal, so only code in the same assembly can create or read these records. It has no
    /// constructor, so a new instance starts with every field at its default until a caller assigns
    /// it.
    /// </summary>
    internal class Paper
    {
        /// <summary>
        /// Fields are set only through the matching properties below, and nothing in the class
        /// validates them, so a zero or negative number is kept as given.
        /// </summary>
        private int paperNo;

        private string pCode;

        private string placeCode;

        private string tsPCode;

        private string boardCode;

        private int lotSize;

        private int decimalCount;

        /// <summary>
        /// The double fields use binary floating point, so a value such as a price step may not be
        /// stored exactly and sums built from it can drift by tiny amounts; compare such values
        /// with a tolerance rather than with ==.
        /// </summary>
        private double nkdValue;

        private double cupSize;

        /// <summary>
        /// A DateTime field that is never assigned stays at DateTime.MinValue, so a caller cannot
        /// tell an unset date from a real one without checking for that value; the same holds for
        /// matDate, iLastUpdate and createDate.
        /// </summary>
        private DateTime cupDate;

        private int cupPeriod;

        private double nominalValue;

        private DateTime matDate;

        /// <summary>
        /// allowPawn, expiredFlag and allowShort hold flags as strings rather than bool; of these,
        /// only expiredFlag is interpreted in this class, through IsExpired, and the others pass
        /// through unchanged.
        /// </summary>
        private string allowPawn;

        private double sumLimit;

        private DateTime iLastUpdate;

        private string expiredFlag;

        private string allowShort;

        private string firmCode;

        private double mkShort;

        private double mkLong;

        private double mkShortMin;

        private double mkLongMin;

        private double mkShortRepo;

        private double mkLongRepo;

        private double priceStep;

        private DateTime createDate;

        private int basePaperNo;

        /// <summary>
        /// Stored as an int, not a bool, so any integer a caller sets is kept; the class gives no
        /// meaning to particular values.
        /// </summary>
        private int justInserted;

        private double goBuy;

        private double goSell;

        private double goCovered;

        private double goUncovered;

        private double priceStepCost;

        /// <summary>
        /// ReadOnly(true) makes the property read-only only in PropertyGrid-style views, while the
        /// public setter still works from code, which is how the record gets filled. The same
        /// attribute and pattern repeat on every data property below, and removing it would make
        /// the value editable in such a view.
        /// </summary>
        [ReadOnly(true)]
        public int paper_no
        {
            get
            {
                return this.paperNo;
            }
            set
            {
                this.paperNo = value;
            }
        }

        [ReadOnly(true)]
        public string p_code
        {
            get
            {
                return this.pCode;
            }
            set
            {
                this.pCode = value;
            }
        }

        [ReadOnly(true)]
        public string place_code
        {
            get
            {
                return this.placeCode;
            }
            set
            {
                this.placeCode = value;
            }
        }

        [ReadOnly(true)]
        public string ts_p_code
        {
            get
            {
                return this.tsPCode;
            }
            set
            {
                this.tsPCode = value;
            }
        }

        [ReadOnly(true)]
        public string board_code
        {
            get
            {
                return this.boardCode;
            }
            set
            {
                this.boardCode = value;
            }
        }

        [ReadOnly(true)]
        public int lot_size
        {
            get
            {
                return this.lotSize;
            }
            set
            {
                this.lotSize = value;
            }
        }

        /// <summary>
        /// The public name decimals differs from its field decimalCount, and views and any by-name
        /// lookup see only the property name, so renaming it changes what they display or find.
        /// </summary>
        [ReadOnly(true)]
        public int decimals
        {
            get
            {
                return this.decimalCount;
            }
            set
            {
                this.decimalCount = value;
            }
        }

        [ReadOnly(true)]
        public double nkd
        {
            get
            {
                return this.nkdValue;
            }
            set
            {
                this.nkdValue = value;
            }
        }

        [ReadOnly(true)]
        public double cup_size
        {
            get
            {
                return this.cupSize;
            }
            set
            {
                this.cupSize = value;
            }
        }

        [ReadOnly(true)]
        public DateTime cup_date
        {
            get
            {
                return this.cupDate;
            }
            set
            {
                this.cupDate = value;
            }
        }

        [ReadOnly(true)]
        public int cup_period
        {
            get
            {
                return this.cupPeriod;
            }
            set
            {
                this.cupPeriod = value;
            }
        }

        [ReadOnly(true)]
        public double nominal
        {
            get
            {
                return this.nominalValue;
            }
            set
            {
                this.nominalValue = value;
            }
        }

        [ReadOnly(true)]
        public DateTime mat_date
        {
            get
            {
                return this.matDate;
            }
            set
            {
                this.matDate = value;
            }
        }

        [ReadOnly(true)]
        public string allow_pawn
        {
            get
            {
                return this.allowPawn;
            }
            set
            {
                this.allowPawn = value;
            }
        }

        [ReadOnly(true)]
        public double sum_limit
        {
            get
            {
                return this.sumLimit;
            }
            set
            {
                this.sumLimit = value;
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

        /// <summary>
        /// This is the raw flag that IsExpired reads, and setting it changes IsExpired on the next
        /// read because that result is not cached.
        /// </summary>
        [ReadOnly(true)]
        public string expired
        {
            get
            {
                return this.expiredFlag;
            }
            set
            {
                this.expiredFlag = value;
            }
        }

        [ReadOnly(true)]
        public string allow_short
        {
            get
            {
                return this.allowShort;
            }
            set
            {
                this.allowShort = value;
            }
        }

        [ReadOnly(true)]
        public string firm_code
        {
            get
            {
                return this.firmCode;
            }
            set
            {
                this.firmCode = value;
            }
        }

        [ReadOnly(true)]
        public double mk_short
        {
            get
            {
                return this.mkShort;
            }
            set
            {
                this.mkShort = value;
            }
        }

        [ReadOnly(true)]
        public double mk_long
        {
            get
            {
                return this.mkLong;
            }
            set
            {
                this.mkLong = value;
            }
        }

        [ReadOnly(true)]
        public double mk_short_min
        {
            get
            {
                return this.mkShortMin;
            }
            set
            {
                this.mkShortMin = value;
            }
        }

        [ReadOnly(true)]
        public double mk_long_min
        {
            get
            {
                return this.mkLongMin;
            }
            set
            {
                this.mkLongMin = value;
            }
        }

        [ReadOnly(true)]
        public double mk_short_repo
        {
            get
            {
                return this.mkShortRepo;
            }
            set
            {
                this.mkShortRepo = value;
            }
        }

        [ReadOnly(true)]
        public double mk_long_repo
        {
            get
            {
                return this.mkLongRepo;
            }
            set
            {
                this.mkLongRepo = value;
            }
        }

        [ReadOnly(true)]
        public double price_step
        {
            get
            {
                return this.priceStep;
            }
            set
            {
                this.priceStep = value;
            }
        }

        [ReadOnly(true)]
        public DateTime create_date
        {
            get
            {
                return this.createDate;
            }
            set
            {
                this.createDate = value;
            }
        }

        [ReadOnly(true)]
        public int base_paper_no
        {
            get
            {
                return this.basePaperNo;
            }
            set
            {
                this.basePaperNo = value;
            }
        }

        [ReadOnly(true)]
        public int just_inserted
        {
            get
            {
                return this.justInserted;
            }
            set
            {
                this.justInserted = value;
            }
        }

        [ReadOnly(true)]
        public double go_buy
        {
            get
            {
                return this.goBuy;
            }
            set
            {
                this.goBuy = value;
            }
        }

        [ReadOnly(true)]
        public double go_sell
        {
            get
            {
                return this.goSell;
            }
            set
            {
                this.goSell = value;
            }
        }

        [ReadOnly(true)]
        public double go_covered
        {
            get
            {
                return this.goCovered;
            }
            set
            {
                this.goCovered = value;
            }
        }

        [ReadOnly(true)]
        public double go_uncovered
        {
            get
            {
                return this.goUncovered;
            }
            set
            {
                this.goUncovered = value;
            }
        }

        [ReadOnly(true)]
        public double price_step_cost
        {
            get
            {
                return this.priceStepCost;
            }
            set
            {
                this.priceStepCost = value;
            }
        }

        /// <summary>
        /// Browsable(false) keeps this derived value out of property-grid views, which already show
        /// the expired string it comes from.
        /// </summary>
        [Browsable(false)]
        public bool IsExpired
        {
            // Getter only, with no backing field, so the result is recomputed on every read.
            get
            {
                // The marker is cast to CodeModel.StringCode and then to string, and C# string ==
                // compares by value, ordinally and case-sensitively. A flag that differs in case
                // or has extra spaces therefore counts as not expired, and a null flag gives false
                // unless the converted marker is also null.
                return this.expired == (string)(CodeModel.StringCode)Markers.Marker.Primary;
            }
        }
    }
}
