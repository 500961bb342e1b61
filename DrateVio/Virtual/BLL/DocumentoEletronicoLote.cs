/*
 * Business-layer wrapper for electronic document batch records. Each public method builds a fresh
 * DAL.DocumentoEletronicoLote, forwards its arguments and returns the DAL result. While
 * DALConnections reports an open transaction, the DAL objects are handed the transaction
 * connection rather than the connection string. Two Update overloads first translate a CTe or NFe
 * send response into a Types.DocumentoEletronicoLote, and CancelaLoteRejeicao builds a fixed
 * status record. Every failure is logged through Util.GravaMensagem and then rethrown as a plain
 * Exception that carries only the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.ComponentModel;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL;

namespace DrateVio.Virtual.BLL
{
    [DataObject]
    public class DocumentoEletronicoLote
    {
        private string connectionString;

        public DocumentoEletronicoLote() { }
        public DocumentoEletronicoLote(string conn)
        {
            connectionString = conn;
        }

        /// <summary>
        /// Checked on every call, so the connection follows the transaction state at the moment
        /// each method runs, not when this object was created.
        /// </summary>
        private DAL.DocumentoEletronicoLote DAL_DocumentoEletronicoLoteFactory()
        {
            return DALConnections.InTransaction ? new DAL.DocumentoEletronicoLote(DALConnections.TransactionConnection) : new DAL.DocumentoEletronicoLote(DALConnections.ConnectionString);
        }

        #region SELECT
        /// <summary>
        /// Passes the five key values through unchanged and returns the DAL's list as is.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public List<Types.DocumentoEletronicoLote> Select(int pGrupo,int pEmpresa,string pUF,int pTipoDocumento,long pNumeroLote)
        {
            try
            {
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                return datDocumentoEletronicoLote.Select(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote);
            }
            catch (Exception erro)
            {
                // The message is logged before rethrowing, so it is recorded even if a caller
                // swallows the new exception. The new Exception keeps only the text, not the
                // original type or stack trace.
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }
        /// <summary>
        /// The true/false answer comes entirely from the DAL; this layer adds only logging on
        /// error.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, false)]
        public bool LoteEmissaoContingencia(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote)
        {
            try
            {
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                return datDocumentoEletronicoLote.LoteEmissaoContingencia(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote);
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }

        /// <summary>
        /// Takes the receipt number as a string and returns nothing. Callers learn of a failure
        /// only through the exception.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public void SelectForUpdate(int pGrupo, int pEmpresa, int pTipoDocumento, string pNumeroRecibo)
        {
            try
            {
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                datDocumentoEletronicoLote.SelectForUpdate(pGrupo, pEmpresa, pTipoDocumento, pNumeroRecibo);
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }
        #endregion

        #region FILL
        /// <summary>
        /// Takes no filter and returns the whole list the DAL produces.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Fill, true)]
        public List<Types.DocumentoEletronicoLote> Fill()
        {
            try
            {
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();

                return datDocumentoEletronicoLote.Fill();
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }
        #endregion

        #region INSERT
        /// <summary>
        /// Writes the given object as is; no fields are filled in or checked at this layer.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert, true)]
        public void Insert(Types.DocumentoEletronicoLote documentoEletronicoLote)
        {
            try
            {
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                datDocumentoEletronicoLote.Insert(documentoEletronicoLote);
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }

        #endregion

        #region UPDATE
        /// <summary>
        /// Uses the same DAL Update that the CTe, NFe and cancel paths below call with the objects
        /// they build.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public void Update(Types.DocumentoEletronicoLote documentoEletronicoLote)
        {
            try
            {
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                datDocumentoEletronicoLote.Update(documentoEletronicoLote);
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }


        /// <summary>
        /// Keyed only by the access key, not by the group, company and batch values that most other
        /// updates take.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, false)]
        public void UpdateVersaoLayout(string chaveAcessoDocumentoEletronico, string versaoLayout)
        {
            try
            {
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                datDocumentoEletronicoLote.UpdateVersaoLayout(chaveAcessoDocumentoEletronico, versaoLayout);
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }

        /// <summary>
        /// Forwards to the DAL's parameter-list Update overload rather than the object-based one.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, false)]
        public void UpdateStatus(int pGrupo, int pEmpresa, int pTipoDocumento, long pNumeroReciboEntrega, int pCodigoStatusResposta, string pDescricaoStatusResposta, DateTime pDataHoraRecebimento)
        {
            try
            {
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                datDocumentoEletronicoLote.Update(pGrupo, pEmpresa, pTipoDocumento, pNumeroReciboEntrega, pCodigoStatusResposta, pDescricaoStatusResposta, pDataHoraRecebimento);
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }


        /// <summary>
        /// Records a send status code and an error text for one batch, identified by its full key.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, false)]
        public void UpdateErroSchema(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, int pCodigoStatusEnvio, string pDescricaoErro)
        {
            try
            {
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                datDocumentoEletronicoLote.UpdateErroSchema(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pCodigoStatusEnvio, pDescricaoErro);
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }

        /// <summary>
        /// Returns the DAL's bool unchanged, so the meaning of false is decided there.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, false)]
        public bool UpdateReciboEntrega(string chaveAcesso, string reciboEntrega)
        {
            try
            {
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                return datDocumentoEletronicoLote.UpdateReciboEntrega(chaveAcesso, reciboEntrega);
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }

        #region UPDATE CTe

        /// <summary>
        /// Maps a CTe send response onto a new batch record. Only the batch key, the status fields
        /// and, when infRec is present, the receipt fields are set; every other property keeps its
        /// default value.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, false)]
        public void Update(CTe.XML.TRetEnviCTe retEnviCTe, int pGrupo, int pEmpresa, string pUf, int pTipoDocumento, long pNumeroLote)
        {
            try
            {
                Types.DocumentoEletronicoLote objDocumentoEletronicoLote = new Types.DocumentoEletronicoLote();
                objDocumentoEletronicoLote.Grupo = pGrupo;
                objDocumentoEletronicoLote.Empresa = pEmpresa;
                objDocumentoEletronicoLote.UF = pUf;
                objDocumentoEletronicoLote.TipoDocumento = pTipoDocumento;
                objDocumentoEletronicoLote.NumeroLote = pNumeroLote;
                // A null cStat throws ArgumentNullException and a non-numeric one throws
                // FormatException. The catch below logs and rethrows either, and nothing is
                // written.
                objDocumentoEletronicoLote.Situacao = Int32.Parse(retEnviCTe.cStat);
                objDocumentoEletronicoLote.CodigoStatusEnvio = Int32.Parse(retEnviCTe.cStat);
                // The response code is copied only from 200 upward. For example, cStat "103"
                // leaves CodigoStatusResposta at its default, while "215" sets it to 215.
                if (Int32.Parse(retEnviCTe.cStat) >= 200)
                    objDocumentoEletronicoLote.CodigoStatusResposta = Int32.Parse(retEnviCTe.cStat);
                objDocumentoEletronicoLote.DescricaoStatusEnvio = retEnviCTe.xMotivo;
                // Local machine time at the moment this method runs.
                objDocumentoEletronicoLote.DtEnvio = System.DateTime.Now;
                // Without infRec the receipt number and average time stay unset, but the status
                // fields are still written.
                if (retEnviCTe.infRec != null)
                {
                    objDocumentoEletronicoLote.NumeroReciboEntrega = long.Parse(retEnviCTe.infRec.nRec);
                    // An empty or null tMed becomes 0. nRec, by contrast, must parse as a number
                    // or the whole update fails.
                    objDocumentoEletronicoLote.TempoMedioResposta = !String.IsNullOrEmpty(retEnviCTe.infRec.tMed) ? Int32.Parse(retEnviCTe.infRec.tMed) : 0;
                }

                // The DAL object is created only after the mapping succeeds, so a parse error
                // never reaches the database call.
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                datDocumentoEletronicoLote.Update(objDocumentoEletronicoLote);
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }

        [DataObjectMethod(DataObjectMethodType.Update, false)]
        public void UpdateSituacaoLote(string chaveAcesso)
        {
            try
            {
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                datDocumentoEletronicoLote.UpdateSituacaoLote(chaveAcesso);
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }

        /// <summary>
        /// Marks one batch with fixed status values and uses the given text as the description.
        /// Unlike the response mappers, it sets neither DtEnvio nor the receipt fields.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, false)]
        public void CancelaLoteRejeicao(int pGrupo, int pEmpresa, string pUf, int pTipoDocumento, long pNumeroLote, string pErro)
        {
            try
            {
                Types.DocumentoEletronicoLote objDocumentoEletronicoLote = new Types.DocumentoEletronicoLote();
                objDocumentoEletronicoLote.Grupo = pGrupo;
                objDocumentoEletronicoLote.Empresa = pEmpresa;
                objDocumentoEletronicoLote.UF = pUf;
                objDocumentoEletronicoLote.TipoDocumento = pTipoDocumento;
                objDocumentoEletronicoLote.NumeroLote = pNumeroLote;
                objDocumentoEletronicoLote.Situacao = 5; // CANCELADO AUTOMATICAMENTE
                objDocumentoEletronicoLote.CodigoStatusEnvio = 215; // CANCELADO AUTOMATICAMENTE
                objDocumentoEletronicoLote.DescricaoStatusEnvio = pErro;
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                datDocumentoEletronicoLote.Update(objDocumentoEletronicoLote);
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }
        #endregion

        #region UPDATE NFe

        /// <summary>
        /// Follows the same mapping as the CTe overload with two differences. CodigoStatusResposta
        /// is never set, whatever the cStat value, and tMed is parsed without an empty check.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, false)]
        public void Update(NFe.XML.TRetEnviNFe retEnviNFe, int pGrupo, int pEmpresa, string pUf, int pTipoDocumento, long pNumeroLote)
        {
            try
            {
                Types.DocumentoEletronicoLote objDocumentoEletronicoLote = new Types.DocumentoEletronicoLote();
                objDocumentoEletronicoLote.Grupo = pGrupo;
                objDocumentoEletronicoLote.Empresa = pEmpresa;
                objDocumentoEletronicoLote.UF = pUf;
                objDocumentoEletronicoLote.TipoDocumento = pTipoDocumento;
                objDocumentoEletronicoLote.NumeroLote = pNumeroLote;
                objDocumentoEletronicoLote.Situacao = Int32.Parse(retEnviNFe.cStat);
                objDocumentoEletronicoLote.CodigoStatusEnvio = Int32.Parse(retEnviNFe.cStat);
                objDocumentoEletronicoLote.DescricaoStatusEnvio = retEnviNFe.xMotivo;
                objDocumentoEletronicoLote.DtEnvio = System.DateTime.Now;
                if (retEnviNFe.infRec != null)
                {
                    objDocumentoEletronicoLote.NumeroReciboEntrega = long.Parse(retEnviNFe.infRec.nRec);
                    // An empty or missing tMed makes Int32.Parse throw here, so the update is
                    // abandoned, whereas the CTe path stores 0 in that case.
                    objDocumentoEletronicoLote.TempoMedioResposta = Int32.Parse(retEnviNFe.infRec.tMed);
                }

                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                datDocumentoEletronicoLote.Update(objDocumentoEletronicoLote);
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }
        #endregion
        #endregion

        #region SELECT SINGLE
        /// <summary>
        /// Looks up a batch number from the given receipt number and the other filter values, and
        /// returns the DAL's long as is.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public long SelectNumeroLote(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroRecibo, int pAmbienteEmissao)
        {
            try
            {
                DAL.DocumentoEletronicoLote datDocumentoEletronicoLote = DAL_DocumentoEletronicoLoteFactory();
                return datDocumentoEletronicoLote.SelectNumeroLote(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroRecibo, pAmbienteEmissao);
            }
            catch (Exception erro)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(erro.Message);
                throw new Exception(erro.Message);
            }
        }
        #endregion
    }
}
