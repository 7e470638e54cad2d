namespace Torbevik.Display
{
    /// <summary>
    /// Steps of a duplicate game that the advice panel answers with what to do next.
    /// </summary>
    public enum AdviceEvent
    {
        NewDuplicateGameStarted, TileDropped, PlayableMoveRegistered, SubmitPressed, ListClicked, ShowBestPressed, NextPressed
    }
}
