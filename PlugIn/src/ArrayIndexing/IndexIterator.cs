/*
 * Steps through every index tuple of an array of any rank, with dimension 0 changing fastest;
 * Indices already holds the all-zero tuple before the first MoveNext call.
 */
using System;
namespace ArrayIndexing {
	internal class IndexIterator {
		public IndexIterator(Array array) {
			this.upperBounds = new int[array.Rank];
			for (int dimension = 0; dimension < array.Rank; dimension++) {
				this.upperBounds[dimension] = array.GetLength(dimension) - 1;
			}
			this.Indices = new int[array.Rank];
		}

		public bool MoveNext() {
			for (int dimension = 0; dimension < this.Indices.Length; dimension++) {
				if (this.Indices[dimension] < this.upperBounds[dimension]) {
					this.Indices[dimension]++;
					// Reset all faster dimensions, like an odometer: with upper bounds {1,2},
					// {1,0} becomes {0,1}.
					for (int lower = 0; lower < dimension; lower++) {
						this.Indices[lower] = 0;
					}
					return true;
				}
			}
			return false;
		}

		public int[] Indices;

		private int[] upperBounds;
	}
}
