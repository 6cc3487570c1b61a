/*
 * Holds four values behind plain get/set properties with no checks: a sign string, its sign_time,
 * an is_new_template flag kept as text rather than bool, and a DocTemplate. The DocTemplate setter
 * stores the reference it is given, so changes made through that reference show up here.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using System;

namespace DrameTix.AD.API
{
	internal class OrderBase
	{
		private string f_sign;
		private DateTime f_sign_time;
		private string f_is_new_template;
		private DocTemplate f_DocTemplate;

		public string sign
		{
			get
			{
				return f_sign;
			}
			set
			{
				f_sign = value;
			}
		}
		public DateTime sign_time
		{
			get
			{
				return f_sign_time;
			}
			set
			{
				f_sign_time = value;
			}
		}
		public string is_new_template
		{
			get
			{
				return f_is_new_template;
			}
			set
			{
				f_is_new_template = value;
			}
		}
		public DocTemplate DocTemplate
		{
			get
			{
				return f_DocTemplate;
			}
			set
			{
				f_DocTemplate = value;
			}
		}
		/// <summary>
		/// New instances start with null strings, a null DocTemplate and sign_time at
		/// DateTime.MinValue.
		/// </summary>
		public OrderBase()
		{
		}
	}
}
