using System;
using DrateVio.Virtual.LogSource;
using Xunit;

namespace DrateVio.Virtual.Tests
{
    /// <summary>
    /// The database error log of LogSource.Log, library code nothing in the program starts.
    /// </summary>
    public class LogTests
    {
        [Fact]
        public void GravarMensagemGravaOErroEmLogsistemaComOSistemaDoTipoDeDocumento()
        {
            Banco.RestauraConfiguracao();
            string rotina = "LogTests " + Guid.NewGuid();
            Banco.Executar("DELETE FROM usuario WHERE codigo = 9205");
            Banco.Executar("INSERT INTO usuario (codigo, loginusuario, ativoinativo, nomecompleto) VALUES (9205, 'teste', 1, 'USUARIO TESTE')");

            // First call in the process, without a connection string: the configured one serves.
            Log.GravarMensagem(6, new Exception("SMTP recusou"), 9205, rotina + " configurada", new[] { "Lote 7505" });
            Log.GravarMensagem(6, new Exception("SMTP recusou"), 9205, rotina, Banco.Conexao, "Lote 12", "Chave 35");

            Assert.Equal("9205 - USUARIO TESTE", BancoDiversos.Valor("SELECT usuariosistema FROM logsistema WHERE rotina = @p0", rotina + " configurada"));

            Assert.Equal(4L, Convert.ToInt64(BancoDiversos.Valor("SELECT sistema FROM logsistema WHERE rotina = @p0", rotina)));
            Assert.Equal("9205 - USUARIO TESTE", BancoDiversos.Valor("SELECT usuariosistema FROM logsistema WHERE rotina = @p0", rotina));
            Assert.Equal("Erro ao envio do email: SMTP recusou", BancoDiversos.Valor("SELECT mensagem FROM logsistema WHERE rotina = @p0", rotina));
            Assert.Equal(string.Format("Erro: SMTP recusou{0}{0}Lote 12{0}Chave 35", Environment.NewLine),
                         BancoDiversos.Valor("SELECT contexto FROM logsistema WHERE rotina = @p0", rotina));

            // Errors logged at the same time by several requests are all kept.
            System.Threading.Tasks.Parallel.For(0, 8, i => Log.GravarMensagem(6, new Exception("SMTP recusou"), 9205, rotina + " paralela", Banco.Conexao));
            Assert.Equal(8L, Convert.ToInt64(BancoDiversos.Valor("SELECT count(*) FROM logsistema WHERE rotina = @p0", rotina + " paralela")));
        }
    }
}
