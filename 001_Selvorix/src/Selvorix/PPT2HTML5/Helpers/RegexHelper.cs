/*
 * Parses a text list of numbers and ranges into a sorted list of distinct integers within given
 * bounds. ParseRange drains the lazy ParseRangeInternal, which yields every number that each regex
 * match describes. ParseRange then keeps values in [min, max], removes duplicates and sorts them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Selvorix.PPT2HTML5.Helpers
{
    public class RegexHelper
    {
        /// <summary>
        /// For "3, 1-2, 5-" with min 1 and max 6, the result is 1, 2, 3, 5, 6. Out-of-bounds values
        /// are silently dropped rather than rejected.
        /// </summary>
        public static List<int> ParseRange(String range, int min, int max)
        {
            var slides = ParseRangeInternal(range, min, max);
          
            var distinct = slides.Where(x => x >= min && x <= max).Distinct().OrderBy(x => x);

            return distinct.ToList();
        }

        public static IEnumerable<int> ParseRangeInternal(String s, int minValue, int maxValue)
        {
            // A bare number is tried first. The atomic group stops backtracking, so "12-" is not
            // split into a single "1" followed by a range "2-".
            String pattern = @"(?((?>\d+)(?!\s*-))         #  single number
                                  (?<digits>\d+)
                              |                        #    else
                              (?(\d)                   #      find number -
                                  (?<start>\d+)\s*-\s*
                                  (?<end>\d*)          #      find second number
                              |                        #    else
                                  -\s*                 #   find standalone -
                                  (?<end>\d+)          #      find second number
                              ))";


            Regex rx = new Regex(pattern, RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

            foreach (Match item in rx.Matches(s))
            {
                Group single = item.Groups[@"digits"];

                if (single.Success)
                {
                    yield return int.Parse(single.Value);
                }
                else
                {
                    Group startGroup = item.Groups["start"];
                    Group endGroup = item.Groups["end"];

                    if (startGroup.Success || endGroup.Success)
                    {
                        // A missing start, as in "-4", falls back to minValue. An empty end, as in
                        // "7-", falls back to maxValue, which gives open-ended ranges.
                        int start = startGroup.Success && startGroup.Value.Length > 0 ? int.Parse(startGroup.Value) : minValue;
                        int end = endGroup.Success && endGroup.Value.Length > 0 ? int.Parse(endGroup.Value) : maxValue;
                        // A reversed range such as "5-3" yields nothing, because the start already
                        // exceeds the end.
                        for (int i = start; i <= end; i++)
                        {
                            yield return i;
                        }
                    }
                }
            }
        }
    }
}
