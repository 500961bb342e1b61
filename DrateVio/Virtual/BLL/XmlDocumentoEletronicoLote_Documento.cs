/*
 * Business-layer access to documents stored per batch: lookup by access key, listing by batch,
 * insert and delete. Each method creates its own DAL object from DALConnections.ConnectionString,
 * makes one call and returns its result. The transaction connection is never used here. On failure
 * the message is logged with Util.GravaMensagem and a plain Exception with the same message is
 * thrown.
 */
namespace DrateVio.Virtual.BLL
{
using System;
using System.ComponentModel;
using System.Collections.Generic;
using DAL = DrateVio.Virtual.DAL;
using Types = DrateVio.Virtual.Types;

[DataObject]
public class XmlDocumentoEletronicoLote_Documento
{
public XmlDocumentoEletronicoLote_Documento()
{
}
    /// <summary>
    /// Returns a single object for one access key. The overload below returns every entry of a
    /// batch as a list.
    /// </summary>
    [DataObjectMethod(DataObjectMethodType.Select, true)]
    public Types.XmlDocumentoEletronicoLote_Documento Select(string chaveAcesso)
    {
    try
    {
        // A new DAL object is built on every call and not kept between calls.
        DAL.XmlDocumentoEletronicoLote_Documento dal_XmlDocumentoEletronicoLote_Documento = new DAL.XmlDocumentoEletronicoLote_Documento(DALConnections.ConnectionString);
        return dal_XmlDocumentoEletronicoLote_Documento.Select(chaveAcesso);
    }
    catch (Exception ex)
    {
        Util.GravaMensagem(ex.Message);
        throw new System.Exception(ex.Message);
    }
    }
    /// <summary>
    /// Lists the entries that share group, company, UF, document type and batch number.
    /// </summary>
    [DataObjectMethod(DataObjectMethodType.Select, false)]
    public List<Types.XmlDocumentoEletronicoLote_Documento> Select(Int32 pGrupo, Int32 pEmpresa, String pUF, Int32 pTipoDocumento, Int64 pNumeroLote)
    {
    try
    {
        DAL.XmlDocumentoEletronicoLote_Documento dal_XmlDocumentoEletronicoLote_Documento = new DAL.XmlDocumentoEletronicoLote_Documento(DALConnections.ConnectionString);
        return dal_XmlDocumentoEletronicoLote_Documento.Select(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote);
    }
    catch (Exception ex)
    {
        Util.GravaMensagem(ex.Message);
        throw new System.Exception(ex.Message);
    }
    }
    /// <summary>
    /// Hands the caller's object to the DAL unchanged. No fields are filled or checked here.
    /// </summary>
    [DataObjectMethod(DataObjectMethodType.Insert, true)]
    public void Insert(Types.XmlDocumentoEletronicoLote_Documento xmlDocumentoEletronicoLote_Documento)
    {
    try
    {
        DAL.XmlDocumentoEletronicoLote_Documento dal_XmlDocumentoEletronicoLote_Documento = new DAL.XmlDocumentoEletronicoLote_Documento(DALConnections.ConnectionString);
        dal_XmlDocumentoEletronicoLote_Documento.Insert(xmlDocumentoEletronicoLote_Documento);
        
        }
        catch (Exception ex)
        {
            Util.GravaMensagem(ex.Message);
            throw new System.Exception(ex.Message);
}
    }
    /// <summary>
    /// Adding pSequencia to the batch values means each call removes only the entry matching all
    /// six values.
    /// </summary>
    [DataObjectMethod(DataObjectMethodType.Delete, true)]
    public void Delete(Int32 pGrupo, Int32 pEmpresa, String pUF, Int32 pTipoDocumento, Int64 pNumeroLote, Int32 pSequencia)
    { 
    try
    {
        DAL.XmlDocumentoEletronicoLote_Documento dal_XmlDocumentoEletronicoLote_Documento = new DAL.XmlDocumentoEletronicoLote_Documento(DALConnections.ConnectionString);
        dal_XmlDocumentoEletronicoLote_Documento.Delete(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pSequencia);
        
        }
        catch (Exception ex)
        {
            // As in the other methods, only the message survives the rethrow, so callers cannot
            // tell a database error apart from other failures.
            Util.GravaMensagem(ex.Message);
            throw new System.Exception(ex.Message);
}
    }
}
}
