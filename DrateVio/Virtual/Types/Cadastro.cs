/*
 * Holds one registration record as a flat set of private fields, each exposed through a public
 * property whose getter returns the field and whose setter stores the value unchanged. No property
 * validates, trims, converts or derives anything, and no member reads another, so the caller
 * decides which properties to fill and in what order. Fields that are never set keep the language
 * defaults: null for strings, 0 for int and decimal, and DateTime.MinValue for dates. A reader
 * cannot tell these defaults apart from a stored zero or a real minimum date.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Registration data of one party (customer, supplier, driver and so on), as read by the data
    /// layer.
    /// </summary>
    public class Cadastro
    {
        #region Atributos Privados

        /// <summary>
        /// Stored as text, so any leading zeros the caller passes in are kept; nothing here checks
        /// that it is non-empty or unique.
        /// </summary>
        private string codigo;
        /// <summary>
        /// DtInc and DtAlt are two independent dates; neither is set automatically, and nothing
        /// keeps DtAlt at or after DtInc.
        /// </summary>
        private DateTime dtInc;
        private DateTime dtAlt;
        private string pais;
        private string inscricaoEstadual;
        /// <summary>
        /// Held as an int, so a leading zero is lost: a code written 01234567 is stored as 1234567
        /// and has to be padded back to its original width wherever the fixed form is needed.
        /// </summary>
        private int cep;
        /// <summary>
        /// Fone, Fax and Celular hold the whole number as one string. They are separate from the
        /// split DDD/SemDdd fields further down, and nothing in this class splits one form into the
        /// other or keeps them in step, so a caller that fills only one form leaves the other null.
        /// </summary>
        private string fone;
        private string fax;
        private string celular;
        private string uf;
        private string cidade;
        private string bairro;
        private string razaoSocial;
        private string nomeFantasia;
        private string endereco;
        /// <summary>
        /// Numero is an int, so an address number containing letters cannot be stored here, and 0
        /// is both the default and the value of an unset number.
        /// </summary>
        private int numero;
        private string complemento;
        private string email;
        private string homePage;
        /// <summary>
        /// Tipo, Segmento, Classificacao and the other int codes carry whatever numbers the caller
        /// supplies; the class defines no allowed range for any of them.
        /// </summary>
        private int tipo;
        private int classificacaoIso;
        private int qualificacaoIso;
        /// <summary>
        /// An unset validity date reads as DateTime.MinValue, so a check such as
        /// DtValidadeQualificacaoIso &lt; DateTime.Today treats a record with no date as already
        /// expired.
        /// </summary>
        private DateTime dtValidadeQualificacaoIso;
        private int classificacaoIcms;
        private string inscricaoInss;
        /// <summary>
        /// No lower bound is enforced, so a negative count is stored as given.
        /// </summary>
        private int quantidadeDependentes;
        /// <summary>
        /// Text field, independent of InscricaoEstadual and the other registration numbers; none of
        /// them is checked for format.
        /// </summary>
        private string numeroCadastroContribuinteEstrangeiro;
        private string pontoReferencia;
        private int segmento;
        /// <summary>
        /// Identidade and its issuing body, country, state and city are five separate values;
        /// nothing requires the others to be filled when Identidade is set.
        /// </summary>
        private string identidade;
        private string orgaoExpedicaoIdentidade;
        private string paisExpedicaoIdentidade;
        private string ufExpedicaoIdentidade;
        private string cidadeExpedicaoIdentidade;
        private string nomePai;
        private string nomeMae;
        /// <summary>
        /// BancoDeposito is an int while AgenciaDeposito and ContaDeposito are strings, so a bank
        /// code loses its leading zeros (033 becomes 33), while the branch and account keep theirs
        /// along with any check-digit characters.
        /// </summary>
        private int bancoDeposito;
        private string agenciaDeposito;
        private string contaDeposito;
        /// <summary>
        /// The dates of birth, identity issue and spouse's birth default to DateTime.MinValue; the
        /// class does not compare them with each other or with today.
        /// </summary>
        private DateTime dtNascimento;
        private DateTime dtExpedicaoIdentidade;
        /// <summary>
        /// OptanteSimples is an int rather than a bool, and the class does not limit it to 0 and 1.
        /// </summary>
        private int optanteSimples;
        private string paisNaturalidade;
        private string ufNaturalidade;
        private string cidadeNaturalidade;
        private string nomeConjuge;
        private int estadoCivil;
        /// <summary>
        /// Pele, Barba, Cabelos, Olhos and SinaisFisicos are free text with no list of allowed
        /// values.
        /// </summary>
        private string pele;
        private string barba;
        private string cabelos;
        private string olhos;
        /// <summary>
        /// Altura and Peso are decimal with no unit or scale fixed here; the stored value is
        /// exactly what the caller set.
        /// </summary>
        private decimal altura;
        private decimal peso;
        private string sinaisFisicos;
        private int sexo;
        /// <summary>
        /// NumeroPermisso and DtValidadeNumeroPermisso are set separately, so a number with no date
        /// keeps DateTime.MinValue as its validity.
        /// </summary>
        private string numeroPermisso;
        private DateTime dtValidadeNumeroPermisso;
        private string inscricaoMunicipal;
        /// <summary>
        /// Spelled with a lower-case c in both the field and the property, DtNascimentoconjuge; any
        /// code that maps values by name must match that exact spelling.
        /// </summary>
        private DateTime dtNascimentoconjuge;
        private string favorecidoDeposito;
        private string observacao;
        private int exibirBrowseCadastro;
        /// <summary>
        /// Held as text, so a CNPJ, CPF or code keeps its leading zeros and any punctuation passed
        /// in.
        /// </summary>
        private string cnpjCpfCodigoHolding;
        /// <summary>
        /// ClassificacaoIcmsAnterior is separate from ClassificacaoIcms; setting ClassificacaoIcms
        /// does not move its old value into this field.
        /// </summary>
        private int classificacaoIcmsAnterior;
        private int exportaAcima50Porcento;
        private int classificacao;
        private string inscricaoSuframa;
        private string numeroRntrc;
        /// <summary>
        /// Latitude and Longitude are decimal, so the given decimal digits are kept exactly; no
        /// range such as -90 to 90 is checked.
        /// </summary>
        private decimal latitude;
        private decimal longitude;
        /// <summary>
        /// Kept as a string, so the digits keep their leading zeros and no length or check digit is
        /// tested.
        /// </summary>
        private string numeroImei;
        /// <summary>
        /// DddFone pairs with FoneSemDdd, DddFax with FaxSemDdd and DddCelular with CelularSemDdd.
        /// Each half is set separately, so one half can be null while the other is filled.
        /// </summary>
        private string dddFone;
        private string dddFax;
        private string dddCelular;
        private string foneSemDdd;
        private string faxSemDdd;
        private string celularSemDdd;
        /// <summary>
        /// An address separate from Email; the class does not fall back to Email when this one is
        /// null.
        /// </summary>
        private string emailIntegracaoDocumentoEletronico;
        private string codigoIntegracao;
        /// <summary>
        /// TipoContaBancaria is independent of BancoDeposito, AgenciaDeposito and ContaDeposito;
        /// nothing checks that it is set whenever an account is.
        /// </summary>
        private int tipoContaBancaria;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        public DateTime DtInc
        {
            get { return dtInc; }
            set { dtInc = value; }
        }

        public DateTime DtAlt
        {
            get { return dtAlt; }
            set { dtAlt = value; }
        }

        public string Pais
        {
            get { return pais; }
            set { pais = value; }
        }

        public string InscricaoEstadual
        {
            get { return inscricaoEstadual; }
            set { inscricaoEstadual = value; }
        }

        /// <summary>
        /// The getter returns the raw int, so showing 1234567 as the eight-digit 01234567 needs the
        /// caller to pad it, for example with ToString("D8").
        /// </summary>
        public int Cep
        {
            get { return cep; }
            set { cep = value; }
        }

        public string Fone
        {
            get { return fone; }
            set { fone = value; }
        }

        public string Fax
        {
            get { return fax; }
            set { fax = value; }
        }

        public string Celular
        {
            get { return celular; }
            set { celular = value; }
        }

        public string Uf
        {
            get { return uf; }
            set { uf = value; }
        }

        public string Cidade
        {
            get { return cidade; }
            set { cidade = value; }
        }

        public string Bairro
        {
            get { return bairro; }
            set { bairro = value; }
        }

        public string RazaoSocial
        {
            get { return razaoSocial; }
            set { razaoSocial = value; }
        }

        public string NomeFantasia
        {
            get { return nomeFantasia; }
            set { nomeFantasia = value; }
        }

        public string Endereco
        {
            get { return endereco; }
            set { endereco = value; }
        }

        public int Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        public string Complemento
        {
            get { return complemento; }
            set { complemento = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string HomePage
        {
            get { return homePage; }
            set { homePage = value; }
        }

        public int Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }

        public int ClassificacaoIso
        {
            get { return classificacaoIso; }
            set { classificacaoIso = value; }
        }

        public int QualificacaoIso
        {
            get { return qualificacaoIso; }
            set { qualificacaoIso = value; }
        }

        public DateTime DtValidadeQualificacaoIso
        {
            get { return dtValidadeQualificacaoIso; }
            set { dtValidadeQualificacaoIso = value; }
        }

        public int ClassificacaoIcms
        {
            get { return classificacaoIcms; }
            set { classificacaoIcms = value; }
        }

        public string InscricaoInss
        {
            get { return inscricaoInss; }
            set { inscricaoInss = value; }
        }

        public int QuantidadeDependentes
        {
            get { return quantidadeDependentes; }
            set { quantidadeDependentes = value; }
        }

        public string NumeroCadastroContribuinteEstrangeiro
        {
            get { return numeroCadastroContribuinteEstrangeiro; }
            set { numeroCadastroContribuinteEstrangeiro = value; }
        }

        public string PontoReferencia
        {
            get { return pontoReferencia; }
            set { pontoReferencia = value; }
        }

        public int Segmento
        {
            get { return segmento; }
            set { segmento = value; }
        }

        public string Identidade
        {
            get { return identidade; }
            set { identidade = value; }
        }

        public string OrgaoExpedicaoIdentidade
        {
            get { return orgaoExpedicaoIdentidade; }
            set { orgaoExpedicaoIdentidade = value; }
        }

        public string PaisExpedicaoIdentidade
        {
            get { return paisExpedicaoIdentidade; }
            set { paisExpedicaoIdentidade = value; }
        }

        public string UfExpedicaoIdentidade
        {
            get { return ufExpedicaoIdentidade; }
            set { ufExpedicaoIdentidade = value; }
        }

        public string CidadeExpedicaoIdentidade
        {
            get { return cidadeExpedicaoIdentidade; }
            set { cidadeExpedicaoIdentidade = value; }
        }

        public string NomePai
        {
            get { return nomePai; }
            set { nomePai = value; }
        }

        public string NomeMae
        {
            get { return nomeMae; }
            set { nomeMae = value; }
        }

        public int BancoDeposito
        {
            get { return bancoDeposito; }
            set { bancoDeposito = value; }
        }

        public string AgenciaDeposito
        {
            get { return agenciaDeposito; }
            set { agenciaDeposito = value; }
        }

        public string ContaDeposito
        {
            get { return contaDeposito; }
            set { contaDeposito = value; }
        }

        public DateTime DtNascimento
        {
            get { return dtNascimento; }
            set { dtNascimento = value; }
        }

        public DateTime DtExpedicaoIdentidade
        {
            get { return dtExpedicaoIdentidade; }
            set { dtExpedicaoIdentidade = value; }
        }

        public int OptanteSimples
        {
            get { return optanteSimples; }
            set { optanteSimples = value; }
        }

        public string PaisNaturalidade
        {
            get { return paisNaturalidade; }
            set { paisNaturalidade = value; }
        }

        public string UfNaturalidade
        {
            get { return ufNaturalidade; }
            set { ufNaturalidade = value; }
        }

        public string CidadeNaturalidade
        {
            get { return cidadeNaturalidade; }
            set { cidadeNaturalidade = value; }
        }

        public string NomeConjuge
        {
            get { return nomeConjuge; }
            set { nomeConjuge = value; }
        }

        public int EstadoCivil
        {
            get { return estadoCivil; }
            set { estadoCivil = value; }
        }

        public string Pele
        {
            get { return pele; }
            set { pele = value; }
        }

        public string Barba
        {
            get { return barba; }
            set { barba = value; }
        }

        public string Cabelos
        {
            get { return cabelos; }
            set { cabelos = value; }
        }

        public string Olhos
        {
            get { return olhos; }
            set { olhos = value; }
        }

        public decimal Altura
        {
            get { return altura; }
            set { altura = value; }
        }

        public decimal Peso
        {
            get { return peso; }
            set { peso = value; }
        }

        public string SinaisFisicos
        {
            get { return sinaisFisicos; }
            set { sinaisFisicos = value; }
        }

        public int Sexo
        {
            get { return sexo; }
            set { sexo = value; }
        }

        public string NumeroPermisso
        {
            get { return numeroPermisso; }
            set { numeroPermisso = value; }
        }

        public DateTime DtValidadeNumeroPermisso
        {
            get { return dtValidadeNumeroPermisso; }
            set { dtValidadeNumeroPermisso = value; }
        }

        public string InscricaoMunicipal
        {
            get { return inscricaoMunicipal; }
            set { inscricaoMunicipal = value; }
        }

        public DateTime DtNascimentoconjuge
        {
            get { return dtNascimentoconjuge; }
            set { dtNascimentoconjuge = value; }
        }

        public string FavorecidoDeposito
        {
            get { return favorecidoDeposito; }
            set { favorecidoDeposito = value; }
        }

        public string Observacao
        {
            get { return observacao; }
            set { observacao = value; }
        }

        public int ExibirBrowseCadastro
        {
            get { return exibirBrowseCadastro; }
            set { exibirBrowseCadastro = value; }
        }

        public string CnpjCpfCodigoHolding
        {
            get { return cnpjCpfCodigoHolding; }
            set { cnpjCpfCodigoHolding = value; }
        }

        public int ClassificacaoIcmsAnterior
        {
            get { return classificacaoIcmsAnterior; }
            set { classificacaoIcmsAnterior = value; }
        }

        public int ExportaAcima50Porcento
        {
            get { return exportaAcima50Porcento; }
            set { exportaAcima50Porcento = value; }
        }

        public int Classificacao
        {
            get { return classificacao; }
            set { classificacao = value; }
        }

        public string InscricaoSuframa
        {
            get { return inscricaoSuframa; }
            set { inscricaoSuframa = value; }
        }

        public string NumeroRntrc
        {
            get { return numeroRntrc; }
            set { numeroRntrc = value; }
        }

        public decimal Latitude
        {
            get { return latitude; }
            set { latitude = value; }
        }

        public decimal Longitude
        {
            get { return longitude; }
            set { longitude = value; }
        }

        public string NumeroImei
        {
            get { return numeroImei; }
            set { numeroImei = value; }
        }

        public string DddFone
        {
            get { return dddFone; }
            set { dddFone = value; }
        }

        public string DddFax
        {
            get { return dddFax; }
            set { dddFax = value; }
        }

        public string DddCelular
        {
            get { return dddCelular; }
            set { dddCelular = value; }
        }

        public string FoneSemDdd
        {
            get { return foneSemDdd; }
            set { foneSemDdd = value; }
        }

        public string FaxSemDdd
        {
            get { return faxSemDdd; }
            set { faxSemDdd = value; }
        }

        public string CelularSemDdd
        {
            get { return celularSemDdd; }
            set { celularSemDdd = value; }
        }

        public string EmailIntegracaoDocumentoEletronico
        {
            get { return emailIntegracaoDocumentoEletronico; }
            set { emailIntegracaoDocumentoEletronico = value; }
        }

        public string CodigoIntegracao
        {
            get { return codigoIntegracao; }
            set { codigoIntegracao = value; }
        }

        public int TipoContaBancaria
        {
            get { return tipoContaBancaria; }
            set { tipoContaBancaria = value; }
        }

        #endregion Propriedades Publicas
    }
}
