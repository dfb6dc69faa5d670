using System;
using System.Collections.Generic;

namespace Navigation {
	/// <summary>The spans of one cell, lowest first, none overlapping or touching another</summary>
	[Serializable]
	internal class Column {
		public List<HeightSpan> spans = new List<HeightSpan>();

		/// <summary>
		/// Puts the span in height order, merged with every span it overlaps or touches. The merged span
		/// is walkable as its highest top is; tops at the same height are walkable if either is.
		/// </summary>
		public void AddSpan (HeightSpan span) {
			int i = 0;
			while (i < spans.Count && spans[i].max < span.min) i++;
			while (i < spans.Count && spans[i].min <= span.max) {
				HeightSpan other = spans[i];
				if (other.max > span.max) span.walkable = other.walkable;
				else if (other.max == span.max) span.walkable |= other.walkable;
				span.min = Math.Min(span.min, other.min);
				span.max = Math.Max(span.max, other.max);
				spans.RemoveAt(i);
			}
			spans.Insert(i, span);
		}

		/// <summary>
		/// A span that is not walkable becomes walkable when its top is at most climb above the top of
		/// a walkable span right below it, as a kerb is stepped onto. Only the flags as they were before
		/// this pass count, so it does not climb a stack one span at a time.
		/// </summary>
		public void FilterLowHangingWalkableObstacles (float climb) {
			bool belowWalkable = false;
			float belowTop = 0;
			foreach (HeightSpan span in spans) {
				bool walkable = span.walkable;
				if (!walkable && belowWalkable && span.max - belowTop <= climb) span.walkable = true;
				belowWalkable = walkable;
				belowTop = span.max;
			}
		}

		/// <summary>
		/// A walkable span with another span starting at most height above its top lies under that one as
		/// under a ledge, with no room to stand: it is no longer walkable.
		/// </summary>
		public void FilterLedgeSpans (float height) {
			for (int i = 0; i + 1 < spans.Count; i++) {
				if (spans[i].walkable && spans[i + 1].min - spans[i].max <= height) spans[i].walkable = false;
			}
		}
	}
}
