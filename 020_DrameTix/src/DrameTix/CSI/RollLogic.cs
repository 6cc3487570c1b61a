/*
 * Holds the settings for a continuous contract series and converts them to and from a short text
 * code whose first letter selects the series type. The string constructor reads fixed character
 * positions through the property setters, so their clamping and range checks apply while parsing.
 * ToString writes the same positions back, with each digit stored as an offset from the character
 * '0'. ValidFirstLetters lists the letters that both directions handle.
 */
using System;

namespace DrameTix.CSI
{
	public class RollLogic
	{
		/// <summary>
		/// Chooses which layout ToString writes and which positions the string constructor reads;
		/// Cash uses none of the other fields.
		/// </summary>
		protected ContinuousContractType continuousContract;

		protected RollLogic.TargetForwardContractType targetForwardContract;

		protected RollLogic.RollLogicType rollLogic;

		protected RollLogic.RollWhenKnownType rollWhenKnown;

		/// <summary>
		/// Settable through its property, but neither written by ToString nor read by the string
		/// constructor, so it is lost on a round trip through the code.
		/// </summary>
		protected RollLogic.NumDaysConfirmationType numDaysConfirmation;

		protected RollLogic.GenerateForwardType generateForward;

		protected RollLogic.RollDeltaType rollDelta;

		protected RollLogic.OIWeightedType oIWeighted;

		protected short dayOfMonthToRoll;

		protected short monthsPriorToRoll;

		protected short rollAtLeastNDaysBeforeExpiration;

		protected short monthsAheadToViewMarket;

		protected short deliveryMonthToView;

		public short DayOfMonthToRoll
		{
			get
			{
				return this.dayOfMonthToRoll;
			}
			set
			{
				// Out-of-range values are clamped rather than rejected, so 45 becomes 31 and -3
				// becomes 0, which keeps the value within the two digits ToString writes.
				this.dayOfMonthToRoll = value;
				bool flag = this.dayOfMonthToRoll < 0;
				if (flag)
				{
					this.dayOfMonthToRoll = 0;
				}
				bool flag2 = this.dayOfMonthToRoll > 31;
				if (flag2)
				{
					this.dayOfMonthToRoll = 31;
				}
			}
		}

		public short MonthsPriorToRoll
		{
			get
			{
				return this.monthsPriorToRoll;
			}
			set
			{
				// Negative values become 0, and 1–9 and 99 are accepted. Anything else above 9
				// throws, which also happens when the parser meets a non-digit such as 'A' (65 -
				// 48 = 17).
				this.monthsPriorToRoll = value;
				bool flag = this.monthsPriorToRoll < 0;
				if (flag)
				{
					this.monthsPriorToRoll = 0;
				}
				bool flag2 = this.monthsPriorToRoll > 9 && this.monthsPriorToRoll != 99;
				if (flag2)
				{
					throw new NotSupportedException("Only 1 digit is supported or 99 (99 to specify for front to ignore expiry date then generate the next contract off open interest)");
				}
			}
		}

		public short RollAtLeastNDaysBeforeExpiration
		{
			get
			{
				return this.rollAtLeastNDaysBeforeExpiration;
			}
			set
			{
				// No range check is made; any short is stored as given.
				this.rollAtLeastNDaysBeforeExpiration = value;
			}
		}

		public short MonthsAheadToViewMarket
		{
			get
			{
				return this.monthsAheadToViewMarket;
			}
			set
			{
				// Negative values are clamped to 0; there is no upper bound.
				this.monthsAheadToViewMarket = value;
				bool flag = this.monthsAheadToViewMarket < 0;
				if (flag)
				{
					this.monthsAheadToViewMarket = 0;
				}
			}
		}

		public short DeliveryMonthToView
		{
			get
			{
				return this.deliveryMonthToView;
			}
			set
			{
				// Values outside 1–12 throw NotSupportedException; a Gann code writes this value
				// as two digits, so 12 becomes '1','2'.
				this.deliveryMonthToView = value;
				bool flag = this.deliveryMonthToView < 1 || this.deliveryMonthToView > 12;
				if (flag)
				{
					throw new NotSupportedException("Only a valid delivery month to view (1 to 12)");
				}
			}
		}

		public RollLogic.TargetForwardContractType TargetForwardContract
		{
			get
			{
				return this.targetForwardContract;
			}
			set
			{
				this.targetForwardContract = value;
			}
		}

		public RollLogic.RollLogicType RollLogicT
		{
			get
			{
				return this.rollLogic;
			}
			set
			{
				this.rollLogic = value;
			}
		}

		public RollLogic.RollWhenKnownType RollWhenKnown
		{
			get
			{
				return this.rollWhenKnown;
			}
			set
			{
				this.rollWhenKnown = value;
			}
		}

		public RollLogic.NumDaysConfirmationType NumDaysConfirmation
		{
			get
			{
				return this.numDaysConfirmation;
			}
			set
			{
				this.numDaysConfirmation = value;
			}
		}

		public RollLogic.GenerateForwardType GenerateForward
		{
			get
			{
				return this.generateForward;
			}
			set
			{
				this.generateForward = value;
			}
		}

		public RollLogic.RollDeltaType RollDelta
		{
			get
			{
				return this.rollDelta;
			}
			set
			{
				this.rollDelta = value;
			}
		}

		public RollLogic.OIWeightedType OIWeighted
		{
			get
			{
				return this.oIWeighted;
			}
			set
			{
				this.oIWeighted = value;
			}
		}

		public ContinuousContractType ContinuousContract
		{
			get
			{
				return this.continuousContract;
			}
			set
			{
				this.continuousContract = value;
			}
		}

		public override string ToString()
		{
			// Ten characters hold the longest layouts. num is the character code of '0', so adding
			// a digit value gives its character: 48 + 7 = '7'.
			char[] array = new char[10];
			short num = 48;
			switch (this.continuousContract)
			{
			// The layout is letter, target contract, roll logic, when-known, two day digits,
			// months prior, forward flag, and two days-before-expiration digits. For example,
			// nearest contract, logic -4, known, day 15, two months, generating and 5 days gives
			// "N14K152T05".
			case ContinuousContractType.Nth:
				array[0] = 'N';
				array[1] = (char)(num + (short)this.targetForwardContract);
				// RollLogicType values are negative, so subtracting them yields a positive digit:
				// RollOnVolume (-2) gives 48 + 2 = '2'.
				array[2] = (char)(num - (short)this.rollLogic);
				// Writes 'A' for anticipated, 'K' for known, and 'R' for any other value.
				array[3] = ((this.rollWhenKnown == RollLogic.RollWhenKnownType.RollWhen_Anticipated) ? 'A' : ((this.rollWhenKnown == RollLogic.RollWhenKnownType.RollWhen_Known) ? 'K' : 'R'));
				// The day is written as two digits, tens then units, so 7 gives '0','7'.
				array[4] = (char)(num + this.dayOfMonthToRoll / 10);
				array[5] = (char)(num + this.dayOfMonthToRoll % 10);
				array[6] = (char)(num + this.monthsPriorToRoll);
				// Any positive GenerateForward value writes 'T'; otherwise 'F'.
				array[7] = (((short)this.generateForward > 0) ? 'T' : 'F');
				array[8] = (char)(num + this.rollAtLeastNDaysBeforeExpiration / 10);
				array[9] = (char)(num + this.rollAtLeastNDaysBeforeExpiration % 10);
				break;
			// Back, Forward and Ratio share one layout: there is no target-contract digit, and a
			// roll-delta digit follows months prior.
			case ContinuousContractType.Back:
				array[0] = 'B';
				array[1] = (char)(num - (short)this.rollLogic);
				array[2] = ((this.rollWhenKnown == RollLogic.RollWhenKnownType.RollWhen_Anticipated) ? 'A' : ((this.rollWhenKnown == RollLogic.RollWhenKnownType.RollWhen_Known) ? 'K' : 'R'));
				array[3] = (char)(num + this.dayOfMonthToRoll / 10);
				array[4] = (char)(num + this.dayOfMonthToRoll % 10);
				array[5] = (char)(num + this.monthsPriorToRoll);
				// CloseToClose (0) writes '0' and CloseToOpen (1) writes '1'.
				array[6] = (char)(num + (short)this.rollDelta);
				array[7] = (((short)this.generateForward > 0) ? 'T' : 'F');
				array[8] = (char)(num + this.rollAtLeastNDaysBeforeExpiration / 10);
				array[9] = (char)(num + this.rollAtLeastNDaysBeforeExpiration % 10);
				break;
			case ContinuousContractType.Forward:
				array[0] = 'F';
				array[1] = (char)(num - (short)this.rollLogic);
				array[2] = ((this.rollWhenKnown == RollLogic.RollWhenKnownType.RollWhen_Anticipated) ? 'A' : ((this.rollWhenKnown == RollLogic.RollWhenKnownType.RollWhen_Known) ? 'K' : 'R'));
				array[3] = (char)(num + this.dayOfMonthToRoll / 10);
				array[4] = (char)(num + this.dayOfMonthToRoll % 10);
				array[5] = (char)(num + this.monthsPriorToRoll);
				array[6] = (char)(num + (short)this.rollDelta);
				array[7] = (((short)this.generateForward > 0) ? 'T' : 'F');
				array[8] = (char)(num + this.rollAtLeastNDaysBeforeExpiration / 10);
				array[9] = (char)(num + this.rollAtLeastNDaysBeforeExpiration % 10);
				break;
			case ContinuousContractType.Ratio:
				array[0] = 'R';
				array[1] = (char)(num - (short)this.rollLogic);
				array[2] = ((this.rollWhenKnown == RollLogic.RollWhenKnownType.RollWhen_Anticipated) ? 'A' : ((this.rollWhenKnown == RollLogic.RollWhenKnownType.RollWhen_Known) ? 'K' : 'R'));
				array[3] = (char)(num + this.dayOfMonthToRoll / 10);
				array[4] = (char)(num + this.dayOfMonthToRoll % 10);
				array[5] = (char)(num + this.monthsPriorToRoll);
				array[6] = (char)(num + (short)this.rollDelta);
				array[7] = (((short)this.generateForward > 0) ? 'T' : 'F');
				array[8] = (char)(num + this.rollAtLeastNDaysBeforeExpiration / 10);
				array[9] = (char)(num + this.rollAtLeastNDaysBeforeExpiration % 10);
				break;
			// 'P' and 'G' codes fill only the first six positions, so only those six are
			// returned.
			case ContinuousContractType.Perpetual:
				// The layout is letter, months-ahead digit, 'T' when weighted by open interest,
				// two day digits, and months prior.
				array[0] = 'P';
				array[1] = (char)(num + this.monthsAheadToViewMarket);
				array[2] = (((short)this.oIWeighted > 0) ? 'T' : 'F');
				array[3] = (char)(num + this.dayOfMonthToRoll / 10);
				array[4] = (char)(num + this.dayOfMonthToRoll % 10);
				array[5] = (char)(num + this.monthsPriorToRoll);
				return new string(array, 0, 6);
			case ContinuousContractType.Gann:
				// The delivery month always takes two digits, so 3 is written as '0','3'.
				array[0] = 'G';
				array[1] = (char)(num + this.deliveryMonthToView / 10);
				array[2] = (char)(num + this.deliveryMonthToView % 10);
				array[3] = (char)(num + this.dayOfMonthToRoll / 10);
				array[4] = (char)(num + this.dayOfMonthToRoll % 10);
				array[5] = (char)(num + this.monthsPriorToRoll);
				return new string(array, 0, 6);
			default:
				// Cash has no settings and encodes as the single letter; any other unlisted value
				// yields null.
				if (this.continuousContract == ContinuousContractType.Cash)
				{
					return "C";
				}
				return null;
			}
			// Nth, Back, Forward and Ratio reach this line and return all ten characters.
			return new string(array);
		}

		public char[] ValidFirstLetters()
		{
			// Holds the same letters the string constructor accepts; a new array is built on every
			// call, so callers may change it.
			char[] result = new char[]
			{
				'N',
				'B',
				'F',
				'R',
				'P',
				'G',
				'C'
			};
			return result;
		}

		public int MonthYear(string symbolPart)
		{
			// Only the first character is mapped: "0" gives 54, "1" through "6" give themselves,
			// and any other character gives 0. An empty string makes Substring throw
			// ArgumentOutOfRangeException.
			switch (symbolPart.Substring(0, 1))
			{
			case "0":
				return 54;
			case "1":
				return 1;
			case "2":
				return 2;
			case "3":
				return 3;
			case "4":
				return 4;
			case "5":
				return 5;
			case "6":
				return 6;
			}
			return 0;
		}

		public RollLogic()
		{
			// Other fields keep their zero defaults, so ToString on a fresh instance gives
			// "B4K0000T02".
			this.continuousContract = ContinuousContractType.Back;
			this.rollWhenKnown = RollLogic.RollWhenKnownType.RollWhen_Known;
			this.rollLogic = RollLogic.RollLogicType.RollOnOpenInterestAndVolume;
			this.rollDelta = RollLogic.RollDeltaType.CloseToClose;
			this.generateForward = RollLogic.GenerateForwardType.GeneratingForward;
			this.rollAtLeastNDaysBeforeExpiration = 2;
		}

		public RollLogic(string args)
		{
			// Upper-casing lets lowercase codes parse. Positions are then read by fixed index, so
			// a code shorter than its layout throws IndexOutOfRangeException, and a null argument
			// throws NullReferenceException.
			args = args.ToUpper();
			char[] array = args.ToCharArray();
			switch (array[0])
			{
			case 'C':
				// Nothing past the first letter is read, so trailing characters are ignored.
				this.continuousContract = ContinuousContractType.Cash;
				return;
			case 'N':
				this.continuousContract = ContinuousContractType.Nth;
				this.TargetForwardContract = (RollLogic.TargetForwardContractType)(short)(array[1] - '0');
				// The digit is negated to match the negative RollLogicType values: '4' gives -4,
				// which is RollOnOpenInterestAndVolume.
				this.RollLogicT = (RollLogic.RollLogicType)(short)(-(array[2] - '0'));
				// 'A' and 'K' are matched exactly; any other character means reported.
				this.RollWhenKnown = ((array[3] == 'A') ? RollLogic.RollWhenKnownType.RollWhen_Anticipated : ((array[3] == 'K') ? RollLogic.RollWhenKnownType.RollWhen_Known : RollLogic.RollWhenKnownType.RollWhen_Reported));
				// Two digits combine as tens and units, so "15" gives 15; the setter then clamps
				// the result to 0–31.
				this.DayOfMonthToRoll = (short)((array[4] - '0') * 10 + (array[5] - '0'));
				this.MonthsPriorToRoll = (short)(array[6] - '0');
				// Only 'F' turns forward generation off; any other character, including 'T', turns
				// it on.
				this.GenerateForward = ((array[7] == 'F') ? RollLogic.GenerateForwardType.NotGeneratingForward : RollLogic.GenerateForwardType.GeneratingForward);
				this.RollAtLeastNDaysBeforeExpiration = (short)((array[8] - '0') * 10 + (array[9] - '0'));
				return;
			// Forward, Back and Ratio decode identically; position 6 is read as the roll-delta
			// digit.
			case 'F':
				this.continuousContract = ContinuousContractType.Forward;
				this.RollLogicT = (RollLogic.RollLogicType)(short)(-(array[1] - '0'));
				this.RollWhenKnown = ((array[2] == 'A') ? RollLogic.RollWhenKnownType.RollWhen_Anticipated : ((array[2] == 'K') ? RollLogic.RollWhenKnownType.RollWhen_Known : RollLogic.RollWhenKnownType.RollWhen_Reported));
				this.DayOfMonthToRoll = (short)((array[3] - '0') * 10 + (array[4] - '0'));
				this.MonthsPriorToRoll = (short)(array[5] - '0');
				this.RollDelta = (RollLogic.RollDeltaType)(short)(array[6] - '0');
				this.GenerateForward = ((array[7] == 'F') ? RollLogic.GenerateForwardType.NotGeneratingForward : RollLogic.GenerateForwardType.GeneratingForward);
				this.RollAtLeastNDaysBeforeExpiration = (short)((array[8] - '0') * 10 + (array[9] - '0'));
				return;
			case 'B':
				this.continuousContract = ContinuousContractType.Back;
				this.RollLogicT = (RollLogic.RollLogicType)(short)(-(array[1] - '0'));
				this.RollWhenKnown = ((array[2] == 'A') ? RollLogic.RollWhenKnownType.RollWhen_Anticipated : ((array[2] == 'K') ? RollLogic.RollWhenKnownType.RollWhen_Known : RollLogic.RollWhenKnownType.RollWhen_Reported));
				this.DayOfMonthToRoll = (short)((array[3] - '0') * 10 + (array[4] - '0'));
				this.MonthsPriorToRoll = (short)(array[5] - '0');
				this.RollDelta = (RollLogic.RollDeltaType)(short)(array[6] - '0');
				this.GenerateForward = ((array[7] == 'F') ? RollLogic.GenerateForwardType.NotGeneratingForward : RollLogic.GenerateForwardType.GeneratingForward);
				this.RollAtLeastNDaysBeforeExpiration = (short)((array[8] - '0') * 10 + (array[9] - '0'));
				return;
			case 'R':
				this.continuousContract = ContinuousContractType.Ratio;
				this.RollLogicT = (RollLogic.RollLogicType)(short)(-(array[1] - '0'));
				this.RollWhenKnown = ((array[2] == 'A') ? RollLogic.RollWhenKnownType.RollWhen_Anticipated : ((array[2] == 'K') ? RollLogic.RollWhenKnownType.RollWhen_Known : RollLogic.RollWhenKnownType.RollWhen_Reported));
				this.DayOfMonthToRoll = (short)((array[3] - '0') * 10 + (array[4] - '0'));
				this.MonthsPriorToRoll = (short)(array[5] - '0');
				this.RollDelta = (RollLogic.RollDeltaType)(short)(array[6] - '0');
				this.GenerateForward = ((array[7] == 'F') ? RollLogic.GenerateForwardType.NotGeneratingForward : RollLogic.GenerateForwardType.GeneratingForward);
				this.RollAtLeastNDaysBeforeExpiration = (short)((array[8] - '0') * 10 + (array[9] - '0'));
				return;
			case 'P':
				this.continuousContract = ContinuousContractType.Perpetual;
				this.MonthsAheadToViewMarket = (short)(array[1] - '0');
				// Only 'T' selects open-interest weighting; any other character weights by days.
				this.OIWeighted = ((array[2] == 'T') ? RollLogic.OIWeightedType.WeightedByOI : RollLogic.OIWeightedType.WeightedByDays);
				this.DayOfMonthToRoll = (short)((array[3] - '0') * 10 + (array[4] - '0'));
				this.MonthsPriorToRoll = (short)(array[5] - '0');
				return;
			case 'G':
				this.continuousContract = ContinuousContractType.Gann;
				// The setter throws for anything outside 1–12, so "13" or "00" makes the whole
				// parse fail.
				this.DeliveryMonthToView = (short)((array[1] - '0') * 10 + (array[2] - '0'));
				this.DayOfMonthToRoll = (short)((array[3] - '0') * 10 + (array[4] - '0'));
				this.MonthsPriorToRoll = (short)(array[5] - '0');
				return;
			default:
				// Any first letter outside ValidFirstLetters ends here, and the message includes
				// the upper-cased code.
				throw new NotSupportedException("Invalid roll logic code " + args);
			}
		}

		public enum TargetForwardContractType : short
		{
			/// <summary>
			/// Written directly as the second character of an Nth code, giving '1' to '3'.
			/// </summary>
			NearestContract = 1,
			SecondNearestContract = 2,
			ThirdNearestContract = 3
		}

		public enum RollLogicType : short
		{
			/// <summary>
			/// The code holds the negated value as a digit, so these six members map to '1' through
			/// '6'.
			/// </summary>
			RollOnOpenInterest = -1,
			RollOnVolume = -2,
			RollOnOpenInterestOrVolume = -3,
			RollOnOpenInterestAndVolume = -4,
			RollOnDayRelativeToStartOfMonth = -5,
			RollOnDayRelativeToEndOfMonth = -6
		}

		public enum RollWhenKnownType : short
		{
			/// <summary>
			/// Written as 'R', 'K' and 'A' respectively.
			/// </summary>
			RollWhen_Reported,
			RollWhen_Known,
			RollWhen_Anticipated
		}

		public enum NumDaysConfirmationType : short
		{
			ZeroDaysConfirmation,
			OneDayConfirmation,
			TwoDaysConfirmation,
			ThreeDaysConfirmation,
			FourDaysConfirmation
		}

		public enum GenerateForwardType : short
		{
			NotGeneratingForward,
			GeneratingForward
		}

		public enum RollDeltaType : short
		{
			/// <summary>
			/// Members after OpenToOpen count up from 0, so CloseToOpenNewGap is written as the
			/// digit '3'.
			/// </summary>
			OpenToOpen = -1,
			CloseToClose,
			CloseToOpen,
			CloseToOpenOldGap,
			CloseToOpenNewGap
		}

		public enum OIWeightedType : short
		{
			/// <summary>
			/// WeightedByOI writes 'T' in a Perpetual code, and WeightedByDays writes 'F'.
			/// </summary>
			WeightedByDays,
			WeightedByOI
		}
	}
}
