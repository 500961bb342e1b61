using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Parameters of the current company for one document type. Each field is ThreadStatic, so
    /// every thread sees its own copy and must load the values itself.
    /// </summary>
    public static class Empresa_Parametro
    {
        #region Atributos Privados

        /// <summary>
        /// ThreadStatic fields must not get initialisers; an initialiser would run only once, on
        /// the first thread.
        /// </summary>
        [ThreadStatic]
        private static int grupo;
        [ThreadStatic]
        private static int empresa;
        [ThreadStatic]
        private static bool enviarPlacaVeiculoNaObservacaoXML;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public static int Grupo
        {
            get { return grupo; }
            set { grupo = value; }
        }

        public static int Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }

        public static bool EnviarPlacaVeiculoNaObservacaoXML
        {
            get { return enviarPlacaVeiculoNaObservacaoXML; }
            set { enviarPlacaVeiculoNaObservacaoXML = value; }
        }

        #endregion Propriedades Publicas
    }
}
