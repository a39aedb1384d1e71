/*
 * Walks any IList by index, reading each element through the list's indexer when MoveNext is
 * called.
 */
using System;
using System.Runtime.Versioning;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BravaZa.GeoCAD.Internals
{
	struct Enumerator<T> : IEnumerator<T>
	{
		private readonly IList<T> list;
		private int index;
		private T current;

		public T Current => current;

		object IEnumerator.Current => current;

		internal Enumerator(IList<T> list)
		{
			this.list = list;
			index = 0;
			current = default(T);
		}

		/// <summary>
		/// The list is read with no change check, so items added before the end are still visited.
		/// </summary>
		public bool MoveNext()
		{
			var localIndex = index;
			if (localIndex >= list.Count)
				return MoveNextRare();

			current = list[localIndex];
			index++;
			return true;
		}

		private bool MoveNextRare()
		{
			// Parking the index past Count keeps later MoveNext calls returning false until Reset
			// sets it back to zero.
			index = list.Count + 1;
			current = default(T);
			return false;
		}

		void IEnumerator.Reset()
		{
			index = 0;
			current = default(T);
		}

		public void Dispose()
		{
		}
	}

}
