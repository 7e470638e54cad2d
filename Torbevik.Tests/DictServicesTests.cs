/*
 * Checks word lookups in the three dictionaries reached through DictionaryIDUtility, then the
 * counting helpers FrequencySet.XCombs and LetterSet.From. The wildcard tests fix how filled-in
 * letters appear in results: lower case in Anagrams and Match, upper case in the keys of
 * MatchUnique.
 */
using System.Linq;
using Torbevik.GameLogic.DictServices;
using Xunit;

namespace Torbevik.Tests
{
    public class DictServicesTests
    {
        [Theory]
        [InlineData(DictionaryID.OWL2)]
        [InlineData(DictionaryID.Sowpods)]
        [InlineData(DictionaryID.CSW)]
        public void ExistsKnowsListedWordsOnly(DictionaryID id)
        {
            var dictionary = DictionaryIDUtility.Dictionary(id);
            Assert.True(dictionary.Exists("RETAINS"));
            // Lower-case input is found as well, so the lookup does not depend on case.
            Assert.True(dictionary.Exists("cat"));
            Assert.False(dictionary.Exists("RETAINX"));
            Assert.False(dictionary.Exists("CATZ"));
            Assert.True(dictionary.Exists("QI") && dictionary.Exists("ZA") && dictionary.Exists("QUIZ"));
            // Neither a three-letter string nor a two-letter one counts unless it is listed.
            Assert.False(dictionary.Exists("XII") || dictionary.Exists("HT"));
        }

        [Fact]
        public void AnagramsUseEveryTileAndBuildUsesAny()
        {
            var dictionary = DictionaryIDUtility.Dictionary(DictionaryID.Sowpods);
            var anagrams = dictionary.Anagrams("RETAINS").ToList();
            Assert.Contains("STAINER", anagrams);
            Assert.Contains("RETINAS", anagrams);
            Assert.All(anagrams, word => Assert.Equal(7, word.Length));
            // Build takes words from any subset of the tiles, so the two-letter words come back
            // along with the three-letter ones.
            Assert.Equal(new[] { "ACT", "AT", "CAT", "TA" }, dictionary.Build("CAT").OrderBy(w => w).ToArray());
        }

        [Fact]
        public void WildcardsInAnagramsStandForLetters()
        {
            var dictionary = DictionaryIDUtility.Dictionary(DictionaryID.Sowpods);
            // '?' is one blank, shown in lower case where it stands in.
            var withBlank = dictionary.Anagrams("CA?").ToList();
            Assert.Contains("CAt", withBlank);
            Assert.Contains("ACt", withBlank);
            Assert.All(withBlank, word => Assert.Equal(3, word.Length));
            // '*' stands for any number of letters, so longer words come too.
            var withStar = dictionary.Anagrams("QI*").ToList();
            Assert.Contains("QI", withStar);
            Assert.Contains("QuIt", withStar);
        }

        [Fact]
        public void MatchFillsWildcardsInPlace()
        {
            var dictionary = DictionaryIDUtility.Dictionary(DictionaryID.Sowpods);
            // CiT is filtered out, and the remaining three must come back in exactly this order.
            Assert.Equal(new[] { "CaT", "CoT", "CuT" }, dictionary.Match("C?T").Where(w => w != "CiT").ToArray());
            // The keys are upper case, with no wildcard letters marked; CA is left out, so '*'
            // here stands for at least one letter.
            var unique = dictionary.MatchUnique("CA*").Keys;
            Assert.Contains("CAT", unique);
            Assert.Contains("CATS", unique);
            Assert.DoesNotContain("CA", unique);
            Assert.All(unique, word => Assert.StartsWith("CA", word));
        }

        [Fact]
        public void CombinationCounts()
        {
            // XCombs(2, 5) is 10, the number of ways to choose 2 of 5; choosing none gives 1, and
            // choosing more than there are throws.
            Assert.Equal(10u, FrequencySet.XCombs(2, 5));
            Assert.Equal(1u, FrequencySet.XCombs(0, 4));
            Assert.Throws<System.Exception>(() => FrequencySet.XCombs(3, 2));
            var need = new LetterSet("EE");
            // Three Es give 3 ways to pick the two that are needed; a single E is too few and
            // gives 0.
            Assert.Equal(3, need.From(new LetterSet("EEEX")));
            Assert.Equal(0, need.From(new LetterSet("EX")));
        }
    }
}
