/*
 * Maps the logical and relational operators to the SQL keyword text stored in each member's
 * AtributoEnum Valor, so code that builds SQL can read the keyword from the enum value.
 */
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL.ComandoSql
{
    public enum OperadorLogico
    {
        [AtributoEnum(Valor = "AND")]
        AND,
        [AtributoEnum(Valor = "OR")]
        OR,
        [AtributoEnum(Valor = "")]
        Nunhum
    }

    public enum OperadorRelacional
    {
        [AtributoEnum(Valor = ">")]
        Maior,    
        [AtributoEnum(Valor = "<")]
        Menor,
        [AtributoEnum(Valor = ">=")]
        MaiorOuIgual,
        [AtributoEnum(Valor = "<=")]
        MenorOuIgual,
        [AtributoEnum(Valor = "=")]
        Igual,
        [AtributoEnum(Valor = "<>")]
        Diferente,
        /// <summary>
        /// IN, NOT IN and BETWEEN carry only the keyword; the operand list or range is not part of
        /// the attribute.
        /// </summary>
        [AtributoEnum(Valor = "IN")]
        In,
        [AtributoEnum(Valor = "NOT IN")]
        NotIn,
        [AtributoEnum(Valor = "BETWEEN")]
        Entre,
    }
}
