using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
 
namespace Torbevik.GameLogic.DictServices
{
	public abstract class Dictionary
	{
		internal abstract UInt32[] Array { get; }
		
		/// <summary>
		/// Walks one letter per call; the node is moved down in place, so callers must pass a fresh
		/// node such as one from TopNode. An empty word throws here, since word[0] does not exist.
		/// </summary>
		internal static bool Exists(String word, int wordLength, int inString, Node node)
		{
			int code = LetterSet.ToCode(word[inString]);
			 
			if (!node.HuntLetter(code))
			{
				return false ;
			}
			
			// The last letter must end a word in the tree; a prefix of a longer word alone is not
			// enough.
			if (inString == wordLength - 1)
				return node.IsWord();
			
			// There are more letters to check, so a leaf with no children means the word cannot
			// exist.
			if (!node.DownTreeHere())
				return false ;
			
			return Exists(word, wordLength, inString+1, node) ;
		}
		
		public bool Exists(String word)
		{
			var node = this.TopNode();
			
			return Exists(word, word.Length, 0, node) ;
		}
		
		/// <summary>
		/// Stops at the first word not found; an empty list returns true.
		/// </summary>
		public bool Exists(List<String> words)
		{
			foreach (var word in words)
				if (!Exists(word))
					return false ;
			
			return true ;
		}
		
		/// <summary>
		/// Depth first search over the tree. letters and soFar are shared across all levels and are
		/// changed in place, so each step must be undone before trying the next code.
		/// </summary>
		internal static IEnumerable<string> Anagrams(LetterSet letters, StringBuilder soFar, Node node, bool buildMode,  int minLetters, int maxLetters)
		{
			
			// Only codes 0 to 25 are real letters; the special tile codes are looked up through
			// Frequency instead.
			for (int code=0;code < LetterSet.NumberLetters; code++)
			{
				if (!node.HuntLetter(code))
				{
					 continue ;
				}

				int thisUse = -1 ;

				/// prefer to use the idea letter we need
				if (letters.Frequency(code) > 0)
				{
					thisUse = code ;
					soFar.Append(LetterSet.ToChar(code)) ;
				}
				/// otherwise if we have a blank tile use it
				else if (letters.Frequency((int)Node.SpecialLetter.SingleWildcard) > 0)
				{
					thisUse = (int)Node.SpecialLetter.SingleWildcard ;
					soFar.Append(LetterSet.ToChar(code, 'a')) ;

				}
				/// otherwise if we have a wildcard tile use it
				else if (letters.Frequency((int)Node.SpecialLetter.AnyWildcard) > 0)
				{
					thisUse = (int)Node.SpecialLetter.AnyWildcard ;
					soFar.Append(LetterSet.ToChar(code, 'a')) ; 
				}

				/// if we didn't have this letter, go back
				if ((thisUse == -1))
				{
				    continue ;
				}

				/// unless we chose the wildcard tile, remove the tile from the set;
				/// the wildcard tile is left alone, since we might
				/// use it again for a different letter
				if (thisUse != (int)Node.SpecialLetter.AnyWildcard)
				{
					letters.Remove(thisUse) ;
				}
				
				/// if this is a word within the length limits, and we are
				/// building words or have nothing more left to try,
				/// then return this word
				if ( (buildMode || letters.Empty || ((letters.Frequency((int)Node.SpecialLetter.AnyWildcard) > 0) && (letters.Total == 1)) ) &&
				    (node.IsWord()) && (soFar.Length >= minLetters) && (soFar.Length <= maxLetters))
				{
					yield return soFar.ToString() ;
				}

				/// if there are more letters to add, try adding
				/// those before returning this letter to the set
				if (!letters.Empty)
				{
					// The clone keeps node on this level, so HuntLetter for the next code still
					// works after the recursion has moved down the tree.
					var thisNode = (Node)node.Clone() ;

					if (thisNode.DownTreeHere())
					{
						foreach (var s in Anagrams(letters, soFar, thisNode, buildMode, minLetters, maxLetters))
							yield return s ;
					}
				}
				
				// Drop this letter before the loop tries the next code, so soFar matches the depth
				// again.
				soFar.Remove(soFar.Length-1, 1) ;
				
				/// now that we are done trying this letter,
				/// put it back in the set if we really used it
				if (thisUse != (int)Node.SpecialLetter.AnyWildcard)
				{
					letters.Add(thisUse) ;
				}
			}
		}
		
		public IEnumerable<string> Anagrams(String word, bool buildMode, int minLetters, int maxLetters)
		{
			var soFar = new StringBuilder() ;
			var letters = new LetterSet(word) ;
			var node = this.TopNode() ;
			
			
			foreach (var anag in Anagrams(letters, soFar, node, buildMode, minLetters, maxLetters))
				yield return anag ;
		}
		
		public IEnumerable<string> Anagrams(String match)
		{
			// Each star may stand for any number of extra letters, so the length has no upper
			// limit when there is a star. For "ab*" the minimum is 2 and there is no maximum.
			foreach (var anag in Anagrams(match, false, match.Replace("*","").Length, (match.IndexOf("*") == -1) ? match.Length : Int32.MaxValue))
				yield return anag ;
		}

		
		public IEnumerable<string> Build(String match)
		{
			// Build gives out every word of 1 up to match.Length letters that fits the tiles.
			foreach (var anag in Anagrams(match, true, 1, match.Length))
				yield return anag ;
		}
		
		

		
		/// <summary>
		/// Wildcards are expanded by changing the pattern string and searching again from the same
		/// position, each time with a cloned node.
		/// </summary>
		internal static IEnumerable<String> Matches(String word, int inString, Node node)
		{
			int code = LetterSet.ToCode(word[inString]);
			
			// if this is a dummy character, then we aren't actually going to do any real checking
			if (code == (int)Node.SpecialLetter.SingleWildcard)
			{
				var expanded = new StringBuilder(word) ;
				
				for (int i=0;i<LetterSet.NumberLetters;i++)
				{
					// Written as lower case so the letters that came from wildcards can be told
					// apart in the result.
					expanded[inString] = (char)('a' + (LetterSet.ToChar(i) - 'A')) ;

					foreach (var match in Matches(expanded.ToString(), inString, (Node)node.Clone()))
						yield return match ;

				}
				yield break ;

			}
			if (code == (int)Node.SpecialLetter.AnyWildcard)
			{
				var expanded = new StringBuilder(word) ;
				// Inserting a letter keeps the wildcard after it, so the same wildcard can stand
				// for more letters.
				expanded.Insert(inString, "_") ;

				for (int i=0;i<LetterSet.NumberLetters;i++)
				{
					expanded[inString] = (char)('a' + i) ;

					foreach (var match in Matches(expanded.ToString(), inString, (Node)node.Clone()))
						yield return match ;

				}

				/// if this is a dummy character, then we also need to match with it removed
				if (inString != word.Length - 1)
				{
					var withoutWildcard = new StringBuilder(word) ;
					withoutWildcard.Remove(inString, 1) ;

					foreach (var match in Matches(withoutWildcard.ToString(), inString, (Node)node.Clone()))
						yield return match ;
				}
				yield break ;

			}

			if (!node.HuntLetter(code))
				yield break ;
			
			
			/// remove the final letter, if it is a dummy letter.
			/// when we match the word this makes it easier to tell,
			/// because otherwise you have to scan the set of letters
			/// and compare, and we don't have the original object.
			/// this is time saving though
			var trimmed = word.TrimEnd( LetterSet.ToChar((int)Node.SpecialLetter.AnyWildcard)) ;
			
			// A word is only given out when this position is the last real letter once trailing
			// wildcards are cut off.
			if ((inString == trimmed.Length-1) && (node.IsWord()))
			{
				yield return trimmed ;
			}

			if ((inString != word.Length - 1) && (node.DownTreeHere()))
			{
				foreach (var s in Matches(word, inString+1, node))
					yield return s ;
			}
		}
		
		public IEnumerable<String> Match(String word)
		{
			Node node = this.TopNode() ;
			
			foreach (var s in Matches(word, 0, node))
				yield return s ;
		}
		/// <summary>
		/// The same word can be reached through different wildcard paths, so results are made upper
		/// case and kept only once, in sorted order.
		/// </summary>
		public MatchResults MatchUnique(String word)
		{
			MatchResults uni = new MatchResults() ;
			
			foreach (var match in Match(word))
			{
				var searchFor = match.ToUpper() ;
				
				if (!uni.ContainsKey(searchFor))
					uni.Add(searchFor, false) ;
			}
			return uni ;
		}
		

		/// <summary>
		/// The top node is constructed from the array
		/// </summary>
		/// <returns>A new instance of the top node</returns>
		public Node TopNode()
		{
			return new Node(this.Array) ;
		}

	}
}
