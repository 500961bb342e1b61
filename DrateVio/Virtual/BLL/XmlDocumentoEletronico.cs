/*
 * Thin business wrapper over DAL.XmlDocumentoEletronico for stored XML documents, keyed by group,
 * company, branch and access key. Every public method creates a fresh DAL object from
 * DALConnections.ConnectionString without checking InTransaction, then forwards its arguments
 * unchanged.
 */
using System;
using System.Xml;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
   public class XmlDocumentoEletronico
    {
       /// <summary>
       /// Returns a DAL.ColdCTe on the transaction connection when one is open, or else on the
       /// connection string.
       /// </summary>
       private DAL.ColdCTe DAL_Cidade_ParamtroFactory()
       {
           return DALConnections.InTransaction ? new DAL.ColdCTe(DALConnections.TransactionConnection) : new DAL.ColdCTe(DALConnections.ConnectionString);
       }
       /// <summary>
       /// Returns the DAL's next sequence number for the given group, company and branch, as a
       /// long.
       /// </summary>
       public long GeraSequencia(int pGrupo, int pEmpresa, int pFilial)
       {
           DAL.XmlDocumentoEletronico xmlEletronico = new DAL.XmlDocumentoEletronico(DALConnections.ConnectionString);
           return xmlEletronico.GeraSequencia(pGrupo,pEmpresa,pFilial);
       } 

       public void Insert(Types.XmlDocumentoEletronico xmlDocE)
       {
           DAL.XmlDocumentoEletronico dal = new DAL.XmlDocumentoEletronico(DALConnections.ConnectionString);
           dal.Insert(xmlDocE);
       }

       public void Excluir(int pGrupo, int pEmpresa, int pFilial, string pChaveAcesso)
       {
           DAL.XmlDocumentoEletronico dal = new DAL.XmlDocumentoEletronico(DALConnections.ConnectionString);
           dal.Excluir(pGrupo, pEmpresa, pFilial, pChaveAcesso);
       }

       /// <summary>
       /// The cancellation date and protocol number are nullable and are passed through as given.
       /// </summary>
       public void CancelaXml(int pGrupo, int pEmpresa, int pFilial, string pChaveAceso, DateTime? pDtCancelamento, long? pNumeroProtocoloCancelamento, string pMotivoCancelamento)
       {
           DAL.XmlDocumentoEletronico dal = new DAL.XmlDocumentoEletronico(DALConnections.ConnectionString);
           dal.CancelaXml(pGrupo, pEmpresa, pFilial, pChaveAceso, pDtCancelamento, pNumeroProtocoloCancelamento, pMotivoCancelamento);
       }
       public bool Exists(int pGrupo, int pEmpresa, int pFilial, string pChaveAcesso)
       {
           DAL.XmlDocumentoEletronico dal = new DAL.XmlDocumentoEletronico(DALConnections.ConnectionString);
           return dal.Exists(pGrupo, pEmpresa, pFilial, pChaveAcesso);
       }
	   /// <summary>
	   /// Loads the stored XML text for the key into an XmlDocument.
	   /// </summary>
	   public XmlDocument PegarXml(int pGrupo, int pEmpresa, int pFilial,  string pChaveAcesso)
       {
           DAL.XmlDocumentoEletronico dal = new DAL.XmlDocumentoEletronico(DALConnections.ConnectionString);
          string xml =  dal.PegarXml(pGrupo, pEmpresa, pFilial, pChaveAcesso);

          XmlDocument xmlDoc = new XmlDocument();
          // With no resolver, external DTDs and entities named in the stored text are not fetched
          // during loading.
          xmlDoc.XmlResolver = null;
          // Malformed stored text makes LoadXml throw XmlException.
          xmlDoc.LoadXml(xml);

          return xmlDoc;
       }
    }
}
