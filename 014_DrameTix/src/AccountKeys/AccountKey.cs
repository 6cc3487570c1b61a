/*
 * Treats three codes as one value that can serve as a dictionary or set key. The constructor
 * stores the codes and builds one formatted string from them. Equals, GetHashCode and ToString all
 * work on that string, so two keys built from the same codes compare equal and hash alike.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace AccountKeys
{
	internal class AccountKey
	{
		/// <summary>
		/// Set once in the constructor and never changed afterwards, which keeps the hash code
		/// stable while the object sits in a hash-based collection.
		/// </summary>
		string key = null;

		public AccountKey(string acc_code, string p_code, string place_code)
		{
			this.acc_code = acc_code;
			this.p_code = p_code;
			this.place_code = place_code;

			key = string.Format(ResourceStrings.StringTable.GetResource(812), acc_code, p_code, place_code);
		}

		public string acc_code
		{
			get
			{
				return this.accCode;
			}
			private set
			{
				this.accCode = value;
			}
		}
        public string p_code
		{
			get
			{
				return this.pCode;
			}
			private set
			{
				this.pCode = value;
			}
		}
		public string place_code
		{
			get
			{
				return this.placeCode;
			}
			private set
			{
				this.placeCode = value;
			}
		}
		string accCode;
		string pCode;
		string placeCode;

		public override bool Equals(object obj)
		{
			if (obj is AccountKey)
			{
				AccountKey tmp = (AccountKey) obj;
				return tmp.key == key;
			}
			else
				return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return key.GetHashCode();
		}

		public override string ToString()
		{
			return key;
		}
	}
}
