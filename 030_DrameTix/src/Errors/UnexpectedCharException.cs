/*
 * Exception that carries the unexpected character and the OrderSnapshot being handled when it
 * occurred; the constructor sets both once through private setters, and public getters read them.
 */
using System;
using System.Runtime.CompilerServices;
using SnapshotModels;

namespace Errors
{
	internal class UnexpectedCharException : Exception
	{
		/// <summary>
		/// No message is passed to the base Exception, so Message holds the default text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UnexpectedCharException(char character, OrderSnapshot token)
		{
			this.SetCharacter(character);
			this.SetToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public char GetCharacter()
		{
			return this.character;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetCharacter(char value)
		{
			this.character = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderSnapshot GetToken()
		{
			return this.token;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetToken(OrderSnapshot value)
		{
			this.token = value;
		}

		private char character;

		private OrderSnapshot token;
	}
}
