using System;

namespace RaldaNo.ArrayExtensions
{
    /// <summary>
    /// Encapsulation class of Array extension
    /// </summary>
    public static class ArrayExtensions
    {
        /// <summary>
        /// method used to implement a for-each loop for array
        /// </summary>
        /// <param name="array">array to process</param>
        /// <param name="action">action to perform</param>
        public static void ForEach(this Array array, Action<Array, int[]> action)
        {
            // Without this return the walker would still start at all zeros and call the action
            // once with an index outside the array.
            if (array.Length == 0)
            {
                return;
            }

            var walker = new ArrayTraverse(array);
            do
            {
                // The same Position array is passed on every call and then changed by Step; an
                // action that keeps it must copy it.
                action(array,walker.Position);
            }
            while (walker.Step());
        }
        
    }

    /// <summary>
    /// Class defining an hellper used with the array extension to perform the for-each operation
    /// </summary>
    internal class ArrayTraverse
    {
        public int[] Position;
        private int[] maxLengths;

        public ArrayTraverse(Array array)
        {
            maxLengths = new int[array.Rank];
            for (int i = 0; i < array.Rank; ++i)
            {
                maxLengths[i] = array.GetLength(i) - 1;
            }

            Position = new int[array.Rank];
        }

        /// <summary>
        /// Counts like an odometer, with dimension 0 fastest. A 2x3 array gives [0,0], [1,0], [0,1]
        /// and so on up to [1,2], and then Step returns false.
        /// </summary>
        public bool Step()
        {
            for (int i = 0; i < Position.Length; ++i)
            {
                if (Position[i] < maxLengths[i])
                {
                    Position[i]++;
                    for (int j = 0; j < i; j++)
                    {
                        Position[j] = 0;
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
