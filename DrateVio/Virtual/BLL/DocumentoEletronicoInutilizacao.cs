/*
 * Records the voiding of ranges of electronic document numbers. InsertByWSCTe and InsertByWSNFe
 * map a web-service voiding reply, plus the caller's issuer, series and range values, onto a
 * Types.DocumentoEletronicoInutilizacao, then store it through Inutilizar. Every DAL object comes
 * from dalFactory, which joins an open transaction when DALConnections reports one. None of these
 * methods catches exceptions, so parse and database errors reach the caller with their original
 * type.
 */
namespace DrateVio.Virtual.BLL
{
using System;
using System.ComponentModel;
    using Types = DrateVio.Virtual.Types;
using DAL = DrateVio.Virtual.DAL;

[DataObject]
public class DocumentoEletronicoInutilizacao
{
    public DocumentoEletronicoInutilizacao() { }

    private DAL.DocumentoEletronicoInutilizacao dalFactory()
    {
        // Sharing the transaction connection lets a voiding record commit or roll back together
        // with other work done in the same transaction.
        if (DALConnections.InTransaction)
        {
            return new DAL.DocumentoEletronicoInutilizacao(DALConnections.TransactionConnection);
        }
        else
        {
            return new DAL.DocumentoEletronicoInutilizacao(DALConnections.ConnectionString);
        }
    }
    
    /// <summary>
    /// Returns the single voiding record for the given batch number and key values, exactly as the
    /// DAL produces it.
    /// </summary>
    [DataObjectMethod(DataObjectMethodType.Select, true)]
    public Types.DocumentoEletronicoInutilizacao SelectDocumentosPeloLote(Int32 pGrupo, Int32 pEmpresa, String pUF, Int32 pTipoDocumento, Int64 pNumeroLote)
    {
        DAL.DocumentoEletronicoInutilizacao dalDocumentoEletronicoInutilizacao = dalFactory();
        return dalDocumentoEletronicoInutilizacao.SelectDocumentosPeloLote(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote);
    }
    /// <summary>
    /// Both web-service methods end in this call, so a change to how records are stored affects
    /// CT-e and NF-e voidings alike.
    /// </summary>
    [DataObjectMethod(DataObjectMethodType.Insert, true)]
    public void Inutilizar(Types.DocumentoEletronicoInutilizacao documentoEletronicoInutilizado)
    {
            DAL.DocumentoEletronicoInutilizacao dalDocumentoEletronicoInutilizacao = dalFactory();
            dalDocumentoEletronicoInutilizacao.Insert(documentoEletronicoInutilizado);
    }

    /// <summary>
    /// Each p-parameter is copied one to one into the record. Only UF, the dates, the environment,
    /// the status fields and the protocol come from elsewhere.
    /// </summary>
    public void InsertByWSCTe(CTe.XML.TRetInutCTeInfInut retInutCTeInfInut, Int32 pTipoDocumento, Int32 pGrupo, Int32 pEmpresa, String pCnpjCpfCodigo, Int32 pFilial, Int32 pUnidade, Int32 pDiferenciadorNumero, Int32 pSerie, Int32 pNumeroInicial, Int32 pNumeroFinal, Int32 pCodigoUsuario, String pJustificativa, String pXmlEnvio, String pXmlRetornoProcessamento)
    {
        Types.DocumentoEletronicoInutilizacao documentoEletronicoInutilizacao = new Types.DocumentoEletronicoInutilizacao();
        documentoEletronicoInutilizacao.Grupo = pGrupo;
        documentoEletronicoInutilizacao.Empresa = pEmpresa;
        // UF is read from the static Types.Unidade_Parametro.UFEmissor rather than a parameter.
        // That value must already hold the issuer's state before this call, or whatever it holds
        // is stored.
        documentoEletronicoInutilizacao.UF = Types.Unidade_Parametro.UFEmissor;
        documentoEletronicoInutilizacao.TipoDocumento = pTipoDocumento;
        // DtInc is the local clock at insertion. DtEnvio and DtProcessamento both take the receipt
        // time dhRecbto from the reply.
        documentoEletronicoInutilizacao.DtInc = DateTime.Now;
        documentoEletronicoInutilizacao.DtEnvio = retInutCTeInfInut.dhRecbto;
        documentoEletronicoInutilizacao.DtProcessamento = retInutCTeInfInut.dhRecbto;
        // Only TAmb.Item2 maps to 2; any other tpAmb value is stored as 1.
        documentoEletronicoInutilizacao.AmbienteEmissao = (retInutCTeInfInut.tpAmb == Common.XML.TAmb.Item2) ? (int)2 : (int)1;
        documentoEletronicoInutilizacao.Usuario = pCodigoUsuario;
        documentoEletronicoInutilizacao.FilialDocumento = pFilial;
        documentoEletronicoInutilizacao.UnidadeDocumento = pUnidade;
        documentoEletronicoInutilizacao.CnpjCPFCodigoEmissorDocumento = pCnpjCpfCodigo;
        documentoEletronicoInutilizacao.DiferenciadorNumeroDocumento = pDiferenciadorNumero;
        documentoEletronicoInutilizacao.SerieDocumento = pSerie;
        documentoEletronicoInutilizacao.NumeroInicial = pNumeroInicial;
        documentoEletronicoInutilizacao.NumeroFinal = pNumeroFinal;
        documentoEletronicoInutilizacao.Justificativa = pJustificativa;
        // Int32.Parse throws on a null or non-numeric cStat, which stops the method before
        // anything is stored.
        documentoEletronicoInutilizacao.CodigoStatusResposta = Int32.Parse(retInutCTeInfInut.cStat);
        documentoEletronicoInutilizacao.DescricaoStatusResposta = retInutCTeInfInut.xMotivo;
        // nProt may be absent. In that case NumeroProtocolo keeps its default; when it is present
        // it must parse as Int64, or the method throws.
        if (retInutCTeInfInut.nProt != null) documentoEletronicoInutilizacao.NumeroProtocolo = Int64.Parse(retInutCTeInfInut.nProt);
        documentoEletronicoInutilizacao.XmlEnvio = pXmlEnvio;
        documentoEletronicoInutilizacao.XmlRetornoProcessamento = pXmlRetornoProcessamento;

        // The record is stored whatever cStat says, because no status check happens before this
        // call, so rejected voidings are saved too.
        this.Inutilizar(documentoEletronicoInutilizacao);
    }

    /// <summary>
    /// Mirrors InsertByWSCTe field for field but reads the NF-e reply type. The two mappings must
    /// be kept in step when a field is added or changed.
    /// </summary>
    public void InsertByWSNFe(NFe.XML.TRetInutNFeInfInut retornoInutilizacao, Int32 pTipoDocumento, Int32 pGrupo, Int32 pEmpresa, String pCnpjCpfCodigo, Int32 pFilial, Int32 pUnidade, Int32 pDiferenciadorNumero, Int32 pSerie, Int32 pNumeroInicial, Int32 pNumeroFinal, Int32 pCodigoUsuario, String pJustificativa, String pXmlEnvio, String pXmlRetornoProcessamento)
    {
        Types.DocumentoEletronicoInutilizacao documentoEletronicoInutilizacao = new Types.DocumentoEletronicoInutilizacao();
        documentoEletronicoInutilizacao.Grupo = pGrupo;
        documentoEletronicoInutilizacao.Empresa = pEmpresa;
        documentoEletronicoInutilizacao.UF = Types.Unidade_Parametro.UFEmissor;
        documentoEletronicoInutilizacao.TipoDocumento = pTipoDocumento;
        documentoEletronicoInutilizacao.DtInc = DateTime.Now;
        documentoEletronicoInutilizacao.DtEnvio = retornoInutilizacao.dhRecbto;
        documentoEletronicoInutilizacao.DtProcessamento = retornoInutilizacao.dhRecbto;
        documentoEletronicoInutilizacao.AmbienteEmissao = (retornoInutilizacao.tpAmb == Common.XML.TAmb.Item2) ? (int)2 : (int)1;
        documentoEletronicoInutilizacao.Usuario = pCodigoUsuario;
        documentoEletronicoInutilizacao.FilialDocumento = pFilial;
        documentoEletronicoInutilizacao.UnidadeDocumento = pUnidade;
        documentoEletronicoInutilizacao.CnpjCPFCodigoEmissorDocumento = pCnpjCpfCodigo;
        documentoEletronicoInutilizacao.DiferenciadorNumeroDocumento = pDiferenciadorNumero;
        documentoEletronicoInutilizacao.SerieDocumento = pSerie;
        documentoEletronicoInutilizacao.NumeroInicial = pNumeroInicial;
        documentoEletronicoInutilizacao.NumeroFinal = pNumeroFinal;
        documentoEletronicoInutilizacao.Justificativa = pJustificativa;
        documentoEletronicoInutilizacao.CodigoStatusResposta = Int32.Parse(retornoInutilizacao.cStat);
        documentoEletronicoInutilizacao.DescricaoStatusResposta = retornoInutilizacao.xMotivo;
        if (retornoInutilizacao.nProt != null) documentoEletronicoInutilizacao.NumeroProtocolo = Int64.Parse(retornoInutilizacao.nProt);
        documentoEletronicoInutilizacao.XmlEnvio = pXmlEnvio;
        documentoEletronicoInutilizacao.XmlRetornoProcessamento = pXmlRetornoProcessamento;

        this.Inutilizar(documentoEletronicoInutilizacao);
    }
}
}
