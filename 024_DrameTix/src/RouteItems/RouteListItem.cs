using System.Windows.Forms;
using MBTORDERSLib;

namespace RouteItems
{
	/// <summary>
	/// Row of one route in the routes list: its name, the route an order names (an instrument's
	/// exchange), and whether it is connected, confirms cancels, and sends and receives DESSz and
	/// locates.
	/// </summary>
	internal class RouteListItem : ListViewItem
	{
		public RouteListItem(MbtRoute route) : base(route.Name)
		{
			this.SubItems.Add(route.Route);
			this.SubItems.Add(route.Connected.ToString());
			this.SubItems.Add(route.ConfirmCancel.ToString());
			this.SubItems.Add(route.SendDESSz.ToString());
			this.SubItems.Add(route.ReceiveDESSz.ToString());
			this.SubItems.Add(route.ReceiveLOCATE.ToString());
		}
	}
}
