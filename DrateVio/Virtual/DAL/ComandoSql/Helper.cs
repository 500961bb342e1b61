/*
 * Turns .NET values into PostgreSQL literal text, with the form chosen by a type-name string, and
 * builds comparison snippets made of field, operator text and literal. Every overload ends in
 * Format(string, object), which decides quoting, escaping, a cast suffix, or a fixed word such as
 * Null, TRUE or FALSE from the type text. The operator overloads put the field name and the
 * operator text, obtained from enum helpers, in front of that literal. The output is plain SQL
 * text meant to be concatenated into a command, not a bound parameter.
 */
using System;
using System.Collections.Generic;

namespace DrateVio.Virtual.DAL.ComandoSql
{
    public class Helper
    {
        public static string Format(Types.AtributoCampo pCampo, object pValor)
        {
            return Format(pCampo.TipoSql, pValor);
        }

        public static string Format(Types.AtributoCampo pCampo, OperadorRelacional pOperadorRelacional, object pValor)
        {
            return Format(pCampo.NomeCampo, pCampo.TipoSql, pOperadorRelacional, pValor);
        }

        /// <summary>
        /// Field, operator text and literal are joined by single spaces. A null value gives the
        /// bare word Null, which Where later rewrites into an IS form.
        /// </summary>
        public static string Format(string pCampo, string pTipoCampo, OperadorRelacional pOperadorRelacional, object pValor)
        {
            string strOperadorRelacional = RetornaOperadorRelacional(pOperadorRelacional);
            return String.Format("{0} {1} {2}", pCampo, strOperadorRelacional, Format(pTipoCampo, pValor));
        }

        /// <summary>
        /// Only Entre is accepted; any other operator throws NotImplementedException after its text
        /// has already been looked up. Entre writes the field, the operator text, the first
        /// literal, AND, then the second literal, with both literals formatted using the same type.
        /// </summary>
        public static string Format(string pCampo, string pTipoCampo, OperadorRelacional pOperadorRelacional, object pValor1, object pValor2)
        {
            string strOperadorRelacional = RetornaOperadorRelacional(pOperadorRelacional);
            string strFormatResult = "";

            switch (pOperadorRelacional)
            {
                case OperadorRelacional.Entre:
                    strFormatResult = string.Format("{0} {1} {2} AND {3}", pCampo, strOperadorRelacional, Helper.Format(pTipoCampo, pValor1), Helper.Format(pTipoCampo, pValor2));
                    break;
                default:
                    throw new NotImplementedException("Formatação com dois valores não implementada para operador "+pOperadorRelacional.ToString());
            }

            return strFormatResult;
        }

        /// <summary>
        /// Quoting (aspa) is first decided by type family, then the type-specific branches rewrite
        /// resultado and may turn quoting off. Type comparisons ignore case, except the [] suffix
        /// test. The result is either quoted, bare, or bare or quoted followed by a cast suffix.
        /// </summary>
        public static string Format(string pTipoCampo, object pValor)
        {
            bool aspa = false;
            bool cifrao = false;
            string tipo = string.Empty;

            string resultado = Convert.ToString(pValor);

            // Null becomes the unquoted word Null whatever the type, and none of the type branches
            // below run.
            if (pValor == null)
            {
                resultado = "Null";
                aspa = false;
            }
            else
            {
                // Array types accept only string[]. Each element gets its single quotes doubled
                // and a cast to the base type, so {"a"} with text[] gives ARRAY['a'::text]. An
                // empty array gives Null, and any other value type throws. The branches below
                // still test pTipoCampo and can replace this text.
                if (pTipoCampo.EndsWith("[]"))
                {
                    resultado = "";

                    if (pValor.GetType() == typeof(string[]))
                    {
                        if ((pValor as string[]).Length > 0)
                        {
                            List<string> novaLista = new List<string>();
                            new List<string>((string[])pValor).ForEach(x => novaLista.Add("'" + x.Replace("'", "''") + "'::" + pTipoCampo.Replace("[]", "")));

                            if (novaLista.Count > 0)
                                resultado = String.Format(" ARRAY[{0}]", String.Join(",", novaLista.ToArray()));
                        }
                        else
                            resultado = "Null";
                    }
                    else
                        throw new NotImplementedException(String.Format("Tipo de dado \"{0}\" não está implementado em \"ComandoSql.Helper\"", pTipoCampo));
                }
                else
                {
                    resultado = Convert.ToString(pValor);
                }

                // Everything is quoted except integer-family types (int..., smallint and bigint,
                // but not interval), the exact names numeric or array, and [] types. For example,
                // integer and numeric stay bare, while interval and numeric(10,2) get quotes.
                if ((!pTipoCampo.ToLower().StartsWith("int") || pTipoCampo.ToLower().StartsWith("interval"))
                    && !pTipoCampo.ToLower().StartsWith("bigint")
                    && !pTipoCampo.ToLower().StartsWith("smallint")
                    && !pTipoCampo.ToLower().Equals("numeric")
                    && !pTipoCampo.ToLower().Equals("array")
                    && !pTipoCampo.EndsWith("[]"))
                {
                    aspa = true;
                }

                // DateTime.MinValue stands for no date and becomes an unquoted Null. Other values
                // are converted with the current culture and rewritten as yyyy-MM-dd inside
                // quotes, so any time part is dropped.
                if (pTipoCampo.ToLower().Equals("date"))
                    if (pValor == null | Convert.ToDateTime(pValor) == DateTime.MinValue)
                    {
                        resultado = "Null";
                        aspa = false;
                    }
                    else
                        resultado = DateTime.Parse(resultado).ToString("yyyy-MM-dd");
                else if (pTipoCampo.ToLower().StartsWith("timestamp"))
                {
                    // Any type starting with timestamp keeps seconds on a 24-hour clock but drops
                    // fractions of a second. MinValue again gives Null.
                    if (pValor == null | Convert.ToDateTime(pValor) == DateTime.MinValue)
                    {
                        resultado = "Null";
                        aspa = false;
                    }
                    else
                        resultado = DateTime.Parse(resultado).ToString("yyyy-MM-dd HH:mm:ss");
                }
                else if ((pTipoCampo.ToLower().StartsWith("int") && !pTipoCampo.ToLower().StartsWith("interval")) | pTipoCampo.ToLower().StartsWith("smallint") | pTipoCampo.ToLower().StartsWith("bigint") | pTipoCampo.ToLower() == "numeric")
                {
                    // An array in this branch must be int[], and it becomes a parenthesised list
                    // for IN, so {1,2} gives (1,2).
                    if (pValor.GetType().IsArray)
                    {
                        List<string> novaLista = new List<string>();
                        new List<int>((int[])pValor).ForEach(x => novaLista.Add(x.ToString()));

                        resultado = String.Format("({0})", String.Join(",", novaLista.ToArray()));
                    }
                    else
                        if (Convert.ToString(pValor) == string.Empty)
                            resultado = "0";
                        else
                        {
                            resultado = pValor.ToString().Replace(',', '.');
                            if (pValor is string && !System.Text.RegularExpressions.Regex.IsMatch(resultado, @"^\s*[-+]?([0-9]+\.?[0-9]*|\.[0-9]+)([eE][-+]?[0-9]+)?\s*$"))
                                throw new FormatException(String.Format("Valor inválido para o tipo \"{0}\" em \"ComandoSql.Helper\"", pTipoCampo));
                        }
                }
                else if (pTipoCampo.ToLower().Equals("boolean"))
                {
                    // Convert.ToBoolean decides the word, so true, a nonzero number or the string
                    // True all give an unquoted TRUE.
                    aspa = false;

                    if (Convert.ToBoolean(pValor))
                        resultado = "TRUE";
                    else
                        resultado = "FALSE";
                }
                else if (pTipoCampo.ToLower().Equals("bytea"))
                {
                    throw new NotImplementedException("Tipo \"bytea\" não está implementado em \"ComandoSql.Helper\"");
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(pTipoCampo, @"varchar\s*(\d)", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                {
                    int tamanho = Convert.ToInt32(System.Text.RegularExpressions.Regex.Replace(pTipoCampo, @"[^0-9]", ""));
                    resultado = resultado.Replace("'", "''").Replace("\\", "\\\\");
                    resultado = resultado.Substring(0, Math.Min(tamanho, resultado.Length));
                }
                else if (pTipoCampo.ToLower() == "anyelement")
                {
                    // The value is escaped, quoted and then cast, so abc gives 'abc'::TEXT.
                    resultado = resultado.Replace("'", "''").Replace("\\", "\\\\");
                    tipo = "::TEXT";
                }
                else
                {
                    // Any array reaching this branch must be string[], and it becomes an unquoted
                    // list such as ('a','b') with only single quotes doubled in the elements. A
                    // scalar value has both single quotes and backslashes doubled, so a'b\c gives
                    // 'a''b\\c'.
                    if (pValor.GetType().IsArray)
                    {
                        aspa = false;
                        tipo = "";

                        List<string> novaLista = new List<string>();
                        new List<string>((string[])pValor).ForEach(x => novaLista.Add("'" + x.Replace("'", "''") + "'"));

                        resultado = String.Format("({0})", String.Join(",", novaLista.ToArray()));
                    }
                    else
                    {
                        resultado = resultado.Replace("'", "''").Replace("\\", "\\\\");
                    }
                }
            }

            // The quotes wrap resultado only; the cast suffix in tipo follows outside them.
            if (cifrao)
                return string.Format("$${0}$${1}", resultado, tipo);
            else if (aspa)
                return string.Format("'{0}'{1}", resultado, tipo);
            else
                return string.Format("{0}{1}", resultado, tipo);
        }

        public static string RetornaOperadorLogico(OperadorLogico pOperador)
        {
            string str = string.Empty;
            // Any value other than AND or OR, such as Nunhum, yields an empty string.
            switch (pOperador)
            {
                case OperadorLogico.AND:
                    str = "AND";
                    break;

                case OperadorLogico.OR:
                    str = "OR";
                    break;
            }
            return str;
        }

        public static string RetornaOperadorRelacional(OperadorRelacional pOperador)
        {
            return Virtual.Types.EnumHelper.StringValueOf(pOperador);
        }
    }
}
