/*
 * Marks a property or field for logging, at most once per member and not inherited by subclasses;
 * IsArray starts false unless set as a named argument.
 */
using System;
using System.Runtime.CompilerServices;

namespace DrameTix.AD.API
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
	internal class LogFieldAttribute : Attribute
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LogFieldAttribute()
		{
			this.IsArray = false;
		}

		public bool IsArray
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
	}
}
