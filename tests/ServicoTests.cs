/*
 * Calls two operations of the running service, the database connection test and the web-service
 * key check, and asserts that CodigoRetorno of each Retorno shows whether the call succeeded.
 */
using DrateVio.Virtual.Util;
using Xunit;

namespace DrateVio.Virtual.Tests
{
    /// <summary>
    /// The back end's service, WS/DrateVioVirtual.asmx on the running host, through the two proxies
    /// the program has.
    /// </summary>
    public class ServicoTests
    {
        [Fact]
        public void TestarConexaoBancoAbreABaseDaConexaoInformada()
        {
            string conexao = Banco.Conexao;
            var ws = new global::ExportXML.DrateVioVirtual.DrateVioVirtual { Url = Banco.UrlServico };

            // The same connection string is sent once encrypted and once as plain text with its
            // password changed, so both the decrypting branch and the plain branch of
            // TestarConexaoBanco are exercised.
            global::ExportXML.DrateVioVirtual.Retorno certa = ws.TestarConexaoBanco(new Krypto().ConnectionStringEncrypt(conexao));
            global::ExportXML.DrateVioVirtual.Retorno errada = ws.TestarConexaoBanco(conexao.Replace("password=dratevio", "password=errada"));

            Assert.True(certa.CodigoRetorno, certa.DescricaoRetorno);
            Assert.False(errada.CodigoRetorno);
        }

        [Fact]
        public void ChaveDeAcessoDoWebServiceErradaERecusada()
        {
            Banco.Empresa(9001, "CHAVE-CERTA", 6);
            var ws = new local.DrateVioVirtual { Url = Banco.UrlServico };

            local.Retorno retorno = ws.EnviarDocumentoEletronico("CHAVE-ERRADA", 6, 9001, 1, 1, 1, 1, 1);

            Assert.False(retorno.CodigoRetorno);
            Assert.Contains("Chave de acesso inválida", retorno.DescricaoRetorno);
        }
    }
}
