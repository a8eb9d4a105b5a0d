public static class Scriptt {
    /// <summary>When set, a completed level offers no NEXT LEVEL button.</summary>
    public static bool levelDone;
}
