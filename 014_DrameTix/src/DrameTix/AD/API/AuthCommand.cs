/*
 * A system-mode "Auth" command whose field list is built from the connection type, timestamp, user
 * name and id set on its properties.
 */
using System;
using Commands;
using Fields;
using ResourceStrings;

namespace DrameTix.AD.API
{
    internal class AuthCommand : Command
    {
        public AuthCommand() : base(ReplyModes.ReplyMode.System, "Auth")
        {
        }

        public string ConnectionType { get; set; }
        public DateTime DateTime { get; set; }
        public string Username { get; set; }

        
        public int Id { get; set; }

        protected override void OnSetFields(FieldList fields)
        {
            // Fields are appended in this sequence, so their positions follow it. Two fixed
            // resource values sit between the formatted date and the user name.
            fields.Add(this.ConnectionType);
            fields.AddDate(this.DateTime, StringTable.GetResource(5912));
            fields.Add(StringTable.GetResource(5948));
            fields.Add(StringTable.GetResource(5962));
            fields.Add(this.Username);
            fields.AddInt(this.Id);
        }
    }
}
