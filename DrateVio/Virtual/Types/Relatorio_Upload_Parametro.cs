/*
 * Holds one parameter row for a Relatorio_Upload as nine get/set properties that accept any value;
 * idRelatorioUpload is a long, the same type as Relatorio_Upload.Id, and Sequencia, TipoParametro
 * and the string fields are stored exactly as given.
 */
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace DrateVio.Virtual.Types
{
	public class Relatorio_Upload_Parametro
	{
		private long id;
		private long idrelatorioupload;
		private int sequencia;
		private string nomeparametro;
		private string valorparametro;
		private int tipoparametro;
		private string prompttext;
		private string valordefault;
		/// <summary>
		/// Stored as one string; nothing here splits, parses or validates it.
		/// </summary>
		private string opcoes;

		public long Id
		{
			get { return this.id; }
			set { this.id = value; }
		}	
		public long idRelatorioUpload
		{
			get { return this.idrelatorioupload; }
			set { this.idrelatorioupload = value; }
		}
		public int Sequencia
		{
			get { return this.sequencia; }
			set { this.sequencia = value; }
		}
		public string NomeParametro
		{
			get { return this.nomeparametro; }
			set { this.nomeparametro = value; }
		}
		/// <summary>
		/// Reads and writes valorparametro; callers must use this spelling, ValorParametor, since
		/// no other property exposes the field.
		/// </summary>
		public string ValorParametor
		{
			get { return this.valorparametro; }
			set { this.valorparametro = value; }
		}
		public int TipoParametro
		{
			get { return this.tipoparametro; }
			set { this.tipoparametro = value; }
		}
		public string PromptText
		{
			get { return this.prompttext; }
			set { this.prompttext = value; }
		}
		public string ValorDefault
		{
			get { return this.valordefault; }
			set { this.valordefault = value; }
		}
		public string Opcoes
		{
			get { return this.opcoes; }
			set { this.opcoes = value; }
		}
	}
}
