/*
 * Replaces every abbreviation found in a string with its spelled-out form from a fixed lookup
 * table.
 */
using System.Collections.Generic;

namespace PELVARA.App.Portable.Formatters;

public static class AccessibilityTextFormatter
{
    static Dictionary<string, string> _abbreviations = new Dictionary<string, string> {
        { "t.o.m", "till och med"}
    };

    public static string ConvertTextToSpelledOutAbbreviation(string text) {
        // Keys are applied one after another, and every occurrence of each is replaced; text
        // holding none comes back unchanged.
        foreach(string abbreviation in _abbreviations.Keys) {
            if(text.Contains(abbreviation))
                text = text.Replace(abbreviation, _abbreviations[abbreviation]);
        }
        return text;
    }
}
