/*
 * Runs a status query for a stored document. VerificaTipoDocumento first loads a certificate from
 * the user store and then dispatches on the document type. Type 6 goes to UnificarDadosCTe, which
 * packs the parameters into a Types.ConsultaSituacaoDocumento. It lets the DAL's SelectCTe fill
 * that object from the database, then hands it to the Serializa class, which writes the query XML.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;


namespace DrateVio.Virtual.BLL
{
  public class ConsultaSituacaoDocumento
  {
    public void VerificaTipoDocumento(Int32 pGrupo,
                                      Int32 pEmpresa,
                                      String pUF,
                                      Int32 pTipoDocumento,
                                      Int64 pNumeroLote,
                                      Int32 pSequencia)
    {

      // Runs before the switch, so a missing certificate throws here even when the document type
      // is unsupported.
      X509Certificate2 cert = GetCertificate("32303038313230353132313930333032");

      // Only 6 is handled. Any other value, 0 included, falls to default and throws.
      switch (pTipoDocumento)
      {
        default:
          {
            throw new Exception("Documento não especificado");
          }

        case 6:
          {

            UnificarDadosCTe(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pSequencia);

            break;
          }
      }
    }

    /// <summary>
    /// Searches the current user's personal store by serial number. Because validOnly is false,
    /// matches are returned whatever their validity, and the first match is used if several share
    /// the serial.
    /// </summary>
    public X509Certificate2 GetCertificate(string serialNumber)
    {
      //Busca o certificado na store
      X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
      // OpenExistingOnly makes Open throw if the store does not exist instead of creating it.
      store.Open(OpenFlags.OpenExistingOnly);
      X509Certificate2Collection certificates = new X509Certificate2Collection();
      certificates = store.Certificates;
      //Filtra a lista pelo número de série
      X509Certificate2Collection collection = (X509Certificate2Collection)certificates.Find(X509FindType.FindBySerialNumber, serialNumber, false);
      // An empty result is the only failure reported here. It becomes a generic Exception.
      if (collection.Count == 0)
      {
        throw new Exception("Nenhum certificado digital foi encontrado ou certificado vencido.");
      }
      return collection[0];
    }

    public void UnificarDadosCTe(Int32 pGrupo,
                                 Int32 pEmpresa,
                                 String pUF,
                                 Int32 pTipoDocumento,
                                 Int64 pNumeroLote,
                                 Int32 pSequencia)
    {

      Types.ConsultaSituacaoDocumento consultaDocumento = new DrateVio.Virtual.Types.ConsultaSituacaoDocumento();
      consultaDocumento.Grupo = pGrupo;
      consultaDocumento.Empresa = pEmpresa;
      consultaDocumento.UF = pUF;
      consultaDocumento.TipoDocumento = pTipoDocumento;
      consultaDocumento.NumeroLote = pNumeroLote;
      consultaDocumento.Sequencia = pSequencia;

      DAL.ConsultaSituacaoDocumento dalConsultaSituacaoDocumento = new DrateVio.Virtual.DAL.ConsultaSituacaoDocumento(DALConnections.ConnectionString);
      // The returned object replaces the request. SerializaCTe later reads its TipoAmbiente and
      // ChaveAcesso, so SelectCTe must fill both.
      consultaDocumento = dalConsultaSituacaoDocumento.SelectCTe(consultaDocumento);

      Serializa.ConsultaSituacaoDocumento serializaDocumento = new DrateVio.Virtual.BLL.Serializa.ConsultaSituacaoDocumento();

      serializaDocumento.SerializaCTe(consultaDocumento);

    }

  }
}
