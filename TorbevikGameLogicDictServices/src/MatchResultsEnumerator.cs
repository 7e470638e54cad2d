/*
 * Wraps a key/value enumerator and exposes only each pair's key, passing MoveNext, Reset and
 * Dispose straight through to the wrapped enumerator, so MatchResults can be enumerated as plain
 * strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Torbevik.GameLogic.DictServices
{
	internal class MatchResultsEnumerator : IEnumerator<string> , IDisposable , IEnumerator
	{
		IEnumerator<KeyValuePair<String, bool>> enumerator ;
	    public MatchResultsEnumerator( IEnumerator<KeyValuePair<String, bool>> _enumerator )
	    {
	        enumerator = _enumerator ;
	    }
	    public String Current {
	        get { return enumerator.Current.Key ; }
	    }
	    
	    public void Dispose() { enumerator.Dispose() ; }
	    object IEnumerator.Current {
	    	get {return enumerator.Current.Key ;}
	    }
	    public bool MoveNext() { return enumerator.MoveNext() ; }
	    public void Reset() { enumerator.Reset() ; }
	}
}
