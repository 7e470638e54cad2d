// Stand-in for the outside NSort sorting library: the swap interface and the sorter base class
// that the copied NSort files beside it (DefaultSwap, FastQuickSorter) build on.
using System.Collections;

namespace NSort
{
	/// <summary>
	/// Moves elements about inside a list on behalf of a sorter.
	/// </summary>
	public interface ISwap
	{
		void Swap(IList array, int left, int right);
		void Set(IList array, int left, int right);
		void Set(IList array, int left, object obj);
	}

	/// <summary>
	/// A sorter that compares with Comparer and moves elements with Swapper.
	/// </summary>
	public abstract class SwapSorter
	{
		private IComparer comparer;
		private ISwap swapper;

		/// <summary>
		/// Compares with the elements' own IComparable and swaps them in place.
		/// </summary>
		public SwapSorter() : this(System.Collections.Comparer.Default, new DefaultSwap())
		{
		}

		public SwapSorter(IComparer comparer, ISwap swapper)
		{
			this.comparer = comparer;
			this.swapper = swapper;
		}

		public IComparer Comparer
		{
			get { return comparer; }
		}

		public ISwap Swapper
		{
			get { return swapper; }
		}

		public abstract void Sort(IList list);
	}
}
