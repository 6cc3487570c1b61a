/*
 * Base tree node that pairs a displayed label and image with an owning record and its own list of
 * SecurityInfo entries. The image index serves for both normal and selected states. The owner is
 * fixed at construction and may be null, as it is for the root MarketNode.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using RecordModel;
using Securities;

namespace SecurityTree
{
    class SecurityNode : TreeNode
    {
        private RecordBase owner;

        private List<SecurityInfo> securities;

        public List<SecurityInfo> Securities
        {
            get
            {
                return this.securities;
            }
            private set
            {
                this.securities = value;
            }
        }
        public RecordBase GetOwner()
        {
            return this.owner;
        }
        private void SetOwner(RecordBase record)
        {
            this.owner = record;
        }
        public SecurityNode(RecordBase record, string text, int imageIndex)
            : base(text, imageIndex, imageIndex)
        {
            this.SetOwner(record);
            // Starts empty; callers fill the list in place, since the setter is private.
            this.Securities = new List<SecurityInfo>();
        }
    }
}
