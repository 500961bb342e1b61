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
                string sTemp = string.Empty;
                for (int i = 0; i < groups.Length; i++)
                {
                    string value = m.Groups[groups[i]].Value;
                    int index = m.Groups[groups[i]].Index;
                    int length = value.Length;

                    string strAux1 = pInput.Substring(m.Groups[0].Index, index - m.Groups[0].Index);
                    string strAux2 = pInput.Substring(index + length, (m.Groups[0].Length - strAux1.Length) - length);
                    sTemp = strAux1 + pReplacement + strAux2;
                }
                return sTemp;
            };
            return Regex.Replace(pInput, pPattern, oEvaluator.Invoke, pOptions);
        }
    }
}
