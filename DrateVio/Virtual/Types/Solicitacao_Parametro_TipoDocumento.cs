/*
 * Holds one parameter row carrying TipoDocumento and Tipo int codes, a Sequencia, name and value
 * strings and a DtInc, each behind a get/set property that stores values unchanged and checks
 * nothing.
 */
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace DrateVio.Virtual.Types
{
	public class Solicitacao_Parametro_TipoDocumento
	{
		private long id;
		private int tipodocumento;
		private int tipo;
		/// <summary>
		/// Any int is accepted, including duplicates across rows.
		/// </summary>
		private int sequencia;
		private string nomeparametro;
		private string valorparametro;
		/// <summary>
		/// Non-nullable, so an unassigned instance reads DateTime.MinValue.
		/// </summary>
		private System.DateTime dtinc;

		public long Id
		{
			get { return this.id; }
			set { this.id = value; }
		}	
		public int TipoDocumento
		{
			get { return this.tipodocumento; }
			set { this.tipodocumento = value; }
		}
		public int Tipo
		{
			get { return this.tipo; }
			set { this.tipo = value; }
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
		public string ValorParametro
		{
			get { return this.valorparametro; }
			set { this.valorparametro = value; }
		}
		public System.DateTime DtInc
		{
			get { return this.dtinc; }
			set { this.dtinc = value; }
		}
	}
}
