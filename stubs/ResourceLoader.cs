// Stand-in for the code virtualizer that ran the program's virtualized method bodies
// (the calls in NativeBridge.cs). Those bodies are not part of this source, so every call
// fails with NotSupportedException naming the method id.
using System;
using System.IO;

internal static class ResourceLoader
{
    internal static ScriptRunner Wd()
    {
        return new ScriptRunner();
    }

    internal static Stream Xd()
    {
        return Stream.Null;
    }
}

internal sealed class ScriptRunner
{
    internal void a(Stream stream, string methodId, object[] args)
    {
        acf(stream, methodId, args);
    }

    internal object acf(Stream stream, string methodId, object[] args)
    {
        throw new NotSupportedException(
            "The virtualized method \"" + methodId + "\" is not part of this source.");
    }
}
