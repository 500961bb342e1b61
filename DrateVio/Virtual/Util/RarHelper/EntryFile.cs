namespace DrateVio.Virtual.Util.RarHelper
{
    /// <summary>
    /// Representação das Arquivos que serão Extraídos
    /// </summary>
    public class EntryFile
    {
        #region Variáveis Locais
        private string pathName;
        private string crc;
        private EntryFileType fileType;
        #endregion

        #region Properties
        /// <summary>
        /// Nome do Arquivo, se o arquivo estiver associado a um diretório, 
        /// o PathName será um atributo que representa o caminho do diretório do arquivo
        /// </summary>
        public string PathName
        {
            get { return pathName; }
            set { pathName = value; }
        }

        /// <summary>
        /// Código crc que representa o Arquivo
        /// </summary>
        public string Crc
        {
            get { return crc; }
            set { crc = value; }
        }

        /// <summary>
        /// Tipo do Arquivo, definido por <see cref="EntryFileType"/>
        /// </summary>
        public EntryFileType FileType
        {
            get { return fileType; }
            set { fileType = value; }
        }
        #endregion

        #region Construtores
        public EntryFile(string pPathName, string pCrc, EntryFileType pFileType)
        {
            this.pathName = pPathName;
            this.crc = pCrc;
            this.fileType = pFileType;
        }
        #endregion
    }
}
