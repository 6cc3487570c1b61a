/*
 * A tree node drawn with image index 3 that holds a list of instrument records, created empty and
 * returned by reference so callers add records directly.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using InstrumentModel;

namespace InstrumentTreeNodes
{
	internal class InstrumentTreeNode : TreeNode
	{
		private List<InstrumentRecord> instruments;

		public InstrumentTreeNode(string text)
			: base(text, 3, 3)
		{
			SetInstruments(new List<InstrumentRecord>());
		}

		private void SetInstruments(List<InstrumentRecord> value)
		{
			instruments = value;
		}

		public List<InstrumentRecord> GetInstruments()
		{
			return instruments;
		}
	}
}
