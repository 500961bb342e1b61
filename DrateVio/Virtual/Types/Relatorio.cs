/*
 * Holds one Relatorio record as seven private fields, each behind a public property whose getter
 * returns the field and whose setter stores any value unchanged, with no validation or derived
 * state.
 */
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace DrateVio.Virtual.Types
{
	public class Relatorio
	{
		private long id;
		private int autor;
		private int tipodocumento;
		private string nomerelatorio;
		private string descricao;
		/// <summary>
		/// Non-nullable, so an unassigned instance reads DateTime.MinValue; dtalt below is nullable
		/// and stays null until set.
		/// </summary>
		private System.DateTime dtinc;
		private System.DateTime? dtalt;

		public long Id
		{
			get { return this.id; }
			set { this.id = value; }
		}	
		public int Autor
		{
			get { return this.autor; }
			set { this.autor = value; }
		}
		public int TipoDocumento
		{
			get { return this.tipodocumento; }
			set { this.tipodocumento = value; }
		}
		public string NomeRelatorio
		{
			get { return this.nomerelatorio; }
			set { this.nomerelatorio = value; }
		}
		public string Descricao
		{
			get { return this.descricao; }
			set { this.descricao = value; }
		}
		public System.DateTime DtInc
		{
			get { return this.dtinc; }
			set { this.dtinc = value; }
		}
		public System.DateTime? DtAlt
		{
			get { return this.dtalt; }
			set { this.dtalt = value; }
		}
	}
}
