using System.Collections;

namespace NSort
{
	/// <summary>
	/// A default swap function that simply swaps the elements at index left and right in an array.
	/// </summary>
	public class DefaultSwap : ISwap
	{
		/// <summary> Swaps the element at index left and right in an array.
		///
		/// </summary>
		/// <param name="array">an array.
		/// </param>
		/// <param name="left">the index of an element.
		/// </param>
		/// <param name="right">the index of an element.
		/// </param>
		///
		public void  Swap(IList array, int left, int right)
		{
			object tmp = array[left];
			array[left] = array[right];
			array[right] = tmp;
		}
		
		/// <summary>
		/// Copies the element at right into left, leaving right unchanged.
		/// </summary>
		public void Set(IList array, int left, int right)
		{
			array[left] = array[right];
		}
		
		public void Set(IList array, int left, object obj)
		{
			array[left] = obj;
		}
	}
}
