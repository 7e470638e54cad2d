using System.Collections;

namespace NSort
{
	/// <summary>
	/// Hybrid sort: quicksort leaves small ranges unsorted and one final insertion sort finishes
	/// the whole list.
	/// </summary>
	public class QuickSorter : SwapSorter
	{
        public QuickSorter() { }
        public QuickSorter(IComparer comparer, ISwap swapper) : base(comparer, swapper) { }
		public override void Sort(IList list)
		{
			// An empty list gives r = -1, so neither pass does anything.
			QuickSort(list, 0, list.Count-1);
			InsertionSort(list, 0, list.Count-1);
		}

        /// <summary>
        /// Sorts a particular distribution of objects contained in the supplied list in an ascending order
        /// using resource efficient swapper class
        /// </summary>
        /// <param name="list">list of unsorted objects</param>
        internal void QuickSort(IList list, int l, int r)
        {
            int MAXX = 4;  // This is a rude way to avoid local programm stacks
            // Ranges of five or fewer elements are left for the insertion sort, which is cheap on
            // nearly sorted data.
            if ((r - l) > MAXX)
            {
                int i = (r + l) >> 1;
                // Median-of-three ordering makes list[l] <= list[i] <= list[r], so list[l] and
                // list[r] act as sentinels that stop the inner scans at the range ends.
                if (Comparer.Compare(list[l], list[i]) > 0) Swapper.Swap(list, l, i);
                if (Comparer.Compare(list[l], list[r]) > 0) Swapper.Swap(list, l, r);
                if (Comparer.Compare(list[i], list[r]) > 0) Swapper.Swap(list, i, r);
                int j = r - 1;
                // Conceals the pivot element
                Swapper.Swap(list, i, j);
                i = l;
                object pivot = list[j];
                while (true)
                {
                    while (Comparer.Compare(list[++i], pivot) < 0)
                        ;
                    while (Comparer.Compare(list[--j], pivot) > 0)
                        ;
                    if (j < i)
                    {
                        break;
                    }
                    Swapper.Swap(list, i, j);
                }
                // Swaps ith and (r-1)th element at the end of the algorithm
                Swapper.Swap(list, i, r - 1);
                QuickSort(list, l, j);
                QuickSort(list, i + 1, r);
            }
        }

        /// <summary>
        /// This is a special variant for insertion sort that sorts only
        /// each subarray. Subarray is defined as a contiguous area of memory
        /// with endpoints specified by (i) and(ii). The method is needed
        /// by the hybrid algorithm above.
        /// </summary>
        /// <param name="list">Unsorted list of comparable objects</param>
        /// <param name="lo">(i)starting point, e.g 0</param>
        /// <param name="hi">(ii) upper bound depending upon algorithm</param>
        internal void InsertionSort(IList list, int lo, int hi)
        {
            for (int i = lo + 1; i <= hi; ++i)
            {
                int j;
                object t = list[i];

                // Shifts larger elements right one step at a time, then drops the saved element
                // into the gap.
                for (j = i; (j > lo) && (Comparer.Compare(list[j - 1], t) > 0); --j)
                {
                    Swapper.Set(list, j, j - 1);
                }
                list[j] = t;
            }
        }
   }
}
