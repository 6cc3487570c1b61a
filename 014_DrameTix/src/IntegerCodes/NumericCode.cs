/*
 * Base for int-valued constants: subclasses create fixed instances, each implicitly convertible to
 * the integer it holds.
 */
namespace IntegerCodes
{
	internal class NumericCode
	{
		protected NumericCode(int value)
		{
			this.SetValue(value);
		}

		public int Value()
		{
			return this.value;
		}

		private void SetValue(int value)
		{
			this.value = value;
		}

		public static implicit operator int(NumericCode code)
		{
			return code.Value();
		}

		private int value;
	}
}
