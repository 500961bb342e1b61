/*
 * Stores the XML sent and received for a voiding. Insert packs its arguments into a Types object
 * through RetornaObjeto, hands it to a DAL object, and logs and rethrows any failure.
 */
namespace DrateVio.Virtual.BLL
{
using System;
using System.ComponentModel;
using DAL = DrateVio.Virtual.DAL;
using Types = DrateVio.Virtual.Types;

[DataObject]
public class XmlDocumentoEletronicoInutilizacao
{
public XmlDocumentoEletronicoInutilizacao()
{
}

private DAL.XmlDocumentoEletronicoInutilizacao DAL_XmlDocumentoEletronicoInutilizacaoFactory()
{
    // Unlike the other factories, this one never passes DALConnections.TransactionConnection, even
    // while DALConnections.InTransaction is true.
    return new DAL.XmlDocumentoEletronicoInutilizacao(DALConnections.ConnectionString);
}

    [DataObjectMethod(DataObjectMethodType.Insert, true)]
    public void Insert(Int32 pGrupo, Int32 pEmpresa, String pUF, Int32 pTipoDocumento, DateTime pDtCancelamento, String pXmlEnvio, String pXmlRetorno)
    {
        try
        {
            // The object is built before the DAL, so a failure in either step goes through the
            // same catch below.
            Types.XmlDocumentoEletronicoInutilizacao xmlDocumentoEletronicoInutilizacao = RetornaObjeto(pGrupo, pEmpresa, pUF, pTipoDocumento, pDtCancelamento, pXmlEnvio, pXmlRetorno);

            DAL.XmlDocumentoEletronicoInutilizacao dalXmlDocumentoEletronicoInutilizacao = DAL_XmlDocumentoEletronicoInutilizacaoFactory();
            dalXmlDocumentoEletronicoInutilizacao.Insert(xmlDocumentoEletronicoInutilizacao);
        }
        catch (System.Exception exc)
        {
            Util.GravaMensagem(exc.Message);
            // The caller gets a plain Exception carrying only the message; the original type and
            // stack trace are dropped.
            throw new System.Exception(exc.Message);
        }
    }

    /// <summary>
    /// Each argument is copied into its property with no checks: pDtCancelamento fills
    /// DtCancelamento, and null UF or XML values pass straight through to the insert.
    /// </summary>
    private Types.XmlDocumentoEletronicoInutilizacao RetornaObjeto(Int32 pGrupo, Int32 pEmpresa, String pUF, Int32 pTipoDocumento, DateTime pDtCancelamento, String pXmlEnvio, String pXmlRetorno)
    {
        return new Types.XmlDocumentoEletronicoInutilizacao
                   {
                       Grupo = pGrupo,
                       Empresa = pEmpresa,
                       UF = pUF,
                       TipoDocumento = pTipoDocumento,
                       DtCancelamento = pDtCancelamento,
                       XmlEnvio = pXmlEnvio,
                       XmlRetorno = pXmlRetorno
                   };
    }
}
}
