/*
 * Holds the options one game is played under: the dictionary choice, the challenge mode, the US
 * end-of-game scoring flag and the time allowed on the clock. The Dictionary property looks the
 * dictionary up from its ID on every read instead of storing it.
 */
using Torbevik.GameLogic.DictServices;

namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class RuleSettings : System.ICloneable
	{
		DictionaryID dictionaryID = DictionaryID.OWL2;
		public DictionaryID DictionaryID
		{
			get { return dictionaryID; }
			set { dictionaryID = value; }
		}

		public Dictionary Dictionary
		{
			get { return DictionaryIDUtility.Dictionary(dictionaryID); }
		}

		ChallengeMode challengeMode;
		public ChallengeMode ChallengeMode
		{
			get { return challengeMode; }
			set { challengeMode = value; }
		}

		bool usRules;
		public bool USRules
		{
			get { return usRules; }
			set { usRules = value; }
		}

		System.TimeSpan timeOnClock;
		public System.TimeSpan TimeOnClock
		{
			get { return timeOnClock; }
			set { timeOnClock = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
