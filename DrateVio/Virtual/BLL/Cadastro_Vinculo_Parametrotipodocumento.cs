/*
 * Reads the link between a document type and its parameters for one access key. Select builds a
 * DAL object, returns its result, and on failure logs the message with Util.GravaMensagem before
 * rethrowing.
 */
namespace DrateVio.Virtual.BLL
{
using System;
using System.ComponentModel;
using Devart.Data.PostgreSql;
using DAL = DrateVio.Virtual.DAL;
using Types = DrateVio.Virtual.Types;

public class Cadastro_Vinculo_Parametrotipodocumento
{
public Cadastro_Vinculo_Parametrotipodocumento()
{
}

private DAL.Cadastro_Vinculo_Parametrotipodocumento dal_cadastro_vinculo_factory()
{
// While DALConnections reports an open transaction, the DAL gets the shared transaction connection
// so its statements run inside that transaction. Otherwise it gets the plain connection string.
if (DALConnections.InTransaction)
    return new DAL.Cadastro_Vinculo_Parametrotipodocumento(DALConnections.TransactionConnection);
else
    return new DAL.Cadastro_Vinculo_Parametrotipodocumento(DALConnections.ConnectionString);
}

    [DataObjectMethod(DataObjectMethodType.Select, true)]
    public Types.Cadastro_Vinculo_ParametroTipoDocumento Select(Int32 pTipoDocumento, String pChaveAcesso)
    {
    try
    {
    DAL.Cadastro_Vinculo_Parametrotipodocumento dal_Cadastro_Vinculo_Parametrotipodocumento = new DAL.Cadastro_Vinculo_Parametrotipodocumento(DALConnections.ConnectionString);

    return dal_Cadastro_Vinculo_Parametrotipodocumento.Select(pTipoDocumento, pChaveAcesso);
    }
    catch (Exception ex)
    {
    Util.GravaMensagem(ex.Message);
    throw new System.Exception(ex.Message);
    }
    }
}
}
