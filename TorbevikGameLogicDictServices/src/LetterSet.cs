/*
 * Counts the letters of a word as codes 0–25 plus the wildcard codes 27 ('?') and 28 ('*'), kept
 * in a FrequencySet base sized for 29 codes. ToCode and ToChar convert between characters and
 * codes. ToString lists the counted codes in code order, for example "?ba" gives "AB?". Explode
 * passes the callback every set that results from putting each letter in place of the '?'
 * wildcards.
 */
using System.Text;
using System;

namespace Torbevik.GameLogic.DictServices
{
    public class LetterSet : FrequencySet
    {
        internal const int NumberLetters = 26;

        internal const int SingleWildcard = 27;

        internal const int AnyWildcard = 28;

        internal const int NumberValidCodes = 29;

        public LetterSet(string word) : base(LetterSet.NumberValidCodes) {
            foreach (char c in word)
            {
                Add(ToCode(c));
            }
        }

        public static int ToCode(char chr)
        {
            if (chr == '?')
            {
                return (SingleWildcard);
            }

            if (chr == '*')
            {
                return (AnyWildcard);
            }

            if ((chr >= 'a') && (chr <= 'z'))
            {
                return ((int) (chr - 'a'));
            }

            if ((chr >= 'A') && (chr <= 'Z'))
            {
                return ((int) (chr - 'A'));
            }

            // Any other character, such as a digit or a space, yields -1, and the constructor
            // still passes that to Add.
            return (-1);
        }

        public static char ToChar(int code, char baseLetter)
        {
            if (code == SingleWildcard)
            {
                return ('?');
            }

            if (code == AnyWildcard)
            {
                return ('*');
            }

            // Letter codes are offsets from baseLetter, so code 2 with 'a' gives 'c' and with 'A'
            // gives 'C'.
            return ((char) (code + baseLetter));
        }

        internal static char ToChar(int code)
        {
            return (ToChar(code, 'A'));
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i != NumberValidCodes; i++)
            {
                for (int j = 0; Frequency(i) > j; j++)
                {
                    sb.Append(ToChar(i));
                }
            }

            return (sb.ToString());
        }

        public delegate void ExplodeDelegate(LetterSet letterSet);

        /// <summary>
        /// When a '?' is present, it is removed and each letter A–Z is tried in its place through a
        /// recursive call, then it is added back. The set therefore ends as it began. The callback
        /// gets this same object, which later iterations change, so it must copy the set if it
        /// keeps it.
        /// </summary>
        public void Explode(ExplodeDelegate explodeDelegate)
        {
            int wildCount = Frequency(SingleWildcard);
            if (wildCount > 0)
            {
                Remove(SingleWildcard);
                for (int i = 0; i != NumberLetters; i++)
                {
                    Add(i);
                    this.Explode(explodeDelegate);
                    Remove(i);
                }

                Add(SingleWildcard);
                return;
            }

            explodeDelegate(this);
        }
    }
}
