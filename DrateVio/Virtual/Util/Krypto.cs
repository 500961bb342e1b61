/*
 * Converts strings to and from Base64 through ASCII bytes. Two identical pairs of methods cover
 * connection strings and general text, and a further method checks whether a string is valid
 * Base64.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Security.AccessControl;

namespace DrateVio.Virtual.Util
{
    public class Krypto
    {
        public Krypto() { }
        
        /// <summary>
        /// Converte a connection string para Base64
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public String ConnectionStringEncrypt(String connectionString)
        {
            // ASCII encoding turns each non-ASCII character into "?", so a value such as "é" does
            // not survive a round trip.
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(connectionString));
        }
        /// <summary>
        /// revert a mensagem de base 64 para string
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public String ConnectionStringDecrypt(String connectionString)
        {
            // Input that is not valid Base64 throws FormatException here.
            byte[] data = Convert.FromBase64String(connectionString);
            return Encoding.ASCII.GetString(data);
        }

        public String TextEncrypt(String texto)
        {
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(texto));
        }

        public String TextDecrypt(String texto)
        {
            byte[] data = Convert.FromBase64String(texto);
            return Encoding.ASCII.GetString(data);
        }

        /// <summary>
        /// Returns false whenever parsing throws, null input included. Otherwise it also requires
        /// the length without spaces to be a multiple of four.
        /// </summary>
        public static bool IsBase64Encoded(String str)
        {
            try
            {
                Convert.FromBase64String(str);                
                return ((str.Replace(" ", "").Length % 4) == 0);
            }
            catch
            {
                return false;
            }
        }
    }
}
