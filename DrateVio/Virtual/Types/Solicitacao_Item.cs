/*
 * Holds one Solicitacao_Item record with nineteen private fields behind get/set properties that
 * store values unchanged. IdSolicitacao has the same long type as Solicitacao.Id and
 * IdRelatorio_Upload the same long type as Relatorio_Upload.Id, so an item can carry identifiers
 * of both. None of the setters validate, normalise or relate fields to one another.
 */
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace DrateVio.Virtual.Types
{
	public class Solicitacao_Item
	{
		private long id;
		private long idsolicitacao;
		private int sequencia;
		private int tipoDocumento;
		/// <summary>
		/// Grupo, Empresa, Filial and Unidade are independent ints; unset ones read 0, which cannot
		/// be told apart here from an explicit 0.
		/// </summary>
		private int grupo;
		private int empresa;
		private int filial;
		private int unidade;
		private int diferenciadorNumero;
		private int serie;
		/// <summary>
		/// The setters accept any pair, including one where NumeroInicial exceeds NumeroFinal.
		/// </summary>
		private long numeroinicial;
		private long numerofinal;
		/// <summary>
		/// Kept as a string, so leading zeros and any formatting characters survive; nothing checks
		/// its length or digits.
		/// </summary>
		private string cnpjcpfcodigoemissor;
		/// <summary>
		/// Nullable, unlike the DtInc fields of the other types, so a missing date stays null
		/// instead of DateTime.MinValue.
		/// </summary>
		private System.DateTime? dtemissao;
		private string acao;
		private int codigousuario;
		private string nomerelatorio;
		private long idrelatorio_upload;
		/// <summary>
		/// An int, not a bool, so any integer is accepted.
		/// </summary>
		private int importarparametro;

		public long Id
		{
			get { return this.id; }
			set { this.id = value; }
		}	
		public long IdSolicitacao
		{
			get { return this.idsolicitacao; }
			set { this.idsolicitacao = value; }
		}
		public int Sequencia
		{
			get { return this.sequencia; }
			set { this.sequencia = value; }
		}
		public int TipoDocumento
		{
			get { return this.tipoDocumento; }
			set { this.tipoDocumento = value; }
		}
		public int Grupo
		{
			get { return this.grupo; }
			set { this.grupo = value; }
		}
		public int Empresa
		{
			get { return this.empresa; }
			set { this.empresa = value; }
		}
		public int Filial
		{
			get { return this.filial; }
			set { this.filial = value; }
		}
		public int Unidade
		{
			get { return this.unidade; }
			set { this.unidade = value; }
		}
		public int DiferenciadorNumero
		{
			get { return this.diferenciadorNumero; }
			set { this.diferenciadorNumero = value; }
		}
		public int Serie
		{
			get { return this.serie; }
			set { this.serie = value; }
		}
		public long NumeroInicial
		{
			get { return this.numeroinicial; }
			set { this.numeroinicial = value; }
		}
		public long NumeroFinal
		{
			get { return this.numerofinal; }
			set { this.numerofinal = value; }
		}
		public string CnpjCpfCodigoEmissor
		{
			get { return this.cnpjcpfcodigoemissor; }
			set { this.cnpjcpfcodigoemissor = value; }
		}
		public System.DateTime? DtEmissao
		{
			get { return this.dtemissao; }
			set { this.dtemissao = value; }
		}
		public string Acao
		{
			get { return this.acao; }
			set { this.acao = value; }
		}
		public int CodigoUsuario
		{
			get { return this.codigousuario; }
			set { this.codigousuario = value; }
		}
		public string NomeRelatorio
		{
			get { return this.nomerelatorio; }
			set { this.nomerelatorio = value; }
		}
		public long IdRelatorio_Upload
		{
			get { return this.idrelatorio_upload; }
			set { this.idrelatorio_upload = value; }
		}
		public int ImportarParametro
		{
			get { return this.importarparametro; }
			set { this.importarparametro = value; }
		}
	}
}
