/*
 * Holds one Solicitacao record as eleven private fields, each behind a public get/set property
 * that stores and returns values unchanged, with no validation or derived state;
 * Solicitacao_Item.IdSolicitacao uses the same long type as Id here.
 */
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace DrateVio.Virtual.Types
{
	public class Solicitacao
	{
		private long id;
		private int tipo;
		private string mensagemerro;
		private string emaildestinatario;
		private string assuntoemail;
		private string mensagememail;
		/// <summary>
		/// AcaoLink and EdiExportacao are plain int codes; unassigned they read 0, and no values
		/// are checked here.
		/// </summary>
		private int acaolink;
		private int ediexportacao;
		/// <summary>
		/// NomeArquivo and ExtensaoArquivo are kept as separate strings; nothing here joins them or
		/// checks for a leading dot.
		/// </summary>
		private string nomearquivo;
		private string extensaoarquivo;
		private System.DateTime dtinc;

		public long Id
		{
			get { return this.id; }
			set { this.id = value; }
		}	
		public int Tipo
		{
			get { return this.tipo; }
			set { this.tipo = value; }
		}
		public string MensagemErro
		{
			get { return this.mensagemerro; }
			set { this.mensagemerro = value; }
		}
		public string EmailDestinatario
		{
			get { return this.emaildestinatario; }
			set { this.emaildestinatario = value; }
		}
		public string AssuntoEmail
		{
			get { return this.assuntoemail; }
			set { this.assuntoemail = value; }
		}
		public string MensagemEmail
		{
			get { return this.mensagememail; }
			set { this.mensagememail = value; }
		}
		public int AcaoLink
		{
			get { return this.acaolink; }
			set { this.acaolink = value; }
		}
		public int EdiExportacao
		{
			get { return this.ediexportacao; }
			set { this.ediexportacao = value; }
		}
		public string NomeArquivo
		{
			get { return this.nomearquivo; }
			set { this.nomearquivo = value; }
		}
		public string ExtensaoArquivo
		{
			get { return this.extensaoarquivo; }
			set { this.extensaoarquivo = value; }
		}
		public System.DateTime DtInc
		{
			get { return this.dtinc; }
			set { this.dtinc = value; }
		}
	}
}
