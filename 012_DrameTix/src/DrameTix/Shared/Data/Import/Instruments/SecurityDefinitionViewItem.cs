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

		public FIXSecurityDefinition SecurityDefinition
		{
			get
			{
				return this.securityDefinition;
			}
		}
	}
}
