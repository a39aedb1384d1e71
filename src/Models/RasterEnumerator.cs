/*
 * Steps through an IList<IRaster> by position, returning each element once in order and then
 * reporting the end on every later call.
 */
using System.Collections;
using System.Collections.Generic;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Models {
	struct RasterEnumerator : IEnumerator<IRaster> {
		IList<IRaster> list;
		int index;
		IRaster current;

		internal RasterEnumerator(IList<IRaster> list) {
			this.list = list;
			index = 0;
			current = null;
		}

		public IRaster Current => current;

		public bool MoveNext() {
			int index = this.index;
			// The unsigned cast turns a negative index into a large value, so one comparison
			// checks both bounds; Count is read again on each call.
			if ((uint)index < (uint)list.Count) {
				current = list[index];
				this.index = index + 1;
				return true;
			}
			return MoveNextRare();
		}

		bool MoveNextRare() {
			// Moves the index past the end so later MoveNext calls keep returning false while the
			// list size stays the same.
			index = list.Count + 1;
			current = null;
			return false;
		}

		object IEnumerator.Current => current;

		void IEnumerator.Reset() {
			index = 0;
			current = null;
		}

		public void Dispose() { }
	}
}
