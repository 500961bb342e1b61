/*
 * Builds the processed XML for an electronic document identified by its access key: either the
 * authorized document paired with its protocol, or a cancellation request paired with its reply.
 * The stored sent XML and return XML are deserialized into typed objects through XmlExport. The
 * matching document and protocol are picked from them, and the wrapper is serialized back to an
 * XmlDocument. When a protocol carries status 204, BuscaProtocoloAutorizacao supplies its number,
 * first from the database and then from the web service at the URL given to the constructor. Type
 * 12 takes the NFe path and every other type takes the CTe path.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml;
using DrateVio.Virtual.BLL;
using DrateVio.Virtual.BLL.CTe.XML;
using DrateVio.Virtual.BLL.NFe.XML;
using DrateVio.Virtual.Helper;
using DrateVio.Virtual.Types;
using ExportXML.DrateVioVirtual;

namespace DrateVio
{
	public class ExportXML
	{
		private readonly Hashtable tipoDocumentoHash = new Hashtable();
		private readonly string UrlWebService = string.Empty;

		public ExportXML(string connectionString,string urlWebService)
		{
			// ConnectionString is set on the DALConnections type, not on this instance, so it is
			// shared by every ExportXML; the most recently constructed one decides the database
			// used by all.
			DALConnections.ConnectionString = connectionString;
			UrlWebService = urlWebService;
			FillHashTipoDocumento();
		}

		private void FillHashTipoDocumento()
		{
			tipoDocumentoHash.Add(6, "CTe");
			tipoDocumentoHash.Add(12, "NFe");
			tipoDocumentoHash.Add(97, "CTe");
		}

		/// <summary>
		/// Reads the lot identified by group, company, UF, type and lot number, then loads its
		/// stored sent XML and processing-return XML. LoadXml throws XmlException if either stored
		/// string is empty or malformed.
		/// </summary>
		public XmlDocument GetXmlChaveAcesso(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pChaveAcesso)
		{
			XmlDocument xmlEnvio = new XmlDocument { XmlResolver = null },
			            xmlRetornoProcessamento = new XmlDocument { XmlResolver = null };
			DrateVio.Virtual.Types.XmlDocumentoEletronicoLote xmlDocEletronicoLote = new DrateVio.Virtual.Types.XmlDocumentoEletronicoLote();
			DrateVio.Virtual.BLL.XmlDocumentoEletronicoLote XmlDocEletronicoLote = new DrateVio.Virtual.BLL.XmlDocumentoEletronicoLote(pGrupo,pEmpresa,pUF,pTipoDocumento,pNumeroLote);
			xmlDocEletronicoLote = XmlDocEletronicoLote.SelectXmlNode();
			xmlEnvio.LoadXml(xmlDocEletronicoLote.XmlEnvio);
			xmlRetornoProcessamento.LoadXml(xmlDocEletronicoLote.XmlRetornoProcessamento);

			// Only 12 selects the NFe path; 6, 97 and any other value fall through to CTe.
			if (pTipoDocumento == 12)
				return RetornaXmlProcessadoNFe(xmlEnvio, xmlRetornoProcessamento, pChaveAcesso);
			else
                return RetornaXmlProcessadoCTe(xmlEnvio, xmlRetornoProcessamento, pChaveAcesso);
		}

		/// <summary>
		/// The lookup uses the key alone; pTipoDocumento only picks the NFe wrapper (12) or the CTe
		/// wrapper (anything else).
		/// </summary>
		public XmlDocument GetXmlCancelamentoChaveAcesso(int pTipoDocumento, string pChaveAcesso)
		{
			XmlDocument xmlEnvio = new XmlDocument { XmlResolver = null }, xmlRetornoProcessamento = new XmlDocument { XmlResolver = null };
			DrateVio.Virtual.BLL.XmlDocumentoEletronicoCancelamento xmlDocEletronicoCancelamento = new DrateVio.Virtual.BLL.XmlDocumentoEletronicoCancelamento();

			DrateVio.Virtual.Types.XmlDocumentoEletronicoCancelamento _XmlDocumentoEletronicoCancelamento = xmlDocEletronicoCancelamento.SelectByChaveAcesso(pChaveAcesso);

            // The cancellation record is used only when both its sent XML and returned XML are
            // non-empty. Otherwise both strings come from the DocumentoEletronicoCancelamento
            // record, so the two halves never mix sources.
            if (!(string.IsNullOrEmpty(_XmlDocumentoEletronicoCancelamento.XmlEnvio)) && !(string.IsNullOrEmpty(_XmlDocumentoEletronicoCancelamento.XmlRetorno)))
			{
                xmlEnvio.LoadXml(_XmlDocumentoEletronicoCancelamento.XmlEnvio);
                xmlRetornoProcessamento.LoadXml(_XmlDocumentoEletronicoCancelamento.XmlRetorno);
            }
			else
			{
				DrateVio.Virtual.BLL.DocumentoEletronicoCancelamento _DocumentoEletronicoCancelamento = new DrateVio.Virtual.BLL.DocumentoEletronicoCancelamento();
				DrateVio.Virtual.Types.DocumentoEletronicoCancelamento _DocEletronicoCancelamento = _DocumentoEletronicoCancelamento.SelectByChaveAcesso(pChaveAcesso);

				xmlEnvio.LoadXml(_DocEletronicoCancelamento.XmlEnvio);
				xmlRetornoProcessamento.LoadXml(_DocEletronicoCancelamento.XmlRetornoProcessamento);
			}

			if (pTipoDocumento == 12)
				return RetornaProcCancNFe(xmlEnvio, xmlRetornoProcessamento);
			else
				return RetornaProcCancCTe(xmlEnvio, xmlRetornoProcessamento);
		}

		private TCTe BuscaCTe(TEnviCTe EnviCTe, string pChaveAcesso)
		{
			TCTe _TCTe = null;

			// The loop does not stop at a match, so if the lot holds the same Id twice the last
			// one wins. Example: key K matches the Id "CTe" followed by K.
			for (int i = 0; i < EnviCTe.CTe.Count; i++)
				if (EnviCTe.CTe[i].infCte.Id == string.Format("CTe{0}", pChaveAcesso))
					_TCTe = EnviCTe.CTe[i];

			if (_TCTe == null)
				throw new Exception("CT-e não encontrada");

			return _TCTe;
		}

		private TProtCTe BuscaProtocoloCTe(TCTe cte, TRetConsReciCTe retConsReciCTe, string pChaveAcesso)
		{
			TProtCTe _TProtCTe = null;

			// Every protocol with the key is visited and the last match wins. A 204 status is
			// rewritten in place on the deserialized object to 100, with xMotivo and the number
			// from BuscaProtocoloAutorizacao, so the exported protocol carries the authorized
			// values.
			for (int i = 0; i < retConsReciCTe.protCTe.Count; i++)
			{
				if (retConsReciCTe.protCTe[i].infProt.chCTe == pChaveAcesso)
				{
					_TProtCTe = retConsReciCTe.protCTe[i];
					if (_TProtCTe.infProt.cStat == "204")
					{
						_TProtCTe.infProt.nProt = BuscaProtocoloAutorizacao(pChaveAcesso);
						_TProtCTe.infProt.cStat = "100";
						_TProtCTe.infProt.xMotivo = "Autorizado o uso do CT-e";
					}
				}

			}

			if (_TProtCTe == null)
				throw new Exception("Protocolo do CT-e não encontrado");

			return _TProtCTe;
		}


		private TNFe BuscaNFe(TEnviNFe EnviNFe, string pChaveAcesso)
		{
			TNFe _TNFe = null;

			// Same search as BuscaCTe with the "NFe" prefix; the last match wins and no match
			// throws.
			for (int i = 0; i < EnviNFe.NFe.Count; i++)
				if (EnviNFe.NFe[i].infNFe.Id == string.Format("NFe{0}", pChaveAcesso))
					_TNFe = EnviNFe.NFe[i];

			if (_TNFe == null)
				throw new Exception("NF-e não encontrada");

			return _TNFe;
		}

		private TProtNFe BuscaProtocoloNFe(TRetConsReciNFe retConsReciNFe, string pChaveAcesso)
		{
			TProtNFe _TProtNFe = null;

			for (int i = 0; i < retConsReciNFe.protNFe.Count; i++)
			{
				if (retConsReciNFe.protNFe[i].infProt.chNFe == pChaveAcesso)
					{
						_TProtNFe = retConsReciNFe.protNFe[i];
						// Same rewrite as the CT-e lookup, with the NF-e wording.
						if(_TProtNFe.infProt.cStat == "204")
						{
							_TProtNFe.infProt.nProt = BuscaProtocoloAutorizacao(pChaveAcesso);
							_TProtNFe.infProt.cStat = "100";
							_TProtNFe.infProt.xMotivo = "Autorizado o uso da NF-e";
						}
					}
			}

			if (_TProtNFe == null)
				throw new Exception("Protocolo da NF-e não encontrado");

			return _TProtNFe;
		}

		private string BuscaProtocoloAutorizacao(string pChaveAcesso)
		{
			// Returns the protocol number stored for the key when it is neither empty nor "0";
			// only otherwise is the web service queried.
			string nProt = new DrateVio.Virtual.BLL.DocumentoEletronicoLote_Documento().Select(pChaveAcesso).NumeroProtocolo.ToString();
			if(!(string.IsNullOrEmpty(nProt)) && nProt != "0")
				return nProt;
			
			XmlNode XmlRetConsultaDocumento = null;
			
			// The client is disposed right after the call and only the returned node is kept.
			using (global::ExportXML.DrateVioVirtual.DrateVioVirtual _WebService = new global::ExportXML.DrateVioVirtual.DrateVioVirtual())
			{
				_WebService.Url = UrlWebService;
				XmlRetConsultaDocumento = _WebService.ConsultaDocumento(pChaveAcesso);
			}

			// The two characters at index 20 and 21 of the key choose how the reply is read: "55"
			// means an NF-e situation reply, anything else a CT-e one. A key shorter than 22
			// characters throws ArgumentOutOfRangeException here.
			if (pChaveAcesso.Substring(20, 2) == "55")
			{
				TRetConsSitNFe _TRetConsSitNFe = (TRetConsSitNFe)XML.Deserialize(typeof(TRetConsSitNFe), XmlRetConsultaDocumento.OuterXml);
					return _TRetConsSitNFe.protNFe.infProt.nProt;
			}
			else
			{
				TRetConsSitCTe _TRetConsSitCTe = (TRetConsSitCTe)XML.Deserialize(typeof(TRetConsSitCTe), XmlRetConsultaDocumento.OuterXml);

				// A CT-e reply carries either a protocol or a cancellation result in Item. Any
				// other type makes the cast below throw InvalidCastException, and a null Item
				// throws NullReferenceException at GetType.
				if (_TRetConsSitCTe.Item.GetType() == typeof(DrateVio.Virtual.BLL.CTe.XML.TProtCTe))
				{
					DrateVio.Virtual.BLL.CTe.XML.TProtCTe _TProtCTe = (DrateVio.Virtual.BLL.CTe.XML.TProtCTe)_TRetConsSitCTe.Item;
					return _TProtCTe.infProt.nProt;
				}
				else
				{
					DrateVio.Virtual.BLL.CTe.XML.TRetCancCTe _TRetCancCTe = (DrateVio.Virtual.BLL.CTe.XML.TRetCancCTe)_TRetConsSitCTe.Item;
					return _TRetCancCTe.infCanc.nProt;
				}

			}
		}

		/// <summary>
		/// Deserializes the sent lot and the receipt reply, builds the cteProc and serializes it;
		/// XmlExport has no fields, so a fresh instance per call carries no state.
		/// </summary>
		private XmlDocument RetornaXmlProcessadoCTe(XmlDocument xmlEnvio, XmlDocument xmlRetornoProcessamento, string pChaveAcesso)
		{
			XmlExport XML = new XmlExport();
			TEnviCTe EnviCTe = (TEnviCTe)XML.Deserializer(typeof(TEnviCTe), xmlEnvio);
			TRetConsReciCTe RetConsReciCTe = (TRetConsReciCTe)XML.Deserializer(typeof(TRetConsReciCTe), xmlRetornoProcessamento);
			cteProc _cteProc = ConhecimentoProcessado(EnviCTe, RetConsReciCTe, pChaveAcesso);

			return XML.WriteContentToXml(typeof(cteProc), _cteProc); ;
		}

		private XmlDocument RetornaXmlProcessadoNFe(XmlDocument xmlEnvio, XmlDocument xmlRetornoProcessamento, string pChaveAcesso)
		{
			XmlExport XML = new XmlExport();
			TEnviNFe EnviNFe = (TEnviNFe)XML.Deserializer(typeof(TEnviNFe), xmlEnvio);
			TRetConsReciNFe RetConsReciNFe = (TRetConsReciNFe)XML.Deserializer(typeof(TRetConsReciNFe), xmlRetornoProcessamento);
			TNfeProc NfeProc = NotaFiscalProcessada(EnviNFe, RetConsReciNFe, pChaveAcesso);

			return XML.WriteContentToXml(typeof(TNfeProc), NfeProc); ;
		}

		/// <summary>
		/// The document is found before the protocol, so a missing CT-e fails before any database
		/// or web service lookup. versao is taken from the sent lot, not from the reply.
		/// </summary>
		private cteProc ConhecimentoProcessado(TEnviCTe envio, TRetConsReciCTe retorno, string chaveAcesso)
		{
			TCTe _TCTe = BuscaCTe(envio, chaveAcesso);
			cteProc _cteProc = new cteProc();

			_cteProc.CTe = _TCTe;
			_cteProc.protCTe = BuscaProtocoloCTe(_TCTe, retorno, chaveAcesso);
			_cteProc.versao = envio.versao;

			return _cteProc;
		}

		/// <summary>
		/// Same order as the CT-e version: the NF-e is looked up first, then its protocol, and
		/// versao comes from the sent lot.
		/// </summary>
		private TNfeProc NotaFiscalProcessada(TEnviNFe envio, TRetConsReciNFe retorno, string chaveAcesso)
		{
			TNfeProc _TNFeProc = new TNfeProc();

			_TNFeProc.NFe = BuscaNFe(envio, chaveAcesso);
			_TNFeProc.protNFe = BuscaProtocoloNFe(retorno, chaveAcesso);
			_TNFeProc.versao = envio.versao;

			return _TNFeProc;
		}

		/// <summary>
		/// Pairs the cancellation request with its reply under the request's versao. No matching by
		/// key is done, so both inputs must already belong to the same document.
		/// </summary>
		private XmlDocument RetornaProcCancNFe(XmlDocument xmlEnvio, XmlDocument xmlRetornoProcessamento)
		{
			XmlExport XML = new XmlExport();
			TCancNFe CancNFe = (TCancNFe)XML.Deserializer(typeof(TCancNFe), xmlEnvio);
			TRetCancNFe RetCancNFe = (TRetCancNFe)XML.Deserializer(typeof(TRetCancNFe), xmlRetornoProcessamento);
			TProcCancNFe _TProcCancNFe = new TProcCancNFe() { versao = CancNFe.versao, cancNFe = CancNFe, retCancNFe = RetCancNFe };

			return XML.WriteContentToXml(typeof(TProcCancNFe), _TProcCancNFe);
		}

		private XmlDocument RetornaProcCancCTe(XmlDocument xmlEnvio, XmlDocument xmlRetornoProcessamento)
		{
			XmlExport XML = new XmlExport();
			TCancCTe CancCTe = (TCancCTe)XML.Deserializer(typeof(TCancCTe), xmlEnvio);
			TRetCancCTe RetCancCTe = (TRetCancCTe)XML.Deserializer(typeof(TRetCancCTe), xmlRetornoProcessamento);
			TProcCancCTe _TProcCancCTe = new TProcCancCTe() { versao = CancCTe.versao, cancCTe = CancCTe, retCancCTe = RetCancCTe };

			return XML.WriteContentToXml(typeof(TProcCancCTe), _TProcCancCTe);
		}


	}
}
