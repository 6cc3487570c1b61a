/*
 * Exposes a system-mode "SessionInfo" table reply as typed properties, each reading one column of
 * the first row by fixed index on every access, with nothing cached, so values follow whatever
 * content was last parsed. Column 5 is not read by any property. SetContent flattens line breaks
 * before handing the text to the base class.
 */
using Encoding;
using TableReplies;
using System;
using System.Runtime.CompilerServices;
using System.Text;
using DateFields;

namespace DrameTix.AD.API
{
	internal class SessionInfo : TableReply
	{
		public SessionInfo() : base(ReplyModes.ReplyMode.System, "SessionInfo")
		{
		}

		public String Message
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetString(0);
			}
		}

		public Int32 Id
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetInt(1);
			}
		}

		public Byte[] SessionKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The column holds the key as hex text, which HexConverter.FromHex turns into
				// bytes on each read.
				return HexConverter.FromHex(this.GetFirstRow().GetString(2));
			}
		}

		public DateTime ServerTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetDate(3, default(DateField));
			}
		}

		public String CertData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetString(4);
			}
		}

		public String NickName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetString(6);
			}
		}

		public String CSP_SN
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetString(7);
			}
		}

		public String CSP_Key
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetString(8);
			}
		}

		public String ServerAddress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetString(9);
			}
		}

		public String FullName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetString(10);
			}
		}

		public String Accounts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetString(11);
			}
		}

		public Double RURUSD
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetDouble(12);
			}
		}

		public Double RUREUR
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetDouble(13);
			}
		}

		public Int32 UserId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetInt(14);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetContent(String content)
		{
			// CR and LF are each replaced by one space rather than removed, so "a\r\nb" reaches
			// the base as "a  b" and the text keeps its length.
			StringBuilder sb = new StringBuilder(content);
			sb.Replace('\r', ' ');
			sb.Replace('\n', ' ');
			base.SetContent(sb.ToString());
		}
	}
}
