/*
 * Represents one WHERE condition and renders it as text: an optional logical-operator prefix,
 * followed by the field, operator and literal produced by Helper.Format. An instance stores field,
 * type, operator and one or two values for ToString, while the static Format overloads render text
 * without any instance. Every route ends in the six-argument Format. Each result passes through
 * TrataNULL, which rewrites comparisons against Null into IS or IS NOT so that a null value still
 * produces a valid condition.
 */
using System;
using System.Collections.Generic;
using DrateVio.Virtual.Types.Enums.BancoDados;
using System.Text.RegularExpressions;

namespace DrateVio.Virtual.DAL.ComandoSql
{
    public class Where
    {
        /// <summary>
        /// valor2 is set only by the six-argument constructor, and whether it is non-null is what
        /// selects the two-value form. The Valor property exposes only valor1.
        /// </summary>
        private object valor1;
        private object valor2;
        private string campo;
        private OperadorRelacional operadorRelacional;
        private OperadorLogico operadorLogico;
        private string tipoCampo;
        private List<string> clausulaWhere = new List<string>();

        public string TipoCampo
        {
            get { return tipoCampo; }
            set { tipoCampo = value; }
        }

        public OperadorLogico OperadorLogico
        {
            get { return operadorLogico; }
            set { operadorLogico = value; }
        }

        public OperadorRelacional OperadorRelacional
        {
            get { return operadorRelacional; }
            set { operadorRelacional = value; }
        }

        public string Campo
        {
            get { return campo; }
            set { campo = value; }
        }

        public object Valor
        {
            get { return valor1; }
            set { valor1 = value; }
        }

        public Where()
        {
        }

        public Where(string pCampo, string pTipoSql, OperadorRelacional pOperadorRelacional, object pValor, OperadorLogico pOperadorLogico)
        {
            campo = pCampo;
            tipoCampo = pTipoSql;
            this.valor1 = pValor;
            this.operadorRelacional = pOperadorRelacional;
            this.OperadorLogico = pOperadorLogico;
        }

        public Where(string pCampo, string pTipoSql, OperadorRelacional pOperadorRelacional, object pValor1, object pValor2, OperadorLogico pOperadorLogico)
        {
            campo = pCampo;
            tipoCampo = pTipoSql;
            this.valor1 = pValor1;
            this.valor2 = pValor2;
            this.operadorRelacional = pOperadorRelacional;
            this.OperadorLogico = pOperadorLogico;
        }

       /// <summary>
       /// These overloads either supply the default of no logical operator or take the field name
       /// and type from an AtributoCampo. TrataNULL can run several times on the same text, but
       /// after the first pass it changes nothing.
       /// </summary>
       public static string Format(Types.AtributoCampo pCampo, OperadorRelacional pOperadorRelacional, object pValor)
        {
            return TrataNULL(Format(pCampo.NomeCampo, pCampo.TipoSql, pOperadorRelacional, pValor, OperadorLogico.Nunhum));
        }

        public static string Format(Types.AtributoCampo pCampo, OperadorRelacional pOperadorRelacional, object pValor, OperadorLogico pOperadorLogico)
        {
            return TrataNULL(Format(pCampo.NomeCampo, pCampo.TipoSql, pOperadorRelacional, pValor, pOperadorLogico));
        }

        public static string Format(string pCampo, string pTipoCampo, OperadorRelacional pOperadorRelacional, object pValor)
        {
            return TrataNULL(Format(pCampo, pTipoCampo, pOperadorRelacional, pValor, OperadorLogico.Nunhum));
        }

        /// <summary>
        /// The TipoDado member name, lower-cased, becomes the type text passed to Helper.
        /// </summary>
        public static string Format(string pCampo, TipoDado pTipoDado, OperadorRelacional pOperadorRelacional, object pValor)
        {
            return TrataNULL(Format(pCampo, pTipoDado.ToString().ToLower(), pOperadorRelacional, pValor));
        }

        public static string Format(string pCampo, TipoDado pTipoDado, OperadorRelacional pOperadorRelacional, object pValor, OperadorLogico pOperadoLogico)
        {
            return TrataNULL(Format(pCampo, pTipoDado.ToString().ToLower(), pOperadorRelacional, pValor, pOperadoLogico));
        }

        public static string Format(string pCampo, string pTipoCampo, OperadorRelacional pOperadorRelacional, object pValor, OperadorLogico pOperadoLogico)
        {
            return Format(pCampo, pTipoCampo, pOperadorRelacional, pValor, null, pOperadoLogico);
        }
        /// <summary>
        /// The path is chosen by pValor2 alone. A non-null pValor2 uses Helper's two-value form,
        /// which accepts only Entre, while a null one uses the single-value form whatever the
        /// operator. With Nunhum the prefix is empty, so the text starts with a space; with AND it
        /// starts with AND.
        /// </summary>
        public static string Format(string pCampo, string pTipoCampo, OperadorRelacional pOperadorRelacional, object pValor1, object pValor2, OperadorLogico pOperadoLogico)
        {
            if (pValor2 != null)
            {
                return TrataNULL(String.Format("{0} {1}",
                                                (pOperadoLogico != OperadorLogico.Nunhum ? Helper.RetornaOperadorLogico(pOperadoLogico) : string.Empty),
                                                Helper.Format(pCampo, pTipoCampo, pOperadorRelacional, pValor1, pValor2)));
            }
            else
            {
                return TrataNULL(String.Format("{0} {1}",
                                                (pOperadoLogico != OperadorLogico.Nunhum ? Helper.RetornaOperadorLogico(pOperadoLogico) : string.Empty),
                                                Helper.Format(pCampo, pTipoCampo, pOperadorRelacional, pValor1)));
            }
        }

        /// <summary>
        /// Helper writes a null value as Null, so campo = Null becomes campo IS Null and campo
        /// &lt;&gt; Null becomes campo IS NOT Null. The != and &lt;&gt; pass must run first,
        /// because otherwise the = pattern would match the = inside != and leave campo ! IS Null. A
        /// quoted 'NULL' is not matched, because the pattern requires NULL right after the operator
        /// and whitespace, and \b stops it from matching inside NULLIF.
        /// </summary>
        private static string TrataNULL(string pWhere)
        {
            string str = pWhere;

            //Troca !=, <> e = NULL por comando que pesquisa nulos
            str = RegexReplace(str, @"(\s*(!=|<>)\s*)NULL\b", RegexOptions.IgnoreCase, " IS NOT ", 1);
            str = RegexReplace(str, @"(\s*=\s*)NULL\b", RegexOptions.IgnoreCase, " IS ", 1);

            return str;
        }

        /// <summary>
        /// Renders from the stored fields, so a Where built with a single value takes the
        /// single-value path.
        /// </summary>
        public override string ToString()
        {
            return Format(this.campo, this.tipoCampo, this.operadorRelacional, this.valor1, this.valor2, this.operadorLogico);
        }

        private delegate string RegexMatchEvaluator(Match m);

        /// <summary>
        /// In each whole match, the chosen capture group is replaced by pReplacement, while the
        /// text before and after that group within the match is kept. For example, in a &lt;&gt;
        /// Null the match " &lt;&gt; Null" has group 1 " &lt;&gt; ", so the result is a IS NOT
        /// Null, with the spacing normalised.
        /// </summary>
        private static string RegexReplace(string pInput, string pPattern, RegexOptions pOptions, string pReplacement, params int[] groups)
        {
            RegexMatchEvaluator evaluator = delegate(Match m)
            {
                string newValue = string.Empty;

                for (int i = 0; i < groups.Length; i++)
                {
                    string oldValue = m.Groups[groups[i]].Value;
                    int groupIndex = m.Groups[groups[i]].Index;
                    int oldValueLength = oldValue.Length;

                    string beginValue = pInput.Substring(m.Groups[0].Index, (groupIndex - m.Groups[0].Index));
                    string endValue = pInput.Substring((groupIndex + oldValueLength), (m.Groups[0].Length - beginValue.Length - oldValueLength));

                    newValue = beginValue + pReplacement + endValue;
                }

                return newValue;
            };

            // The private delegate is adapted to Regex's MatchEvaluator through Invoke.
            return Regex.Replace(pInput, pPattern, new MatchEvaluator(evaluator.Invoke), pOptions);
        }
    }
}
