/*
 * Holds one name/value pair for an item as five get/set properties with no checks; Sequencia is
 * stored as given, and nothing here orders rows or rejects duplicate values.
 */
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace DrateVio.Virtual.Types
{
	public class Solicitacao_Item_Parametro
	{
		private long id;
		private int idsolicitacaoitem;
		private string nomeparametro;
		/// <summary>
		/// Kept as a string; this class does no parsing or conversion.
		/// </summary>
		private string valorparametro;
		private int sequencia;

		public long Id
		{
			get { return this.id; }
			set { this.id = value; }
		}	
		public int IdSolicitacaoItem
		{
			get { return this.idsolicitacaoitem; }
			set { this.idsolicitacaoitem = value; }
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
		public int Sequencia
		{
			get { return this.sequencia; }
			set { this.sequencia = value; }
		}
	}
}
