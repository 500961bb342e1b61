/*
 * Builds SQL text for one table, named by Tabela, and runs it over a PostgreSQL connection held by
 * the instance. Rows are mapped to and from objects by reflection. Insert and Update read public
 * properties marked with AtributoCampo, while Select finds the entity type in Types.dll by the
 * table name and fills new instances from a data reader. Every command method calls
 * CreateConnection before executing and CloseConnection in a finally block, so the connection is
 * opened and closed around each call unless InTransaction is set, in which case it stays open.
 * Tabela and Connection must be set before any command runs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Devart.Data.PostgreSql;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL.ComandoSql;
using DrateVio.Virtual.DAL.BancoDados;

namespace DrateVio.Virtual.DAL
{
    /// <summary>
    /// Camada generica de acesso ao  DAL, com as funcionalides de 
    /// selecionar, inserir, alterar e deletar.
    /// </summary>
    public class BaseDAL
    {
        #region Variaveis Privadas
        /// <summary>
        /// Single connection used by every command this instance creates; the subclass either
        /// builds it from a connection string or receives one that belongs to a transaction.
        /// </summary>
        private PgSqlConnection connection;
        /// <summary>
        /// When true, CloseConnection leaves the connection open so several calls can share it, and
        /// whoever owns the transaction must close it.
        /// </summary>
        private bool inTransaction = false;
        /// <summary>
        /// Table name placed directly into each statement, and also used by Select to find the
        /// matching type in DrateVio.Virtual.Types.
        /// </summary>
        private string tabela;
        #endregion

        #region Propriedades Publicas
        public bool InTransaction
        {
            get { return inTransaction; }
            set { this.inTransaction = value; }
        }
        public PgSqlConnection Connection
        {
            get { return connection; }
            set { this.connection = value; }
        }

        public string Tabela
        {
            get { return tabela; }
            set { this.tabela = value; }
        }
        #endregion

        #region Metodos Privados
        /// <summary>
        /// Opens the connection for a single command. Inside a transaction it opens only while the
        /// connection is still closed, so the first call opens it and later calls reuse it. Outside
        /// a transaction it always opens, which relies on the previous call's CloseConnection
        /// having closed it.
        /// </summary>
        public void CreateConnection()
        {
            if (this.inTransaction && this.connection.State == ConnectionState.Closed)
                this.connection.Open();

            if (!this.inTransaction)
                this.connection.Open();
        }
        /// <summary>
        /// Closes only outside a transaction, pairing with CreateConnection in each command's
        /// finally block.
        /// </summary>
        public void CloseConnection()
        {
            if (!this.inTransaction)
                this.connection.Close();
        }
        #endregion

        #region Metodos DAL
        /// <summary>
        /// Deletes the rows matching pWhere, which is appended after WHERE unchanged, so the caller
        /// must pass a complete condition; an empty string leaves a bare WHERE.
        /// </summary>
        public virtual void Delete(string pWhere)
        {
            StringBuilder sbQuery = new StringBuilder();
            sbQuery.AppendLine(string.Format("DELETE FROM {0}", this.tabela));
            sbQuery.AppendLine("WHERE").Append(pWhere);
            
            using (PgSqlCommand pCmd = new PgSqlCommand(sbQuery.ToString(), this.connection))
            {
                // A timeout of zero lets the command run with no time limit; every command in this
                // class uses the same setting.
                pCmd.CommandTimeout = 0;
                                        
                try
                {
                    this.CreateConnection();
                    pCmd.ExecuteNonQuery();
                }
                finally
                {
                    this.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Writes back only the properties flagged as changed. The object must expose a
        /// CampoAlterado property implementing IDictionary, with lowercase property names as keys
        /// and values that convert to bool. Primary-key properties form the WHERE clause even when
        /// they are unchanged. For example, with Id as key and only the key nome mapped to true,
        /// the statement sets just Nome and filters on Id. When no flag is true, nothing is sent to
        /// the database.
        /// </summary>
        public virtual void Update(object objetoTypes)
        {
            // Obtém o objeto CampoAlterado
            object oChangeObj = objetoTypes.GetType().InvokeMember("CampoAlterado", BindingFlags.GetProperty, null, objetoTypes, null);

            // The interface is looked up by name, ignoring case, so any dictionary type is
            // accepted; otherwise the method throws before building SQL.
            Type typeInterfaceMaster = oChangeObj.GetType().GetInterface("IDictionary", true);

            if (typeInterfaceMaster == null)
                throw new Exception(string.Format("Não foi localizado a propriedade \"CampoAlterado\" na {0}.", objetoTypes.GetType().FullName));

            IDictionary pChangeObj = (IDictionary)oChangeObj;

            StringBuilder sqlCampos = new StringBuilder();
            StringBuilder sqlWhere = new StringBuilder();

            foreach (PropertyInfo propriedade in objetoTypes.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // From here oChangeObj holds each property's current value, used for both the key
                // condition and the SET fragment.
                oChangeObj = propriedade.GetValue(objetoTypes, null);

                AtributoCampo[] atributosCampo = (AtributoCampo[])propriedade.GetCustomAttributes(typeof(AtributoCampo), true);
                // Properties without AtributoCampo are not columns and are skipped; when several
                // attributes are present only the first is used.
                if (atributosCampo.Length == 0) continue;

                AtributoCampo atributoCampo = atributosCampo[0];

                if (atributoCampo.PrimaryKey)
                {
                    // The first key condition is written without a logical operator and each later
                    // one is joined with AND, so a composite key yields one combined condition.
                    if (string.IsNullOrEmpty(sqlWhere.ToString()))
                        sqlWhere.AppendLine(Where.Format(atributoCampo, OperadorRelacional.Igual, oChangeObj));
                    else
                        sqlWhere.AppendLine(Where.Format(atributoCampo, OperadorRelacional.Igual, oChangeObj, OperadorLogico.AND));
                }

                // The lookup uses the lowercased property name, so a property is updated only if
                // that key exists and its value converts to true.
                if ((pChangeObj.Contains(propriedade.Name.ToLower())) && Convert.ToBoolean(pChangeObj[propriedade.Name.ToLower()]))
                {
                    // The comma goes before every field after the first, so the SET list never
                    // starts or ends with a comma.
                    if (string.IsNullOrEmpty(sqlCampos.ToString()))
                        sqlCampos.AppendLine(string.Format("   {0}", ComandoSql.Helper.Format(atributoCampo, OperadorRelacional.Igual, oChangeObj)));
                    else
                        sqlCampos.AppendLine(string.Format("   ,{0}", ComandoSql.Helper.Format(atributoCampo, OperadorRelacional.Igual, oChangeObj)));
                }
            }

            // No changed fields means no statement, which also avoids an empty SET list.
            if (sqlCampos.Length == 0)
                return;

            StringBuilder sqlComando = new StringBuilder();
            sqlComando.AppendLine("UPDATE " + this.tabela + " SET");
            sqlComando.AppendLine(sqlCampos.ToString());
            sqlComando.AppendLine("WHERE ").Append(sqlWhere.ToString());

            using (PgSqlCommand pCmd = new PgSqlCommand(sqlComando.ToString(), this.connection))
            {
                pCmd.CommandTimeout = 0;

                try
                {
                    this.CreateConnection();
                    pCmd.ExecuteNonQuery();
                }
                finally
                {
                    this.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Inserts a row using every public instance property that has AtributoCampo, inherited
        /// ones included, whatever their change flags. Columns come from NomeCampo and values from
        /// Helper.Format, built in the same loop so each column lines up with its value.
        /// </summary>
        public virtual void Insert(object objetoTypes)
        {
            PropertyInfo[] lPropriedades = objetoTypes.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

            StringBuilder sqlCampos = new StringBuilder();
            StringBuilder sqlValores = new StringBuilder();

            foreach (PropertyInfo propriedade in lPropriedades)
            {
                object oValor = propriedade.GetValue(objetoTypes, null);

                AtributoCampo[] atributosCampo = (AtributoCampo[])propriedade.GetCustomAttributes(typeof(AtributoCampo), true);
                if (atributosCampo.Length == 0) continue;

                AtributoCampo atributoCampo = atributosCampo[0];

                if (string.IsNullOrEmpty(sqlCampos.ToString()))
                    sqlCampos.AppendLine(string.Format("   {0}", atributoCampo.NomeCampo));
                else
                    sqlCampos.AppendLine(string.Format("   ,{0}", atributoCampo.NomeCampo));

                if (string.IsNullOrEmpty(sqlValores.ToString()))
                    sqlValores.AppendLine(string.Format("   {0}", ComandoSql.Helper.Format(atributoCampo, oValor)));
                else
                    sqlValores.AppendLine(string.Format("   ,{0}", ComandoSql.Helper.Format(atributoCampo, oValor)));
            }

            // Both lists are wrapped in parentheses; if no property has AtributoCampo, both lists
            // are empty.
            string sqlComando = string.Format("INSERT INTO {0} (\r\n{1}) VALUES (\r\n{2})", this.tabela, sqlCampos.ToString(), sqlValores.ToString());

            using (PgSqlCommand pCmd = new PgSqlCommand(sqlComando, this.connection))
            {
                pCmd.CommandTimeout = 0;
                                
                try
                {
                    this.CreateConnection();
                    pCmd.ExecuteNonQuery();
                }
                finally
                {
                    this.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Single-row form: returns one object rather than a list.
        /// </summary>
        public virtual object Select(string pWhere)
        {
            return this.Select(pWhere, false);
        }

         /// <summary>
         /// Chooses the columns to load: the names of properties declared directly on the entity
         /// type that carry AtributoCampo, with inherited ones excluded by DeclaredOnly. Property
         /// names, not NomeCampo, are used as column names, so they must match the table's columns.
         /// </summary>
         public virtual object Select(string pWhere, bool pMultiLine)
        {
             System.Reflection.Assembly oAssembly = System.Reflection.Assembly.LoadFrom("Types.dll");
             // Because throwOnError is false and ignoreCase is true, the table name matches the
             // type name regardless of case, and an unknown name yields null, which makes
             // CreateInstance throw.
             Type type = oAssembly.GetType("DrateVio.Virtual.Types." + this.tabela, false, true);
             
             Object obj = Activator.CreateInstance(type);
             
             PropertyInfo[] lPropriedade = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
             List<string> lCampos = new List<string>();

             foreach (PropertyInfo propriedade in lPropriedade)
             {
                 AtributoCampo[] atributosCampo = (AtributoCampo[])propriedade.GetCustomAttributes(typeof(AtributoCampo), true);

                 if (atributosCampo.Length > 0)
                 {
                     lCampos.Add(propriedade.Name);
                 }
             }

             return Select(pWhere, pMultiLine, lCampos.ToArray());
        }

         /// <summary>
         /// Runs a SELECT of the given columns and maps each row onto a new instance of the entity
         /// type, setting the property of the same name from the reader column of the same name
         /// through ToNullableObject.
         /// </summary>
         public virtual Object Select(string pWhere, bool bMultiLine, string[] pCamposCarregar)
         {
             StringBuilder sqlSelect = new StringBuilder();
             sqlSelect.AppendLine("SELECT");
             for (int i = 0; i < pCamposCarregar.Length; i++)
                 sqlSelect.AppendLine(string.Format("{0}{1}", i == 0 ? string.Empty : ",", pCamposCarregar[i]));

             sqlSelect.AppendLine("FROM " + this.tabela);
             // Unlike Delete and Exists, an empty or null condition here omits WHERE and reads the
             // whole table.
             if (!string.IsNullOrEmpty(pWhere))
                 sqlSelect.AppendLine("WHERE " + pWhere);

             System.Reflection.Assembly oAssembly = System.Reflection.Assembly.LoadFrom("Types.dll");
             Type type = oAssembly.GetType("DrateVio.Virtual.Types." + this.tabela, false, true);
             Object obj = Activator.CreateInstance(type);
             // A List of the entity type is built through reflection, so callers asking for many
             // rows can cast the result to the typed list.
             IList oLista = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));

             using (PgSqlCommand SqlCommand = new PgSqlCommand(sqlSelect.ToString(), this.connection))
             {
                SqlCommand.CommandTimeout = 0;
                 
                 try
                 {
                     this.CreateConnection();

                     using (PgSqlDataReader oReader = SqlCommand.ExecuteReader())
                     {
                         while (oReader.Read())
                         {
                             for (int i = 0; i < pCamposCarregar.Length; i++)
                                 type.GetProperty(pCamposCarregar[i]).SetValue(obj, oReader[pCamposCarregar[i]].ToNullableObject(), null);

                             object objectCampoAlterado = type.InvokeMember("CampoAlterado", BindingFlags.GetProperty, null, obj, null);
                             IDictionary listaCampoAlterado = (IDictionary)objectCampoAlterado;
                             // Clearing the change flags after the properties are filled means a
                             // loaded object starts with no pending changes, so a later Update
                             // sends only fields modified afterwards.
                             listaCampoAlterado.Clear();

                             oLista.Add(obj);
                             // A fresh instance is created for the next row, so each list element
                             // is a distinct object.
                             obj = Activator.CreateInstance(type);
                         }
                     }
                 }
                 finally
                 {
                     this.CloseConnection();
                 }
             }

             if (bMultiLine)
             {
                 return oLista;
             }
             else
             {
                 // In single-row mode the first row is returned even when more rows match; with no
                 // rows the fresh, unfilled instance is returned instead of null.
                 return oLista.Count > 0 ? oLista[0] : obj;
             }
         }
        /// <summary>
        /// Returns true when COUNT(1) for pWhere is above zero; as in Delete, WHERE is always
        /// written, so a condition is required.
        /// </summary>
        public virtual bool Exists(string pWhere)
        {
            bool retorno = false;

            System.Text.StringBuilder sqlSelect = new StringBuilder();
            sqlSelect.AppendLine("SELECT COUNT(1) ");
            sqlSelect.AppendLine("FROM " + this.tabela);
            sqlSelect.AppendLine("WHERE ").Append(pWhere);

            using (PgSqlCommand SqlCommand = new PgSqlCommand(sqlSelect.ToString(), this.Connection))
            {
                SqlCommand.CommandTimeout = 0;
                
                try
                {
                    this.CreateConnection();

                    retorno = Convert.ToBoolean(Convert.ToInt64(SqlCommand.ExecuteScalar()) > 0);
                }
                finally
                {
                    this.CloseConnection();
                }
            }

            return retorno;
        }

        /// <summary>
        /// Exports the table with an empty order clause.
        /// </summary>
        public virtual List<string> ExportarRegistros()
        {
            return ExportarRegistros(string.Empty);
        }

        /// <summary>
        /// Produces a script for the table: a DELETE FROM line, followed by one string per row
        /// returned by the database function fnc_gera_insert, read from the first column.
        /// </summary>
        public virtual List<string> ExportarRegistros(string pOrderBy)
        {
            List<string> pRetorno = new List<string>();
            string pIncluirNULL = "true";
                        
            pRetorno.Add(string.Format("DELETE FROM {0};", this.tabela));
                                    
            // The include-null flag is passed dollar-quoted, and the order clause has its single
            // quotes doubled so it stays inside its string literal; a null order is treated as
            // empty.
            string sqlComando = string.Format(@"SELECT fnc_gera_insert('{0}', $${1}$$, '{2}', null, null) AS Comando", this.tabela, pIncluirNULL, (pOrderBy ?? string.Empty).Replace("'", "''"));

            using (PgSqlCommand SqlCommand = new PgSqlCommand(sqlComando, this.connection))
            {
                SqlCommand.CommandTimeout = 0;
                                
                try
                {
                    this.CreateConnection();

                    using (PgSqlDataReader oReader = SqlCommand.ExecuteReader())
                    {
                        while (oReader.Read())
                        {
                            pRetorno.Add(oReader[0].ToString());
                        }
                    }
                }
                finally
                {
                    this.CloseConnection();
                }
            }

            return pRetorno;
        }
        #endregion
    }
}
