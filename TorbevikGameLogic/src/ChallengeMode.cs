namespace Torbevik.GameLogic
{
    /// <summary>
    /// DoubleChallenge: a challenge of a good play loses the challenger's turn. VoidChallenge: a
    /// play with a word not in the dictionary is taken back at once. Phrases: the words of a play
    /// being laid are checked as it is laid. LongPassingUnnecessary: the duplicate game.
    /// </summary>
    public enum ChallengeMode
    {
        DoubleChallenge,
        VoidChallenge,
        Phrases,
        LongPassingUnnecessary
    }
}
