/*
 * Base for string-valued constants: subclasses create fixed instances, each implicitly convertible
 * to the string it holds.
 */
namespace CodeModel
{
	internal class StringCode
	{
		protected StringCode(string code)
		{
			this.SetCode(code);
		}

		public string Code()
		{
			return this.code;
		}

		private void SetCode(string code)
		{
			this.code = code;
		}

		public static implicit operator string(StringCode value)
		{
			return value.Code();
		}

		private string code;
	}
}
