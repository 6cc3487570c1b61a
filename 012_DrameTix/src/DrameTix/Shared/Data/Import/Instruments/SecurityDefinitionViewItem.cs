using System.Windows.Forms;
using DrameTix.FIX;

namespace DrameTix.Shared.Data.Import.Instruments
{
	/// <summary>
	/// List view row that exposes its security definition read-only; no setter is offered.
	/// </summary>
	public class SecurityDefinitionViewItem : ListViewItem
	{
		private FIXSecurityDefinition securityDefinition;

		/// <summary>
		/// A row of the list's columns: symbol, security type, description, exchange and currency.
		/// </summary>
		public SecurityDefinitionViewItem(string symbol, FIXSecurityDefinition securityDefinition)
			: base(new string[] { symbol, securityDefinition.SecurityType, securityDefinition.SecurityDesc, securityDefinition.SecurityExchange, securityDefinition.Currency })
		{
			this.securityDefinition = securityDefinition;
		}

		public FIXSecurityDefinition SecurityDefinition
		{
			get
			{
				return this.securityDefinition;
			}
		}
	}
}
