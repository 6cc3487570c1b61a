/*
 * Keeps a set of paper numbers and enumerates them in no promised order.
 */
using System.Collections;
using System.Collections.Generic;

namespace Collections {
	internal class PaperSet : IEnumerable {
		Dictionary<int,bool> papers;
		
		public PaperSet() {
			this.papers = new Dictionary<int,bool>();
		}

		public void Add(int paperNo) {
			// Indexer assignment is used instead of Add, so adding a number that is already
			// present does not throw.
			this.papers[paperNo]=true;
		}

		public void Remove(int paperNo) {
			this.papers.Remove(paperNo);
		}

		public IEnumerator GetEnumerator() {
			return this.papers.Keys.GetEnumerator();
		}
	}
}
