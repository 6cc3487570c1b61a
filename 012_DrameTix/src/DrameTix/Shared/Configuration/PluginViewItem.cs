/*
 * A list row for one plugin whose icon shows whether the plugin is loaded.
 */
namespace DrameTix.Shared.Configuration
{
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class PluginViewItem : ListViewItem
    {
        private Plugin plugin;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateIcon()
        {
            // Index 0 for a loaded plugin, 1 otherwise; the icon changes only when this method is
            // called.
            base.ImageIndex = this.plugin.Loaded ? 0 : 1;
        }

        public Plugin Plugin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.plugin;
            }
        }
    }
}
