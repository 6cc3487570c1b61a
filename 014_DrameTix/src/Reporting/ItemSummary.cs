/*
 * Builds one text summary of a command by joining its header and content with two resource
 * strings.
 */
namespace Reporting
{
    using Commands;
    using System.Runtime.CompilerServices;
    using System.Text;

    internal class ItemSummary
    {
        private Command command;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemSummary(Command req)
        {
            this.command = req;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string BuildSummary()
        {
            StringBuilder builder = new StringBuilder();
            // The order is fixed: header, resource 0, content, then resource 0x13d2. The command
            // is used without a null check, so a null command throws here.
            builder.Append(this.command.GetHeader());
            builder.Append(ResourceStrings.StringTable.GetResource(0));
            builder.Append(this.command.GetContent());
            builder.Append(ResourceStrings.StringTable.GetResource(0x13d2));
            return builder.ToString();
        }
    }
}
