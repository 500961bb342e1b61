using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Version of the installed system, as read from the aboutvalsalio table. Each field is
    /// ThreadStatic, so every thread sees its own copy and must load the values itself.
    /// </summary>
    public static class AboutValsaLio
    {
        #region Atributos Privados

        /// <summary>
        /// ThreadStatic fields must not get initialisers; an initialiser would run only once, on
        /// the first thread.
        /// </summary>
        [ThreadStatic]
        private static string versao;
        [ThreadStatic]
        private static string release;
        [ThreadStatic]
        private static string subRelease;
        [ThreadStatic]
        private static DateTime atualizacao;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public static string Versao
        {
            get { return versao; }
            set { versao = value; }
        }

        public static string Release
        {
            get { return release; }
            set { release = value; }
        }

        public static string SubRelease
        {
            get { return subRelease; }
            set { subRelease = value; }
        }

        public static DateTime Atualizacao
        {
            get { return atualizacao; }
            set { atualizacao = value; }
        }

        #endregion Propriedades Publicas
    }
}
