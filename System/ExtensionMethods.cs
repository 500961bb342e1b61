/*
 * Adds extension methods that turn DateTime, string, int, long and decimal values into SQL text by
 * passing a fixed PostgreSQL type name to Helper.Format. Declaring them in the System namespace
 * makes them available wherever System is imported. ToSqlValue passes only the type and value,
 * while SqlFormat also passes a field name and a relational operator. ToDecimal and
 * ToNullableObject forward values read from the database to Cast.
 */
using System;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL.ComandoSql;

namespace System
{
    public static class ExtensionMethods
    {
        // Valores para comandos SQL
        public static string ToSqlValue(this DateTime dt)
        {
            return Helper.Format("timestamp", dt);
        }

        public static string ToSqlValue(this string str)
        {
            return Helper.Format("varchar", str);
        }

        public static string ToSqlValue(this int number)
        {
            return Helper.Format("int", number);
        }

        public static string ToSqlValue(this long number)
        {
            return Helper.Format("bigint", number);
        }

        /// <summary>
        /// Unlike the other ToSqlValue overloads, this one takes a field name and operator and
        /// calls the same Helper.Format overload as the decimal SqlFormat, so the two give the same
        /// result for the same arguments.
        /// </summary>
        public static string ToSqlValue(this decimal number, string pNomeCampo, OperadorRelacional pOperador)
        {
            return Helper.Format(pNomeCampo, "numeric", pOperador, number);
        }

        // Complementos para comandos SQL
        // Date, String, Int, Long, Decimal
        public static string SqlFormat(this DateTime dt, string pNomeCampo, OperadorRelacional pOperador)
        {
            return Helper.Format(pNomeCampo, "timestamp", pOperador, dt);
        }

        public static string SqlFormat(this string str, string pNomeCampo, OperadorRelacional pOperador)
        {
            return Helper.Format(pNomeCampo, "varchar", pOperador, str);
        }

        public static string SqlFormat(this int number, string pNomeCampo, OperadorRelacional pOperador)
        {
            return Helper.Format(pNomeCampo, "int", pOperador, number);
        }

        public static string SqlFormat(this long number, string pNomeCampo, OperadorRelacional pOperador)
        {
            return Helper.Format(pNomeCampo, "bigint", pOperador, number);
        }

        public static string SqlFormat(this decimal number, string pNomeCampo, OperadorRelacional pOperador)
        {
            return Helper.Format(pNomeCampo, "numeric", pOperador, number);
        }

        // Conversões de valores lidos do banco (as de DrateVio.Virtual.DAL.BancoDados.Cast)
        public static decimal ToDecimal(this object valor)
        {
            return DrateVio.Virtual.DAL.BancoDados.Cast.ToDecimal(valor);
        }

        /// <summary>
        /// BaseDAL.Select calls this on each reader column before assigning it to a property.
        /// </summary>
        public static object ToNullableObject(this object valor)
        {
            return DrateVio.Virtual.DAL.BancoDados.Cast.ToNullableObject(valor);
        }
    }
}
