using System;
using System.Configuration;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.BLL;
using DrateVio.Virtual.Util;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrateVio.Virtual.Tests
{
    /// <summary>
    /// Test data in the database the start command creates; each test uses its own grupo.
    /// </summary>
    static class Banco
    {
        public const string UrlServico = "http://127.0.0.1:8080/WS/DrateVioVirtual.asmx";

        public static readonly string Conexao;
        static readonly string Provedor;

        static Banco()
        {
            RestauraConfiguracao();
            ConnectionStringSettings conexao = ConfigurationManager.ConnectionStrings["default"];
            Conexao = new Krypto().ConnectionStringDecrypt(conexao.ConnectionString);
            Provedor = conexao.ProviderName;
        }

        /// <summary>Serial of the test certificate that start.sh puts in LocalMachine\TrustedPeople.</summary>
        public static string Serial
        {
            get
            {
                var loja = new System.Security.Cryptography.X509Certificates.X509Store("TrustedPeople", System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine);
                loja.Open(System.Security.Cryptography.X509Certificates.OpenFlags.OpenExistingOnly);
                return loja.Certificates.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindBySubjectName, "TRANSPORTES TESTE:11222333000181", false)[0].SerialNumber;
            }
        }

        /// <summary>
        /// Under the Mono test host, loading System.Web's configuration (every SOAP proxy does)
        /// replaces ConfigurationManager's system with one that no longer reads this assembly's
        /// config; this puts a client one back.
        /// </summary>
        public static void RestauraConfiguracao()
        {
            var campo = typeof(ConfigurationManager).GetField("configSystem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            if (campo.GetValue(null).GetType().Name != "ClientConfigurationSystem")
                campo.SetValue(null, Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true));
        }

        /// <summary>The back end's service class, built in this process as the host builds it.</summary>
        public static DrateVioVirtual Servico()
        {
            RestauraConfiguracao();
            return new DrateVioVirtual();
        }

        /// <summary>Points the data layer at the test database, as the pages and the service do.</summary>
        public static void Configura()
        {
            DALConnections.ConnectionString = Conexao;
            DALConnections.ProviderName = Provedor;
        }

        public static void Executar(string sql, params object[] valores)
        {
            var conexao = new PgSqlConnection(Conexao);
            conexao.Open();
            try
            {
                using (var cmd = new PgSqlCommand(sql, conexao))
                {
                    for (int i = 0; i < valores.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, valores[i] ?? DBNull.Value);
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                conexao.Close();
            }
        }

        /// <summary>
        /// A company (grupo g, empresa 1, filial 1 in SP, unidade 1) whose web-service key is
        /// chave, with unit parameters for the given document types in homologation.
        /// </summary>
        public static void Empresa(int g, string chave, params int[] tipos)
        {
            foreach (string tabela in new[] { "empresa", "empresa_configuracao", "empresa_parametro", "filial", "unidade_parametro", "serie" })
                Executar("DELETE FROM " + tabela + " WHERE grupo = @p0", g);
            Executar("INSERT INTO empresa (grupo, codigo, nome, cnpj) VALUES (@p0, 1, 'TRANSPORTES TESTE', '11222333000181')", g);
            Executar("INSERT INTO empresa_configuracao (grupo, empresa, chaveacessowebservicedocumentoeletronico, numeroserialcertificadodigital, " +
                     "inutilizardocumentoeletronicoaposrejeicao, consultarstatusservicodocumentoeletronico, portaservidorproxy) VALUES (@p0, 1, @p1, @p2, 2, 1, 0)",
                     g, chave, Serial);
            Executar("INSERT INTO filial (grupo, empresa, codigo, apelido, cidade, uf, pais, cnpj) VALUES (@p0, 1, 1, 'MATRIZ', 'SAO PAULO', 'SP', 'BR', '11222333000181')", g);
            Executar("INSERT INTO empresa_parametro (grupo, empresa, tipodocumento, enviarplacaveiculonaobservacaoxml) VALUES (@p0, 1, 6, 2)", g);
            foreach (int tipo in tipos)
                Executar("INSERT INTO unidade_parametro (grupo, empresa, filial, unidade, tipodocumento, emitirdocumentoeletronico, orientacaoformulariodocumentoeletronico, " +
                         "contingenciadocumentoeletronico, enviarxmlaposautorizacao, diferenciadornumeropadrao) VALUES (@p0, 1, 1, 1, @p1, 2, 1, 2, 2, 1)", g, tipo);
        }
    }
}
