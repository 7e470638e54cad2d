/*
 * Walks a word tree packed into a uint array. The low five bits of each entry hold a letter code,
 * bit 32 marks the last sibling, bit 64 marks a word end, and bits 8 and up give the index of the
 * first child. A Node holds only its position, so Clone copies it to branch a search.
 */
using System;

namespace Torbevik.GameLogic.DictServices
{
    public class Node : ICloneable
    {
        uint atIdx;
        uint[] array;

        /// <summary>
        /// The wildcard codes of LetterSet: SingleWildcard stands for any one letter ('?'),
        /// AnyWildcard for any number of letters ('*').
        /// </summary>
        public enum SpecialLetter { SingleWildcard = LetterSet.SingleWildcard, AnyWildcard = LetterSet.AnyWildcard }

        public Boolean DownTreeHere()
        {
            atIdx = (array[atIdx] >> 8);
            return (atIdx != 0);
        }

        public Boolean HuntLetter(Int32 letter)
        {
            // The mask 63 keeps the last-sibling bit, so the last entry compares as at least 32
            // and stops the scan for any letter code up to 28.
            while ((array[atIdx] & 63u) < letter)
            {
                atIdx++;
            }
            return (CurrentLetter() == letter);
        }

        public Boolean IsWord()
        {
            return ((array[atIdx] & 64u) != 0);
        }

        public Int32 CurrentLetter()
        {
            return ((Int32) (array[atIdx] & 31u));
        }

        public Boolean CurrentLetterLast()
        {
            return ((array[atIdx] & 32u) != 0);
        }

        public Node(uint[] _array)
        {
            array = _array;
            atIdx = 0;
        }

        public Object Clone()
        {
            return MemberwiseClone();
        }
    }
}
