/*
 * Holds an ordered mix of Where conditions and nested WhereCollection groups and renders them as
 * one WHERE body. Conditions are added through the Add and AddBetween overloads, and groups
 * through AddGroup. ToString walks the items in order and recurses into groups, so the caller
 * chooses the logical operator of each item and normally gives none to the first.
 */
using System.Collections.Generic;
using System.Text;

namespace DrateVio.Virtual.DAL.ComandoSql
{
    public class WhereCollection : List<object> 
    {
        private OperadorLogico _OperadorLogico;
        /// <summary>
        /// Groups is a separate list that ToString never reads; nested conditions are rendered only
        /// when they are added as items through AddGroup.
        /// </summary>
        private List<WhereCollection> groups = new List<WhereCollection>();

        protected OperadorLogico OperadorLogico
        {
            get { return _OperadorLogico; }
            set { _OperadorLogico = value; }
        }

        public List<WhereCollection> Groups
        {
            get { return groups; }
            set { groups = value; }
        }

        public Where Add(Types.AtributoCampo pCampo, OperadorRelacional pOperadorRelacional, object pValor)
        {
            return Add(pCampo.NomeCampo, pCampo.TipoSql, pOperadorRelacional, pValor, OperadorLogico.Nunhum);
        }

        public Where Add(Types.AtributoCampo pCampo, OperadorRelacional pOperadorRelacional, object pValor, OperadorLogico pOperadorLogico)
        {
            return Add(pCampo.NomeCampo, pCampo.TipoSql, pOperadorRelacional, pValor, pOperadorLogico);
        }

        public Where Add(string pCampo, string pTipoCampo, OperadorRelacional pOperadorRelacional, object pValor)
        {
            return Add(pCampo, pTipoCampo, pOperadorRelacional, pValor, OperadorLogico.Nunhum);
        }
        /// <summary>
        /// The new Where is stored through List&lt;object&gt;.Add, and the last element is then
        /// returned so the caller can adjust it.
        /// </summary>
        public Where Add(string pCampo, string pTipoCampo, OperadorRelacional pOperadorRelacional, object pValor, OperadorLogico pOperadorLogico)
        {
            this.Add(new Where(pCampo, pTipoCampo, pOperadorRelacional, pValor, pOperadorLogico));
            return (Where)this[this.Count - 1];
        }

        public Where AddBetween(string pCampo, string pTipoCampo, object pValor1, object pValor2)
        {
            return AddBetween(pCampo, pTipoCampo, pValor1, pValor2, OperadorLogico.Nunhum);
        }

        public Where AddBetween(string pCampo, string pTipoCampo, object pValor1, object pValor2, OperadorLogico pOperadorLogico)
        {
            this.Add(new Where(pCampo, pTipoCampo, OperadorRelacional.Entre, pValor1, pValor2, pOperadorLogico));
            return (Where)this[this.Count - 1];
        }

        public WhereCollection AddGroup(WhereCollection pGrupoWhere)
        {
            return AddGroup(pGrupoWhere, OperadorLogico.Nunhum);
        }

        /// <summary>
        /// Sets the group's own connecting operator and stores that same instance, so conditions
        /// added to it afterwards still appear in the output.
        /// </summary>
        public WhereCollection AddGroup(WhereCollection pGrupoWhere, OperadorLogico pOperadorLogico)
        {
            pGrupoWhere.OperadorLogico = pOperadorLogico;
            this.Add(pGrupoWhere);
            return (WhereCollection)this[Count - 1];
        }

        public override string ToString()
        {
            StringBuilder strWhere = new StringBuilder();

            // Each Where is written on its own line, carrying its own prefix. A group becomes its
            // operator text followed by its rendered items in parentheses, with no line break
            // after the closing parenthesis.
            foreach (object item in this)
            {
                if (item is Where)
                    strWhere.AppendLine(item.ToString());
                else
                    strWhere.AppendFormat("{0}({1})", Types.EnumHelper.StringValueOf((item as WhereCollection).OperadorLogico),item.ToString());

            }

            return strWhere.ToString();
        }
    }
}
