/*
 * Carries one import declaration of an item as plain data: document number and date, the clearance
 * country, state, city and date, an exporter code, and a list of NFeEnvioItemDIAdicao entries.
 * Every property reads and writes its backing field directly, with no checks or conversion. Any
 * value set is kept as given, and nothing ties the fields to one another.
 */
using System;
using System.Collections.Generic;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Import declaration (DI) of an NF-e item.
    /// </summary>
    public class NFeEnvioItemDI
    {
        #region Atributos Privados

        private int sequenciaDI;
        private string numeroDocumento;
        /// <summary>
        /// If left unset, both DateTime fields hold DateTime.MinValue, so an unset date cannot be
        /// told apart from one explicitly set to that value.
        /// </summary>
        private DateTime dtDocumento;
        private string paisDesembaracoAduaneiro;
        private string ufDesembaracoAduaneiro;
        private string cidadeDesembaracoAduaneiro;
        private DateTime dtDesembaracoAduaneiro;
        private string codigoExportador;
        /// <summary>
        /// Null until a list is assigned. The setter keeps the reference it is given, so items
        /// added to that list afterwards are seen through Adicao.
        /// </summary>
        private List<NFeEnvioItemDIAdicao> adicao;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public int SequenciaDI
        {
            get { return sequenciaDI; }
            set { sequenciaDI = value; }
        }

        public string NumeroDocumento
        {
            get { return numeroDocumento; }
            set { numeroDocumento = value; }
        }

        public DateTime DtDocumento
        {
            get { return dtDocumento; }
            set { dtDocumento = value; }
        }

        public string PaisDesembaracoAduaneiro
        {
            get { return paisDesembaracoAduaneiro; }
            set { paisDesembaracoAduaneiro = value; }
        }

        public string UfDesembaracoAduaneiro
        {
            get { return ufDesembaracoAduaneiro; }
            set { ufDesembaracoAduaneiro = value; }
        }

        public string CidadeDesembaracoAduaneiro
        {
            get { return cidadeDesembaracoAduaneiro; }
            set { cidadeDesembaracoAduaneiro = value; }
        }

        public DateTime DtDesembaracoAduaneiro
        {
            get { return dtDesembaracoAduaneiro; }
            set { dtDesembaracoAduaneiro = value; }
        }

        public string CodigoExportador
        {
            get { return codigoExportador; }
            set { codigoExportador = value; }
        }

        public List<NFeEnvioItemDIAdicao> Adicao
        {
            get { return adicao; }
            set { adicao = value; }
        }

        #endregion Propriedades Publicas
    }
}
