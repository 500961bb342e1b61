using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Text;
using DrateVio.Virtual;
using Util = DrateVio.Virtual.Util;

/// <summary>
/// Classe para a aplicação da conexão ODBC nos relatórios do crystal reports
/// </summary>
public class CrystalHelper
{
    /// <summary>
    /// Configura a conexão ODBC com o PostgreSQL
    /// </summary>
    /// <param name="report">Relatório alvo</param>
    /// <returns>Relatório alvo com a nova configuração</returns>
    public static ReportDocument SetOdbcConnection(ReportDocument report)
    {
        string driver               = "";
        string providerName         = System.Configuration.ConfigurationManager.ConnectionStrings["default"].ProviderName; //Tipo do provedor
        string encryptedConnection  = System.Configuration.ConfigurationManager.ConnectionStrings["default"].ConnectionString; //Conexão criptografada

        Util.Krypto krypto = new Util.Krypto(); //Instanciando a classe para desencriptar a string de conexão
        string conexao = krypto.ConnectionStringDecrypt(encryptedConnection); //Desencriptando a string de conexão

        Util.ConnectionString myConn = new Util.ConnectionString(providerName, conexao); //Instanciando uma conexão sem os dados criptografados

        try
        {
            List<string> driverList = GetSystemDriverList(); //Pegando a lista de drivers instalados na máquina

            #region Lógica para a verificação do driver
            #region Abordagem 1 - Primeiro, obtemos o nome no driver com maior precisão, e validamos se ele está na lista dos instalados
            // Exact names are tried in a fixed order, so when several PostgreSQL drivers are
            // installed the plain "PostgreSQL" one is picked before Unicode, then ANSI.
            if (driverList.Contains("PostgreSQL"))              //PostgreSQL
            {
                driver = "PostgreSQL";
            }
            else if (driverList.Contains("PostgreSQL Unicode")) //PostgreSQL Unicode
            {
                driver = "PostgreSQL Unicode";
            }
            else if (driverList.Contains("PostgreSQL ANSI"))    //PostgreSQL ANSI
            {
                driver = "PostgreSQL ANSI";
            }
            #endregion
            else
            {
                #region Abordagem 2 - Se o driver com a exata precisão do nome não for encontrado, percorremos a lista de drivers incontrados, a procura de um nome parcial
                // Reached only when none of the three exact names is installed; the first name
                // containing "PostgreSQL" in registry order wins, and the match is case-sensitive.
                for (int i = 0; i < driverList.Count; i++)
                {
                    if (!String.IsNullOrEmpty(driverList[i]))
                    {
                        if (driverList[i].Contains("PostgreSQL"))
                        {
                            driver = driverList[i];
                            break;
                        }
                    }
                }
                #endregion

                #region Abordagem 3 - Caso nenhum driver seja encontrado, não mudamos o datasource e assumimos que o ODBC padrão será usado
                if (String.IsNullOrEmpty(driver))
                {
                    // With no driver the report keeps the connection it was designed with, and no
                    // error is raised.
                    return report;
                }
                #endregion
            }
            #endregion

            // Only the first data source is repointed; a report with several connections keeps the
            // others as they were, and a report with none throws here and is wrapped below.
            IConnectionInfo connectionInfo = report.DataSourceConnections[0]; //Pegando a primeira fonte de dado presente no relatório
            //Alterando a fonte de dados para ODBC
            connectionInfo.SetConnection("Driver={" + driver 
                                        + "};Server=" + myConn.Servidor 
                                        + ";Port=" + myConn.Porta 
                                        + ";", 
                                        myConn.NomeBanco, myConn.Usuario, myConn.Senha);

            return report;
        }
        catch (Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Ocorreu um erro ao configurar a conexão do RPT:");
            // The password is left out of this message because it becomes the thrown exception's
            // text.
            sb.AppendFormat("Driver: {0}, Server: {1}, Porta: {2}, Banco: {3}, Usuario: {4}", driver, myConn.Servidor, myConn.Porta, myConn.NomeBanco, myConn.Usuario);
            sb.AppendFormat("\n{0}\t{1}", ex.Message, ex.InnerException);

            // The original exception survives only as text, so callers catch a plain Exception
            // with the inner stack trace flattened into the message.
            throw new Exception(sb.ToString());
        }
    }

    /// <summary>
    /// Método responsável por retornar uma lista com todos os drivers instalados na máquina
    /// </summary>
    /// <returns>Lista com todos os nomes dos drivers instalados na máquina</returns>
    public static List<string> GetSystemDriverList()
    {
        List<string> driverList = new List<string>(); //Lista de saida

        Microsoft.Win32.RegistryKey parent = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
        if (parent != null)
        {
            parent = parent.OpenSubKey("ODBC");
            if (parent != null)
            {
                parent = parent.OpenSubKey("ODBCINST.INI");
                if (parent != null)
                {
                    parent = parent.OpenSubKey("ODBC Drivers");

                    if (parent != null)
                    {
                        // Installed drivers are the value names under this key, not subkeys, so an
                        // empty key gives an empty list rather than null.
                        String[] keyNames = parent.GetValueNames();
                        foreach (String name in keyNames)
                        {
                            driverList.Add(name);
                        }
                    }

                    // This close sits outside the null check, so it runs even when "ODBC Drivers"
                    // is missing and the variable holds null.
                    try
                    {
                        parent.Close();
                    }
                    catch { }
                }
            }
        }

        return driverList;
    }
}
