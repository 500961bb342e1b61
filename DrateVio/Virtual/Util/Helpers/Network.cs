using System.Net;
using DrateVio.Virtual.Util.Structs;

namespace DrateVio.Virtual.Util.Helpers
{
    public static class Network
    {
        /// <summary>
        /// Builds the proxy for the web service calls. With no address the default system proxy
        /// is kept (null); credentials are set only when a user is given.
        /// </summary>
        public static IWebProxy CreateWebProxy(ProxySettings proxySettings)
        {
            if (string.IsNullOrEmpty(proxySettings.Endereco))
                return null;

            WebProxy proxy = proxySettings.Porta > 0
                                 ? new WebProxy(proxySettings.Endereco, proxySettings.Porta)
                                 : new WebProxy(proxySettings.Endereco);

            if (!string.IsNullOrEmpty(proxySettings.Usuario))
                proxy.Credentials = new NetworkCredential(proxySettings.Usuario, proxySettings.Senha);

            return proxy;
        }
    }
}
