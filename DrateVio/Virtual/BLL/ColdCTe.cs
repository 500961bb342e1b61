/*
 * Business-layer facade over DAL.ColdCTe for reading CT-e records, updating their layout version
 * and fetching stored PDFs. Each of these methods takes a fresh DAL object from
 * DAL_ColdCTeFactory, passes its arguments on unchanged and returns the DAL result. Failures are
 * logged with Util.GravaMensagem and rethrown. GravarLogSistema is the exception to this pattern:
 * it writes through DAL.PelvivioError, uses the same connection choice, and has no catch of its
 * own.
 */
namespace DrateVio.Virtual.BLL
{
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DrateVio.Virtual.Types;
using DAL = DrateVio.Virtual.DAL;
using Types = DrateVio.Virtual.Types;

[DataObject]
public class ColdCTe
{
public ColdCTe()
{
}

private DAL.ColdCTe DAL_ColdCTeFactory()
{
// The choice is made on every call, so a DAL object created while a transaction is open shares its
// connection. One created outside a transaction opens from the connection string.
if (DALConnections.InTransaction)
    return new DAL.ColdCTe(DALConnections.TransactionConnection);
else
    return new DAL.ColdCTe(DALConnections.ConnectionString);
}

/// <summary>
/// Every filter is forwarded as given. Nothing here checks that dataInicial precedes dataFinal, or
/// that UF or cnpjCpfCodigo are non-null, so those cases depend on the DAL query.
/// </summary>
[DataObjectMethod(DataObjectMethodType.Select, true)]
public List<Types.ColdCTe> Select(int grupo, int empresa, int tipoDocumento, string cnpjCpfCodigo, string UF, DateTime dataInicial, DateTime dataFinal)
{
    try
    {
        DAL.ColdCTe dal_ColdCTe = DAL_ColdCTeFactory();

        return 
            dal_ColdCTe.Select(grupo, empresa, tipoDocumento, cnpjCpfCodigo, UF, dataInicial, dataFinal);
    }
    catch (Exception ex)
    {
        // Only the message is logged and carried on. The caller gets a plain Exception without the
        // original type, inner exception or stack trace, so it cannot catch specific database
        // errors.
        Util.GravaMensagem(ex.Message);
        throw new System.Exception(ex.Message);
        }
    }
    /// <summary>
    /// Same list query as the filtered Select, but without the issuer identifier and UF arguments.
    /// </summary>
    [DataObjectMethod(DataObjectMethodType.Select, true)]
    public List<Types.ColdCTe> SelectMaster(int grupo, int empresa, int tipoDocumento, DateTime dataInicial, DateTime dataFinal)
    {
    try
    {
    DAL.ColdCTe dal_ColdCTe = DAL_ColdCTeFactory();

    return
    dal_ColdCTe.SelectMaster(grupo, empresa, tipoDocumento, dataInicial, dataFinal);
    }
    catch (Exception ex)
    {
    Util.GravaMensagem(ex.Message);
    throw new System.Exception(ex.Message);
    }
    }
    /// <summary>
    /// The key values and the new layout version go straight to the DAL update. Nothing is
    /// returned, so a caller cannot tell from here whether any row matched.
    /// </summary>
    [DataObjectMethod(DataObjectMethodType.Update, false)]
    public void UpdateVersaoLayout(int grupo, int empresa, int tipoDocumento, string uf, long numeroLote, string versaoLayout)
    {
        try
        {
            DAL.ColdCTe dal_ColdCTe = DAL_ColdCTeFactory();

            dal_ColdCTe.UpdateVersaoLayout(grupo, empresa, tipoDocumento, uf, numeroLote, versaoLayout);
        }
        catch (Exception ex)
        {
            Util.GravaMensagem(ex.Message);
            throw new System.Exception(ex.Message);
        }
    }

    /// <summary>
    /// Although it is keyed by access key alone, this overload still returns a list, so callers
    /// must handle zero or several entries.
    /// </summary>
    [DataObjectMethod(DataObjectMethodType.Select, true)]
    public List<Types.ColdCTe> Select(String pChaveAcesso)
    {
        try
        {
            DAL.ColdCTe dal_ColdCTe = DAL_ColdCTeFactory();

            return dal_ColdCTe.Select(pChaveAcesso);
        }
        catch (Exception ex)
        {
            Util.GravaMensagem(ex.Message);
            throw new System.Exception(ex.Message);
        }
    }
    /// <summary>
    /// Overloads are told apart by parameter count. These five keys return a single string, while
    /// the six-argument form below, with tipoDocumento first, returns the document list.
    /// </summary>
    [DataObjectMethod(DataObjectMethodType.Select, false)]
    public string SelectByFatura(Int32 grupo, Int32 empresa, Int32 filial, Int32 unidade, Int32 sequencia)
    {
        try
        {
            DAL.ColdCTe dal_ColdCTe = DAL_ColdCTeFactory();

        return
                dal_ColdCTe.SelectByFatura(grupo, empresa, filial, unidade, sequencia);
        }
        catch (Exception ex)
        {
        Util.GravaMensagem(ex.Message);
        throw new System.Exception(ex.Message);
        }
    }

    /// <summary>
    /// Lists the documents of one document type in the invoice, or null when there are none.
    /// </summary>
    [DataObjectMethod(DataObjectMethodType.Select, false)]
    public List<Types.ColdCTe> SelectByFatura(int tipoDocumento, int grupo, int empresa, int filial, int unidade, int sequencia)
    {
        try
        {
            // The DAL object serves this one call and is not kept. A null result from the DAL
            // passes through unchanged.
            return DAL_ColdCTeFactory().SelectByFatura(tipoDocumento, grupo, empresa, filial, unidade, sequencia);
        }
        catch (Exception ex)
        {
            Util.GravaMensagem(ex.Message);
            throw new System.Exception(ex.Message);
        }
    }

    /// <summary>
    /// Returns the PDF stored for the document, or null when none is stored; the access key is
    /// not needed to find it.
    /// </summary>
    public byte[] SelectPDF(int tipoDocumento, int grupo, int empresa, int filial, int unidade, int diferenciadorNumero, int serie, long numero, string chaveAcesso = null)
    {
        try
        {
            return DAL_ColdCTeFactory().SelectPDF(tipoDocumento, grupo, empresa, filial, unidade, diferenciadorNumero, serie, numero);
        }
        catch (Exception ex)
        {
            Util.GravaMensagem(ex.Message);
            throw new System.Exception(ex.Message);
        }
    }

    /// <summary>
    /// Writes one entry to the system log table.
    /// </summary>
    public void GravarLogSistema(DateTime dataHora, string estacao, string rotina, string mensagem, string contexto)
    {
        // Applies the same connection choice as DAL_ColdCTeFactory, so while a transaction is open
        // the entry is written on the transaction connection.
        DAL.PelvivioError error = DALConnections.InTransaction ? new DAL.PelvivioError(DALConnections.TransactionConnection) : new DAL.PelvivioError(DALConnections.ConnectionString);
        // The third argument is passed as null. With no catch here, a failure reaches the caller
        // unlogged and with its original exception type.
        error.GravarLogSistema(dataHora, estacao, null, rotina, mensagem, contexto);
    }
}
}
