/*
 * A system-mode table reply tied to resource 5968, which is the header key MessageReader maps to
 * this type. It exposes columns 3 and 5 of the first row as strings.
 */
using TableReplies;
namespace Authentication
{
    internal class ServerResponse : TableReply
    {
        public ServerResponse() : base(ReplyModes.ReplyMode.System, ResourceStrings.StringTable.GetResource(5968))
        {
        }

        public string Status
        {
            get
            {
                return this.GetFirstRow().GetString(3);
            }
        }

        public string EncodingType
        {
            get
            {
                return this.GetFirstRow().GetString(5);
            }
        }
    }
}
