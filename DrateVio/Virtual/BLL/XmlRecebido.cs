/*
 * Thin wrapper over DAL.XmlRecebido. Exists, Insert and GeraSequencia each build a new DAL object
 * on the plain connection string and return its result directly, with no logging or exception
 * wrapping.
 */
using DrateVio.Virtual.DAL;

namespace DrateVio.Virtual.BLL
{
    public class XmlRecebido
    {
        /// <summary>
        /// Returns a DAL.ColdCTe bound to the transaction connection when one is open, and to the
        /// connection string otherwise.
        /// </summary>
        private DAL.ColdCTe DAL_Cidade_ParamtroFactory()
        {
            return DALConnections.InTransaction ? new DAL.ColdCTe(DALConnections.TransactionConnection) : new DAL.ColdCTe(DALConnections.ConnectionString);
        }

        public bool Exists(int pGrupo, int pEmpresa, int pFilial, string pIdMensagem)
        {
            DrateVio.Virtual.DAL.XmlRecebido pelvivioXmlRecebido = new DrateVio.Virtual.DAL.XmlRecebido(DALConnections.ConnectionString);
            return pelvivioXmlRecebido.Exists(pGrupo, pEmpresa, pFilial, pIdMensagem);
        }

        public void Insert(Types.XmlRecebido xmlRecebido)
        {
            DrateVio.Virtual.DAL.XmlRecebido pelvivioXmlRecebido = new DrateVio.Virtual.DAL.XmlRecebido(DALConnections.ConnectionString);
            pelvivioXmlRecebido.Insert(xmlRecebido);
        }

        public long GeraSequencia(int pGrupo, int pEmpresa, int pFilial)
        {
            DrateVio.Virtual.DAL.XmlRecebido pelvivioXmlRecebido = new DrateVio.Virtual.DAL.XmlRecebido(DALConnections.ConnectionString);
            return pelvivioXmlRecebido.GeraSequencia(pGrupo, pEmpresa, pFilial);
        }
    }
}
