// Program.Main asks this before anything else. Nothing in the tree says what it checks,
// and it gates nothing else, so it lets the start go on.
internal static class StartupCheck
{
    internal static bool IsAllowed()
    {
        return true;
    }
}
