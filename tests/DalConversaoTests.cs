/*
 * Tests that Cast turns DBNull into each conversion's own fallback, and that ConnectionString and
 * hConnectionString split a provider's connection text into its named fields without cutting
 * server names that hold hyphens, backslashes or commas.
 */
using System;
using DrateVio.Virtual.DAL.BancoDados;
using DrateVio.Virtual.Util;
using Xunit;

namespace DrateVio.Virtual.Tests
{
    /// <summary>
    /// Conversions the data layer applies to column values, and the connection-string parsing the
    /// pages and the report helpers rest on.
    /// </summary>
    public class DalConversaoTests
    {
        [Fact]
        public void CastTrataDBNullConformeCadaConversao()
        {
            // For decimals, DBNull is expected to come back as -1 rather than zero or an
            // exception.
            Assert.Equal(-1m, Cast.ToDecimal(DBNull.Value));
            Assert.Null(Cast.ToNullableInt32(DBNull.Value));
            Assert.Equal(7, Cast.ToNullableInt32(7));
            // The second argument is the value ToInt32 returns when the input is DBNull.
            Assert.Equal(3, Cast.ToInt32(DBNull.Value, 3));
        }

        [Fact]
        public void ConnectionStringDevartDesmontaERemontaOsCampos()
        {
            // The provider name picks the Provider value, and host, port, database, user and
            // password fill Servidor, Porta, NomeBanco, Usuario and Senha.
            var conn = new ConnectionString("Devart.Data.PostgreSql", "host=127.0.0.1;port=5432;database=dratevio;user=dratevio;password=segredo");

            Assert.Equal(Provider.Devart_PostgreSql, conn.Provider);
            Assert.Equal("127.0.0.1", conn.Servidor);
            Assert.Equal(5432, conn.Porta);
            Assert.Equal("dratevio", conn.NomeBanco);
            Assert.Equal("dratevio", conn.Usuario);
            Assert.Equal("segredo", conn.Senha);
            // Assert.Throws matches the exact type, so an unknown provider name must throw a plain
            // Exception, not a subclass.
            Assert.Throws<Exception>(() => new ConnectionString("Sem.Provider", "host=x;port=1"));
        }

        [Fact]
        public void ServidorComHifenEInstanciaSqlServerSaoLidosInteiros()
        {
            const string devart = "host=db-server;port=5432;database=dratevio;user=dratevio;password=segredo";
            // The SQL Server Data Source carries an instance after the backslash and a port after
            // the comma, and both must stay part of Servidor.
            const string sqlServer = @"Data Source=sql-01\PROD,1433;Initial Catalog=dratevio;User Id=dratevio;Password=segredo";

            Assert.Equal("db-server", new ConnectionString("Devart.Data.PostgreSql", devart).Servidor);
            Assert.Equal("db-server", new DrateVio.Helpers.hConnectionString("Devart.Data.PostgreSql", devart).Servidor);
            Assert.Equal(@"sql-01\PROD,1433", new ConnectionString("System.Data.SqlClient", sqlServer).Servidor);
            Assert.Equal(@"sql-01\PROD,1433", new DrateVio.Helpers.hConnectionString("System.Data.SqlClient", sqlServer).Servidor);
        }
    }
}
