namespace DrateVio.Virtual.Util.Structs
{
    /// <summary>
    /// HTTP proxy of the company configuration, as handed to Helpers.Network.CreateWebProxy.
    /// </summary>
    public struct ProxySettings
    {
        public string Endereco { get; set; }
        public int Porta { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
    }
}
