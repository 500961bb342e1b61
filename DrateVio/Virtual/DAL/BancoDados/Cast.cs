using System;
using System.Data;

namespace DrateVio.Virtual.DAL.BancoDados {
    /// <summary>
    /// Static helpers that turn values read from the database into .NET types, mapping DBNull to
    /// null or to a fixed substitute.
    /// </summary>
    public class Cast {
        /// <summary>
        /// Converte um valor do tipo object para string.
        /// </summary>
        /// <param name="valor">Valor a ser convertido.</param>
        /// <returns>Retorna o valor convertido em string ou, retorna null caso o valor seja nulo.</returns>
        public static string ToNullableString(object valor) {
            // Only DBNull gives null; any other value goes through Convert, so the string "12"
            // becomes 12 in the numeric helpers.
            if (Convert.IsDBNull(valor))
                return null;
            else
                return Convert.ToString(valor);
        }

        /// <summary>
        /// Converte um valor do tipo object para int.
        /// </summary>
        /// <param name="valor">Valor a ser convertido.</param>
        /// <returns>Retorna o valor convertido em int ou, retorna null caso o valor seja nulo.</returns>
        public static int? ToNullableInt32(object valor) {
            if (Convert.IsDBNull(valor))
                return null;
            else
                return Convert.ToInt32(valor);
        }

        /// <summary>
        /// Converte um valor do tipo object para long.
        /// </summary>
        /// <param name="valor">Valor a ser convertido.</param>
        /// <returns>Retorna o valor convertido em long ou, retorna null caso o valor seja nulo.</returns>
        public static Int64? ToNullableInt64(object valor) {
            if (Convert.IsDBNull(valor))
                return null;
            else
                return Convert.ToInt64(valor);
        }

        /// <summary>
        /// Converte um valor do tipo object para DateTime.
        /// </summary>
        /// <param name="valor">Valor a ser convertido.</param>
        /// <returns>Retorna o valor convertido em DateTime ou, retorna null caso o valor seja nulo.</returns>
        public static DateTime? ToNullableDateTime(object valor) {
            if (Convert.IsDBNull(valor))
                return null;
            else
                return Convert.ToDateTime(valor);
        }

        /// <summary>
        /// Converte um valor do tipo object para object.
        /// </summary>
        /// <param name="valor">Valor a ser convertido.</param>
        /// <returns>Retorna o valor ou, retorna null caso o valor seja nulo.</returns>
        public static object ToNullableObject(object valor) {
            if (Convert.IsDBNull(valor))
                return null;
            else
                return valor;
        }

        /// <summary>
        /// Converte um valor do tipo object para string.
        /// </summary>
        /// <param name="valor">Valor a ser convertido.</param>
        /// <returns>Retorna o valor convertido em string ou, retorna null caso o valor seja nulo.</returns>
        public static string ToString(object valor) {
            // Unlike ToNullableString this casts, so a non-string value throws
            // InvalidCastException instead of being converted.
            if (Convert.IsDBNull(valor))
                return null;
            else
                return (string)valor;
        }

        /// <summary>
        /// Converte um valor do tipo object para int.
        /// </summary>
        /// <param name="valor">Valor a ser convertido.</param>
        /// <returns>Retorna o valor convertido em int ou, retorna 0 caso o valor seja nulo.</returns>
        public static int ToInt32(object valor) {
            // The value must already be a boxed int; a boxed long or short throws
            // InvalidCastException. DBNull gives 0, which cannot be told apart from a stored zero.
            if (Convert.IsDBNull(valor))
                return 0;
            else
                return (int)valor;
        }

        /// <summary>
        /// Converte um valor do tipo object para long.
        /// </summary>
        /// <param name="valor">Valor a ser convertido.</param>
        /// <returns>Retorna o valor convertido em long ou, retorna 0 caso o valor seja nulo.</returns>
        public static Int64 ToInt64(object valor) {
            // The value must already be a boxed long; DBNull gives 0.
            if (Convert.IsDBNull(valor))
                return 0;
            else
                return (long)valor;
        }

        /// <summary>
        /// Converte um valor do tipo object para DateTime.
        /// </summary>
        /// <param name="valor">Valor a ser convertido.</param>
        /// <returns>Retorna o valor convertido em DateTime ou, retorna "01/01/0001 00:00:00" caso o valor seja nulo.</returns>
        public static DateTime ToDateTime(object valor) {
            // DBNull becomes DateTime.MinValue, which callers have to test for explicitly.
            if (Convert.IsDBNull(valor))
                return DateTime.MinValue;
            else
                return (DateTime)valor;
        }

        /// <summary>
        /// Converte um valor do tipo object para Decimal.
        /// </summary>
        /// <param name="valor">Valor a ser convertido.</param>
        /// <returns>Retorna o valor convertido em decimal ou, -1 caso o valor seja nulo.</returns>
        public static decimal ToDecimal(object valor) {
            // DBNull becomes -1, so a stored -1 cannot be told apart from a null.
            if (Convert.IsDBNull(valor))
                return Convert.ToDecimal(-1);
            else
                return (Decimal)valor;
        }

        /// <summary>
        /// Converte um valor do tipo object para int.
        /// </summary>
        /// <param name="valor">Valor a ser convertido.</param>
        /// <param name="valorSeNulo">Valor retornado caso o valor seja nulo.</param>
        /// <returns>Retorna o valor convertido em int ou, retorna valorSeNulo caso o valor seja nulo.</returns>
        public static int ToInt32(object valor, int valorSeNulo) {
            // Convert is used here, so any convertible value works, and only DBNull yields
            // valorSeNulo.
            if (Convert.IsDBNull(valor))
                return valorSeNulo;
            else
                return Convert.ToInt32(valor);
        }

        /// <summary>
        /// Converte um valor do tipo object para double.
        /// </summary>
        /// <param name="valor">Valor a ser convertido.</param>
        /// <param name="valorSeNulo">Valor retornado caso o valor seja nulo.</param>
        /// <returns>Retorna o valor convertido em double ou, retorna valorSeNulo caso o valor seja nulo.</returns>
        public static double ToDouble(object valor, double valorSeNulo) {
            // Convert is used here too; only DBNull yields valorSeNulo, so a stored value equal to
            // it looks the same as a null.
            if (Convert.IsDBNull(valor))
                return valorSeNulo;
            else
                return Convert.ToDouble(valor);
        }
    }
}
