/*
 * Replaces only the listed capture groups inside each regex match with a fixed string and leaves
 * the rest of the matched text as it was.
 */
using System.Text.RegularExpressions;

namespace DrateVio.Virtual.Util
{
    public class RegexHelper
    {
        delegate string RegexMatchEvaluator(Match m);

        public static string Replace(string pInput, string pPattern, string pReplacement, params int[] groups)
        {
            return Replace(pInput, pPattern, RegexOptions.Multiline, pReplacement, groups);
        }

        public static string Replace(string pInput, string pPattern, RegexOptions pOptions, string pReplacement, params int[] groups)
        {            
            RegexMatchEvaluator oEvaluator = delegate(Match m)
            {
                string sTemp = m.Value;
                int[] order = (int[])groups.Clone();
                // Groups are replaced from the rightmost start index to the leftmost, so each
                // splice leaves the offsets of the groups still to come valid. For example,
                // "(a)(b)" on "ab" with groups 1,2 and "X" gives "aX" and then "XX".
                System.Array.Sort(order, (a, b) => m.Groups[b].Index.CompareTo(m.Groups[a].Index));
                for (int i = 0; i < order.Length; i++)
                {
                    string value = m.Groups[order[i]].Value;
                    // Group offsets count from the start of the whole input, so the match's own
                    // start is subtracted to index into sTemp.
                    int index = m.Groups[order[i]].Index - m.Groups[0].Index;
                    int length = value.Length;

                    string strAux1 = sTemp.Substring(0, index);
                    string strAux2 = sTemp.Substring(index + length);
                    sTemp = strAux1 + pReplacement + strAux2;
                }
                return sTemp;
            };
            return Regex.Replace(pInput, pPattern, oEvaluator.Invoke, pOptions);
        }
    }
}
