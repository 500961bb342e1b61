namespace DrateVio.Virtual.Types.Enums.BancoDados
{
    /// <summary>
    /// PostgreSQL column types. Where.Format writes the value's name in lower case as the SQL type,
    /// so the names must match the type names ComandoSql.Helper.Format understands. The values are
    /// the types used as TipoSql in this code base.
    /// </summary>
    public enum TipoDado
    {
        Int4,
        Int8,
        Numeric,
        Varchar,
        Text,
        Date
    }
}
