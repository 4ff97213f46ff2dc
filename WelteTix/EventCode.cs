namespace WelteTix
{
    /// <summary>
    /// Requests from the toolbar and the tray menu; the values follow on after ResultCodes, since
    /// one handler takes both.
    /// </summary>
    public enum EventCode
    {
        OpenSearchResults = 100,
        UpdateMode,
        UpdateHotKey,
        ShowToolbar,
        ExitRequest
    }
}
