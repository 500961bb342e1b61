/*
 * Holds the values of one transport document to be sent as a single mutable object. Nearly every
 * value is a private field behind a get/set property, so a caller fills the object by assigning
 * properties and a later step reads them back. On the way in, string setters either trim the text
 * or first delete newline, tab, backslash and carriage-return characters and then trim. On the way
 * out, a few getters transform the value: several optional texts return null when empty,
 * ChaveAcesso throws unless it is 44 characters, NaturezaOperacaoDescricao is cut to 60
 * characters, and AmbienteEmissaoCTe can be overridden by an application setting. Most string
 * setters call a method on the incoming value, so those properties cannot be assigned null.
 */
using System;
using System.Configuration;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// No constructor is declared, so a new instance starts with every string null, every number 0,
    /// the bool false and each DateTime at DateTime.MinValue. Getters that read a string's Length
    /// throw NullReferenceException until that string has been assigned.
    /// </summary>
    public class CTeEnvio
    {
        /// <summary>
        /// Grupo, Empresa, Filial and Unidade are plain ints with no range check, and each reads as
        /// 0 until it is assigned.
        /// </summary>
        private int grupo;
        public int Grupo
        {
            get { return grupo; }
            set { grupo = value; }
        }

        private int empresa;
        public int Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }

        private int filial;
        public int Filial
        {
            get { return filial; }
            set { filial = value; }
        }

        private int unidade;
        public int Unidade
        {
            get { return unidade; }
            set { unidade = value; }
        }

        /// <summary>
        /// This is a long while the other identifiers are int, so a batch number above int.MaxValue
        /// (2,147,483,647) still fits.
        /// </summary>
        private long numeroLote;

        public long NumeroLote
        {
            get { return numeroLote; }
            set { numeroLote = value; }
        }

        /// <summary>
        /// TipoDocumento, like the other int codes in this class, accepts any integer, and the
        /// class gives no meaning to particular values.
        /// </summary>
        private int tipoDocumento;

        public int TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }

        private string codigoIBGEEstado;

        public string CodigoIBGEEstado
        {
            get
            {
                return codigoIBGEEstado;
            }
            set
            {
                // Trim removes only leading and trailing whitespace, so " X1 " is stored as "X1".
                // Assigning null throws NullReferenceException because Trim is called on the value
                // itself.
                codigoIBGEEstado = value.Trim();
            }
        }

        private string chaveAcesso;

        public string ChaveAcesso
        {
            get
            {
                // The length is checked on every read, not on write, because the setter accepts
                // any length. A stored key of 43 characters makes this getter throw
                // System.Exception with a message that includes the key and the count 43. Reading
                // before any assignment throws NullReferenceException because the field is still
                // null.
                if (chaveAcesso.Length != 44)
                {
                    throw new Exception("Chave de acesso deve possuir 44 posições. Sua chave de acesso (" + chaveAcesso + ") possui " + chaveAcesso.Length.ToString() + " caracteres");
                }
                return chaveAcesso;
            }
            set
            {
                // Spaces around the key are trimmed before they can count toward the 44-character
                // check. A 46-character input made of one space, 44 digits and another space is
                // stored as 44 characters and passes the getter.
                chaveAcesso = value.Trim();
            }
        }

        private int naturezaOperacao;

        public int NaturezaOperacao
        {
            get { return naturezaOperacao; }
            set { naturezaOperacao = value; }
        }

        private string naturezaOperacaoDescricao;

        public string NaturezaOperacaoDescricao
        {
            get
            {
                // The cut happens on each read and the field keeps the full text. A 75-character
                // description returns its first 60 characters, and one of exactly 60 is returned
                // whole because the test is strictly greater than 60. Because the setter sanitises
                // first, the 60 characters are counted after the control characters are removed.
                if (naturezaOperacaoDescricao.Length > 60)
                {
                    return naturezaOperacaoDescricao.Substring(0, 60);
                }
                else
                {
                    return naturezaOperacaoDescricao;
                }
            }
            set
            {
                // Many setters below use this sanitising chain: delete every newline (\n), tab
                // (\t), backslash and carriage return (\r), then trim the ends. The deletions
                // insert no space, so "Venda", a line break and "Interna" become "VendaInterna".
                naturezaOperacaoDescricao = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string pagadorFrete;

        public string PagadorFrete
        {
            get { return pagadorFrete; }
            // Unlike most string setters, this one stores the value untouched, so null is accepted
            // and surrounding spaces are kept.
            set { pagadorFrete = value; }
        }

        private string modelo;

        public string Modelo
        {
            get { return modelo; }
            // Modelo is trimmed only, so a control character inside the text survives.
            set { modelo = value.Trim(); }
        }

        /// <summary>
        /// DiferenciadorNumero, SerieConhecimento, Serie and Numero are separate int fields, and
        /// none is derived from another or checked against ChaveAcesso here.
        /// </summary>
        private int diferenciadorNumero;

        public int DiferenciadorNumero
        {
            get { return diferenciadorNumero; }
            set { diferenciadorNumero = value; }
        }

        private int serieConhecimento;

        public int SerieConhecimento
        {
            get { return serieConhecimento; }
            set { serieConhecimento = value; }
        }

        private int serie;

        public int Serie
        {
            get { return serie; }
            set { serie = value; }
        }

        private int numero;

        public int Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        /// <summary>
        /// The issue date is held as text, not as a DateTime, and is only trimmed, so no format is
        /// parsed or enforced. DtEmiColeta and DtEmissaoNotaFiscalEntradaAnulacao, by contrast, are
        /// real DateTime values.
        /// </summary>
        private string dtEmissao;

        public string DtEmissao
        {
            get { return dtEmissao; }
            set { dtEmissao = value.Trim(); }
        }

        private string orientacaoFormularioDocumentoEletronico;

        public string OrientacaoFormularioDocumentoEletronico
        {
            get { return orientacaoFormularioDocumentoEletronico; }
            // This setter stores the value as given without trimming, so null and padding pass
            // through unchanged.
            set { orientacaoFormularioDocumentoEletronico = value; }
        }

        private string formaEmissao;

        public string FormaEmissao
        {
            get { return formaEmissao; }
            // FormaEmissao is stored as given, including null or surrounding spaces.
            set { formaEmissao = value; }
        }

        private string digitoChaveAcesso;

        public string DigitoChaveAcesso
        {
            get { return digitoChaveAcesso; }
            // The check digit is kept apart from ChaveAcesso, and this class never compares the
            // two. The setter only trims.
            set { digitoChaveAcesso = value.Trim(); }
        }

        private string ambienteEmissaoCTe;

        public string AmbienteEmissaoCTe
        {
            get
            {
                // The setting is looked up on every read. Convert.ToBoolean returns false when the
                // key is absent (null), so the stored value is returned. A case-insensitive "true"
                // makes the getter return the literal "Item2" whatever was assigned. Any text
                // other than true or false makes Convert.ToBoolean throw FormatException on every
                // read.
                if (Convert.ToBoolean(ConfigurationManager.AppSettings["ForcarAmbienteHomologacao"]))
                    return "Item2";

                return ambienteEmissaoCTe;
            }
            // The assigned value is stored even while the override is on, so turning the setting
            // off makes later reads return it again without reassigning.
            set { ambienteEmissaoCTe = value.Trim(); }
        }

        /// <summary>
        /// TpCTe, ProcEmi and VersaoSistema are only trimmed on assignment, and none of them is
        /// validated.
        /// </summary>
        private string tpCTe;

        public string TpCTe
        {
            get { return tpCTe; }
            set { tpCTe = value.Trim(); }
        }

        private string procEmi;

        public string ProcEmi
        {
            get { return procEmi; }
            set { procEmi = value.Trim(); }
        }

        private string versaoSistema;

        public string VersaoSistema
        {
            get { return versaoSistema; }
            set { versaoSistema = value.Trim(); }
        }

        /// <summary>
        /// City codes here and in each party group are ints, so an unassigned code reads as 0.
        /// </summary>
        private int codigoIBGECidadeEmissor;

        public int CodigoIBGECidadeEmissor
        {
            get { return codigoIBGECidadeEmissor; }
            set { codigoIBGECidadeEmissor = value; }
        }

        private string cidadeEmissor;

        public string CidadeEmissor
        {
            get
            {
                return cidadeEmissor;
            }
            set
            {
                // This chain deletes newline, backslash and tab but not carriage return. Trim
                // still drops a \r at either end, but a \r in the middle of the text is kept.
                cidadeEmissor = value.Replace("\n", "").Replace("\\", "").Replace("\t", "").Trim();
            }
        }

        private string estadoEmissor;

        public string EstadoEmissor
        {
            get { return estadoEmissor; }
            set { estadoEmissor = value.Trim(); }
        }

        private string tipoFreteModal;

        public string TipoFreteModal
        {
            get { return tipoFreteModal; }
            // TipoFreteModal is trimmed, while TipoServico below is stored as given.
            set { tipoFreteModal = value.Trim(); }
        }

        private string tipoServico;

        public string TipoServico
        {
            get { return tipoServico; }
            set { tipoServico = value; }
        }

        /// <summary>
        /// The Inicio and Fim groups each carry an int code, a fully sanitised city name and a
        /// trimmed state string.
        /// </summary>
        private int codigoIBGECidadeInicio;

        public int CodigoIBGECidadeInicio
        {
            get { return codigoIBGECidadeInicio; }
            set { codigoIBGECidadeInicio = value; }
        }

        private string cidadeInicio;

        public string CidadeInicio
        {
            get
            {
                return cidadeInicio;
            }
            set
            {
                // Removing the characters without adding a space joins words that were split by a
                // line break. For example, "Sao" and "Paulo" on separate lines become "SaoPaulo".
                cidadeInicio = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string estadoInicio;

        public string EstadoInicio
        {
            get { return estadoInicio; }
            set { estadoInicio = value.Trim(); }
        }

        private int codigoIBGECidadeFim;

        public int CodigoIBGECidadeFim
        {
            get { return codigoIBGECidadeFim; }
            set { codigoIBGECidadeFim = value; }
        }

        private string cidadeFim;

        public string CidadeFim
        {
            get
            {
                return cidadeFim;
            }
            set
            {
                // This uses the same full chain as CidadeInicio, so both city names are normalised
                // in the same way.
                cidadeFim = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string estadoFim;

        public string EstadoFim
        {
            get { return estadoFim; }
            set { estadoFim = value.Trim(); }
        }

        private string clienteRetiraDestino;

        public string ClienteRetiraDestino
        {
            get { return clienteRetiraDestino; }
            // ClienteRetiraDestino is stored raw, so null is accepted here.
            set { clienteRetiraDestino = value; }
        }

        /// <summary>
        /// TomadorFrete and TomadorServico are independent ints, and the class gives no meaning to
        /// their values and does not compare them.
        /// </summary>
        private int tomadorFrete;

        public int TomadorFrete
        {
            get { return tomadorFrete; }
            set { tomadorFrete = value; }
        }

        private int tomadorServico;

        public int TomadorServico
        {
            get { return tomadorServico; }
            set { tomadorServico = value; }
        }

        private string cnpjCPFConsignatario;

        public string CNPJCPFConsignatario
        {
            get { return cnpjCPFConsignatario; }
            // The document number is only trimmed. Dots, slashes or hyphens are kept as given, and
            // the number of digits is not checked.
            set { cnpjCPFConsignatario = value.Trim(); }
        }

        private string ieConsignatario;

        public string IEConsignatario
        {
            get { return ieConsignatario; }
            set { ieConsignatario = value.Trim(); }
        }

        private string razaoSocialConsignatario;

        public string RazaoSocialConsignatario
        {
            get
            {
                return razaoSocialConsignatario;
            }
            set
            {
                razaoSocialConsignatario = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string foneConsignatario;

        public string FoneConsignatario
        {
            get
            {
                // An assigned "  " is trimmed to "" by the setter, so this getter returns null. A
                // field that was never assigned is already null, and null != string.Empty is true,
                // so it is returned as null too. A blank phone and a missing phone therefore look
                // the same to a reader.
                if (foneConsignatario != string.Empty)
                {
                    return foneConsignatario;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                foneConsignatario = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string enderecoConsignatario;

        public string EnderecoConsignatario
        {
            get
            {
                return enderecoConsignatario;
            }
            set
            {
                enderecoConsignatario = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string numeroEnderecoConsignatario;

        public string NumeroEnderecoConsignatario
        {
            get { return numeroEnderecoConsignatario; }
            set { numeroEnderecoConsignatario = value.Trim(); }
        }

        private string complementoConsignatario;

        public string ComplementoConsignatario
        {
            get
            {
                // This follows the same empty-to-null rule as FoneConsignatario. A complement that
                // held only tabs or line breaks becomes "" when set and reads back as null.
                if (complementoConsignatario != string.Empty)
                {
                    return complementoConsignatario;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                complementoConsignatario = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string bairroConsignatario;

        public string BairroConsignatario
        {
            get
            {
                return bairroConsignatario;
            }
            set
            {
                bairroConsignatario = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private int codigoIBGEConsignatario;

        public int CodigoIBGEConsignatario
        {
            get { return codigoIBGEConsignatario; }
            set { codigoIBGEConsignatario = value; }
        }

        private string cidadeConsignatario;

        public string CidadeConsignatario
        {
            get
            {
                return cidadeConsignatario;
            }
            set
            {
                cidadeConsignatario = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string cepConsignatario;

        public string CEPConsignatario
        {
            get
            {
                return cepConsignatario;
            }
            set
            {
                // The CEP is a trimmed string here, but an int in CEP, CepRemetente, CepExpedidor,
                // CepRecebedor and CepDestinatario. As a string it keeps a leading zero or a
                // hyphen exactly as given.
                cepConsignatario = value.Trim();
            }
        }

        private string ufConsignatario;

        public string UFConsignatario
        {
            get { return ufConsignatario; }
            set { ufConsignatario = value.Trim(); }
        }

        private string paisConsignatario;

        public string PaisConsignatario
        {
            get
            {
                return paisConsignatario;
            }
            set
            {
                // The country is sanitised, but unlike PaisRemetente its getter has no
                // empty-to-null step, so an empty country reads back as "".
                paisConsignatario = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        /// <summary>
        /// Contingencia is a plain bool and is false until assigned. Nothing in this class changes
        /// another value based on it.
        /// </summary>
        private bool contingencia;

        public bool Contingencia
        {
            get { return contingencia; }
            set { contingencia = value; }
        }

        private string observacao;

        public string Observacao
        {
            get { return observacao; }
            // Observacao, ObservacaoDigitada and ObservacaoPadrao are sanitised separately, and
            // the class never combines them into one text.
            set { observacao = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        /// <summary>
        /// The four formula values A to D are independent decimals, and none is computed from the
        /// others or from the freight totals here.
        /// </summary>
        private decimal valorFreteFormulaA;

        public decimal ValorFreteFormulaA
        {
            get { return valorFreteFormulaA; }
            set { valorFreteFormulaA = value; }
        }

        private decimal valorFreteFormulaB;

        public decimal ValorFreteFormulaB
        {
            get { return valorFreteFormulaB; }
            set { valorFreteFormulaB = value; }
        }

        private decimal valorFreteFormulaC;

        public decimal ValorFreteFormulaC
        {
            get { return valorFreteFormulaC; }
            set { valorFreteFormulaC = value; }
        }

        private decimal valorFreteFormulaD;

        public decimal ValorFreteFormulaD
        {
            get { return valorFreteFormulaD; }
            set { valorFreteFormulaD = value; }
        }

        private string observacaoDigitada;

        public string ObservacaoDigitada
        {
            get { return observacaoDigitada; }
            set { observacaoDigitada = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string observacaoPadrao;

        public string ObservacaoPadrao
        {
            get { return observacaoPadrao; }
            set { observacaoPadrao = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private Conhecimento_ObsXML conhecimentoObsXML;

        public Conhecimento_ObsXML ConhecimentoObsXML
        {
            get { return conhecimentoObsXML; }
            // The Conhecimento_ObsXML value is stored exactly as assigned, null included, with no
            // checks.
            set { conhecimentoObsXML = value; }
        }

        private string rota;

        public string Rota
        {
            get { return rota; }
            // Rota and RotaDescricao both use the full sanitising chain, so either can end up
            // empty if it held only control characters.
            set { rota = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string rotaDescricao;

        public string RotaDescricao
        {
            get { return rotaDescricao; }
            set { rotaDescricao = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string observacaoValorAproximadoTributos;

        public string ObservacaoValorAproximadoTributos
        {
            get
            {
                // An empty value, whether never set or set to whitespace only, reads back as null
                // rather than "".
                if (observacaoValorAproximadoTributos != string.Empty)
                {
                    return observacaoValorAproximadoTributos;
                }
                else
                {
                    return null;
                }
            }
            set { observacaoValorAproximadoTributos = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string cnpj;

        public string CNPJ
        {
            get { return cnpj; }
            // CNPJ and IE for the issuing company are only trimmed, with no digit or format check.
            set { cnpj = value.Trim(); }
        }

        private string ie;

        public string IE
        {
            get { return ie; }
            set { ie = value.Trim(); }
        }

        private string nomeEmpresa;

        public string NomeEmpresa
        {
            get { return nomeEmpresa; }
            // The company name uses the full chain, so a line break inside a multi-line name is
            // removed without adding a space.
            set { nomeEmpresa = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string endereco;

        public string Endereco
        {
            get { return endereco; }
            set { endereco = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        /// <summary>
        /// The street number is an int here, while every party group keeps its street number as a
        /// trimmed string. A value such as "12A" fits the party groups but not this property.
        /// </summary>
        private int enderecoNumero;

        public int EnderecoNumero
        {
            get { return enderecoNumero; }
            set { enderecoNumero = value; }
        }

        private string complemento;

        public string Complemento
        {
            get
            {
                // Complemento returns null when empty, following the same rule as the other
                // optional Complemento properties.
                if (complemento != string.Empty)
                {
                    return complemento;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                complemento = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string bairro;

        public string Bairro
        {
            get
            {
                return bairro;
            }
            set
            {
                bairro = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private int codigoIBGECidade;

        public int CodigoIBGECidade
        {
            get { return codigoIBGECidade; }
            set { codigoIBGECidade = value; }
        }

        private string cidade;

        public string Cidade
        {
            get { return cidade; }
            // Cidade is only trimmed, unlike Endereco and Bairro above, so a line break inside the
            // name is kept.
            set { cidade = value.Trim(); }
        }

        /// <summary>
        /// The CEP is an int, so an unassigned value reads as 0 and any leading zero of an
        /// eight-digit code is not kept.
        /// </summary>
        private int cep;

        public int CEP
        {
            get { return cep; }
            set { cep = value; }
        }

        private string uf;

        public string UF
        {
            get { return uf; }
            set { uf = value.Trim(); }
        }

        private string nomePais;

        public string NomePais
        {
            get { return nomePais; }
            // NomePais is trimmed but has no empty-to-null step, so an empty name reads back as
            // "".
            set { nomePais = value.Trim(); }
        }

        private string fone;

        public string Fone
        {
            get
            {
                // The issuing company's phone reads as null when it is empty or was never
                // assigned.
                if (fone != string.Empty)
                {
                    return fone;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                fone = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string cnpjcpfRemetente;

        /// <summary>
        /// The Remetente, Expedidor, Recebedor and Destinatario groups mostly share one layout:
        /// trimmed document and registration numbers, a sanitised name, address and district, a
        /// trimmed city and state, int code and CEP, and Fone, Complemento and Pais getters that
        /// return null for empty text.
        /// </summary>
        public string CnpjcpfRemetente
        {
            get { return cnpjcpfRemetente; }
            set { cnpjcpfRemetente = value.Trim(); }
        }

        private string inscricaoEstadualRemetente;

        public string InscricaoEstadualRemetente
        {
            get { return inscricaoEstadualRemetente; }
            set { inscricaoEstadualRemetente = value.Trim(); }
        }

        private string razaoSocialRemetente;

        public string RazaoSocialRemetente
        {
            get { return razaoSocialRemetente; }
            // A sanitised name can become shorter than its input, and no length limit is applied
            // here, unlike NaturezaOperacaoDescricao.
            set { razaoSocialRemetente = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string foneRemetente;

        public string FoneRemetente
        {
            get
            {
                // Mapping "" to null lets a reader tell an empty phone apart from a filled one
                // just by checking for null.
                if (foneRemetente != string.Empty)
                {
                    return foneRemetente;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                foneRemetente = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string enderecoRemetente;

        public string EnderecoRemetente
        {
            get { return enderecoRemetente; }
            set { enderecoRemetente = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string numeroEnderecoRemetente;

        public string NumeroEnderecoRemetente
        {
            get { return numeroEnderecoRemetente; }
            // The street number is a trimmed string, so non-numeric text is accepted, and an empty
            // value stays "" because this getter has no null mapping.
            set { numeroEnderecoRemetente = value.Trim(); }
        }

        private string bairroRemetente;

        public string BairroRemetente
        {
            get
            {
                return bairroRemetente;
            }
            set
            {
                bairroRemetente = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string complementoRemetente;

        public string ComplementoRemetente
        {
            get
            {
                // The complement is sanitised on write and turned into null on read when the
                // result is empty.
                if (complementoRemetente != string.Empty)
                {
                    return complementoRemetente;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                complementoRemetente = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private int codigoIBGERemetente;

        public int CodigoIBGERemetente
        {
            get { return codigoIBGERemetente; }
            set { codigoIBGERemetente = value; }
        }

        private string cidadeRemetente;

        public string CidadeRemetente
        {
            get { return cidadeRemetente; }
            // The city name is only trimmed, so an interior tab or line break survives, whereas
            // BairroRemetente is fully sanitised.
            set { cidadeRemetente = value.Trim(); }
        }

        private int cepRemetente;

        /// <summary>
        /// CepRemetente is an int, so it reads as 0 when unassigned.
        /// </summary>
        public int CepRemetente
        {
            get { return cepRemetente; }
            set { cepRemetente = value; }
        }

        private string ufRemetente;

        public string UfRemetente
        {
            get { return ufRemetente; }
            set { ufRemetente = value.Trim(); }
        }

        private string paisRemetente;

        public string PaisRemetente
        {
            get
            {
                // A value made only of tab, carriage return and newline characters is reduced to
                // "" by the setter, and this getter then returns null.
                if (paisRemetente != string.Empty)
                {
                    return paisRemetente;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                paisRemetente = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string cnpjcpfExpedidor;

        /// <summary>
        /// The Expedidor group repeats the Remetente layout, including full sanitising and an
        /// empty-to-null Pais.
        /// </summary>
        public string CnpjcpfExpedidor
        {
            get { return cnpjcpfExpedidor; }
            set { cnpjcpfExpedidor = value.Trim(); }
        }

        private string inscricaoEstadualExpedidor;

        public string InscricaoEstadualExpedidor
        {
            get { return inscricaoEstadualExpedidor; }
            set { inscricaoEstadualExpedidor = value.Trim(); }
        }

        private string razaoSocialExpedidor;

        public string RazaoSocialExpedidor
        {
            get { return razaoSocialExpedidor; }
            set { razaoSocialExpedidor = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string foneExpedidor;

        public string FoneExpedidor
        {
            get
            {
                // An empty FoneExpedidor reads back as null.
                if (foneExpedidor != string.Empty)
                {
                    return foneExpedidor;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                foneExpedidor = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string enderecoExpedidor;

        public string EnderecoExpedidor
        {
            get { return enderecoExpedidor; }
            set { enderecoExpedidor = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string numeroEnderecoExpedidor;

        public string NumeroEnderecoExpedidor
        {
            get { return numeroEnderecoExpedidor; }
            set { numeroEnderecoExpedidor = value.Trim(); }
        }

        private string bairroExpedidor;

        public string BairroExpedidor
        {
            get
            {
                return bairroExpedidor;
            }
            set
            {
                bairroExpedidor = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string complementoExpedidor;

        public string ComplementoExpedidor
        {
            get
            {
                // An empty ComplementoExpedidor reads back as null.
                if (complementoExpedidor != string.Empty)
                {
                    return complementoExpedidor;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                complementoExpedidor = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private int codigoIBGEExpedidor;

        public int CodigoIBGEExpedidor
        {
            get { return codigoIBGEExpedidor; }
            set { codigoIBGEExpedidor = value; }
        }

        private string cidadeExpedidor;

        public string CidadeExpedidor
        {
            get { return cidadeExpedidor; }
            set { cidadeExpedidor = value.Trim(); }
        }

        private int cepExpedidor;

        public int CepExpedidor
        {
            get { return cepExpedidor; }
            set { cepExpedidor = value; }
        }

        private string ufExpedidor;

        public string UfExpedidor
        {
            get { return ufExpedidor; }
            set { ufExpedidor = value.Trim(); }
        }

        private string paisExpedidor;

        public string PaisExpedidor
        {
            get
            {
                // PaisExpedidor is sanitised when set, and the getter returns null when it is
                // empty.
                if (paisExpedidor != string.Empty)
                {
                    return paisExpedidor;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                paisExpedidor = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string cnpjcpfRecebedor;

        /// <summary>
        /// The Recebedor group matches the Remetente layout except for PaisRecebedor, whose setter
        /// only trims.
        /// </summary>
        public string CnpjcpfRecebedor
        {
            get { return cnpjcpfRecebedor; }
            set { cnpjcpfRecebedor = value.Trim(); }
        }

        private string inscricaoEstadualRecebedor;

        public string InscricaoEstadualRecebedor
        {
            get { return inscricaoEstadualRecebedor; }
            set { inscricaoEstadualRecebedor = value.Trim(); }
        }

        private string razaoSocialRecebedor;

        public string RazaoSocialRecebedor
        {
            get { return razaoSocialRecebedor; }
            set { razaoSocialRecebedor = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string foneRecebedor;

        public string FoneRecebedor
        {
            get
            {
                // An empty FoneRecebedor reads back as null.
                if (foneRecebedor != string.Empty)
                {
                    return foneRecebedor;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                foneRecebedor = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string enderecoRecebedor;

        public string EnderecoRecebedor
        {
            get { return enderecoRecebedor; }
            set { enderecoRecebedor = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string numeroEnderecoRecebedor;

        public string NumeroEnderecoRecebedor
        {
            get { return numeroEnderecoRecebedor; }
            set { numeroEnderecoRecebedor = value.Trim(); }
        }

        private string bairroRecebedor;

        public string BairroRecebedor
        {
            get
            {
                return bairroRecebedor;
            }
            set
            {
                bairroRecebedor = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string complementoRecebedor;

        public string ComplementoRecebedor
        {
            get
            {
                // An empty ComplementoRecebedor reads back as null.
                if (complementoRecebedor != string.Empty)
                {
                    return complementoRecebedor;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                complementoRecebedor = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private int codigoIBGERecebedor;

        public int CodigoIBGERecebedor
        {
            get { return codigoIBGERecebedor; }
            set { codigoIBGERecebedor = value; }
        }

        private string cidadeRecebedor;

        public string CidadeRecebedor
        {
            get { return cidadeRecebedor; }
            set { cidadeRecebedor = value.Trim(); }
        }

        private int cepRecebedor;

        public int CepRecebedor
        {
            get { return cepRecebedor; }
            set { cepRecebedor = value; }
        }

        private string ufRecebedor;

        public string UfRecebedor
        {
            get { return ufRecebedor; }
            set { ufRecebedor = value.Trim(); }
        }

        private string paisRecebedor;

        public string PaisRecebedor
        {
            get
            {
                if (paisRecebedor != string.Empty)
                {
                    return paisRecebedor;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // The country is only trimmed, not stripped as in PaisRemetente and PaisExpedidor,
                // so an embedded tab is kept. The getter above still turns an empty result into
                // null.
                paisRecebedor = value.Trim();
            }
        }

        private string cnpjcpfDestinatario;

        /// <summary>
        /// In the Destinatario group, BairroDestinatario and PaisDestinatario only trim, and the
        /// group adds InscricaoSUFRAMA.
        /// </summary>
        public string CnpjcpfDestinatario
        {
            get { return cnpjcpfDestinatario; }
            set { cnpjcpfDestinatario = value.Trim(); }
        }

        private string inscricaoEstadualDestinatario;

        public string InscricaoEstadualDestinatario
        {
            get { return inscricaoEstadualDestinatario; }
            set { inscricaoEstadualDestinatario = value.Trim(); }
        }

        private string razaoSocialDestinatario;

        public string RazaoSocialDestinatario
        {
            get { return razaoSocialDestinatario; }
            set { razaoSocialDestinatario = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string foneDestinatario;

        public string FoneDestinatario
        {
            get
            {
                // An empty FoneDestinatario reads back as null.
                if (foneDestinatario != string.Empty)
                {
                    return foneDestinatario;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                foneDestinatario = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private string inscricaoSUFRAMA;

        public string InscricaoSUFRAMA
        {
            get
            {
                // The setter only trims, so an inscription of spaces becomes "" and this getter
                // returns null.
                if (inscricaoSUFRAMA != string.Empty)
                {
                    return inscricaoSUFRAMA;
                }
                else
                {
                    return null;
                }
            }
            set { inscricaoSUFRAMA = value.Trim(); }
        }

        private string enderecoDestinatario;

        public string EnderecoDestinatario
        {
            get { return enderecoDestinatario; }
            set { enderecoDestinatario = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string numeroEnderecoDestinatario;

        public string NumeroEnderecoDestinatario
        {
            get { return numeroEnderecoDestinatario; }
            set { numeroEnderecoDestinatario = value.Trim(); }
        }

        private string bairroDestinatario;

        public string BairroDestinatario
        {
            get
            {
                return bairroDestinatario;
            }
            set
            {
                // Only trimming is done here, whereas BairroRemetente, BairroExpedidor and
                // BairroRecebedor also delete control characters.
                bairroDestinatario = value.Trim();
            }
        }

        private string complementoDestinatario;

        public string ComplementoDestinatario
        {
            get
            {
                // An empty ComplementoDestinatario reads back as null.
                if (complementoDestinatario != string.Empty)
                {
                    return complementoDestinatario;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                complementoDestinatario = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private int codigoIBGEDestinatario;

        public int CodigoIBGEDestinatario
        {
            get { return codigoIBGEDestinatario; }
            set { codigoIBGEDestinatario = value; }
        }

        private string cidadeDestinatario;

        public string CidadeDestinatario
        {
            get { return cidadeDestinatario; }
            set { cidadeDestinatario = value.Trim(); }
        }

        private int cepDestinatario;

        public int CepDestinatario
        {
            get { return cepDestinatario; }
            set { cepDestinatario = value; }
        }

        private string ufDestinatario;

        public string UfDestinatario
        {
            get { return ufDestinatario; }
            set { ufDestinatario = value.Trim(); }
        }

        private string paisDestinatario;

        public string PaisDestinatario
        {
            get
            {
                if (paisDestinatario != string.Empty)
                {
                    return paisDestinatario;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // The country is trimmed only, and the getter returns null when the result is
                // empty.
                paisDestinatario = value.Trim();
            }
        }

        /// <summary>
        /// From here on, amounts are decimals with no validation or rounding, and none is derived
        /// from another inside this class. For example, ValorTotalPrestacao is not summed from the
        /// Valor and ValorTaxa properties, so any relation between them is left to the code that
        /// fills the object.
        /// </summary>
        private decimal valorTotalPrestacao;

        public decimal ValorTotalPrestacao
        {
            get { return valorTotalPrestacao; }
            set { valorTotalPrestacao = value; }
        }

        private decimal valorAReceber;

        public decimal ValorAReceber
        {
            get { return valorAReceber; }
            set { valorAReceber = value; }
        }

        private decimal valorFretePeso;

        public decimal ValorFretePeso
        {
            get { return valorFretePeso; }
            set { valorFretePeso = value; }
        }

        private decimal valorFreteMercadoria;

        public decimal ValorFreteMercadoria
        {
            get { return valorFreteMercadoria; }
            set { valorFreteMercadoria = value; }
        }

        private decimal valorLiquido;

        public decimal ValorLiquido
        {
            get { return valorLiquido; }
            set { valorLiquido = value; }
        }

        /// <summary>
        /// Each ValorTaxa property is an independent decimal that defaults to 0, and a negative
        /// value is not rejected.
        /// </summary>
        private decimal valorTaxaAdeme;

        public decimal ValorTaxaAdeme
        {
            get { return valorTaxaAdeme; }
            set { valorTaxaAdeme = value; }
        }

        private decimal valorTaxaDescarga;

        public decimal ValorTaxaDescarga
        {
            get { return valorTaxaDescarga; }
            set { valorTaxaDescarga = value; }
        }

        private decimal valorTaxaEntrega;

        public decimal ValorTaxaEntrega
        {
            get { return valorTaxaEntrega; }
            set { valorTaxaEntrega = value; }
        }

        private decimal valorTaxaGris;

        public decimal ValorTaxaGris
        {
            get { return valorTaxaGris; }
            set { valorTaxaGris = value; }
        }

        private decimal valorTaxaSECCAT;

        public decimal ValorTaxaSECCAT
        {
            get { return valorTaxaSECCAT; }
            set { valorTaxaSECCAT = value; }
        }

        private decimal valorTaxaDespacho;

        public decimal ValorTaxaDespacho
        {
            get { return valorTaxaDespacho; }
            set { valorTaxaDespacho = value; }
        }

        private decimal valorTaxaSeguro;

        public decimal ValorTaxaSeguro
        {
            get { return valorTaxaSeguro; }
            set { valorTaxaSeguro = value; }
        }

        private decimal valorTaxaReembolso;

        public decimal ValorTaxaReembolso
        {
            get { return valorTaxaReembolso; }
            set { valorTaxaReembolso = value; }
        }

        private decimal valorTaxaPedagio;

        public decimal ValorTaxaPedagio
        {
            get { return valorTaxaPedagio; }
            set { valorTaxaPedagio = value; }
        }

        private decimal valorAdicionalCargaExpressa;

        public decimal ValorAdicionalCargaExpressa
        {
            get { return valorAdicionalCargaExpressa; }
            set { valorAdicionalCargaExpressa = value; }
        }

        private decimal valorAdicionalAdValorem;

        public decimal ValorAdicionalAdValorem
        {
            get { return valorAdicionalAdValorem; }
            set { valorAdicionalAdValorem = value; }
        }

        /// <summary>
        /// ICMS base, rate and amount are stored separately. ValorICMS is not computed from
        /// ValorBaseCalculoICMS and PercAliquotaICMS here.
        /// </summary>
        private decimal percBaseCalculoICMS;

        public decimal PercBaseCalculoICMS
        {
            get { return percBaseCalculoICMS; }
            set { percBaseCalculoICMS = value; }
        }

        private decimal valorBaseCalculoICMS;

        public decimal ValorBaseCalculoICMS
        {
            get { return valorBaseCalculoICMS; }
            set { valorBaseCalculoICMS = value; }
        }

        private decimal percAliquotaICMS;

        public decimal PercAliquotaICMS
        {
            get { return percAliquotaICMS; }
            set { percAliquotaICMS = value; }
        }

        private decimal valorICMS;

        public decimal ValorICMS
        {
            get { return valorICMS; }
            set { valorICMS = value; }
        }

        private string observacaoICMS;

        public string ObservacaoICMS
        {
            get
            {
                // The ICMS note is sanitised on write and returns null when empty.
                if (observacaoICMS != string.Empty)
                {
                    return observacaoICMS;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                observacaoICMS = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        private decimal valorICMSIsento;

        public decimal ValorICMSIsento
        {
            get { return valorICMSIsento; }
            set { valorICMSIsento = value; }
        }

        /// <summary>
        /// IcmsDiferido is an int rather than a bool, so any integer is accepted.
        /// </summary>
        private int icmsDiferido;

        public int IcmsDiferido
        {
            get { return icmsDiferido; }
            set { icmsDiferido = value; }
        }

        /// <summary>
        /// The three SubstituicaoTributaria values are independent decimals, and none is derived
        /// from the others.
        /// </summary>
        private decimal valorBaseCalculoICMSSubstituicaoTributaria;

        public decimal ValorBaseCalculoICMSSubstituicaoTributaria
        {
            get { return valorBaseCalculoICMSSubstituicaoTributaria; }
            set { valorBaseCalculoICMSSubstituicaoTributaria = value; }
        }

        private decimal percAliquotaICMSSubstituicaoTributaria;

        public decimal PercAliquotaICMSSubstituicaoTributaria
        {
            get { return percAliquotaICMSSubstituicaoTributaria; }
            set { percAliquotaICMSSubstituicaoTributaria = value; }
        }

        private decimal valorICMSSubstituicaoTributaria;

        public decimal ValorICMSSubstituicaoTributaria
        {
            get { return valorICMSSubstituicaoTributaria; }
            set { valorICMSSubstituicaoTributaria = value; }
        }

        private decimal valorICMSOutros;

        public decimal ValorICMSOutros
        {
            get { return valorICMSOutros; }
            set { valorICMSOutros = value; }
        }


        private decimal vCred;

        public decimal VCred
        {
            get { return vCred; }
            set { vCred = value; }
        }

        /// <summary>
        /// TipoICMS is an int code, while SituacaoTributariaICMS and IndSN are strings stored as
        /// given without trimming.
        /// </summary>
        private int tipoICMS;

        public int TipoICMS
        {
            get { return tipoICMS; }
            set { tipoICMS = value; }
        }

        private string situacaoTributariaTCMS;

        public string SituacaoTributariaICMS
        {
            get { return situacaoTributariaTCMS; }
            set { situacaoTributariaTCMS = value; }
        }

        private string indSN;

        public string IndSN
        {
            get { return indSN; }
            set { indSN = value; }
        }

        /// <summary>
        /// TotalImpostos is an assigned total, not a sum of the ICMS values computed by this class.
        /// </summary>
        private decimal totImpostos;

        public decimal TotalImpostos
        {
            get { return totImpostos; }
            set { totImpostos = value; }
        }

        private decimal valorTotalMercadoria;

        public decimal ValorTotalMercadoria
        {
            get { return valorTotalMercadoria; }
            set { valorTotalMercadoria = value; }
        }

        private string naturezaMercadoria;

        public string NaturezaMercadoria
        {
            get { return naturezaMercadoria; }
            set
            {
                // NaturezaMercadoria is fully sanitised, while EspecieMercadoria and UnidadeMedida
                // below follow the same chain.
                naturezaMercadoria = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim();
            }
        }

        /// <summary>
        /// Each of the M3, Peso, PesoAferido and PesoCubado measures pairs a decimal amount with
        /// unit or type strings that are stored as given, untrimmed and null-tolerant. PesoAferido
        /// has a type string but no unit string.
        /// </summary>
        private string unidadeMedidaM3;

        public string UnidadeMedidaM3
        {
            get { return unidadeMedidaM3; }
            set { unidadeMedidaM3 = value; }
        }

        private string tipoMedidaM3;

        public string TipoMedidaM3
        {
            get { return tipoMedidaM3; }
            set { tipoMedidaM3 = value; }
        }

        private decimal m3;

        public decimal M3
        {
            get { return m3; }
            set { m3 = value; }
        }

        private string unidadeMedidaPeso;

        public string UnidadeMedidaPeso
        {
            get { return unidadeMedidaPeso; }
            set { unidadeMedidaPeso = value; }
        }

        private string tipoMedidaPeso;

        public string TipoMedidaPeso
        {
            get { return tipoMedidaPeso; }
            set { tipoMedidaPeso = value; }
        }

        private decimal peso;

        public decimal Peso
        {
            get { return peso; }
            set { peso = value; }
        }

        private string tipoMedidaPesoAferido;

        public string TipoMedidaPesoAferido
        {
            get { return tipoMedidaPesoAferido; }
            set { tipoMedidaPesoAferido = value; }
        }

        private decimal pesoAferido;

        public decimal PesoAferido
        {
            get { return pesoAferido; }
            set { pesoAferido = value; }
        }

        private string unidadeMedidaPesoCubado;

        public string UnidadeMedidaPesoCubado
        {
            get { return unidadeMedidaPesoCubado; }
            set { unidadeMedidaPesoCubado = value; }
        }

        private string tipoMedidaPesoCubado;

        public string TipoMedidaPesoCubado
        {
            get { return tipoMedidaPesoCubado; }
            set { tipoMedidaPesoCubado = value; }
        }

        private decimal pesoCubado;

        public decimal PesoCubado
        {
            get { return pesoCubado; }
            set { pesoCubado = value; }
        }

        private string unidadeMedida;

        public string UnidadeMedida
        {
            get { return unidadeMedida; }
            set { unidadeMedida = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        private string especieMercadoria;

        public string EspecieMercadoria
        {
            get { return especieMercadoria; }
            set { especieMercadoria = value.Replace("\n", "").Replace("\t", "").Replace("\\", "").Replace("\r", "").Trim(); }
        }

        /// <summary>
        /// Quantidade is a decimal, so a fractional count is accepted.
        /// </summary>
        private decimal quantidade;

        public decimal Quantidade
        {
            get { return quantidade; }
            set { quantidade = value; }
        }

        private string dtPrevisaoEntrega;

        public string DtPrevisaoEntrega
        {
            get { return dtPrevisaoEntrega; }
            // The delivery forecast date is text that is trimmed only, with no date parsing.
            set { dtPrevisaoEntrega = value.Trim(); }
        }

        private string numeroRNTRC;

        public string NumeroRNTRC
        {
            get { return numeroRNTRC; }
            // NumeroRNTRC is stored raw, so null and spaces are kept.
            set { numeroRNTRC = value; }
        }

        private string lotacao;

        public string Lotacao
        {
            get { return lotacao; }
            // Lotacao is a trimmed string, not a bool, so the class does not limit its values.
            set { lotacao = value.Trim(); }
        }

        /// <summary>
        /// The Coleta fields store values as given, without the trimming used by the party groups,
        /// so null and surrounding spaces pass through. DtEmiColeta reads as DateTime.MinValue
        /// until it is assigned.
        /// </summary>
        private int serieColeta;

        public int SerieColeta
        {
            get { return serieColeta; }
            set { serieColeta = value; }
        }

        private int numeroColeta;

        public int NumeroColeta
        {
            get { return numeroColeta; }
            set { numeroColeta = value; }
        }

        private DateTime dtEmiColeta;

        public DateTime DtEmiColeta
        {
            get { return dtEmiColeta; }
            set { dtEmiColeta = value; }
        }

        private string cnpjColeta;

        public string CnpjColeta
        {
            get { return cnpjColeta; }
            set { cnpjColeta = value; }
        }

        private string inscricaoEstadualColeta;

        public string InscricaoEstadualColeta
        {
            get { return inscricaoEstadualColeta; }
            set { inscricaoEstadualColeta = value; }
        }

        private string ufColeta;

        public string UfColeta
        {
            get { return ufColeta; }
            set { ufColeta = value; }
        }

        private string foneColeta;

        public string FoneColeta
        {
            get { return foneColeta; }
            set { foneColeta = value; }
        }

        private string veiculo;

        public string Veiculo
        {
            get { return veiculo; }
            // Veiculo and Carreta1 to Carreta3 are trimmed, so they cannot be assigned null. There
            // is room for at most three trailers.
            set { veiculo = value.Trim(); }
        }

        private string carreta1;

        public string Carreta1
        {
            get { return carreta1; }
            set { carreta1 = value.Trim(); }
        }

        private string carreta2;

        public string Carreta2
        {
            get { return carreta2; }
            set { carreta2 = value.Trim(); }
        }

        private string carreta3;

        public string Carreta3
        {
            get { return carreta3; }
            set { carreta3 = value.Trim(); }
        }

        private string lojaAgenteEmissor;

        public string LojaAgenteEmissor
        {
            get { return lojaAgenteEmissor; }
            // LojaAgenteEmissor and CodigoIATA are only trimmed, and neither is checked for length
            // or format.
            set { lojaAgenteEmissor = value.Trim(); }
        }

        private string codigoIATA;

        public string CodigoIATA
        {
            get { return codigoIATA; }
            set { codigoIATA = value.Trim(); }
        }

        /// <summary>
        /// The NotaFiscalEntradaAnulacao group holds a trimmed document number, a DateTime date
        /// that is MinValue if unset, and int series and number that are 0 if unset.
        /// </summary>
        private string cnpjCpfCodigoNotaFiscalEntradaAnulacao;

        public string CnpjCpfCodigoNotaFiscalEntradaAnulacao
        {
            get { return cnpjCpfCodigoNotaFiscalEntradaAnulacao; }
            set { cnpjCpfCodigoNotaFiscalEntradaAnulacao = value.Trim(); }
        }

        private DateTime dtEmissaoNotaFiscalEntradaAnulacao;

        public DateTime DtEmissaoNotaFiscalEntradaAnulacao
        {
            get { return dtEmissaoNotaFiscalEntradaAnulacao; }
            set { dtEmissaoNotaFiscalEntradaAnulacao = value; }
        }

        private int serieNotaFiscalEntradaAnulacao;

        public int SerieNotaFiscalEntradaAnulacao
        {
            get { return serieNotaFiscalEntradaAnulacao; }
            set { serieNotaFiscalEntradaAnulacao = value; }
        }

        private int numeroNotaFiscalEntradaAnulacao;

        public int NumeroNotaFiscalEntradaAnulacao
        {
            get { return numeroNotaFiscalEntradaAnulacao; }
            set { numeroNotaFiscalEntradaAnulacao = value; }
        }

        private decimal valorTotalMercadoriaEfeitoSeguro;

        /// <summary>
        /// This insured-goods value is kept apart from ValorTotalMercadoria, and neither is derived
        /// from the other here.
        /// </summary>
        public decimal ValorTotalMercadoriaEfeitoSeguro
        {
            get
            {
                return valorTotalMercadoriaEfeitoSeguro;
            }
            set
            {
                valorTotalMercadoriaEfeitoSeguro = value;
            }
        }

        private string responsavelseguro;

        /// <summary>
        /// The insurance strings are stored raw, so null is accepted and spaces are not trimmed.
        /// </summary>
        public string ResponsavelSeguro
        {
            get { return responsavelseguro; }
            set { responsavelseguro = value; }
        }

        private string nomeseguradora;

        public string NomeSeguradora
        {
            get { return nomeseguradora; }
            set { nomeseguradora = value; }
        }

        private string numeroapoliceseguradora;

        public string NumeroApoliceSeguradora
        {
            get { return numeroapoliceseguradora; }
            set { numeroapoliceseguradora = value; }
        }

        private string numeroaverbacaoseguradora;

        public string NumeroAverbacaoSeguradora
        {
            get { return numeroaverbacaoseguradora; }
            set { numeroaverbacaoseguradora = value; }
        }

        //
        //	CTRC COMPLEMENTAR
        //

        private int complementarValor;

        /// <summary>
        /// ComplementarValor and ComplementarImposto are ints rather than bools, so any integer is
        /// accepted and the class gives no meaning to particular values.
        /// </summary>
        public int ComplementarValor
        {
            get { return complementarValor; }
            set { complementarValor = value; }
        }

        private int complementarImposto;

        public int ComplementarImposto
        {
            get { return complementarImposto; }
            set { complementarImposto = value; }
        }

        //
        //	CT-e DE OUTRO CT-e
        //

        private int filialCTRCOrigem;

        /// <summary>
        /// These reuse the names Filial, Unidade, DiferenciadorNumero, Serie and Numero from the
        /// top of the class but are separate fields, so assigning one set never changes the other.
        /// All read as 0 until they are assigned.
        /// </summary>
        public int FilialCTRCOrigem
        {
            get { return filialCTRCOrigem; }
            set { filialCTRCOrigem = value; }
        }

        private int unidadeCTRCOrigem;

        public int UnidadeCTRCOrigem
        {
            get { return unidadeCTRCOrigem; }
            set { unidadeCTRCOrigem = value; }
        }

        private int diferenciadorNumeroCTRCOrigem;

        public int DiferenciadorNumeroCTRCOrigem
        {
            get { return diferenciadorNumeroCTRCOrigem; }
            set { diferenciadorNumeroCTRCOrigem = value; }
        }

        private int serieCTRCOrigem;

        public int SerieCTRCOrigem
        {
            get { return serieCTRCOrigem; }
            set { serieCTRCOrigem = value; }
        }

        private int numeroCTRCOrigem;

        public int NumeroCTRCOrigem
        {
            get { return numeroCTRCOrigem; }
            set { numeroCTRCOrigem = value; }
        }


        //
        //	CT-e DE CONHECIMENTO INDIVIDUAL
        //

        private int filialConhecimentoAereoProprioOrigem;

        /// <summary>
        /// The ConhecimentoAereoProprioOrigem identifiers are another independent set with the same
        /// five parts, also 0 when unassigned, and nothing links them to the CTRCOrigem set above.
        /// </summary>
        public int FilialConhecimentoAereoProprioOrigem
        {
            get { return filialConhecimentoAereoProprioOrigem; }
            set { filialConhecimentoAereoProprioOrigem = value; }
        }

        private int unidadeConhecimentoAereoProprioOrigem;

        public int UnidadeConhecimentoAereoProprioOrigem
        {
            get { return unidadeConhecimentoAereoProprioOrigem; }
            set { unidadeConhecimentoAereoProprioOrigem = value; }
        }

        private int diferenciadorNumeroConhecimentoAereoProprioOrigem;

        public int DiferenciadorNumeroConhecimentoAereoProprioOrigem
        {
            get { return diferenciadorNumeroConhecimentoAereoProprioOrigem; }
            set { diferenciadorNumeroConhecimentoAereoProprioOrigem = value; }
        }

        private int serieConhecimentoAereoProprioOrigem;

        public int SerieConhecimentoAereoProprioOrigem
        {
            get { return serieConhecimentoAereoProprioOrigem; }
            set { serieConhecimentoAereoProprioOrigem = value; }
        }

        private int numeroConhecimentoAereoProprioOrigem;

        public int NumeroConhecimentoAereoProprioOrigem
        {
            get { return numeroConhecimentoAereoProprioOrigem; }
            set { numeroConhecimentoAereoProprioOrigem = value; }
        }
    }
}
