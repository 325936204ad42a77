/*
 * The base for parsers that decode an integer into named integer fields. Subclasses fill
 * flagValues in ApplyFlags. GetFlag throws KeyNotFoundException for a name that has not been
 * filled in yet.
 */
using System.Collections.Generic;

public abstract class FlagsParserBase
{
    protected int flags;

    public abstract void ApplyFlags(int value);

    protected Dictionary<string, int> flagValues = new Dictionary<string, int>();

    protected FlagsParserBase()
    {
    }

    public int GetFlag(string name)
    {
        return this.flagValues[name];
    }
}
