/*
 * Static helpers that convert values to and from text, look up or map values with fallbacks, round
 * numbers, and format integers and bytes as Roman numerals, letter labels and hexadecimal. Number
 * and date formatting and parsing use the invariant culture, so results do not vary with the
 * thread's culture. When a plain parse fails, the integer parse helpers parse the text as a double
 * and round it half away from zero through the Round* helpers. ToBoolOr relies on a hand-written
 * scanner that classifies text as false, true or unrecognized. Hex output draws on lookup tables
 * built once per case in nested static classes, and Roman numerals walk a pair of parallel value
 * and symbol tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

internal static partial class ConvertExtensions
{
    /// <summary>
    /// Returns the value unboxed when it is exactly a TValue, otherwise fallback; null and other
    /// numeric types get no conversion, so a boxed int asked for as long yields fallback.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static TValue AsOrFallback<TValue>(this object value, TValue fallback) where TValue : struct
    {
        if (value is TValue)
        {
            return (TValue)value;
        } else
        {
            return fallback;
        }
    }

    /// <summary>
    /// Same type test as AsOrFallback, but a mismatch or null yields default(TValue), for example 0
    /// or false.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static TValue AsOrDefault<TValue>(this object value) where TValue : struct
    {
        if (value is TValue)
        {
            return (TValue)value;
        } else
        {
            return default;
        }
    }

    /// <summary>
    /// Treats a null collection the same as an empty one, so callers need no separate null check.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool AnyItems<T>(this ICollection<T> collection) => collection != null && collection.Count > 0;

    /// <summary>
    /// Uses the default equality comparer, so 0, false, null and an all-default struct are all
    /// replaced by fallback; any other value comes back unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static T CoalesceDefault<T>(this T value, T fallback) => EqualityComparer<T>.Default.Equals(value, default) ? fallback : value;

    /// <summary>
    /// Disposes the argument if it is not null, swallowing any exception Dispose throws, and
    /// returns the same reference so the call can sit inside an expression.
    /// </summary>
    public static TDisposable DisposeQuietly<TDisposable>(this TDisposable disposable) where TDisposable : IDisposable
    {
        // The cast to object lets the null test compile for an unconstrained generic; a value-type
        // argument boxes to a non-null object and is always disposed.
        if ((object)disposable is object)
        {
            try
            {
                disposable.Dispose();
            }
            catch (Exception)
            {
            }
        }

        return disposable;
    }

    /// <summary>
    /// False when the array is null or empty or when value is a null reference; otherwise
    /// Array.IndexOf looks for a match through Equals.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool IsInArray<T>(T value, T[] values) => values is object && values.Length != 0 && !ReferenceEquals(value, default) && Array.IndexOf(values, value) != -1;

    /// <summary>
    /// Returns a new ComparableComparer; its Compare sets the ordering.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static IComparer<TItem> GetComparer<TItem>() where TItem : IComparable<TItem>
    {
        return new ComparableComparer<TItem>();
    }

    /// <summary>
    /// Checks the lower bound first, so if minimum exceeds maximum, a value below minimum returns
    /// minimum. Example: 15 with bounds 0 and 10 returns 10.
    /// </summary>
    public static T Clamp<T>(this T value, T minimum, T maximum) where T : IComparable<T>
    {
        if (value.CompareTo(minimum) < 0)
        {
            return minimum;
        } else if (value.CompareTo(maximum) > 0)
        {
            return maximum;
        } else
        {
            return value;
        }
    }

    /// <summary>
    /// A null dictionary and a missing key both yield default(TValue), which cannot be told apart
    /// from a stored default value.
    /// </summary>
    public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
    {
        if (dictionary is object && dictionary.TryGetValue(key, out var found))
        {
            return found;
        }

        return default;
    }

    /// <summary>
    /// Same lookup as GetValueOrDefault, with a caller-chosen fallback for a null dictionary or a
    /// missing key.
    /// </summary>
    public static TValue GetValueOr<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue fallback)
    {
        if (dictionary is object && dictionary.TryGetValue(key, out var found))
        {
            return found;
        } else
        {
            return fallback;
        }
    }

    /// <summary>
    /// Looks value up through MapOrFallback with default(TMapped) as the fallback.
    /// </summary>
    public static TMapped MapValue<TValue, TMapped>(TValue value, TValue[] values, TMapped[] mapped)
    {
        return MapOrFallback(value, values, mapped, default);
    }

    /// <summary>
    /// Treats values and mapped as parallel arrays: the position of the first equal item in values
    /// picks the result from mapped. Example: values {1, 2, 3} and mapped {"a", "b"} map 2 to "b",
    /// while 3 sits at index 2, past the end of mapped, so fallback is returned.
    /// </summary>
    public static TMapped MapOrFallback<TValue, TMapped>(TValue value, TValue[] values, TMapped[] mapped, TMapped fallback)
    {
        if (values is null)
            return fallback;
        if (mapped is null)
            return fallback;
        
        int index = Array.IndexOf(values, value);
        if (index == -1 || index >= mapped.Length)
        {
            return fallback;
        }

        return mapped[index];
    }

    /// <summary>
    /// Same parallel lookup as MapOrFallback, over sequences. values is walked until the first
    /// equal item, and only then is mapped walked up to that position, so neither sequence is
    /// enumerated further than the answer needs. A mapped sequence shorter than the match position
    /// yields fallback.
    /// </summary>
    public static TMapped MapEnumerable<TValue, TMapped>(TValue value, IEnumerable<TValue> values, IEnumerable<TMapped> mapped, TMapped fallback)
    {
        if (values is null)
            return fallback;

        if (mapped is null)
            return fallback;

        // index counts the items of values passed so far, which is the position the mapped walk
        // must reach.
        int index = 0;
        var comparer = EqualityComparer<TValue>.Default;
        foreach (TValue item in values)
        {
            if (comparer.Equals(value, item))
            {
                int mappedIndex = 0;
                foreach (TMapped mappedItem in mapped)
                {
                    if (index == mappedIndex)
                    {
                        return mappedItem;
                    }

                    mappedIndex += 1;
                }

                return fallback;
            }

            index += 1;
        }

        return fallback;
    }

    /// <summary>
    /// Calls action on each element that is a TItem, skipping nulls and other types, and returns
    /// the same sequence for chaining; a null sequence or action returns items untouched.
    /// </summary>
    public static IEnumerable ForEachOfType<TItem>(this IEnumerable items, Action<TItem> action)
    {
        if (items is null || action is null)
        {
            return items;
        }

        foreach (var item in items)
        {
            if (item is TItem)
            {
                action((TItem)item);
            }
        }

        return items;
    }

    /// <summary>
    /// Appends items to collection and returns collection; when either argument is null, nothing is
    /// added.
    /// </summary>
    public static TCollection AddItems<TCollection, T>(this TCollection collection, IEnumerable<T> items) where TCollection : ICollection<T>
    {
        if (items is null)
        {
            return collection;
        }

        if (collection is null)
        {
            return collection;
        }

        // A List gets one AddRange call instead of repeated Add calls; any other collection falls
        // through to the loop.
        var list = collection as List<T>;
        if (list is object)
        {
            list.AddRange(items);
            return collection;
        }

        foreach (var item in items)
        {
            collection.Add(item);
        }

        return collection;
    }

    /// <summary>
    /// Formats with invariant date settings, so the text does not depend on the current culture.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string DateTimeOffsetToText(this DateTimeOffset value) => value.ToString(DateTimeFormatInfo.InvariantInfo);

    [System.Diagnostics.DebuggerStepThrough()]
    public static string IntToText(this int value) => value.ToString(NumberFormatInfo.InvariantInfo);

    /// <summary>
    /// Magnitudes below 0.00001 return a stored resource string instead of a formatted number;
    /// larger values format with invariant settings. Example: 0.000001 takes the resource string,
    /// while 0.5 formats as "0.5".
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string FloatToText(this float value)
    {
        if (Math.Abs(value) < 0.00001d)
            return StringResources.GetString(1601134298);

        return value.ToString(NumberFormatInfo.InvariantInfo);
    }

    /// <summary>
    /// Same as FloatToText, with a threshold of 1e-12 for doubles and the same resource string
    /// below it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string DoubleToText(this double value)
    {
        if (Math.Abs(value) < 0.000000000001d)
            return StringResources.GetString(1601134298);

        return value.ToString(NumberFormatInfo.InvariantInfo);
    }

    [System.Diagnostics.DebuggerStepThrough()]
    public static string LongToText(this long value) => value.ToString(CultureInfo.InvariantCulture);

    [System.Diagnostics.DebuggerStepThrough()]
    public static string DecimalToText(this decimal value) => value.ToString(NumberFormatInfo.InvariantInfo);

    /// <summary>
    /// Null or empty text returns fallback at once, which also keeps ClassifyBoolText from reading
    /// the first character of an empty string.
    /// </summary>
    public static bool ToBoolOr(this string text, bool fallback)
    {
        if (string.IsNullOrEmpty(text))
        {
            return fallback;
        }

        // A classifier result of 0 breaks out to return false, 1 returns true, and -1
        // (unrecognized) returns fallback.
        switch (ClassifyBoolText(text))
        {
            case var @case when @case == 0:
                {
                    break;
                }
            case var case1 when case1 == 1:
                {
                    return true;
                }

            default:
                {
                    return fallback;
                }
        }

        return false;
    }

    /// <summary>
    /// Returns 1 for a true-like word, 0 for a false-like word and -1 when unrecognized; the text
    /// must hold at least one character. Leading whitespace is skipped, one word is matched
    /// case-insensitively, and only whitespace may follow it, so " Yes " gives 1 and "yes!" gives
    /// -1. It recognizes true, yes, on and ok (1), false, no and off (0), several single CJK
    /// characters, and numbers, where any nonzero digit means 1.
    /// </summary>
    private static int ClassifyBoolText(string text)
    {
        int index = 0;
        int length = text.Length;
        int found = -1;
        do
        {
            char current = text[index];
            switch (current)
            {
                case 'T':
                case 't':
                    {
                        // The bound check index + 3 < length makes sure the three following
                        // characters exist before they are read. A 'T' not followed by "rue" in
                        // any case fails the whole text at once rather than being skipped. Example
                        // "TRUE": index 0, 3 < 4, reads R, U and E, and leaves index on the last
                        // letter.
                        if (index + 3 < length && ((current = text[++index]) == 'r' || current == 'R') && ((current = text[++index]) == 'u' || current == 'U') && ((current = text[++index]) == 'e' || current == 'E'))
                        {
                            found = 1;
                            break;
                        }

                        return -1;
                    }

                case 'F':
                case 'f':
                    {
                        if (index + 4 < length && ((current = text[++index]) == 'a' || current == 'A') && ((current = text[++index]) == 'l' || current == 'L') && ((current = text[++index]) == 's' || current == 'S') && ((current = text[++index]) == 'e' || current == 'E'))
                        {
                            found = 0;
                            break;
                        }

                        return -1;
                    }

                case 'y':
                case 'Y':
                    {
                        if (index + 2 < length && ((current = text[++index]) == 'e' || current == 'E') && ((current = text[++index]) == 's' || current == 'S'))
                        {
                            found = 1;
                            break;
                        }

                        return -1;
                    }

                case 'n':
                case 'N':
                    {
                        if (index + 1 < length && ((current = text[++index]) == 'o' || current == 'O'))
                        {
                            found = 0;
                            break;
                        }

                        return -1;
                    }

                case 'o':
                case 'O':
                    {
                        // start records the 'o' so that after a failed "off" match the index can
                        // be rewound and "on" or "ok" tried from the same place. Example "of": the
                        // bounds fail for "off", the index rewinds, and 'f' is neither n nor k, so
                        // the result is -1.
                        int start = index;
                        if (index + 2 < length && ((current = text[++index]) == 'f' || current == 'F') && ((current = text[++index]) == 'f' || current == 'F'))
                        {
                            found = 0;
                            break;
                        }

                        index = start;
                        if (index + 1 < length && ((current = text[++index]) == 'n' || current == 'N' || current == 'k' || current == 'K'))
                        {
                            found = 1;
                            break;
                        }

                        return -1;
                    }

                // These single characters decide the result without any look-ahead; whatever
                // follows must still be whitespace only.
                case '对':
                    {
                        found = 1;
                        break;
                    }

                // When another character follows, index moves onto it, so that one character,
                // whatever it is, is passed over before the trailing-whitespace check.
                case '错':
                    {
                        if (index + 1 < length)
                        {
                            index += 1;
                        }

                        found = 0;
                        break;
                    }

                // The following character is consumed whenever one exists: code 30830 gives 1 and
                // any other gives 0, and this character alone gives 0.
                case '正':
                    {
                        if (index + 1 < length && text[++index] == 30830)
                        {
                            found = 1;
                        } else
                        {
                            found = 0;
                        }

                        break;
                    }

                case '开':
                    {
                        found = 1;
                        break;
                    }

                case '是':
                    {
                        found = 1;
                        break;
                    }

                case '否':
                    {
                        found = 0;
                        break;
                    }

                case '关':
                    {
                        found = 0;
                        break;
                    }

                // Whitespace before the word is skipped by breaking out with found still -1, so
                // the outer loop moves on to the next character.
                default:
                    {
                        if (char.IsWhiteSpace(current))
                        {
                            break;
                        }

                        // A number ends the scan here and returns directly. After the first
                        // character, only numeric characters, whitespace and at most one '.' are
                        // allowed; any other character, including a second sign, gives -1. The
                        // result is 1 if any digit from 1 to 9 appears, else 0. Example: "-0.00"
                        // gives 0, " 0.5" gives 1 and "1-" gives -1.
                        if ((current >= '0' && current <= '9') || current == '-' || current == '+' || current == '.')
                        {
                            bool nonZero = current > '0' && current <= '9';
                            bool seenDot = current == '.';
                            while (++index < length)
                            {
                                current = text[index];
                                if (!char.IsNumber(current) && !char.IsWhiteSpace(current))
                                {
                                    if (current == '.')
                                    {
                                        if (seenDot)
                                        {
                                            return -1;
                                        } else
                                        {
                                            seenDot = true;
                                        }
                                    } else
                                    {
                                        return -1;
                                    }
                                } else if (!nonZero)
                                {
                                    nonZero = current > '0' && current <= '9';
                                }
                            }

                            if (!nonZero)
                            {
                                return 0;
                            } else
                            {
                                return 1;
                            }
                        }

                        return -1;
                    }
            }

            // A recognized word stops the scan with index on its last character.
            if (found != -1)
            {
                break;
            }
        }
        while (++index < length);

        // Reaching the end with found still -1 means the text held only whitespace, which counts
        // as unrecognized.
        if (found == -1)
        {
            return -1;
        }

        // Steps past the matched word and over trailing whitespace; any other character left
        // before the end makes the whole text unrecognized.
        while (++index < length && char.IsWhiteSpace(text[index]))
        {
        }

        if (index == length)
        {
            return found;
        } else
        {
            return -1;
        }
    }

    /// <summary>
    /// Rounds half away from zero by adding or subtracting 0.5 and letting the cast truncate toward
    /// zero. Example: 2.5 gives 3, -2.5 gives -3 and 2.49 gives 2. The double and long variants
    /// below use the same rule.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static int RoundToInt(this float value) => value > 0f ? (int)(value + 0.5f) : (int)(value - 0.5f);

    [System.Diagnostics.DebuggerStepThrough()]
    public static int RoundDoubleToInt(this double value) => value > 0d ? (int)(value + 0.5d) : (int)(value - 0.5d);

    [System.Diagnostics.DebuggerStepThrough()]
    public static long RoundToLong(this float value) => value > 0f ? (long)(value + 0.5f) : (long)(value - 0.5f);

    [System.Diagnostics.DebuggerStepThrough()]
    public static long RoundDoubleToLong(this double value) => value > 0d ? (long)(value + 0.5d) : (long)(value - 0.5d);

    [System.Diagnostics.DebuggerStepThrough()]
    public static int ParseIntOrZero(this string text) => text.ParseIntOr(default);

    /// <summary>
    /// Falls back when TryParseInt fails, which covers null text and text that does not parse even
    /// as a double.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static int ParseIntOr(this string text, int fallback) => text.TryParseInt(out var result) ? result : fallback;

    [System.Diagnostics.DebuggerStepThrough()]
    public static long ParseLongOrZero(this string text) => text.ParseLongOr(default);

    [System.Diagnostics.DebuggerStepThrough()]
    public static long ParseLongOr(this string text, long fallback) => text.TryParseLong(out var result) ? result : fallback;

    [System.Diagnostics.DebuggerStepThrough()]
    public static float ParseFloatOrZero(this string text) => text.ParseFloatOr(default);

    [System.Diagnostics.DebuggerStepThrough()]
    public static float ParseFloatOr(this string text, float fallback) => text.TryParseFloat(out var result) ? result : fallback;

    [System.Diagnostics.DebuggerStepThrough()]
    public static double ParseDoubleOrZero(this string text) => text.ParseDoubleOr(default);

    [System.Diagnostics.DebuggerStepThrough()]
    public static double ParseDoubleOr(this string text, double fallback) => text.TryParseDouble(out var result) ? result : fallback;

    [System.Diagnostics.DebuggerStepThrough()]
    public static string ByteToText(this byte value) => value.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// Tries a plain invariant integer parse first. When that fails, the text is read as a double
    /// and rounded half away from zero, so "2.5" gives 3 and "1e3" gives 1000. If both parses fail,
    /// result keeps the 0 that int.TryParse wrote.
    /// </summary>
    public static bool TryParseInt(this string text, out int result) => int.TryParse(text, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out result) || TryParseRounded(text, ref result);

    private static bool TryParseRounded(string text, ref int result)
    {
        if (double.TryParse(text, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out var parsed))
        {
            result = parsed.RoundDoubleToInt();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same two-step parse as TryParseInt, with the rounded fallback going through
    /// RoundDoubleToLong.
    /// </summary>
    public static bool TryParseLong(this string text, out long result) => long.TryParse(text, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out result) || TryParseRounded(text, ref result);

    private static bool TryParseRounded(string text, ref long result)
    {
        if (double.TryParse(text, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out var parsed))
        {
            result = parsed.RoundDoubleToLong();
            return true;
        }

        return false;
    }

    /// <summary>
    /// NumberStyles.Float accepts surrounding whitespace, a leading sign, a decimal point and an
    /// exponent, but no thousands separators.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool TryParseFloat(this string text, out float result) => float.TryParse(text, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out result);

    [System.Diagnostics.DebuggerStepThrough()]
    public static bool TryParseDouble(this string text, out double result) => double.TryParse(text, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out result);

    [System.Diagnostics.DebuggerStepThrough()]
    public static bool TryParseDecimal(this string text, out decimal result) => decimal.TryParse(text, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out result);

    /// <summary>
    /// Only numbers from 1 to 49999 are converted; anything else returns an empty string.
    /// </summary>
    public static string ToRomanNumeral(this int number)
    {
        if (number > 49999 | number < 1)
            return string.Empty;

        var sb = new StringBuilder();
        do
        {
            // Each pass starts at the largest table entry that can matter for the current number
            // (index 5 below 40, index 9 below 400, else the last entry). It walks down to the
            // first value not above the number, appends that symbol, subtracts the value and
            // restarts. Example 14: the value 10 is taken, then 4, giving the symbol for 10
            // followed by the symbol for 4. Above 3999 the top entry 1000 simply repeats, so 4000
            // gives four of its symbol.
            for (int i = number < 40 ? 5 : number < 400 ? 9 : RomanNumeralTables.RomanValues.Length - 1; i >= 0; i -= 1)
            {
                int n = RomanNumeralTables.RomanValues[i];
                if (number >= n)
                {
                    number -= n;
                    sb.Append(RomanNumeralTables.RomanSymbols[i]);
                    break;
                }
            }
        }
        while (!(number <= 0));
        return sb.ToString();
    }

    /// <summary>
    /// Converts 1-based numbers to bijective base-26 letters: 1 is A, 26 is Z and 27 is AA; zero
    /// and negatives give an empty string. Seven slots hold any positive int, because 26 to the 7th
    /// power exceeds int.MaxValue.
    /// </summary>
    public static string ToLetterLabel(this int number, bool upperCase)
    {
        if (number <= 0)
        {
            return string.Empty;
        }

        var letters = new char[7];
        // baseCode sits one below 'A' or 'a', so remainders from 1 to 26 land directly on the
        // letters.
        int baseCode = (upperCase ? 65 : 97) - 1;
        int i = -1;
        while (number > 0)
        {
            // A remainder of 0 stands for the 26th letter, and subtracting 1 before dividing
            // carries that case correctly. Example 28: remainder 2 gives B, (28 - 1) / 26 = 1,
            // remainder 1 gives A, and the reversal yields AB. Example 52: remainder 0 gives Z,
            // (52 - 1) / 26 = 1 gives A, and the result is AZ.
            int remainder = number % 26;
            letters[++i] = unchecked((char)(baseCode + (remainder == 0 ? 26 : remainder)));
            number = (number - 1) / 26;
        }

        // Letters are computed with the lowest place first, so they are reversed to put the highest
        // place first.
        Array.Reverse(letters, 0, ++i);
        return new string(letters, 0, i);
    }

    /// <summary>
    /// Reads from a table built once per case, so no string is built per call.
    /// </summary>
    public static string ToHexPair(this byte value, bool upperCase) => HexPairEncoder.GetHexPair(value, upperCase);

    /// <summary>
    /// Uppercase digits over the whole array, with no separator.
    /// </summary>
    public static string ToHexString(this byte[] bytes) => FormatHex(bytes, true, '\0', 0, int.MaxValue);
    public static string ToDelimitedHex(this byte[] bytes, bool upperCase, char separator, int offset, int count) => FormatHex(bytes, upperCase, separator, offset, count);

    /// <summary>
    /// Two hex digits per byte from offset, for at most count bytes; a separator other than '\0'
    /// goes between the pairs.
    /// </summary>
    private static unsafe string FormatHex(byte[] bytes, bool upperCase, char separator, int offset, int count)
    {
        // count is capped to the bytes left after offset; an offset at or past the end leaves
        // nothing, and an empty string is returned.
        count = Math.Min(count, bytes.Length - offset);
        if (count <= 0)
        {
            return string.Empty;
        }
        // step is the number of characters per byte: two digits, plus one separator slot when a
        // separator is used.
        int step = separator == '\0' ? 2 : 3;
        // The last pair takes no separator, so the length is count * 3 - 1 with a separator and
        // count * 2 without. Example: three bytes with ':' need 8 characters.
        var chars = new char[count * step - (step - 2)];
        // Each table entry holds both hex characters of a byte packed into one int in memory
        // order, so a single int store writes the pair.
        int[] codes = HexCodeTables.GetHexCodeTable(upperCase);
        fixed (char* start = chars)
        {
            for (int i = 0; i < count; i++)
            {
                // pair points at the first character slot of byte i; the int write fills that slot
                // and the next.
                char* pair = start + i * step;
                *(int*)pair = codes[bytes[offset + i]];
                // Skipping the separator after the last byte keeps the write inside the array
                // sized above.
                if (step == 3 && i < count - 1)
                {
                    pair[2] = separator;
                }
            }
        }
        return new string(chars);
    }

    /// <summary>
    /// Holds all 256 two-character strings for each case, built at type initialization, so
    /// GetHexPair only indexes an array.
    /// </summary>
    private static class HexPairEncoder
    {
        private static readonly string[] UpperPairs = BuildPairs(true);
        private static readonly string[] LowerPairs = BuildPairs(false);
        public static string GetHexPair(byte value, bool upperCase)
        {
            if (upperCase)
            {
                return UpperPairs[value];
            } else
            {
                return LowerPairs[value];
            }
        }

        private static string[] BuildPairs(bool upperCase)
        {
            var result = new string[256];
            for (int i = 0, loopTo = result.Length - 1; i <= loopTo; i++)
                result[i] = EncodeHexPair((byte)i, upperCase);
            return result;
        }

        internal static string EncodeHexPair(byte value, bool upperCase)
        {
            // u is chosen so that a nibble from 10 to 15 lands on 'A'-'F' or 'a'-'f', while
            // nibbles from 0 to 9 add 48 to reach '0'-'9'. Example 0x3C: the high nibble 3 gives
            // '3', and the low nibble 12 gives 'C' or 'c'.
            int u = (upperCase ? 65 : 97) - 10;

            byte q = (byte)(value >> 4);
            char high = q > 9 ? (char)(q + u) : (char)(q + 48);

            q = (byte)(value & 15);
            char low = q > 9 ? (char)(q + u) : (char)(q + 48);

            return new string(new[] { high, low });
        }
    }

    /// <summary>
    /// Per-case tables of 256 ints, each holding the two hex characters of one byte packed as their
    /// in-memory bit pattern, for FormatHex's single-store writes.
    /// </summary>
    private static class HexCodeTables
    {
        private static readonly int[] UpperCodes = BuildCodes(true);
        private static readonly int[] LowerCodes = BuildCodes(false);
        /// <summary>
        /// Builds each pair as a string, pins it and reads its first two characters as one int, so
        /// the packing matches how FormatHex later stores the int into a char array.
        /// </summary>
        private static unsafe int[] BuildCodes(bool upperCase)
        {
            int[] result = new int[256];
            int u = (upperCase ? 65 : 97) - 10;
            var l = new char[2];
            for (int i = 0; i <= 255; i++)
            {
                byte q = (byte)(i >> 4);
                l[0] = q > 9 ? (char)(q + u) : (char)(q + 48);
                q = (byte)(i & 15);
                l[1] = q > 9 ? (char)(q + u) : (char)(q + 48);
                fixed (char* f = new string(l))
                    result[i] = *(int*)f;
            }

            return result;
        }

        public static int[] GetHexCodeTable(bool upperCase)
        {
            if (upperCase)
            {
                return UpperCodes;
            } else
            {
                return LowerCodes;
            }
        }
    }

    /// <summary>
    /// Compares y against x, which reverses the natural order. Example: sorting 1, 3, 2 with it
    /// gives 3, 2, 1.
    /// </summary>
    private sealed class ComparableComparer<T> : IComparer<T> where T : IComparable<T>
    {
        int IComparer<T>.Compare(T x, T y) => y.CompareTo(x);
    }

    /// <summary>
    /// Parallel tables in ascending value order, with 4, 9, 40, 90, 400 and 900 placed between the
    /// base values; ToRomanNumeral's start indexes 5 and 9 point at 40 and 400. Each symbol belongs
    /// to the value at the same index, so the two arrays must keep the same length and order.
    /// </summary>
    private static class RomanNumeralTables
    {
        internal static readonly int[] RomanValues = new[] { 1, 4, 5, 9, 10, 40, 50, 90, 100, 400, 500, 900, 1000 };
        internal static readonly string[] RomanSymbols = new[] { "I", "IV", "V", "IX", StringResources.GetString(41962), StringResources.GetString(42016), "L", StringResources.GetString(42096), "C", StringResources.GetString(42150), "D", StringResources.GetString(42168), "M" };
    }
}
