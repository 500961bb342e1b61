/*
 * Holds one record as plain data. Each private field is exposed through a get/set property that
 * only reads or assigns it, with no checks and no change events. Each property carries an
 * AtributoCampo attribute whose arguments give a SQL type, a size, decimals, a key flag and a
 * required flag.
 */
using System;

namespace DrateVio.Virtual.Types
{
	/// <summary>
	/// Implementação da Classe Cidade_Parametro
	/// </summary>
	public class Cidade_Parametro
	{

		private string pais;


		/// <summary>
		/// Pais, Uf and Nome are the three properties marked PrimaryKey = true, and all three are
		/// also marked Obrigatorio.
		/// </summary>
		[AtributoCampo(TipoSql = "varchar", TamanhoSql = 7, PrimaryKey = true, Decimais = 0, Obrigatorio = true)]
		public string Pais
		{
			get { return pais; }
			set { pais = value; }
		}


		private string uf;


		[AtributoCampo(TipoSql = "varchar", TamanhoSql = 7, PrimaryKey = true, Decimais = 0, Obrigatorio = true)]
		public string Uf
		{
			get { return uf; }
			set { uf = value; }
		}


		private string nome;


		[AtributoCampo(TipoSql = "varchar", TamanhoSql = 69, PrimaryKey = true, Decimais = 0, Obrigatorio = true)]
		public string Nome
		{
			get { return nome; }
			set { nome = value; }
		}


		/// <summary>
		/// DateTime is a value type, so a DtInc that was never set holds DateTime.MinValue rather
		/// than null.
		/// </summary>
		private DateTime dtInc;


		[AtributoCampo(TipoSql = "date", TamanhoSql = 0, PrimaryKey = false, Decimais = 0, Obrigatorio = false)]
		public DateTime DtInc
		{
			get { return dtInc; }
			set { dtInc = value; }
		}


		private DateTime dtAlt;


		[AtributoCampo(TipoSql = "date", TamanhoSql = 0, PrimaryKey = false, Decimais = 0, Obrigatorio = false)]
		public DateTime DtAlt
		{
			get { return dtAlt; }
			set { dtAlt = value; }
		}


		private float percAliquotaIss;


		/// <summary>
		/// The attribute declares numeric, size 5 with 2 decimals, but the setter does no rounding,
		/// so 12.345f is stored as given.
		/// </summary>
		[AtributoCampo(TipoSql = "numeric", TamanhoSql = 5, PrimaryKey = false, Decimais = 2, Obrigatorio = false)]
		public float PercAliquotaIss
		{
			get { return percAliquotaIss; }
			set { percAliquotaIss = value; }
		}


		private string codigoNormaExecucaoCief;


		[AtributoCampo(TipoSql = "varchar", TamanhoSql = 7, PrimaryKey = false, Decimais = 0, Obrigatorio = false)]
		public string CodigoNormaExecucaoCief
		{
			get { return codigoNormaExecucaoCief; }
			set { codigoNormaExecucaoCief = value; }
		}


		private string abreviacaoCidade;


		[AtributoCampo(TipoSql = "varchar", TamanhoSql = 7, PrimaryKey = false, Decimais = 0, Obrigatorio = false)]
		public string AbreviacaoCidade
		{
			get { return abreviacaoCidade; }
			set { abreviacaoCidade = value; }
		}


		private int codigoMunicipio;


		[AtributoCampo(TipoSql = "int4", TamanhoSql = 0, PrimaryKey = false, Decimais = 0, Obrigatorio = false)]
		public int CodigoMunicipio
		{
			get { return codigoMunicipio; }
			set { codigoMunicipio = value; }
		}


		/// <summary>
		/// An int that was never set holds 0, and the setter accepts any int.
		/// </summary>
		private int codigoIbge;


		[AtributoCampo(TipoSql = "int4", TamanhoSql = 0, PrimaryKey = false, Decimais = 0, Obrigatorio = false)]
		public int CodigoIbge
		{
			get { return codigoIbge; }
			set { codigoIbge = value; }
		}
	}
}
