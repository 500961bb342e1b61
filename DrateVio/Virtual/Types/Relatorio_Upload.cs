/*
 * Holds one Relatorio_Upload record as plain get/set properties with no checks; IdRelatorio is a
 * long, the same type as Relatorio.Id.
 */
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace DrateVio.Virtual.Types
{
	public class Relatorio_Upload
	{
		private long id;
		private long idrelatorio;
		private string descricao;
		private byte[] conteudoarquivo;
		private System.DateTime dtinc;
		/// <summary>
		/// Defaults to 0 until assigned, and any int is accepted.
		/// </summary>
		private int ativo;

		public long Id
		{
			get { return this.id; }
			set { this.id = value; }
		}	
		public long IdRelatorio
		{
			get { return this.idrelatorio; }
			set { this.idrelatorio = value; }
		}
		public string Descricao
		{
			get { return this.descricao; }
			set { this.descricao = value; }
		}
		/// <summary>
		/// Getter and setter pass the array reference itself, so changing its bytes changes this
		/// object's content.
		/// </summary>
		public byte[] ConteudoArquivo
		{
			get { return this.conteudoarquivo; }
			set { this.conteudoarquivo = value; }
		}
		public System.DateTime DtInc
		{
			get { return this.dtinc; }
			set { this.dtinc = value; }
		}
		public int Ativo
		{
			get { return this.ativo; }
			set { this.ativo = value; }
		}
	}
}
