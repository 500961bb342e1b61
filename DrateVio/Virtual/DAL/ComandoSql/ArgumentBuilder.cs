/*
 * Collects typed values in call order and renders them as one comma-separated list of SQL
 * literals, each value written by Helper.Format according to its own SQL type text.
 */
using System.Collections.Generic;
using System.Text;

namespace DrateVio.Virtual.DAL.ComandoSql
{
    /// <summary>
    /// One value paired with the SQL type text that decides how Helper.Format writes it. Descricao
    /// is carried along, but ArgumentBuilder never reads it.
    /// </summary>
    public class Argument
    {
        private string tipoSql;
        private object valor;
        private string descricao;

        public Argument()
        {

        }

        public Argument(string pTipoSql, object pValor)
        {
            tipoSql = pTipoSql;
            valor = pValor;
        }
        public object Valor
        {
            get { return valor; }
            set { valor = value; }
        }
        public string TipoSql
        {
            get { return tipoSql; }
            set { tipoSql = value; }
        }
        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }
    }
    public class ArgumentBuilder
    {
        private List<Argument> arguments = new List<Argument>();

        /// <summary>
        /// Returns the Argument just added, so the caller can still set Descricao or change it. The
        /// order of calls is the order of the output.
        /// </summary>
        public Argument Append(string pTipoSql, object pValor)
        {
            arguments.Add(new Argument(pTipoSql, pValor));
            return arguments[arguments.Count - 1];
        }

        public string ToString(bool pUsarCRLF)
        {

            StringBuilder novosValores = new StringBuilder();

            foreach (Argument arg in arguments)
            {
                // The first item is recognised by the text built so far being empty, and every
                // later item gets a leading ", ". With pUsarCRLF each item ends its own line, so
                // an int 1 followed by a text a gives 1, a newline, then , 'a' and a newline. An
                // empty list yields an empty string.
                if (string.IsNullOrEmpty(novosValores.ToString()))
                {
                    if (pUsarCRLF)
                        novosValores.AppendLine(Helper.Format(arg.TipoSql, arg.Valor));
                    else
                        novosValores.Append(Helper.Format(arg.TipoSql, arg.Valor));
                }
                else
                {
                    if (pUsarCRLF)
                        novosValores.AppendLine(", " + Helper.Format(arg.TipoSql, arg.Valor));
                    else
                        novosValores.Append(", " + Helper.Format(arg.TipoSql, arg.Valor));
                }
            }

            return novosValores.ToString();
        }

        public override string ToString()
        {
            return ToString(false);
        }
    }
}
