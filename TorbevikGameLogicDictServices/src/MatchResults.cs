/*
 * A sorted list keyed by string whose typed enumeration yields only the keys, in sorted order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Torbevik.GameLogic.DictServices
{
	public class MatchResults : SortedList<String, Boolean> , IEnumerable<String>
	{
		new public IEnumerator<String> GetEnumerator()
		{
			return new MatchResultsEnumerator( base.GetEnumerator() );
		}
		
	}
}
