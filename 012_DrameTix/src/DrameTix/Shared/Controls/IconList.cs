/*
 * Non-visual component holding an IconCollection that a form designer can fill at design time; the
 * toolbox shows it with the ImageList bitmap.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DrameTix.Shared.Controls;

namespace DrameTix.Shared.Controls
{
	[ToolboxBitmap(typeof(ImageList))]
	public class IconList : Component
	{
		private IconCollection icons;

		private System.ComponentModel.Container components;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IconList(IContainer container)
		{
			// Registering with the container lets the owner dispose this component along with its
			// other components.
			container.Add(this);
			this.InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IconList()
		{
			this.InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.icons = new IconCollection();
		}

		/// <summary>
		/// Content serialization makes the designer write code that adds each icon to the existing
		/// collection, which is needed because the property has no setter.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public IconCollection Icons
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.icons;
			}
		}
	}
}
