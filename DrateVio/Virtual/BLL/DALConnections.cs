using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// Connection context shared by every BLL factory: the host sets ConnectionString and
    /// ProviderName from its configuration; while InTransaction is true the factories hand the
    /// DAL classes TransactionConnection instead of the connection string.
    /// </summary>
    public static class DALConnections
    {
        private static string connectionString; public static string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        private static string providerName; public static string ProviderName
        {
            get { return providerName; }
            set { providerName = value; }
        }

        private static bool inTransaction; public static bool InTransaction
        {
            get { return inTransaction; }
            set { inTransaction = value; }
        }

        private static PgSqlConnection transactionConnection; public static PgSqlConnection TransactionConnection
        {
            get { return transactionConnection; }
            set { transactionConnection = value; }
        }
    }
}
