/*
 * Holds one result with an Erro flag, Mensagem and ExceptionContext strings, an IdSolicitacao of
 * the same long type as Solicitacao.Id, and two link strings, all as plain get/set properties.
 */
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace DrateVio.Virtual.Types
{
	public class fnc_solicitacao_incluir
	{
		/// <summary>
		/// Defaults to false, and the string fields to null, so a new instance reads as no error
		/// until set.
		/// </summary>
		private bool erro;
		private string mensagem;
		private string exceptioncontext;
		private long idsolicitacao;
		private string linkparametro;
		private string linkcompleto;

		public bool Erro
		{
			get { return this.erro; }
			set { this.erro = value; }
		}	
		public string Mensagem
		{
			get { return this.mensagem; }
			set { this.mensagem = value; }
		}
		public string ExceptionContext
		{
			get { return this.exceptioncontext; }
			set { this.exceptioncontext = value; }
		}
		public long IdSolicitacao
		{
			get { return this.idsolicitacao; }
			set { this.idsolicitacao = value; }
		}
		public string LinkParametro
		{
			get { return this.linkparametro; }
			set { this.linkparametro = value; }
		}
		public string LinkCompleto
		{
			get { return this.linkcompleto; }
			set { this.linkcompleto = value; }
		}
	}
}
