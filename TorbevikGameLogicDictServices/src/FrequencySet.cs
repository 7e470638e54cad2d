/*
 * Keeps a count for each of a fixed number of codes in a byte array, plus a running total that Add
 * and Remove keep in step with those counts. Sets can be compared code by code, intersected by
 * per-code minimums, and scored by how many ways one set's counts can be drawn from another's.
 */
using System;

namespace Torbevik.GameLogic.DictServices
{
	[Serializable()]
	public class FrequencySet : ICloneable
	{
		byte[] array ; 
		int totalFrequency ;
		int numberCodes ;
		
		public int Total	{ get	{ return totalFrequency ; }	}
		public int NumberCodes { get { return numberCodes ; }}
		
		
		
		public bool Matches(FrequencySet other)
		{
			for (int i=0; i!= numberCodes; i++)
			{
				if (array[i] != other.array[i])
					return false ;
			}
			return true ;
		}
		
		public byte Frequency(int idx)
		{
			return array[idx] ;
		}
		
		public void SetFrequency(int idx, byte count)
		{
			array[idx] = count ;
		}
		
		
		
		public void Add( int idx)
		{
			array[idx]++ ;
			totalFrequency++ ;
		}
		
		public void Add( byte[] idxs)
		{
			for (int i=0;i<idxs.Length; i++)
			{
				for (int j=0;j<idxs[i];j++)
				{
					Add(i) ;
				}
			}
		}
		
		public void Add( FrequencySet set)
		{
			for( int i=0; i<set.numberCodes; i++ )
			{
				int freq= set.Frequency(i) ;
				
				for( int j=0; j<freq; j++ )
				{
					Add(i) ;
				}
			}
		}
		
		public void Remove( int idx)
		{
			if (array[idx] <= 0)
			{
				throw new Exception("Tried to remove tile that did not exist") ;
			}
			array[idx]-- ;
			totalFrequency-- ;
		}

		/// <summary>
		/// Returns N choose R, alternating runs of multiplying by a falling N and dividing by a
		/// falling R to keep the value small; e.g. XCombs(2,4) multiplies 4*3=12, then divides by 2
		/// to give 6.
		/// </summary>
		public static UInt32 XCombs(int R, int N)
		{
			UInt32 value = 1 ;
			int i = R ;

			if (R > N)
			{
				throw new Exception("Invalid combination calculation") ;
			}

			while (R > 1 || i > 0)
			{
				while (i-- > 0)
				{
					value *= (UInt32)(N--) ;
					
					if (N > 0 && value >= (Int32.MaxValue / N)) break ;
				}
				
				while (R > 1)
				{
					value /= (UInt32)(R--) ;
					
					if (N > 0 && value < (Int32.MaxValue / N)) break ;
				}
			}
			
			return value ;
		}
		
		/// <summary>
		/// Multiplies, code by code, the ways to choose this set's count out of from's count; e.g.
		/// needing {1,2} from {2,3} gives 2*3=6, and a code needed zero times contributes 1.
		/// </summary>
		public int From(FrequencySet from)
		{
			UInt32 retV = 1 ;
						
			for (var i=0; i!= numberCodes; i++)
			{
				// any requirements that we have can't be met with
				// from, so there is no combination possible
				if (array[i] > from.array[i])
				{
					return 0 ;	
				}

				retV *= XCombs(array[i], from.array[i]) ;
			}
			return (int)retV ;
		}
		
		public bool Empty
		{
			get { return (totalFrequency == 0) ; }
		}

		public FrequencySet(int _numberCodes)
		{
			numberCodes = _numberCodes ;
			array = new byte[numberCodes];
		}
		
		/// <summary>
		/// Stores the per-code minimum of the two sets in writeTo through SetFrequency, which
		/// leaves writeTo's Total unchanged.
		/// </summary>
		public void SubSet( FrequencySet second, FrequencySet writeTo )
		{
			for( int k =0; k<numberCodes; k++ )
			{
				byte thisFreq = Frequency(k) ;
				byte secondFreq = second.Frequency(k) ;

				if (thisFreq < secondFreq)
				{
					writeTo.SetFrequency(k, thisFreq) ;
				}
				else
				{
					writeTo.SetFrequency(k, secondFreq) ;
				}
			}
		}
		/// <summary>
		/// Copies the count array as well, so the clone's counts change independently of this set.
		/// </summary>
		public object Clone()
		{
			FrequencySet clone = (FrequencySet)MemberwiseClone() ;
			clone.array = (byte[])array.Clone() ;
			return clone ;
		}
	}
}
