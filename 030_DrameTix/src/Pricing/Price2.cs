/*
 * Wraps a decimal price with ordering, scaling by a decimal factor, and conversions to and from
 * double. Conversion from double is explicit because the cast to decimal throws OverflowException
 * for NaN, infinity or values outside decimal's range. Conversion to double is implicit and may
 * lose precision.
 */
using System;
using System.Runtime.CompilerServices;

namespace Pricing
{
	internal struct Price2 : IComparable<Price2>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Price2(decimal value)
		{
			this.value = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static explicit operator Price2(double value)
		{
			return new Price2((decimal)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static implicit operator double(Price2 price)
		{
			return decimal.ToDouble(price.value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Price2 operator *(Price2 price, decimal factor)
		{
			return new Price2(price.value * factor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Price2 operator /(Price2 price, decimal divisor)
		{
			// A divisor of zero throws DivideByZeroException.
			return new Price2(price.value / divisor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int CompareTo(Price2 other)
		{
			return this.value.CompareTo(other.value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return this.value.ToString();
		}

		private decimal value;
	}
}
