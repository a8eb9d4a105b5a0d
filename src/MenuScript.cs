public static class MenuScript {
    /// <summary>Set by General when a level is complete.</summary>
    public static bool check;
}
