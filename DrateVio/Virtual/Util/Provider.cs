namespace DrateVio.Virtual.Util
{
    /// <summary>
    /// Data providers known to the connection-string helpers; each name is the provider's
    /// invariant name with "." written as "_".
    /// </summary>
    public enum Provider
    {
        Npgsql,
        Devart_PostgreSql,
        Devart_Data_PostgreSql,
        System_Data_SqlClient,
        MySql_Data_MySqlClient,
        System_Data_OracleClient,
        System_Data_Odbc
    }
}
