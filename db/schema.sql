SET client_min_messages = warning;

CREATE SCHEMA IF NOT EXISTS arquivo;

CREATE TABLE IF NOT EXISTS aboutvalsalio (
  versaosistema varchar, releasesistema varchar, subreleasesistema varchar, dtatualizacao timestamp NOT NULL
);

CREATE TABLE IF NOT EXISTS grupo (
  codigo integer PRIMARY KEY, nome varchar
);

CREATE TABLE IF NOT EXISTS empresa (
  grupo integer, codigo integer, nome varchar, cnpj varchar,
  PRIMARY KEY (grupo, codigo)
);

CREATE TABLE IF NOT EXISTS empresa_parametro (
  grupo integer, empresa integer, tipodocumento integer, enviarplacaveiculonaobservacaoxml integer,
  PRIMARY KEY (grupo, empresa, tipodocumento)
);

CREATE TABLE IF NOT EXISTS empresa_configuracao (
  grupo integer, empresa integer,
  urlwebservicedocumentoeletronico varchar, urlwebservicedocumentoeletronicohomologacao varchar,
  chaveacessowebservicedocumentoeletronico varchar, nomeodbcdocumentoeletronico varchar,
  nomebancodocumentoeletronico varchar, usuariodocumentoeletronico varchar, senhadocumentoeletronico varchar,
  numeroserialcertificadodigital varchar, validadecertificadodigitala1 date,
  nomevalorfreteformulaa varchar, nomevalorfreteformulab varchar, nomevalorfreteformulac varchar,
  nomevalorfreteformulad varchar, inutilizardocumentoeletronicoaposrejeicao integer NOT NULL,
  consultarstatusservicodocumentoeletronico integer NOT NULL, enderecoservidorproxy varchar,
  portaservidorproxy integer NOT NULL, usuarioservidorproxy varchar, senhaservidorproxy varchar,
  PRIMARY KEY (grupo, empresa)
);

CREATE TABLE IF NOT EXISTS filial (
  grupo integer, empresa integer, codigo integer, apelido varchar, cidade varchar, uf varchar, pais varchar,
  cnpj varchar,
  PRIMARY KEY (grupo, empresa, codigo)
);

CREATE TABLE IF NOT EXISTS filial_configuracao (
  grupo integer, empresa integer, filial integer, receberxmldocumentoeletronico integer NOT NULL,
  nomecontaemailreceberxml varchar, servidorpop3receberxml varchar, senhacontaemailreceberxml varchar,
  utilizarsslreceberxml integer NOT NULL, portapop3receberxml integer NOT NULL,
  mantercopiacaixaemailreceberxml integer NOT NULL, temporecebimentoautomaticoxml integer NOT NULL,
  PRIMARY KEY (grupo, empresa, filial)
);

CREATE TABLE IF NOT EXISTS unidade (
  grupo integer, empresa integer, filial integer, codigo integer, descricao varchar, email varchar,
  nomecontaemail varchar, senhacontaemail varchar, servidorsmtp varchar, servidorsmtpporta integer NOT NULL,
  servidorpop3 varchar, servidorpop3porta integer NOT NULL, autenticacaosmtp integer,
  autenticacaossl integer NOT NULL,
  PRIMARY KEY (grupo, empresa, filial, codigo)
);

CREATE TABLE IF NOT EXISTS unidade_parametro (
  grupo integer, empresa integer, filial integer, unidade integer, tipodocumento integer,
  emitirdocumentoeletronico integer NOT NULL, orientacaoformulariodocumentoeletronico integer NOT NULL,
  contingenciadocumentoeletronico integer NOT NULL, enviarxmlaposautorizacao integer NOT NULL,
  diferenciadornumeropadrao integer NOT NULL, emailcopiadocumentoeletronico varchar,
  nomeformulariofaturaduplicata varchar, nomeformulario varchar, nomeformulariocce varchar,
  nomeformulariodocumentoeletronico varchar,
  PRIMARY KEY (grupo, empresa, filial, unidade, tipodocumento)
);

CREATE TABLE IF NOT EXISTS usuario (
  codigo integer PRIMARY KEY, loginusuario varchar, senha varchar, ativoinativo integer NOT NULL,
  nomecompleto varchar, email varchar, cnpjcpfcodigoausuarioexterno varchar
);

CREATE TABLE IF NOT EXISTS pais (
  codigo varchar PRIMARY KEY, nome varchar, ativoinativo integer NOT NULL, dtinc timestamp NOT NULL,
  dtalt timestamp NOT NULL, codigoisoalfa2 varchar, codigonormaexecucaocief varchar
);

CREATE TABLE IF NOT EXISTS estado (
  pais varchar, sigla varchar, nome varchar, ativoinativo integer NOT NULL, dtinc timestamp NOT NULL,
  dtalt timestamp, verificarsituacaoinscricaoestadualcadastro integer, codigoibge integer,
  PRIMARY KEY (pais, sigla)
);

CREATE TABLE IF NOT EXISTS servicodocumentoeletronico (
  codigo integer PRIMARY KEY, schemaxsd varchar
);

CREATE TABLE IF NOT EXISTS estado_parametrodocumentoeletronico (
  pais varchar, sigla varchar, tipodocumento integer, servicodocumentoeletronico integer,
  urlwebservicedocumentoeletronicoproducao varchar, urlwebservicedocumentoeletronicohomologacao varchar,
  tempoesperawebservice integer NOT NULL DEFAULT 0, versaolayout varchar,
  PRIMARY KEY (pais, sigla, tipodocumento, servicodocumentoeletronico)
);

CREATE TABLE IF NOT EXISTS cidade_parametro (
  pais varchar, uf varchar, nome varchar, codigomunicipio integer, codigoibge integer,
  PRIMARY KEY (pais, uf, nome)
);

CREATE TABLE IF NOT EXISTS cadastro (
  codigo varchar PRIMARY KEY, dtinc timestamp, dtalt timestamp, pais varchar, inscricaoestadual varchar,
  cep integer, fone varchar, fax varchar, celular varchar, uf varchar, cidade varchar, bairro varchar,
  razaosocial varchar, nomefantasia varchar, endereco varchar, numero integer, complemento varchar,
  email varchar, homepage varchar, tipo integer, classificacaoiso integer, qualificacaoiso integer,
  dtvalidadequalificacaoiso date, classificacaoicms integer, inscricaoinss varchar,
  quantidadedependentes integer, numerocadastrocontribuinteestrangeiro varchar, pontoreferencia varchar,
  segmento integer, identidade varchar, orgaoexpedicaoidentidade varchar, paisexpedicaoidentidade varchar,
  ufexpedicaoidentidade varchar, cidadeexpedicaoidentidade varchar, nomepai varchar, nomemae varchar,
  bancodeposito integer, agenciadeposito varchar, contadeposito varchar, dtnascimento date,
  dtexpedicaoidentidade date, optantesimples integer, paisnaturalidade varchar, ufnaturalidade varchar,
  cidadenaturalidade varchar, nomeconjuge varchar, estadocivil integer, pele varchar, barba varchar,
  cabelos varchar, olhos varchar, altura numeric, peso numeric, sinaisfisicos varchar, sexo integer,
  numeropermisso varchar, dtvalidadenumeropermisso date, inscricaomunicipal varchar,
  dtnascimentoconjuge date, favorecidodeposito varchar, observacao varchar, exibirbrowsecadastro integer,
  cnpjcpfcodigoholding varchar, classificacaoicmsanterior integer, exportaacima50porcento integer,
  classificacao integer, inscricaosuframa varchar, numerorntrc varchar, latitude numeric, longitude numeric,
  numeroimei varchar, dddfone varchar, dddfax varchar, dddcelular varchar, fonesemddd varchar,
  faxsemddd varchar, celularsemddd varchar, emailintegracaodocumentoeletronico varchar,
  codigointegracao varchar, tipocontabancaria integer, atividadeeconomica integer
);

CREATE TABLE IF NOT EXISTS cadastro_vinculo_contato (
  grupo integer, empresa integer, cnpjcpfcodigo varchar, vinculo integer, nome varchar, email varchar,
  enviaremail integer,
  PRIMARY KEY (grupo, empresa, cnpjcpfcodigo, vinculo, nome)
);

CREATE TABLE IF NOT EXISTS cadastro_vinculo_contato_tipocontato (
  grupo integer, empresa integer, cnpjcpfcodigo varchar, vinculo integer, nome varchar, tipocontato integer,
  responsavel integer,
  PRIMARY KEY (grupo, empresa, cnpjcpfcodigo, vinculo, nome, tipocontato)
);

CREATE TABLE IF NOT EXISTS cadastro_vinculo_contato_tipocontato_categoria (
  grupo integer, empresa integer, cnpjcpfcodigo varchar, vinculo integer, nome varchar, tipocontato integer,
  tipocontatocategoria integer,
  PRIMARY KEY (grupo, empresa, cnpjcpfcodigo, vinculo, nome, tipocontato, tipocontatocategoria)
);

CREATE TABLE IF NOT EXISTS cadastro_vinculo_parametrotipodocumento (
  grupo integer, empresa integer, cnpjcpfcodigo varchar, vinculo integer, tipodocumento integer,
  enviaremailaposautorizacao integer, emailintegracaodocumentoeletronico varchar,
  enviarobservacaodigitadaxml integer,
  PRIMARY KEY (grupo, empresa, cnpjcpfcodigo, vinculo, tipodocumento)
);

CREATE TABLE IF NOT EXISTS serie (
  grupo integer, empresa integer, codigo integer, descricao varchar, serie varchar,
  PRIMARY KEY (grupo, empresa, codigo)
);

CREATE TABLE IF NOT EXISTS tipocarga (
  grupo integer, empresa integer, codigo integer, descricao varchar, gruporisco varchar, codigoonu varchar,
  quimico integer,
  PRIMARY KEY (grupo, empresa, codigo)
);

CREATE TABLE IF NOT EXISTS tipoveiculo (
  codigo integer PRIMARY KEY, tracao integer
);

CREATE TABLE IF NOT EXISTS veiculo (
  placa varchar PRIMARY KEY, codigorenavam varchar, tara numeric, capacidadecarga numeric,
  capacidadem3 numeric, tipofrota integer, tipoveiculo integer, ufemplacamento varchar, proprietario varchar
);

CREATE TABLE IF NOT EXISTS conhecimento (
  grupo integer, empresa integer, filial integer, unidade integer, diferenciadornumero integer, serie integer,
  numero integer, tipodocumento integer NOT NULL, tipo integer, dtemissao timestamp NOT NULL,
  remetente varchar, destinatario varchar, expedidor varchar, recebedor varchar, consignatario varchar,
  cnpjcpfcodigopagadorfrete varchar, motorista varchar, usuario integer, emissaoeletronica integer,
  situacaocte integer NOT NULL, ambienteemissaocte integer, ufemissorcte varchar, numerolotecte bigint,
  chaveacessocte varchar, numeroprotocolocte bigint, dtcancelamento timestamp, conteudopdf bytea,
  pagadorfrete integer, tiposervico integer, clienteretiradestino integer, lotacao integer,
  responsavelseguro integer, dtprevisaoentrega date, dacteimpressa integer, valortotalprestacao numeric(15,2) NOT NULL,
  paiscoleta varchar, ufcoleta varchar, cidadecoleta varchar, paisentrega varchar, ufentrega varchar,
  cidadeentrega varchar, naturezaoperacao integer, naturezaoperacaodescricao varchar, tomadorfrete integer,
  tomadorservico integer, valorfreteformulaa numeric(15,2), valorfreteformulab numeric(15,2),
  valorfreteformulac numeric(15,2), valorfreteformulad numeric(15,2), observacaodigitada varchar,
  observacaopadrao varchar, rota varchar, rotadescricao varchar, observacaovaloraproximadotributos varchar,
  valorareceber numeric(15,2), valorfretepeso numeric(15,2), valorfretemercadoria numeric(15,2),
  valortaxagris numeric(15,2), valortaxaseccat numeric(15,2), valortaxaademe numeric(15,2),
  valortaxadespacho numeric(15,2), valortaxaseguro numeric(15,2), valortaxaentrega numeric(15,2),
  valortaxadescarga numeric(15,2), valortaxareembolso numeric(15,2), valortaxapedagio numeric(15,2),
  valorliquido numeric(15,2), valoradicionaladvalorem numeric(15,2),
  valoradicionalcargaexpressa numeric(15,2), tipoicms integer, situacaotributariaicms varchar,
  icmsdiferido integer, observacaoicms varchar, percaliquotaicms numeric(6,2),
  percaliquotaicmssubstituicaotributaria numeric(6,2), percbasecalculoicms numeric(5,2),
  valorbasecalculoicms numeric(15,2), valorbasecalculoicmssubstituicaotributaria numeric(15,2),
  valoricms numeric(15,2), valoricmsisento numeric(15,2), valoricmsoutros numeric(15,2), vcred numeric(15,2),
  valoricmssubstituicaotributaria numeric(15,2), somavaloricms numeric(13,2), indsn varchar,
  valortotalmercadoria numeric(15,2), naturezamercadoria varchar, m3 numeric(8,5), peso numeric(11,3),
  pesoaferido numeric(11,3), pesocubado numeric(11,3), especiemercadoria varchar, quantidade numeric(12,2),
  veiculo varchar, carreta1 varchar, carreta2 varchar, carreta3 varchar,
  cnpjcpfcodigonotafiscalentradaanulacao varchar, dtemissaonotafiscalentradaanulacao date,
  serienotafiscalentradaanulacao integer, numeronotafiscalentradaanulacao integer,
  valortotalmercadoriaefeitoseguro numeric(15,2), nomeseguradora text, numeroapoliceseguradora text,
  numeroaverbacaoseguradora text, complementar integer, complementarimposto integer,
  filialctrcorigem integer, unidadectrcorigem integer, diferenciadornumeroctrcorigem integer,
  seriectrcorigem integer, numeroctrcorigem integer,
  PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

CREATE TABLE IF NOT EXISTS conhecimentoaereoproprio (
  grupo integer, empresa integer, filial integer, unidade integer, diferenciadornumero integer, serie integer,
  numero integer, tipodocumento integer NOT NULL, tipo integer, dtemissao timestamp NOT NULL,
  remetente varchar, destinatario varchar, expedidor varchar, recebedor varchar, consignatario varchar,
  cnpjcpfcodigopagadorfrete varchar, situacaocte integer NOT NULL, ambienteemissaocte integer,
  ufemissorcte varchar, numerolotecte bigint, chaveacessocte varchar, numeroprotocolocte bigint,
  dtcancelamento timestamp, pagadorfrete integer, tiposervico integer, clienteretiradestino integer,
  dtprevisaoentrega date, filialctrcorigem integer, unidadectrcorigem integer,
  diferenciadornumeroctrcorigem integer, seriectrcorigem integer, numeroctrcorigem integer,
  naturezaoperacao integer, naturezaoperacaodescricao varchar, tomadorfrete integer, tomadorservico integer,
  valortotalprestacao numeric(15,2), valorareceber numeric(15,2), tipoicms integer, icmsdiferido integer,
  observacaoicms varchar, percaliquotaicms numeric(6,2), percaliquotaicmssubstituicaotributaria numeric(6,2),
  percbasecalculoicms numeric(5,2), valorbasecalculoicms numeric(15,2),
  valorbasecalculoicmssubstituicaotributaria numeric(15,2), valoricms numeric(15,2),
  valoricmsisento numeric(15,2), valoricmsoutros numeric(15,2), vcred numeric(15,2),
  valoricmssubstituicaotributaria numeric(15,2), valortotalmercadoria numeric(15,2),
  naturezamercadoria varchar, especiemercadoria varchar, quantidade numeric(12,2), lojaagenteemissor varchar,
  codigoiata varchar, complementar integer, complementarimposto integer,
  PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

CREATE TABLE IF NOT EXISTS conhecimento_documentoanterior (
  grupo integer, empresa integer, filial integer, unidade integer, diferenciadornumero integer, serie integer,
  numero integer, sequencia integer, cnpjcpfcodigoemissor varchar, vinculoemissor integer,
  tipoemissao integer, modelo varchar, seriedocumento varchar, subseriedocumento varchar,
  numerodocumento varchar, dtemissao date, chaveacesso varchar, dtinc timestamp, dtalt timestamp,
  PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, sequencia)
);

CREATE TABLE IF NOT EXISTS conhecimento_notafiscal (
  grupo integer, empresa integer, filial integer, unidade integer, diferenciadornumero integer, serie integer,
  numero integer, numeropedido varchar, serienotafiscal varchar, numeronotafiscal integer, dtemissao date,
  valorbasecalculoicms numeric(15,2), valoricms numeric(15,2),
  valorbasecalculoicmssubstituicaotributaria numeric(15,2), valoricmssubstituicaotributaria numeric(15,2),
  valorproduto numeric(15,2), valormercadoria numeric(15,2), naturezaoperacao integer, peso numeric(11,3),
  chaveacessonfe varchar, modelo varchar, numerodocumento varchar, numeroromaneio varchar,
  descricaooutros varchar
);

CREATE TABLE IF NOT EXISTS conhecimentoaereoproprio_notafiscal (
  grupo integer, empresa integer, filial integer, unidade integer, diferenciadornumero integer, serie integer,
  numero integer, numeropedido varchar, serienotafiscal varchar, numeronotafiscal integer, dtemissao date,
  valorbasecalculoicms numeric(15,2), valoricms numeric(15,2),
  valorbasecalculoicmssubstituicaotributaria numeric(15,2), valoricmssubstituicaotributaria numeric(15,2),
  valorproduto numeric(15,2), valormercadoria numeric(15,2), naturezaoperacao integer, peso numeric(11,3),
  chaveacessonfe varchar, modelo varchar, numerodocumento varchar, descricaooutros varchar
);

CREATE TABLE IF NOT EXISTS conhecimento_obsxml (
  grupo integer, empresa integer, filial integer, unidade integer, diferenciadornumero integer, serie integer,
  numero integer, ondeinformar integer, descricaocampo varchar, conteudocampo varchar
);

CREATE TABLE IF NOT EXISTS notafiscalsaida (
  grupo integer, empresa integer, filial integer, unidade integer, cnpjcpfcodigoemissor varchar,
  diferenciadornumero integer, serie integer, numero integer, tipodocumento integer NOT NULL,
  cnpjcpfcodigo varchar, cnpjcpfcodigotransportadora varchar, dtemissao timestamp NOT NULL,
  dtsaida timestamp, situacaonfe integer NOT NULL, ufemissornfe varchar, numerolotenfe bigint,
  chaveacessonfe varchar, numeroprotocolonfe bigint, dtcancelamento timestamp, naturezaoperacao integer,
  formapagamento integer, finalidadeemissaonfe integer, modalidadefrete integer,
  naturezaoperacaoretencao integer, valortotalnotafiscal numeric(15,2) NOT NULL,
  naturezaoperacaodescricao varchar, chaveacessonfeestorno varchar(44), valorbaseicms numeric(15,2),
  valoricms numeric(15,2), valorbasesubstituicaotributaria numeric(15,2),
  valorsubstituicaotributaria numeric(15,2), valortotalprodutosservicos numeric(15,2),
  valorfrete numeric(15,2), valorseguro numeric(15,2), valordesconto numeric(15,2),
  valorimpostoimportacao numeric(15,2), valoripi numeric(15,2), valorpis numeric(15,2),
  valorcofins numeric(15,2), valoroutrasdespesasacessorias numeric(15,2),
  valoraproximadotributos numeric(15,2), valorpisretido numeric(15,2), valorcofinsretido numeric(15,2),
  valorcsllretido numeric(15,2), valorbaseirrf numeric(15,2), valorirrfretido numeric(15,2),
  valorbaseinss numeric(15,2), valorinss numeric(15,2), valorservicoicms numeric(13,2),
  valorbaseretencaoicms numeric(13,2), percaliquotaretencaoicms numeric(3,2), valoricmsretido numeric(13,2),
  codigoibgeretencao integer, placaveiculo varchar, ufemplacamentoveiculo varchar, placareboque1 varchar,
  ufemplacamentoreboque1 varchar, placareboque2 varchar, ufemplacamentoreboque2 varchar,
  placareboque3 varchar, ufemplacamentoreboque3 varchar, quantidadetotalvolumes integer,
  especiemercadoria varchar, marcamercadoria varchar, numeromercadoria varchar, pesoliquido numeric(13,3),
  pesobruto numeric(13,3), numerolacre varchar, informacaoadicionalfisco varchar,
  PRIMARY KEY (grupo, empresa, filial, unidade, cnpjcpfcodigoemissor, diferenciadornumero, serie, numero)
);

CREATE TABLE IF NOT EXISTS notafiscalsaida_item (
  grupo integer, empresa integer, filial integer, unidade integer, cnpjcpfcodigoemissor varchar,
  diferenciadornumero integer, serie integer, numero integer, naturezaoperacao integer,
  sequencia integer, complementodescricaoproduto varchar, produto varchar, codigobarras varchar,
  descricao varchar, ncm varchar, codigoanp varchar, ufconsumo varchar, excecaoipi varchar,
  abreviacao varchar, quantidade numeric(13,3), valorunitario numeric(18,6), valortotal numeric(15,2),
  valoraproximadotributos numeric(15,2), valordesconto numeric(15,2), pedidocliente varchar,
  origemsituacaotributaria varchar, situacaotributariaicms varchar,
  modalidadedeterminacaobasecalculoicms varchar, valorbaseicms numeric(15,2), percaliquotaicms numeric(5,2),
  valoricms numeric(15,2), modalidadedeterminacaobasecalculosubstituicaotributariaicms varchar,
  percaliquotareducaobaseicms numeric(8,4), percaliquotareducaobasesubstituicaotributariaicms numeric(8,4),
  valorbasesubstituicaotributariaicms numeric(15,2), percaliquotasubstituicaotributariaicms numeric(5,2),
  valorsubstituicaotributariaicms numeric(15,2), classeenquadramentoipi varchar,
  codigoenquadramentoipi varchar, situacaotributariaipi varchar, valorbaseipi numeric(15,2),
  percaliquotaipi numeric(5,2), valoripi numeric(15,2), quantidadetotalunidadetributacao numeric(12,4),
  valorunidadetributavel numeric(11,4), situacaotributariapis varchar, valorbasepis numeric(15,2),
  percaliquotapis numeric(5,2), valorpis numeric(15,2), quantidadevendidapis numeric(12,4),
  valoraliquotapis numeric(11,4), valorbasesubstituicaotributariapis numeric(15,2),
  percaliquotapissubstituicaotributaria numeric(5,2),
  quantidadevendidapissubstituicaotributaria numeric(12,4),
  valoraliquotapissubstituicaotributaria numeric(11,4), valorpissubstituicaotributaria numeric(15,2),
  situacaotributariacofins varchar, valorbasecofins numeric(15,2), percaliquotacofins numeric(5,2),
  valorcofins numeric(15,2), quantidadevendidacofins numeric(12,4), valoraliquotacofins numeric(11,4),
  valorbasesubstituicaotributariacofins numeric(15,2), percaliquotacofinssubstituicaotributaria numeric(5,2),
  quantidadevendidacofinssubstituicaotributaria numeric(12,4),
  valoraliquotacofinssubstituicaotributaria numeric(11,4), valorcofinssubstituicaotributaria numeric(15,2),
  valorbaseiss numeric(15,2), percaliquotaiss numeric(5,2), valoriss numeric(15,2), codigoibgeiss integer,
  codigolistaservico integer, valorbaseimpostoexterior numeric(15,2), valordespesasaduaneiras numeric(15,2),
  valorimpostoexterior numeric(15,2), valoriof numeric(15,2), valorfrete numeric(15,2),
  valorseguro numeric(15,2), valoroutrasdespesasacessorias numeric(15,2),
  PRIMARY KEY (grupo, empresa, filial, unidade, cnpjcpfcodigoemissor, diferenciadornumero, serie, numero,
               sequencia)
);

CREATE TABLE IF NOT EXISTS notafiscalsaida_item_exterior (
  grupo integer, empresa integer, filial integer, unidade integer, cnpjcpfcodigoemissor varchar,
  diferenciadornumero integer, serie integer, numero integer, sequencia integer, sequenciaexterior integer,
  numerodocumento varchar, dtdocumento date, paisdesembaracoaduaneiro varchar,
  ufdesembaracoaduaneiro varchar, cidadedesembaracoaduaneiro varchar, dtdesembaracoaduaneiro date,
  codigoexportador varchar,
  PRIMARY KEY (grupo, empresa, filial, unidade, cnpjcpfcodigoemissor, diferenciadornumero, serie, numero,
               sequencia, sequenciaexterior)
);

CREATE TABLE IF NOT EXISTS notafiscalsaida_item_exterior_adicao (
  grupo integer, empresa integer, filial integer, unidade integer, cnpjcpfcodigoemissor varchar,
  diferenciadornumero integer, serie integer, numero integer, sequencia integer, sequenciaexterior integer,
  sequenciaadicao integer, numeroadicao integer, codigofabricanteestrangeiro varchar,
  valordescontoitemdi numeric(15,2),
  PRIMARY KEY (grupo, empresa, filial, unidade, cnpjcpfcodigoemissor, diferenciadornumero, serie, numero,
               sequencia, sequenciaexterior, sequenciaadicao)
);

CREATE TABLE IF NOT EXISTS notafiscalsaida_obs (
  grupo integer, empresa integer, filial integer, unidade integer, cnpjcpfcodigoemissor varchar,
  diferenciadornumero integer, serie integer, numero integer, tipo integer, descricao varchar
);

CREATE TABLE IF NOT EXISTS notafiscalsaida_referenciado (
  grupo integer, empresa integer, filial integer, unidade integer, cnpjcpfcodigoemissor varchar,
  diferenciadornumero integer, serie integer, numero integer, tipo integer,
  cnpjcpfcodigoemitentereferenciado varchar, seriereferenciado varchar, modeloreferenciado varchar,
  numeroreferenciado integer, dtemissaoreferenciado date, numerocoo integer
);

CREATE TABLE IF NOT EXISTS notafiscalentrada (
  grupo integer, empresa integer, cnpjcpfcodigo varchar, dtemissao date, serie integer, numero integer,
  modelo varchar, valortotalnotafiscal numeric(15,2) NOT NULL, chaveacessonfe varchar,
  PRIMARY KEY (grupo, empresa, cnpjcpfcodigo, dtemissao, serie, numero)
);

CREATE TABLE IF NOT EXISTS notafiscalclientexml (
  grupo integer, empresa integer, filial integer, unidade integer, sequencia bigint, chaveacessonfe varchar,
  situacaoxml integer, filialxmldocumentoeletronico integer,
  PRIMARY KEY (grupo, empresa, filial, unidade, sequencia)
);

CREATE TABLE IF NOT EXISTS fatura (
  grupo integer, empresa integer, filial integer, unidade integer, sequencia integer,
  diferenciadornumero integer, usuario integer, numero integer NOT NULL, dtvencimento date NOT NULL,
  tipopagamento integer NOT NULL, banco integer, agencia varchar, conta varchar, filialcarteira integer,
  unidadecarteira integer, posicaocnab integer, cliente varchar, tipocontato integer,
  tipocontatocategoria integer, querystringcte varchar, querystringfatura varchar,
  PRIMARY KEY (grupo, empresa, filial, unidade, sequencia)
);

CREATE TABLE IF NOT EXISTS fatura_composicao (
  grupo integer, empresa integer, filial integer, unidade integer, sequencia integer,
  grupodocumentoorigem integer, empresadocumentoorigem integer, filialdocumentoorigem integer,
  unidadedocumentoorigem integer, diferenciadornumerodocumentoorigem integer, seriedocumentoorigem integer,
  numerosequenciadocumentoorigem integer
);

CREATE TABLE IF NOT EXISTS banco_parametro (
  grupo integer, empresa integer, filial integer, unidade integer, banco integer,
  nomeformulariobloqueto varchar,
  PRIMARY KEY (grupo, empresa, filial, unidade, banco)
);

CREATE TABLE IF NOT EXISTS documentoeletronicolote (
  grupo integer, empresa integer, uf varchar, tipodocumento integer, numerolote bigint,
  dtinc timestamp NOT NULL, dtalt timestamp, dtenvio timestamp, dtresposta timestamp, usuario integer NOT NULL,
  filial integer NOT NULL, unidade integer NOT NULL, situacao integer, ambienteemissao integer NOT NULL,
  contingencia integer NOT NULL, codigostatusenvio integer, descricaostatusenvio varchar,
  numeroreciboentrega bigint DEFAULT 0, tempomedioresposta integer, codigostatusresposta integer DEFAULT 0,
  descricaostatusresposta varchar, versaolayout varchar,
  PRIMARY KEY (grupo, empresa, uf, tipodocumento, numerolote)
);

CREATE TABLE IF NOT EXISTS documentoeletronicolote_documento (
  grupo integer, empresa integer, uf varchar, tipodocumento integer, numerolote bigint, sequencia integer,
  dtinc timestamp NOT NULL, dtalt timestamp, dtprocessamento timestamp, filialdocumento integer NOT NULL,
  unidadedocumento integer NOT NULL, cnpjcpfcodigoemissordocumento varchar,
  diferenciadornumerodocumento integer NOT NULL, seriedocumento integer NOT NULL,
  dtemissaodocumento date NOT NULL, numerosequenciadocumento integer NOT NULL, situacao integer DEFAULT 1,
  codigostatusresposta integer, descricaostatusresposta varchar, chaveacesso varchar, numeroprotocolo bigint DEFAULT 0,
  PRIMARY KEY (grupo, empresa, uf, tipodocumento, numerolote, sequencia)
);

CREATE TABLE IF NOT EXISTS documentoeletronicoretorno (
  tipodocumento integer, codigo integer, dtinc date NOT NULL, dtalt date, descricao varchar,
  tipo integer NOT NULL,
  PRIMARY KEY (tipodocumento, codigo)
);

CREATE TABLE IF NOT EXISTS documentoeletronicoretorno_ocorrencia (
  grupo integer, empresa integer, tipodocumento integer, codigoretorno integer, sequencia integer,
  ocorrencia integer NOT NULL, ativoinativo integer NOT NULL, dtinc timestamp NOT NULL,
  dtalt timestamp NOT NULL, dtinativo timestamp NOT NULL,
  PRIMARY KEY (grupo, empresa, tipodocumento, codigoretorno, sequencia)
);

CREATE TABLE IF NOT EXISTS documentoeletronicocancelamento (
  grupo integer, empresa integer, uf varchar, tipodocumento integer, sequencia integer, dtinc timestamp,
  dtenvio timestamp, dtprocessamento timestamp, ambienteemissao integer, usuario integer,
  filialdocumento integer NOT NULL, unidadedocumento integer, cnpjcpfcodigoemissordocumento varchar,
  diferenciadornumerodocumento integer, seriedocumento integer, numerosequenciadocumento integer,
  justificativa varchar, codigostatusresposta integer, descricaostatusresposta varchar, xmlenvio text,
  xmlretornoprocessamento text, numeroprotocolo bigint,
  PRIMARY KEY (grupo, empresa, uf, tipodocumento, sequencia)
);

CREATE TABLE IF NOT EXISTS documentoeletronicoinutilizacao (
  grupo integer, empresa integer, uf varchar, tipodocumento integer, sequencia bigint, dtinc timestamp,
  dtenvio timestamp, dtprocessamento timestamp, ambienteemissao integer, usuario integer,
  filialdocumento integer, unidadedocumento integer, cnpjcpfcodigoemissordocumento varchar,
  diferenciadornumerodocumento integer, seriedocumento integer, numeroinicial integer, numerofinal integer,
  justificativa varchar, codigostatusresposta integer, descricaostatusresposta varchar,
  numeroprotocolo bigint, xmlenvio text, xmlretornoprocessamento text,
  PRIMARY KEY (grupo, empresa, uf, tipodocumento, sequencia)
);

CREATE TABLE IF NOT EXISTS documentoeletronicocontingencia (
  grupo integer, empresa integer, filial integer, tipodocumento integer, dtinicial timestamp,
  dtfinal timestamp, descricaomotivo varchar, informacoesadicionais varchar,
  PRIMARY KEY (grupo, empresa, filial, tipodocumento, dtinicial)
);

CREATE TABLE IF NOT EXISTS xmldocumentoeletronico (
  grupo integer, empresa integer, filial integer, sequencia bigint, tipodocumento integer,
  dtinc timestamptz, dtalt timestamptz, cnpjcpfcodigoemissor varchar, versaolayout varchar,
  chaveacesso varchar, conteudoxml text, dtcancelamento timestamp, numeroprotocolocancelamento bigint,
  motivocancelamento varchar(250), tipoinclusao integer,
  PRIMARY KEY (grupo, empresa, filial, sequencia)
);

CREATE TABLE IF NOT EXISTS xmldocumentoeletronicolote (
  grupo integer, empresa integer, uf varchar, tipodocumento integer, numerolote bigint,
  dtinc timestamp NOT NULL, dtalt timestamp, xmlenvio text, xmlretornoenvio text,
  xmlretornoprocessamento text,
  PRIMARY KEY (grupo, empresa, uf, tipodocumento, numerolote)
);

CREATE TABLE IF NOT EXISTS xmldocumentoeletronicolote_documento (
  grupo integer, empresa integer, uf varchar, tipodocumento integer, numerolote bigint, sequencia integer,
  filialdocumento integer NOT NULL, unidadedocumento integer NOT NULL, cnpjcpfcodigoemissordocumento varchar,
  diferencidornumerodocumento integer NOT NULL, seriedocumento integer NOT NULL,
  dtemissaodocumento date NOT NULL, numerosequenciadocumento integer NOT NULL, xmldocumento text,
  PRIMARY KEY (grupo, empresa, uf, tipodocumento, numerolote, sequencia)
);

CREATE TABLE IF NOT EXISTS xmldocumentoeletronicocancelamento (
  grupo integer, empresa integer, uf varchar, tipodocumento integer, sequencia integer,
  dtinc timestamp NOT NULL, dtalt timestamp, dtcancelamento date, xmlenvio text, xmlretorno text,
  chaveacesso varchar, numeroprotocolo bigint,
  PRIMARY KEY (grupo, empresa, uf, tipodocumento, sequencia)
);

CREATE TABLE IF NOT EXISTS xmldocumentoeletronicoinutilizacao (
  grupo integer, empresa integer, uf varchar, tipodocumento integer, sequencia integer,
  dtinc timestamp NOT NULL, dtalt timestamp NOT NULL DEFAULT localtimestamp(0),
  dtcancelamento date NOT NULL, xmlenvio text, xmlretorno text,
  PRIMARY KEY (grupo, empresa, uf, tipodocumento, sequencia)
);

CREATE TABLE IF NOT EXISTS xmlrecebido (
  grupo integer, empresa integer, filial integer, sequencia bigint, dtinc timestamptz NOT NULL,
  dtalt timestamptz, idmensagem varchar, dtmensagem timestamptz NOT NULL, contaemailremetente varchar,
  nomearquivo varchar, xmldocumentoeletronico bigint NOT NULL,
  PRIMARY KEY (grupo, empresa, filial, sequencia)
);

CREATE TABLE IF NOT EXISTS logemaildocumentoeletronico (
  grupo integer, empresa integer, sequencia bigint, descricaodocumento varchar, email varchar,
  tipodocumento integer, data date, status integer, descricaostatus varchar,
  PRIMARY KEY (grupo, empresa, sequencia)
);

CREATE TABLE IF NOT EXISTS logemailenviado (
  sequencia bigint PRIMARY KEY, dtinc timestamp, dtalt timestamp, grupo integer, empresa integer,
  cnpjcpfcodigo varchar, contatos text, emailsdestinatarios text, emailretorno varchar, titulo varchar,
  texto text, prioridade integer, anexos text, usuarioinclusao integer, dtenvio timestamp, tipoemail integer,
  emailscopia text, emailscopiaoculta text
);

CREATE TABLE IF NOT EXISTS sistema (
  sequencia bigint PRIMARY KEY, nome varchar, observacao varchar, nomeprovider varchar
);

CREATE TABLE IF NOT EXISTS logsistema (
  sequencia bigint PRIMARY KEY, sistema bigint, datahora timestamp, computador varchar,
  usuariosistema varchar, rotina varchar, mensagem varchar, contexto text, resolvido integer
);

CREATE TABLE IF NOT EXISTS ediexportacao (
  sequencia bigint PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS arquivo.relatorio (
  id bigint PRIMARY KEY, autor integer NOT NULL, tipodocumento integer NOT NULL, nomerelatorio varchar,
  descricao varchar, dtinc timestamp NOT NULL, dtalt timestamp
);

CREATE TABLE IF NOT EXISTS arquivo.relatorio_upload (
  id bigserial PRIMARY KEY, idrelatorio bigint NOT NULL, descricao varchar, conteudoarquivo bytea NOT NULL,
  dtinc timestamp NOT NULL, ativo integer NOT NULL
);

CREATE TABLE IF NOT EXISTS arquivo.relatorio_upload_parametro (
  id bigserial PRIMARY KEY, idrelatorioupload bigint NOT NULL, sequencia integer, nomeparametro varchar,
  tipoparametro integer NOT NULL, prompttext varchar, valordefault varchar, opcoes varchar
);

CREATE TABLE IF NOT EXISTS arquivo.solicitacao (
  id bigserial PRIMARY KEY, tipo integer NOT NULL, mensagemerro varchar, emaildestinatario varchar,
  assuntoemail varchar, mensagememail varchar, acaolink integer NOT NULL, ediexportacao integer NOT NULL,
  nomearquivo varchar, extensaoarquivo varchar, dtinc timestamp NOT NULL
);

CREATE TABLE IF NOT EXISTS arquivo.solicitacao_item (
  id bigserial PRIMARY KEY, idsolicitacao bigint NOT NULL, sequencia integer NOT NULL,
  tipodocumento integer NOT NULL, grupo integer NOT NULL, empresa integer NOT NULL, filial integer NOT NULL,
  unidade integer NOT NULL, diferenciadornumero integer, serie integer, numeroinicial integer NOT NULL,
  numerofinal integer NOT NULL, cnpjcpfcodigoemissor varchar, dtemissao date, acao varchar,
  codigousuario integer NOT NULL, nomerelatorio varchar, idrelatorio_upload bigint,
  importarparametro integer NOT NULL
);

CREATE TABLE IF NOT EXISTS arquivo.solicitacao_item_parametro (
  id bigint PRIMARY KEY, idsolicitacaoitem bigint NOT NULL, nomeparametro varchar, valorparametro varchar,
  sequencia integer NOT NULL
);

CREATE TABLE IF NOT EXISTS arquivo.solicitacao_parametro_tipodocumento (
  id bigint PRIMARY KEY, tipodocumento integer NOT NULL, tipo integer NOT NULL, sequencia integer NOT NULL,
  nomeparametro varchar, valorparametro varchar
);

CREATE OR REPLACE FUNCTION fnc_sequence(p_tabela text, p_grupo integer, p_empresa integer, p_filial integer,
  p_unidade integer, p_diferenciadornumero integer, p_serie integer)
RETURNS bigint LANGUAGE plpgsql AS $$
-- The last three keys (always NULL in the callers) are taken as unidade, diferenciadornumero and serie
DECLARE
  v_filtro text := '';
  v_sequencia bigint;
BEGIN
  -- Held to the end of the caller's transaction, so two inserts at once never draw the same number
  PERFORM pg_advisory_xact_lock(hashtext(lower(p_tabela)));
  IF p_grupo IS NOT NULL THEN v_filtro := v_filtro || ' AND grupo = $1'; END IF;
  IF p_empresa IS NOT NULL THEN v_filtro := v_filtro || ' AND empresa = $2'; END IF;
  IF p_filial IS NOT NULL THEN v_filtro := v_filtro || ' AND filial = $3'; END IF;
  IF p_unidade IS NOT NULL THEN v_filtro := v_filtro || ' AND unidade = $4'; END IF;
  IF p_diferenciadornumero IS NOT NULL THEN v_filtro := v_filtro || ' AND diferenciadornumero = $5'; END IF;
  IF p_serie IS NOT NULL THEN v_filtro := v_filtro || ' AND serie = $6'; END IF;
  EXECUTE format('SELECT COALESCE(MAX(sequencia), 0) + 1 FROM %I WHERE true', lower(p_tabela)) || v_filtro
    INTO v_sequencia USING p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie;
  RETURN v_sequencia;
END
$$;

CREATE OR REPLACE FUNCTION fncsequence(p_tabela text, p_grupo integer, p_empresa integer, p_filial integer,
  p_unidade integer, p_diferenciadornumero integer, p_serie integer)
RETURNS bigint LANGUAGE sql AS $$
SELECT fnc_sequence(p_tabela, p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie);
$$;

CREATE OR REPLACE FUNCTION to_ascii(p_texto text, p_remover boolean)
RETURNS text LANGUAGE sql IMMUTABLE AS $$
-- The flag says whether accented letters are replaced by plain ones
SELECT CASE WHEN p_remover THEN
         translate(p_texto, 'áàâãäéèêëíìîïóòôõöúùûüçñÁÀÂÃÄÉÈÊËÍÌÎÏÓÒÔÕÖÚÙÛÜÇÑ',
                            'aaaaaeeeeiiiiooooouuuucnAAAAAEEEEIIIIOOOOOUUUUCN')
       ELSE p_texto END;
$$;

CREATE OR REPLACE FUNCTION fnc_gera_insert(p_tabela text, p_incluirnull text, p_orderby text, p_4 text, p_5 text)
RETURNS SETOF text LANGUAGE plpgsql AS $$
-- The last two arguments (NULL in the caller) are not used
DECLARE
  r record;
BEGIN
  FOR r IN EXECUTE format('SELECT row_to_json(t) AS linha FROM %I t', lower(p_tabela)) ||
                   COALESCE(' ORDER BY ' || (SELECT string_agg(format('%I', lower(trim(c))), ', ')
                                              FROM unnest(string_to_array(NULLIF(p_orderby, ''), ',')) c), '')
  LOOP
    RETURN NEXT (SELECT format('INSERT INTO %s (%s) VALUES (%s);', p_tabela, string_agg(key, ', '),
                               string_agg(quote_nullable(value), ', '))
                   FROM json_each_text(r.linha)
                  WHERE value IS NOT NULL OR p_incluirnull = 'true');
  END LOOP;
END
$$;

CREATE OR REPLACE FUNCTION fnc_cadastra_codigomunicipio(p_pais text, p_uf text, p_municipio text,
  p_codigomunicipio bigint, p_codigoibge bigint)
RETURNS void LANGUAGE sql AS $$
INSERT INTO cidade_parametro (pais, uf, nome, codigomunicipio, codigoibge)
VALUES (p_pais, p_uf, p_municipio, p_codigomunicipio, p_codigoibge)
ON CONFLICT (pais, uf, nome) DO UPDATE
  SET codigomunicipio = EXCLUDED.codigomunicipio, codigoibge = EXCLUDED.codigoibge;
$$;

CREATE OR REPLACE FUNCTION fnc_cte_documentoeletronicolote_insert(p_grupo integer, p_empresa integer,
  p_filial integer, p_unidade integer, p_tipodocumento integer, p_usuario integer, p_limite integer)
RETURNS bigint LANGUAGE plpgsql AS $$
DECLARE
  v_tabela text := CASE WHEN p_tipodocumento = 97 THEN 'conhecimentoaereoproprio' ELSE 'conhecimento' END;
  v_pendente text := format('FROM %I c WHERE c.grupo = $1 AND c.empresa = $2 AND c.filial = $3 AND c.unidade = $4
    AND c.tipodocumento = $5 AND c.numerolotecte IS NULL AND c.dtcancelamento IS NULL%s', v_tabela,
    CASE WHEN p_tipodocumento = 97 THEN '' ELSE ' AND c.emissaoeletronica = 1' END);
  v_uf varchar;
  v_lote bigint;
  v_quantidade integer;
BEGIN
  EXECUTE 'SELECT count(*) FROM (SELECT 1 ' || v_pendente || ' LIMIT $6) t' INTO v_quantidade
    USING p_grupo, p_empresa, p_filial, p_unidade, p_tipodocumento, p_limite;
  IF v_quantidade = 0 THEN
    RETURN 0;
  END IF;
  SELECT uf INTO v_uf FROM filial WHERE grupo = p_grupo AND empresa = p_empresa AND codigo = p_filial;
  SELECT COALESCE(MAX(numerolote), 0) + 1 INTO v_lote FROM documentoeletronicolote
   WHERE grupo = p_grupo AND empresa = p_empresa AND uf = v_uf AND tipodocumento = p_tipodocumento;
  INSERT INTO documentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, dtinc, usuario, filial, unidade,
    ambienteemissao, contingencia)
  SELECT p_grupo, p_empresa, v_uf, p_tipodocumento, v_lote, localtimestamp(0), p_usuario, p_filial, p_unidade,
         COALESCE(MAX(up.emitirdocumentoeletronico), 2), COALESCE(MAX(up.contingenciadocumentoeletronico), 2)
    FROM unidade_parametro up
   WHERE up.grupo = p_grupo AND up.empresa = p_empresa AND up.filial = p_filial AND up.unidade = p_unidade
     AND up.tipodocumento = p_tipodocumento;
  EXECUTE format('WITH doc AS (
      SELECT c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero, c.dtemissao,
             c.chaveacessocte, row_number() OVER (ORDER BY c.diferenciadornumero, c.serie, c.numero) AS sequencia
        %s ORDER BY c.diferenciadornumero, c.serie, c.numero LIMIT $6),
    lote_documento AS (
      INSERT INTO documentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, dtinc,
        filialdocumento, unidadedocumento, cnpjcpfcodigoemissordocumento, diferenciadornumerodocumento,
        seriedocumento, dtemissaodocumento, numerosequenciadocumento, chaveacesso)
      SELECT d.grupo, d.empresa, $7, $5, $8, d.sequencia, localtimestamp(0), d.filial, d.unidade, f.cnpj,
             d.diferenciadornumero, d.serie, d.dtemissao::date, d.numero, d.chaveacessocte
        FROM doc d LEFT JOIN filial f ON f.grupo = d.grupo AND f.empresa = d.empresa AND f.codigo = d.filial)
    UPDATE %I c SET numerolotecte = $8, ufemissorcte = $7
      FROM doc d
     WHERE c.grupo = d.grupo AND c.empresa = d.empresa AND c.filial = d.filial AND c.unidade = d.unidade
       AND c.diferenciadornumero = d.diferenciadornumero AND c.serie = d.serie AND c.numero = d.numero',
    v_pendente, v_tabela)
  USING p_grupo, p_empresa, p_filial, p_unidade, p_tipodocumento, p_limite, v_uf, v_lote;
  RETURN v_lote;
END
$$;

CREATE OR REPLACE FUNCTION fnc_NFe_notafiscalsaida_documentoeletronicolote_insert(p_grupo integer,
  p_empresa integer, p_filial integer, p_unidade integer, p_usuario integer, p_limite integer)
RETURNS bigint LANGUAGE plpgsql AS $$
DECLARE
  v_uf varchar;
  v_lote bigint;
BEGIN
  IF NOT EXISTS (SELECT 1 FROM notafiscalsaida n
                  WHERE n.grupo = p_grupo AND n.empresa = p_empresa AND n.filial = p_filial AND n.unidade = p_unidade
                    AND n.tipodocumento = 12 AND n.numerolotenfe IS NULL AND n.dtcancelamento IS NULL) THEN
    RETURN 0;
  END IF;
  SELECT uf INTO v_uf FROM filial WHERE grupo = p_grupo AND empresa = p_empresa AND codigo = p_filial;
  SELECT COALESCE(MAX(numerolote), 0) + 1 INTO v_lote FROM documentoeletronicolote
   WHERE grupo = p_grupo AND empresa = p_empresa AND uf = v_uf AND tipodocumento = 12;
  INSERT INTO documentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, dtinc, usuario, filial, unidade,
    ambienteemissao, contingencia)
  SELECT p_grupo, p_empresa, v_uf, 12, v_lote, localtimestamp(0), p_usuario, p_filial, p_unidade,
         COALESCE(MAX(up.emitirdocumentoeletronico), 2), COALESCE(MAX(up.contingenciadocumentoeletronico), 2)
    FROM unidade_parametro up
   WHERE up.grupo = p_grupo AND up.empresa = p_empresa AND up.filial = p_filial AND up.unidade = p_unidade
     AND up.tipodocumento = 12;
  WITH doc AS (
    SELECT n.grupo, n.empresa, n.filial, n.unidade, n.cnpjcpfcodigoemissor, n.diferenciadornumero, n.serie, n.numero,
           n.dtemissao, n.chaveacessonfe,
           row_number() OVER (ORDER BY n.cnpjcpfcodigoemissor, n.diferenciadornumero, n.serie, n.numero) AS sequencia
      FROM notafiscalsaida n
     WHERE n.grupo = p_grupo AND n.empresa = p_empresa AND n.filial = p_filial AND n.unidade = p_unidade
       AND n.tipodocumento = 12 AND n.numerolotenfe IS NULL AND n.dtcancelamento IS NULL
     ORDER BY n.cnpjcpfcodigoemissor, n.diferenciadornumero, n.serie, n.numero
     LIMIT p_limite),
  lote_documento AS (
    INSERT INTO documentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, dtinc,
      filialdocumento, unidadedocumento, cnpjcpfcodigoemissordocumento, diferenciadornumerodocumento,
      seriedocumento, dtemissaodocumento, numerosequenciadocumento, chaveacesso)
    SELECT d.grupo, d.empresa, v_uf, 12, v_lote, d.sequencia, localtimestamp(0), d.filial, d.unidade,
           d.cnpjcpfcodigoemissor, d.diferenciadornumero, d.serie, d.dtemissao::date, d.numero, d.chaveacessonfe
      FROM doc d)
  UPDATE notafiscalsaida n SET numerolotenfe = v_lote, ufemissornfe = v_uf
    FROM doc d
   WHERE n.grupo = d.grupo AND n.empresa = d.empresa AND n.filial = d.filial AND n.unidade = d.unidade
     AND n.cnpjcpfcodigoemissor = d.cnpjcpfcodigoemissor AND n.diferenciadornumero = d.diferenciadornumero
     AND n.serie = d.serie AND n.numero = d.numero;
  RETURN v_lote;
END
$$;

CREATE OR REPLACE FUNCTION fnc_lote_emissao_contingencia(p_grupo integer, p_empresa integer, p_uf varchar,
  p_tipodocumento integer, p_numerolote bigint)
RETURNS boolean LANGUAGE sql AS $$
SELECT COALESCE((SELECT contingencia = 1 FROM documentoeletronicolote
                  WHERE grupo = p_grupo AND empresa = p_empresa AND uf = p_uf AND tipodocumento = p_tipodocumento
                    AND numerolote = p_numerolote), false);
$$;

CREATE OR REPLACE FUNCTION fnc_CTe_Select(p_grupo integer, p_empresa integer, p_uf varchar, p_tipodocumento integer, p_numerolote bigint, p_exportaxml boolean)
RETURNS SETOF record LANGUAGE sql AS $$
-- p_exportaxml does not change which documents of the batch are returned
SELECT
       c.grupo::integer AS grupo,
       c.empresa::integer AS empresa,
       c.filial::integer AS filial,
       c.unidade::integer AS unidade,
       c.diferenciadornumero::integer AS diferenciadornumero,
       c.chaveacessocte::varchar AS chaveacesso,
       c.numerolotecte::bigint AS numerolote,
       c.paiscoleta::varchar AS paiscoleta,
       c.ufcoleta::varchar AS ufcoleta,
       c.cidadecoleta::varchar AS cidadecoleta,
       c.paisentrega::varchar AS paisentrega,
       c.ufentrega::varchar AS ufentrega,
       c.cidadeentrega::varchar AS cidadeentrega,
       ('Item' || est.codigoibge)::varchar AS codigoibgeestado,
       c.numero::integer AS numero,
       c.serie::integer AS serieconhecimento,
       COALESCE(c.naturezaoperacao, 0)::integer AS naturezaoperacao,
       c.naturezaoperacaodescricao::varchar AS naturezaoperacaodescricao,
       ('Item' || c.pagadorfrete)::varchar AS pagadorfrete,
       'Item57'::varchar AS modelo,
       s.serie::varchar AS serie,
       to_char(c.dtemissao, 'YYYY-MM-DD"T"HH24:MI:SS')::varchar AS dtemissao,
       ('Item' || up.orientacaoformulariodocumentoeletronico)::varchar AS orientacaoformulariodocumentoeletronico,
       ('Item' || CASE WHEN l.contingencia = 1 THEN 5 ELSE 1 END)::varchar AS formaemissao,
       right(c.chaveacessocte, 1)::varchar AS digitochaveacesso,
       ('Item' || COALESCE(c.ambienteemissaocte, l.ambienteemissao))::varchar AS ambienteemissaocte,
       ('Item' || CASE WHEN c.complementar = 1 THEN 1 ELSE 0 END)::varchar AS tpcte,
       'Item0'::varchar AS procemi,
       ((SELECT versaosistema FROM aboutvalsalio LIMIT 1))::varchar AS versaosistema,
       COALESCE(cpem.codigoibge, 0)::integer AS codigoibgecidadeemissor,
       em.cidade::varchar AS cidadeemissor,
       em.uf::varchar AS estadoemissor,
       'Item01'::varchar AS tipofretemodal,
       ('Item' || c.tiposervico)::varchar AS tiposervico,
       COALESCE(cpini.codigoibge, 0)::integer AS codigoibgecidadeinicio,
       c.cidadecoleta::varchar AS cidadeinicio,
       c.ufcoleta::varchar AS estadoinicio,
       COALESCE(cpfim.codigoibge, 0)::integer AS codigoibgecidadefim,
       c.cidadeentrega::varchar AS cidadefim,
       c.ufentrega::varchar AS estadofim,
       ('Item' || c.clienteretiradestino)::varchar AS clienteretiradestino,
       COALESCE(c.tomadorfrete, 0)::integer AS tomadorfrete,
       COALESCE(c.tomadorservico, 0)::integer AS tomadorservico,
       con.codigo::varchar AS cnpjcpfconsignatario,
       con.inscricaoestadual::varchar AS ieconsignatario,
       con.razaosocial::varchar AS razaosocialconsignatario,
       con.fone::varchar AS foneconsignatario,
       con.endereco::varchar AS enderecoconsignatario,
       con.numero::varchar AS numeroenderecoconsignatario,
       con.complemento::varchar AS complementoconsignatario,
       con.bairro::varchar AS bairroconsignatario,
       COALESCE(cpcon.codigoibge, 0)::integer AS codigoibgeconsignatario,
       con.cidade::varchar AS cidadeconsignatario,
       COALESCE(con.cep, 0)::integer AS cepconsignatario,
       con.uf::varchar AS ufconsignatario,
       con.pais::varchar AS paisconsignatario,
       COALESCE(c.valorfreteformulaa, 0)::numeric(15,2) AS valorfreteformulaa,
       COALESCE(c.valorfreteformulab, 0)::numeric(15,2) AS valorfreteformulab,
       COALESCE(c.valorfreteformulac, 0)::numeric(15,2) AS valorfreteformulac,
       COALESCE(c.valorfreteformulad, 0)::numeric(15,2) AS valorfreteformulad,
       c.observacaodigitada::varchar AS observacaodigitada,
       c.observacaopadrao::varchar AS observacaopadrao,
       c.rota::varchar AS rota,
       c.rotadescricao::varchar AS rotadescricao,
       c.observacaovaloraproximadotributos::varchar AS observacaovaloraproximadotributos,
       f.cnpj::varchar AS cnpj,
       em.inscricaoestadual::varchar AS inscricaoestadual,
       emp.nome::varchar AS nomeempresa,
       em.endereco::varchar AS endereco,
       COALESCE(em.numero, 0)::integer AS endereconumero,
       em.complemento::varchar AS complemento,
       em.bairro::varchar AS bairro,
       COALESCE(cpem.codigoibge, 0)::integer AS codigoibgecidade,
       em.cidade::varchar AS cidade,
       COALESCE(em.cep, 0)::integer AS cep,
       em.uf::varchar AS uf,
       pa.nome::varchar AS nomepais,
       em.fone::varchar AS fone,
       rem.codigo::varchar AS cnpjcpfcodigoremetente,
       rem.inscricaoestadual::varchar AS inscricaoestadualremetente,
       rem.razaosocial::varchar AS razaosocialremetente,
       rem.fone::varchar AS foneremetente,
       rem.endereco::varchar AS enderecoremetente,
       rem.numero::varchar AS numeroenderecoremetente,
       rem.bairro::varchar AS bairroremetente,
       rem.complemento::varchar AS complementoremetente,
       COALESCE(cprem.codigoibge, 0)::integer AS codigoibgeremetente,
       rem.cidade::varchar AS cidaderemetente,
       COALESCE(rem.cep, 0)::integer AS cepremetente,
       rem.uf::varchar AS ufremetente,
       rem.pais::varchar AS paisremetente,
       exp.codigo::varchar AS cnpjcpfexpedidor,
       exp.inscricaoestadual::varchar AS inscricaoestadualexpedidor,
       exp.razaosocial::varchar AS razaosocialexpedidor,
       exp.fone::varchar AS foneexpedidor,
       exp.endereco::varchar AS enderecoexpedidor,
       exp.numero::varchar AS numeroenderecoexpedidor,
       exp.bairro::varchar AS bairroexpedidor,
       exp.complemento::varchar AS complementoexpedidor,
       COALESCE(cpexp.codigoibge, 0)::integer AS codigoibgeexpedidor,
       exp.cidade::varchar AS cidadeexpedidor,
       COALESCE(exp.cep, 0)::integer AS cepexpedidor,
       exp.uf::varchar AS ufexpedidor,
       exp.pais::varchar AS paisexpedidor,
       rec.codigo::varchar AS cnpjcpfrecebedor,
       rec.inscricaoestadual::varchar AS inscricaoestadualrecebedor,
       rec.razaosocial::varchar AS razaosocialrecebedor,
       rec.fone::varchar AS fonerecebedor,
       rec.endereco::varchar AS enderecorecebedor,
       rec.numero::varchar AS numeroenderecorecebedor,
       rec.bairro::varchar AS bairrorecebedor,
       rec.complemento::varchar AS complementorecebedor,
       COALESCE(cprec.codigoibge, 0)::integer AS codigoibgerecebedor,
       rec.cidade::varchar AS cidaderecebedor,
       COALESCE(rec.cep, 0)::integer AS ceprecebedor,
       rec.uf::varchar AS ufrecebedor,
       rec.pais::varchar AS paisrecebedor,
       des.codigo::varchar AS cnpjcpfcodigodestinatario,
       des.inscricaoestadual::varchar AS inscricaoestadualdestinatario,
       des.razaosocial::varchar AS razaosocialdestinatario,
       des.fone::varchar AS fonedestinatario,
       des.inscricaosuframa::varchar AS inscricaosuframa,
       des.endereco::varchar AS enderecodestinatario,
       des.numero::varchar AS numeroenderecodestinatario,
       des.bairro::varchar AS bairrodestinatario,
       COALESCE(cpdes.codigoibge, 0)::integer AS codigoibgedestinatario,
       des.cidade::varchar AS cidadedestinatario,
       COALESCE(des.cep, 0)::integer AS cepdestinatario,
       des.uf::varchar AS ufdestinatario,
       des.pais::varchar AS paisdestinatario,
       COALESCE(c.valortotalprestacao, 0)::numeric(15,2) AS valortotalprestacao,
       COALESCE(c.valorareceber, 0)::numeric(15,2) AS valorareceber,
       COALESCE(c.valorfretepeso, 0)::numeric(15,2) AS valorfretepeso,
       COALESCE(c.valorfretemercadoria, 0)::numeric(15,2) AS valorfretemercadoria,
       COALESCE(c.valortaxagris, 0)::numeric(15,2) AS valortaxagris,
       COALESCE(c.valortaxaseccat, 0)::numeric(15,2) AS valortaxaseccat,
       COALESCE(c.valortaxaademe, 0)::numeric(15,2) AS valortaxaademe,
       COALESCE(c.valortaxadespacho, 0)::numeric(15,2) AS valortaxadespacho,
       COALESCE(c.valortaxaseguro, 0)::numeric(15,2) AS valortaxaseguro,
       COALESCE(c.valortaxaentrega, 0)::numeric(15,2) AS valortaxaentrega,
       COALESCE(c.valortaxadescarga, 0)::numeric(15,2) AS valortaxadescarga,
       COALESCE(c.valortaxareembolso, 0)::numeric(15,2) AS valortaxareembolso,
       COALESCE(c.valortaxapedagio, 0)::numeric(15,2) AS valortaxapedagio,
       COALESCE(c.valorliquido, 0)::numeric(15,2) AS valorliquido,
       COALESCE(c.valoradicionaladvalorem, 0)::numeric(15,2) AS valoradicionaladvalorem,
       COALESCE(c.valoradicionalcargaexpressa, 0)::numeric(15,2) AS valoradicionalcargaexpressa,
       COALESCE(c.tipoicms, 0)::integer AS tipoicms,
       c.situacaotributariaicms::varchar AS situacaotributariaicms,
       COALESCE(c.icmsdiferido, 0)::integer AS icmsdiferido,
       c.observacaoicms::varchar AS observacaoicms,
       COALESCE(c.percaliquotaicms, 0)::numeric(6,2) AS percaliquotaicms,
       COALESCE(c.percaliquotaicmssubstituicaotributaria, 0)::numeric(6,2) AS percaliquotaicmssubstituicaotributaria,
       COALESCE(c.percbasecalculoicms, 0)::numeric(5,2) AS percbasecalculoicms,
       COALESCE(c.valorbasecalculoicms, 0)::numeric(15,2) AS valorbasecalculoicms,
       COALESCE(c.valorbasecalculoicmssubstituicaotributaria, 0)::numeric(15,2) AS valorbasecalculoicmssubstituicaotributaria,
       COALESCE(c.valoricms, 0)::numeric(15,2) AS valoricms,
       COALESCE(c.valoricmsisento, 0)::numeric(15,2) AS valoricmsisento,
       COALESCE(c.valoricmsoutros, 0)::numeric(15,2) AS valoricmsoutros,
       COALESCE(c.vcred, 0)::numeric(15,2) AS vcred,
       COALESCE(c.valoricmssubstituicaotributaria, 0)::numeric(15,2) AS valoricmssubstituicaotributaria,
       COALESCE(c.somavaloricms, 0)::numeric(13,2) AS somavaloricms,
       c.indsn::varchar AS indsn,
       COALESCE(c.valortotalmercadoria, 0)::numeric(15,2) AS valortotalmercadoria,
       c.naturezamercadoria::varchar AS naturezamercadoria,
       'Item00'::varchar AS unidademedidam3,
       'M3'::varchar AS tipomedidam3,
       COALESCE(c.m3, 0)::numeric(8,5) AS m3,
       'Item01'::varchar AS unidademedidapeso,
       'PESO BRUTO'::varchar AS tipomedidapeso,
       COALESCE(c.peso, 0)::numeric(11,3) AS peso,
       'PESO AFERIDO'::varchar AS tipomedidapesoaferido,
       COALESCE(c.pesoaferido, 0)::numeric(11,3) AS pesoaferido,
       'Item01'::varchar AS unidademedidapesocubado,
       'PESO CUBADO'::varchar AS tipomedidapesocubado,
       COALESCE(c.pesocubado, 0)::numeric(11,3) AS pesocubado,
       'Item03'::varchar AS unidademedida,
       c.especiemercadoria::varchar AS especiemercadoria,
       COALESCE(c.quantidade, 0)::numeric(12,2) AS quantidade,
       em.numerorntrc::varchar AS numerorntrc,
       to_char(c.dtprevisaoentrega, 'YYYY-MM-DD')::varchar AS dtprevisaoentrega,
       ('Item' || c.lotacao)::varchar AS lotacao,
       c.veiculo::varchar AS veiculo,
       c.carreta1::varchar AS carreta1,
       c.carreta2::varchar AS carreta2,
       c.carreta3::varchar AS carreta3,
       c.cnpjcpfcodigonotafiscalentradaanulacao::varchar AS cnpjcpfcodigonotafiscalentradaanulacao,
       c.dtemissaonotafiscalentradaanulacao::date AS dtemissaonotafiscalentradaanulacao,
       c.serienotafiscalentradaanulacao::integer AS serienotafiscalentradaanulacao,
       c.numeronotafiscalentradaanulacao::integer AS numeronotafiscalentradaanulacao,
       c.valortotalmercadoriaefeitoseguro::numeric(15,2) AS valortotalmercadoriaefeitoseguro,
       ('Item' || c.responsavelseguro)::text AS responsavelseguro,
       c.nomeseguradora::text AS nomeseguradora,
       c.numeroapoliceseguradora::text AS numeroapoliceseguradora,
       c.numeroaverbacaoseguradora::text AS numeroaverbacaoseguradora,
       COALESCE(c.complementar, 0)::integer AS complementar,
       COALESCE(c.complementarimposto, 0)::integer AS complementarimposto,
       c.filialctrcorigem::integer AS filialctrcorigem,
       c.unidadectrcorigem::integer AS unidadectrcorigem,
       c.diferenciadornumeroctrcorigem::integer AS diferenciadornumeroctrcorigem,
       c.seriectrcorigem::integer AS seriectrcorigem,
       c.numeroctrcorigem::integer AS numeroctrcorigem
  FROM conhecimento c
  JOIN documentoeletronicolote l ON l.grupo = c.grupo AND l.empresa = c.empresa AND l.uf = c.ufemissorcte
   AND l.tipodocumento = c.tipodocumento AND l.numerolote = c.numerolotecte
  JOIN filial f ON f.grupo = c.grupo AND f.empresa = c.empresa AND f.codigo = c.filial
  JOIN empresa emp ON emp.grupo = c.grupo AND emp.codigo = c.empresa
  LEFT JOIN cadastro em ON em.codigo = f.cnpj
  LEFT JOIN estado est ON est.pais = f.pais AND est.sigla = f.uf
  LEFT JOIN pais pa ON pa.codigo = em.pais
  LEFT JOIN cidade_parametro cpem ON cpem.pais = em.pais AND cpem.uf = em.uf AND cpem.nome = em.cidade
  LEFT JOIN unidade_parametro up ON up.grupo = c.grupo AND up.empresa = c.empresa AND up.filial = c.filial
   AND up.unidade = c.unidade AND up.tipodocumento = c.tipodocumento
  LEFT JOIN serie s ON s.grupo = c.grupo AND s.empresa = c.empresa AND s.codigo = c.serie
  LEFT JOIN cadastro rem ON rem.codigo = c.remetente
  LEFT JOIN cidade_parametro cprem ON cprem.pais = rem.pais AND cprem.uf = rem.uf AND cprem.nome = rem.cidade
  LEFT JOIN cadastro exp ON exp.codigo = c.expedidor
  LEFT JOIN cidade_parametro cpexp ON cpexp.pais = exp.pais AND cpexp.uf = exp.uf AND cpexp.nome = exp.cidade
  LEFT JOIN cadastro rec ON rec.codigo = c.recebedor
  LEFT JOIN cidade_parametro cprec ON cprec.pais = rec.pais AND cprec.uf = rec.uf AND cprec.nome = rec.cidade
  LEFT JOIN cadastro des ON des.codigo = c.destinatario
  LEFT JOIN cidade_parametro cpdes ON cpdes.pais = des.pais AND cpdes.uf = des.uf AND cpdes.nome = des.cidade
  LEFT JOIN cadastro con ON con.codigo = c.consignatario
  LEFT JOIN cidade_parametro cpcon ON cpcon.pais = con.pais AND cpcon.uf = con.uf AND cpcon.nome = con.cidade
  LEFT JOIN cidade_parametro cpini ON cpini.pais = c.paiscoleta AND cpini.uf = c.ufcoleta AND cpini.nome = c.cidadecoleta
  LEFT JOIN cidade_parametro cpfim ON cpfim.pais = c.paisentrega AND cpfim.uf = c.ufentrega AND cpfim.nome = c.cidadeentrega
 WHERE c.grupo = p_grupo AND c.empresa = p_empresa AND c.ufemissorcte = p_uf
   AND c.tipodocumento = p_tipodocumento AND c.numerolotecte = p_numerolote
 ORDER BY c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero;
$$;

CREATE OR REPLACE FUNCTION fnc_CTe_Select_AereoProprio(p_grupo integer, p_empresa integer, p_uf varchar, p_tipodocumento integer, p_numerolote bigint)
RETURNS SETOF record LANGUAGE sql AS $$
-- The route runs from the sender's city to the recipient's
SELECT
       c.grupo::integer AS grupo,
       c.empresa::integer AS empresa,
       c.filial::integer AS filial,
       c.unidade::integer AS unidade,
       c.diferenciadornumero::integer AS diferenciadornumero,
       c.serie::integer AS serieconhecimento,
       c.numerolotecte::bigint AS numerolote,
       c.chaveacessocte::varchar AS chaveacesso,
       ('Item' || est.codigoibge)::varchar AS codigoibgeestado,
       c.numero::integer AS numero,
       COALESCE(c.naturezaoperacao, 0)::integer AS naturezaoperacao,
       c.naturezaoperacaodescricao::varchar AS naturezaoperacaodescricao,
       ('Item' || c.pagadorfrete)::varchar AS pagadorfrete,
       'Item57'::varchar AS modelo,
       s.serie::varchar AS serie,
       to_char(c.dtemissao, 'YYYY-MM-DD"T"HH24:MI:SS')::varchar AS dtemissao,
       ('Item' || up.orientacaoformulariodocumentoeletronico)::varchar AS orientacaoformulariodocumentoeletronico,
       ('Item' || CASE WHEN l.contingencia = 1 THEN 5 ELSE 1 END)::varchar AS formaemissao,
       right(c.chaveacessocte, 1)::varchar AS digitochaveacesso,
       ('Item' || COALESCE(c.ambienteemissaocte, l.ambienteemissao))::varchar AS ambienteemissaocte,
       ('Item' || CASE WHEN c.complementar = 1 THEN 1 ELSE 0 END)::varchar AS tpcte,
       'Item0'::varchar AS procemi,
       ((SELECT versaosistema FROM aboutvalsalio LIMIT 1))::varchar AS versaosistema,
       COALESCE(cpem.codigoibge, 0)::integer AS codigoibgecidadeemissor,
       em.cidade::varchar AS cidadeemissor,
       em.uf::varchar AS estadoemissor,
       'Item02'::varchar AS tipofretemodal,
       ('Item' || c.tiposervico)::varchar AS tiposervico,
       COALESCE(cprem.codigoibge, 0)::integer AS codigoibgecidadeinicio,
       rem.cidade::varchar AS cidadeinicio,
       rem.uf::varchar AS estadoinicio,
       COALESCE(cpdes.codigoibge, 0)::integer AS codigoibgecidadefim,
       des.cidade::varchar AS cidadefim,
       des.uf::varchar AS estadofim,
       ('Item' || c.clienteretiradestino)::varchar AS clienteretiradestino,
       COALESCE(c.tomadorfrete, 0)::integer AS tomadorfrete,
       COALESCE(c.tomadorservico, 0)::integer AS tomadorservico,
       con.codigo::varchar AS cnpjcpfconsignatario,
       con.inscricaoestadual::varchar AS inscricaoestadualconsignatario,
       con.razaosocial::varchar AS razaosocialconsignatario,
       con.fone::varchar AS foneconsignatario,
       con.endereco::varchar AS enderecoconsignatario,
       con.numero::varchar AS numeroenderecoconsignatario,
       con.complemento::varchar AS complementoconsignatario,
       con.bairro::varchar AS bairroconsignatario,
       COALESCE(cpcon.codigoibge, 0)::integer AS codigoibgeconsignatario,
       con.cidade::varchar AS cidadeconsignatario,
       COALESCE(con.cep, 0)::integer AS cepconsignatario,
       con.uf::varchar AS ufconsignatario,
       con.pais::varchar AS paisconsignatario,
       f.cnpj::varchar AS cnpj,
       em.inscricaoestadual::varchar AS inscricaoestadual,
       emp.nome::varchar AS nomeempresa,
       em.endereco::varchar AS endereco,
       COALESCE(em.numero, 0)::integer AS endereconumero,
       em.complemento::varchar AS complemento,
       em.bairro::varchar AS bairro,
       COALESCE(cpem.codigoibge, 0)::integer AS codigoibgecidade,
       em.cidade::varchar AS cidade,
       COALESCE(em.cep, 0)::integer AS cep,
       em.uf::varchar AS uf,
       pa.nome::varchar AS nomepais,
       em.fone::varchar AS fone,
       rem.codigo::varchar AS cnpjcpfcodigoremetente,
       rem.inscricaoestadual::varchar AS inscricaoestadualremetente,
       rem.razaosocial::varchar AS razaosocialremetente,
       rem.fone::varchar AS foneremetente,
       rem.endereco::varchar AS enderecoremetente,
       rem.numero::varchar AS numeroenderecoremetente,
       rem.bairro::varchar AS bairroremetente,
       rem.complemento::varchar AS complementoremetente,
       COALESCE(cprem.codigoibge, 0)::integer AS codigoibgeremetente,
       rem.cidade::varchar AS cidaderemetente,
       COALESCE(rem.cep, 0)::integer AS cepremetente,
       rem.uf::varchar AS ufremetente,
       rem.pais::varchar AS paisremetente,
       exp.codigo::varchar AS cnpjcpfexpedidor,
       exp.inscricaoestadual::varchar AS inscricaoestadualexpedidor,
       exp.razaosocial::varchar AS razaosocialexpedidor,
       exp.fone::varchar AS foneexpedidor,
       exp.endereco::varchar AS enderecoexpedidor,
       exp.numero::varchar AS numeroenderecoexpedidor,
       exp.bairro::varchar AS bairroexpedidor,
       exp.complemento::varchar AS complementoexpedidor,
       COALESCE(cpexp.codigoibge, 0)::integer AS codigoibgeexpedidor,
       exp.cidade::varchar AS cidadeexpedidor,
       COALESCE(exp.cep, 0)::integer AS cepexpedidor,
       exp.uf::varchar AS ufexpedidor,
       exp.pais::varchar AS paisexpedidor,
       rec.codigo::varchar AS cnpjcpfrecebedor,
       rec.inscricaoestadual::varchar AS inscricaoestadualrecebedor,
       rec.razaosocial::varchar AS razaosocialrecebedor,
       rec.fone::varchar AS fonerecebedor,
       rec.endereco::varchar AS enderecorecebedor,
       rec.numero::varchar AS numeroenderecorecebedor,
       rec.bairro::varchar AS bairrorecebedor,
       rec.complemento::varchar AS complementorecebedor,
       COALESCE(cprec.codigoibge, 0)::integer AS codigoibgerecebedor,
       rec.cidade::varchar AS cidaderecebedor,
       COALESCE(rec.cep, 0)::integer AS ceprecebedor,
       rec.uf::varchar AS ufrecebedor,
       rec.pais::varchar AS paisrecebedor,
       des.codigo::varchar AS cnpjcpfcodigodestinatario,
       des.inscricaoestadual::varchar AS inscricaoestadualdestinatario,
       des.razaosocial::varchar AS razaosocialdestinatario,
       des.fone::varchar AS fonedestinatario,
       des.inscricaosuframa::varchar AS inscricaosuframa,
       des.endereco::varchar AS enderecodestinatario,
       des.numero::varchar AS numeroenderecodestinatario,
       des.bairro::varchar AS bairrodestinatario,
       COALESCE(cpdes.codigoibge, 0)::integer AS codigoibgedestinatario,
       des.cidade::varchar AS cidadedestinatario,
       COALESCE(des.cep, 0)::integer AS cepdestinatario,
       des.uf::varchar AS ufdestinatario,
       des.pais::varchar AS paisdestinatario,
       COALESCE(c.valortotalprestacao, 0)::numeric(15,2) AS valortotalprestacao,
       COALESCE(c.valorareceber, 0)::numeric(15,2) AS valorareceber,
       COALESCE(c.tipoicms, 0)::integer AS tipoicms,
       COALESCE(c.icmsdiferido, 0)::integer AS icmsdiferido,
       c.observacaoicms::varchar AS observacaoicms,
       COALESCE(c.percaliquotaicms, 0)::numeric(6,2) AS percaliquotaicms,
       COALESCE(c.percaliquotaicmssubstituicaotributaria, 0)::numeric(6,2) AS percaliquotaicmssubstituicaotributaria,
       COALESCE(c.percbasecalculoicms, 0)::numeric(5,2) AS percbasecalculoicms,
       COALESCE(c.valorbasecalculoicms, 0)::numeric(15,2) AS valorbasecalculoicms,
       COALESCE(c.valorbasecalculoicmssubstituicaotributaria, 0)::numeric(15,2) AS valorbasecalculoicmssubstituicaotributaria,
       COALESCE(c.valoricms, 0)::numeric(15,2) AS valoricms,
       COALESCE(c.valoricmsisento, 0)::numeric(15,2) AS valoricmsisento,
       COALESCE(c.valoricmsoutros, 0)::numeric(15,2) AS valoricmsoutros,
       COALESCE(c.vcred, 0)::numeric(15,2) AS vcred,
       COALESCE(c.valoricmssubstituicaotributaria, 0)::numeric(15,2) AS valoricmssubstituicaotributaria,
       COALESCE(c.valortotalmercadoria, 0)::numeric(15,2) AS valortotalmercadoria,
       c.naturezamercadoria::varchar AS naturezamercadoria,
       'Item03'::varchar AS unidademedida,
       c.especiemercadoria::varchar AS especiemercadoria,
       COALESCE(c.quantidade, 0)::numeric(12,2) AS quantidade,
       to_char(c.dtprevisaoentrega, 'YYYY-MM-DD')::varchar AS dtprevisaoentrega,
       c.lojaagenteemissor::varchar AS lojaagenteemissor,
       c.codigoiata::varchar AS codigoiata,
       COALESCE(c.complementar, 0)::integer AS complementar,
       COALESCE(c.complementarimposto, 0)::integer AS complementarimposto,
       c.filialctrcorigem::integer AS filialconhecimentoaereoproprioorigem,
       c.unidadectrcorigem::integer AS unidadeconhecimentoaereoproprioorigem,
       c.diferenciadornumeroctrcorigem::integer AS diferenciadornumeroconhecimentoaereoproprioorigem,
       c.seriectrcorigem::integer AS serieconhecimentoaereoproprioorigem,
       c.numeroctrcorigem::integer AS numeroconhecimentoaereoproprioorigem
  FROM conhecimentoaereoproprio c
  JOIN documentoeletronicolote l ON l.grupo = c.grupo AND l.empresa = c.empresa AND l.uf = c.ufemissorcte
   AND l.tipodocumento = c.tipodocumento AND l.numerolote = c.numerolotecte
  JOIN filial f ON f.grupo = c.grupo AND f.empresa = c.empresa AND f.codigo = c.filial
  JOIN empresa emp ON emp.grupo = c.grupo AND emp.codigo = c.empresa
  LEFT JOIN cadastro em ON em.codigo = f.cnpj
  LEFT JOIN estado est ON est.pais = f.pais AND est.sigla = f.uf
  LEFT JOIN pais pa ON pa.codigo = em.pais
  LEFT JOIN cidade_parametro cpem ON cpem.pais = em.pais AND cpem.uf = em.uf AND cpem.nome = em.cidade
  LEFT JOIN unidade_parametro up ON up.grupo = c.grupo AND up.empresa = c.empresa AND up.filial = c.filial
   AND up.unidade = c.unidade AND up.tipodocumento = c.tipodocumento
  LEFT JOIN serie s ON s.grupo = c.grupo AND s.empresa = c.empresa AND s.codigo = c.serie
  LEFT JOIN cadastro rem ON rem.codigo = c.remetente
  LEFT JOIN cidade_parametro cprem ON cprem.pais = rem.pais AND cprem.uf = rem.uf AND cprem.nome = rem.cidade
  LEFT JOIN cadastro exp ON exp.codigo = c.expedidor
  LEFT JOIN cidade_parametro cpexp ON cpexp.pais = exp.pais AND cpexp.uf = exp.uf AND cpexp.nome = exp.cidade
  LEFT JOIN cadastro rec ON rec.codigo = c.recebedor
  LEFT JOIN cidade_parametro cprec ON cprec.pais = rec.pais AND cprec.uf = rec.uf AND cprec.nome = rec.cidade
  LEFT JOIN cadastro des ON des.codigo = c.destinatario
  LEFT JOIN cidade_parametro cpdes ON cpdes.pais = des.pais AND cpdes.uf = des.uf AND cpdes.nome = des.cidade
  LEFT JOIN cadastro con ON con.codigo = c.consignatario
  LEFT JOIN cidade_parametro cpcon ON cpcon.pais = con.pais AND cpcon.uf = con.uf AND cpcon.nome = con.cidade
 WHERE c.grupo = p_grupo AND c.empresa = p_empresa AND c.ufemissorcte = p_uf
   AND c.tipodocumento = p_tipodocumento AND c.numerolotecte = p_numerolote
 ORDER BY c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero;
$$;

CREATE OR REPLACE FUNCTION fnc_CTe_Select_AereoProprio_Exporta_XML(p_grupo integer, p_empresa integer, p_uf varchar, p_tipodocumento integer, p_numerolote bigint)
RETURNS SETOF record LANGUAGE sql AS $$
-- the export variant returns the rows of fnc_CTe_Select_AereoProprio
SELECT * FROM fnc_CTe_Select_AereoProprio(p_grupo, p_empresa, p_uf, p_tipodocumento, p_numerolote) AS (
  grupo integer, empresa integer, filial integer, unidade integer, diferenciadornumero integer,
  serieconhecimento integer, numerolote bigint, chaveacesso varchar, codigoibgeestado varchar,
  numero integer, naturezaoperacao integer, naturezaoperacaodescricao varchar, pagadorfrete varchar,
  modelo varchar, serie varchar, dtemissao varchar, orientacaoformulariodocumentoeletronico varchar,
  formaemissao varchar, digitochaveacesso varchar, ambienteemissaocte varchar, tpcte varchar,
  procemi varchar, versaosistema varchar, codigoibgecidadeemissor integer, cidadeemissor varchar,
  estadoemissor varchar, tipofretemodal varchar, tiposervico varchar, codigoibgecidadeinicio integer,
  cidadeinicio varchar, estadoinicio varchar, codigoibgecidadefim integer, cidadefim varchar,
  estadofim varchar, clienteretiradestino varchar, tomadorfrete integer, tomadorservico integer,
  cnpjcpfconsignatario varchar, inscricaoestadualconsignatario varchar, razaosocialconsignatario varchar,
  foneconsignatario varchar, enderecoconsignatario varchar, numeroenderecoconsignatario varchar,
  complementoconsignatario varchar, bairroconsignatario varchar, codigoibgeconsignatario integer,
  cidadeconsignatario varchar, cepconsignatario integer, ufconsignatario varchar, paisconsignatario varchar,
  cnpj varchar, inscricaoestadual varchar, nomeempresa varchar, endereco varchar, endereconumero integer,
  complemento varchar, bairro varchar, codigoibgecidade integer, cidade varchar, cep integer, uf varchar,
  nomepais varchar, fone varchar, cnpjcpfcodigoremetente varchar, inscricaoestadualremetente varchar,
  razaosocialremetente varchar, foneremetente varchar, enderecoremetente varchar,
  numeroenderecoremetente varchar, bairroremetente varchar, complementoremetente varchar,
  codigoibgeremetente integer, cidaderemetente varchar, cepremetente integer, ufremetente varchar,
  paisremetente varchar, cnpjcpfexpedidor varchar, inscricaoestadualexpedidor varchar,
  razaosocialexpedidor varchar, foneexpedidor varchar, enderecoexpedidor varchar,
  numeroenderecoexpedidor varchar, bairroexpedidor varchar, complementoexpedidor varchar,
  codigoibgeexpedidor integer, cidadeexpedidor varchar, cepexpedidor integer, ufexpedidor varchar,
  paisexpedidor varchar, cnpjcpfrecebedor varchar, inscricaoestadualrecebedor varchar,
  razaosocialrecebedor varchar, fonerecebedor varchar, enderecorecebedor varchar,
  numeroenderecorecebedor varchar, bairrorecebedor varchar, complementorecebedor varchar,
  codigoibgerecebedor integer, cidaderecebedor varchar, ceprecebedor integer, ufrecebedor varchar,
  paisrecebedor varchar, cnpjcpfcodigodestinatario varchar, inscricaoestadualdestinatario varchar,
  razaosocialdestinatario varchar, fonedestinatario varchar, inscricaosuframa varchar,
  enderecodestinatario varchar, numeroenderecodestinatario varchar, bairrodestinatario varchar,
  codigoibgedestinatario integer, cidadedestinatario varchar, cepdestinatario integer,
  ufdestinatario varchar, paisdestinatario varchar, valortotalprestacao numeric(15,2),
  valorareceber numeric(15,2), tipoicms integer, icmsdiferido integer, observacaoicms varchar,
  percaliquotaicms numeric(6,2), percaliquotaicmssubstituicaotributaria numeric(6,2),
  percbasecalculoicms numeric(5,2), valorbasecalculoicms numeric(15,2),
  valorbasecalculoicmssubstituicaotributaria numeric(15,2), valoricms numeric(15,2),
  valoricmsisento numeric(15,2), valoricmsoutros numeric(15,2), vcred numeric(15,2),
  valoricmssubstituicaotributaria numeric(15,2), valortotalmercadoria numeric(15,2),
  naturezamercadoria varchar, unidademedida varchar, especiemercadoria varchar, quantidade numeric(12,2),
  dtprevisaoentrega varchar, lojaagenteemissor varchar, codigoiata varchar, complementar integer,
  complementarimposto integer, filialconhecimentoaereoproprioorigem integer,
  unidadeconhecimentoaereoproprioorigem integer, diferenciadornumeroconhecimentoaereoproprioorigem integer,
  serieconhecimentoaereoproprioorigem integer, numeroconhecimentoaereoproprioorigem integer);
$$;

CREATE OR REPLACE FUNCTION fnc_NFe_select(p_grupo integer, p_empresa integer, p_uf varchar, p_tipodocumento integer, p_numerolote bigint, p_exportaxml boolean)
RETURNS SETOF record LANGUAGE sql AS $$
-- p_exportaxml does not change which documents of the batch are returned
SELECT
       n.grupo::integer AS grupo,
       n.empresa::integer AS empresa,
       n.filial::integer AS filial,
       n.unidade::integer AS unidade,
       n.diferenciadornumero::integer AS diferenciadornumero,
       n.numerolotenfe::bigint AS numerolote,
       n.serie::integer AS serie,
       ('Item' || est.codigoibge)::varchar AS codigoibgeestado,
       n.chaveacessonfe::varchar AS chaveacesso,
       COALESCE(n.naturezaoperacao, 0)::integer AS cfopnf,
       n.naturezaoperacaodescricao::varchar AS naturezaoperacaodescricao,
       ('Item' || n.formapagamento)::varchar AS formapagamento,
       'Item55'::varchar AS modelo,
       s.serie::varchar AS serienotafiscal,
       n.numero::integer AS numero,
       to_char(n.dtemissao, 'YYYY-MM-DD')::varchar AS dtemissao,
       COALESCE(to_char(n.dtsaida, 'YYYY-MM-DD'), '')::varchar AS dtsaida,
       to_char(n.dtsaida, 'HH24:MI:SS')::varchar AS hsaida,
       'Item1'::varchar AS naturezaoperacao,
       COALESCE(cpem.codigoibge, 0)::integer AS codigoibgecidadeemissor,
       n.chaveacessonfeestorno::varchar(44) AS chaveacessonfeestorno,
       ('Item' || up.orientacaoformulariodocumentoeletronico)::varchar AS orientacaoformulariodocumentoeletronico,
       ('Item' || CASE WHEN l.contingencia = 1 THEN 5 ELSE 1 END)::varchar AS contingencianfe,
       right(n.chaveacessonfe, 1)::varchar AS digitochaveacesso,
       ('Item' || l.ambienteemissao)::varchar AS ambienteemissaonfe,
       ('Item' || n.finalidadeemissaonfe)::varchar AS finalidadeemissaonfe,
       'Item0'::varchar AS processoemissao,
       ((SELECT versaosistema FROM aboutvalsalio LIMIT 1))::varchar AS versaosistema,
       n.cnpjcpfcodigoemissor::varchar AS cnpj,
       em.razaosocial::varchar AS nomeempresa,
       em.inscricaoestadual::varchar AS inscricaoestadual,
       em.inscricaomunicipal::varchar AS inscricaomunicipal,
       ('Item' || CASE WHEN em.optantesimples = 1 THEN 1 ELSE 3 END)::varchar AS regimetributario,
       em.atividadeeconomica::integer AS atividadeeconomica,
       em.endereco::varchar AS endereco,
       COALESCE(em.numero, 0)::integer AS endereconumero,
       em.complemento::varchar AS complemento,
       em.bairro::varchar AS bairro,
       COALESCE(cpem.codigoibge, 0)::integer AS codigoibgecidade,
       em.cidade::varchar AS cidade,
       em.uf::varchar AS uf,
       COALESCE(em.cep, 0)::integer AS cep,
       pa.nome::varchar AS nomepais,
       em.fone::varchar AS fone,
       des.codigo::varchar AS cnpjcpfdestinatario,
       des.razaosocial::varchar AS razaosocialdestinatario,
       des.nomefantasia::varchar AS nomefantasiadestinatario,
       des.inscricaoestadual::varchar AS inscricaoestadualdestinatario,
       des.inscricaosuframa::varchar AS inscricaosuframadestinatario,
       des.endereco::varchar AS enderecodestinatario,
       des.numero::varchar AS numerodestinatario,
       des.complemento::varchar AS complementodestinatario,
       des.bairro::varchar AS bairrodestinatario,
       cpdes.codigoibge::integer AS codigoibgedestinatario,
       des.cidade::varchar AS cidadedestinatario,
       des.uf::varchar AS ufdestinatario,
       des.cep::integer AS cepdestinatario,
       pades.nome::varchar AS paisdestinatario,
       des.pais::varchar AS codigopaisdestinatario,
       des.fone::varchar AS fonedestinatario,
       COALESCE(n.valorbaseicms, 0)::numeric(15,2) AS valorbaseicms,
       COALESCE(n.valoricms, 0)::numeric(15,2) AS valoricms,
       COALESCE(n.valorbasesubstituicaotributaria, 0)::numeric(15,2) AS valorbasesubstituicaotributaria,
       COALESCE(n.valorsubstituicaotributaria, 0)::numeric(15,2) AS valorsubstituicaotributaria,
       COALESCE(n.valortotalprodutosservicos, 0)::numeric(15,2) AS valortotalprodutosservicos,
       COALESCE(n.valorfrete, 0)::numeric(15,2) AS valorfrete,
       COALESCE(n.valorseguro, 0)::numeric(15,2) AS valorseguro,
       COALESCE(n.valordesconto, 0)::numeric(15,2) AS valordesconto,
       n.valorimpostoimportacao::numeric(15,2) AS valorimpostoimportacao,
       COALESCE(n.valoripi, 0)::numeric(15,2) AS valoripi,
       COALESCE(n.valorpis, 0)::numeric(15,2) AS valorpis,
       COALESCE(n.valorcofins, 0)::numeric(15,2) AS valorcofins,
       COALESCE(n.valoroutrasdespesasacessorias, 0)::numeric(15,2) AS valoroutrasdespesasacessorias,
       COALESCE(n.valortotalnotafiscal, 0)::numeric(15,2) AS valortotalnotafiscal,
       COALESCE(n.valoraproximadotributos, 0)::numeric(15,2) AS valoraproximadotributos,
       COALESCE(n.valorpisretido, 0)::numeric(15,2) AS valorpisretido,
       COALESCE(n.valorcofinsretido, 0)::numeric(15,2) AS valorcofinsretido,
       COALESCE(n.valorcsllretido, 0)::numeric(15,2) AS valorcsllretido,
       COALESCE(n.valorbaseirrf, 0)::numeric(15,2) AS valorbaseirrf,
       COALESCE(n.valorirrfretido, 0)::numeric(15,2) AS valorirrfretido,
       COALESCE(n.valorbaseinss, 0)::numeric(15,2) AS valorbaseinss,
       COALESCE(n.valorinss, 0)::numeric(15,2) AS valorinss,
       ('Item' || n.modalidadefrete)::varchar AS modalidadefrete,
       tr.codigo::varchar AS cnpjcpftransportadora,
       tr.razaosocial::varchar AS razaosocialtransportadora,
       tr.inscricaoestadual::varchar AS inscricaoestadualtransportadora,
       (tr.endereco || ', ' || tr.numero)::varchar AS endereconumerotransportadora,
       tr.cidade::varchar AS cidadetransportadora,
       tr.uf::varchar AS uftransportadora,
       n.valorservicoicms::numeric(13,2) AS valorservicoicms,
       n.valorbaseretencaoicms::numeric(13,2) AS valorbaseretencaoicms,
       n.percaliquotaretencaoicms::numeric(3,2) AS percaliquotaretencaoicms,
       n.valoricmsretido::numeric(13,2) AS valoricmsretido,
       ('Item' || n.naturezaoperacaoretencao)::varchar AS naturezaoperacaoretencao,
       n.codigoibgeretencao::integer AS codigoibgeretencao,
       n.placaveiculo::varchar AS placaveiculo,
       n.ufemplacamentoveiculo::varchar AS ufemplacamentoveiculo,
       n.placareboque1::varchar AS placareboque1,
       n.ufemplacamentoreboque1::varchar AS ufemplacamentoreboque1,
       n.placareboque2::varchar AS placareboque2,
       n.ufemplacamentoreboque2::varchar AS ufemplacamentoreboque2,
       n.placareboque3::varchar AS placareboque3,
       n.ufemplacamentoreboque3::varchar AS ufemplacamentoreboque3,
       n.quantidadetotalvolumes::integer AS quantidadetotalvolumes,
       n.especiemercadoria::varchar AS especiemercadoria,
       n.marcamercadoria::varchar AS marcamercadoria,
       n.numeromercadoria::varchar AS numeromercadoria,
       n.pesoliquido::numeric(13,3) AS pesoliquido,
       n.pesobruto::numeric(13,3) AS pesobruto,
       n.numerolacre::varchar AS numerolacre,
       n.informacaoadicionalfisco::varchar AS informacaoadicionalfisco
  FROM notafiscalsaida n
  JOIN documentoeletronicolote l ON l.grupo = n.grupo AND l.empresa = n.empresa AND l.uf = n.ufemissornfe
   AND l.tipodocumento = n.tipodocumento AND l.numerolote = n.numerolotenfe
  LEFT JOIN cadastro em ON em.codigo = n.cnpjcpfcodigoemissor
  LEFT JOIN estado est ON est.pais = em.pais AND est.sigla = em.uf
  LEFT JOIN pais pa ON pa.codigo = em.pais
  LEFT JOIN cidade_parametro cpem ON cpem.pais = em.pais AND cpem.uf = em.uf AND cpem.nome = em.cidade
  LEFT JOIN unidade_parametro up ON up.grupo = n.grupo AND up.empresa = n.empresa AND up.filial = n.filial
   AND up.unidade = n.unidade AND up.tipodocumento = n.tipodocumento
  LEFT JOIN serie s ON s.grupo = n.grupo AND s.empresa = n.empresa AND s.codigo = n.serie
  LEFT JOIN cadastro des ON des.codigo = n.cnpjcpfcodigo
  LEFT JOIN pais pades ON pades.codigo = des.pais
  LEFT JOIN cidade_parametro cpdes ON cpdes.pais = des.pais AND cpdes.uf = des.uf AND cpdes.nome = des.cidade
  LEFT JOIN cadastro tr ON tr.codigo = n.cnpjcpfcodigotransportadora
 WHERE n.grupo = p_grupo AND n.empresa = p_empresa AND n.ufemissornfe = p_uf
   AND n.tipodocumento = p_tipodocumento AND n.numerolotenfe = p_numerolote
 ORDER BY n.filial, n.unidade, n.diferenciadornumero, n.serie, n.numero;
$$;

CREATE OR REPLACE FUNCTION fnc_NFe_select_item(p_chaveacesso varchar, p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_cnpjcpfcodigoemissor varchar, p_diferenciadornumero integer, p_serie integer, p_numero integer)
RETURNS SETOF record LANGUAGE sql AS $$
SELECT
       (p_chaveacesso)::varchar AS chaveacesso,
       i.sequencia::integer AS sequencia,
       i.complementodescricaoproduto::varchar AS complementodescricaoproduto,
       i.produto::varchar AS produto,
       i.codigobarras::varchar AS codigobarras,
       i.descricao::varchar AS descricao,
       i.ncm::varchar AS ncm,
       i.codigoanp::varchar AS codigoanp,
       i.ufconsumo::varchar AS ufconsumo,
       i.excecaoipi::varchar AS excecaoipi,
       ('Item' || i.naturezaoperacao)::varchar AS naturezaoperacao,
       i.abreviacao::varchar AS abreviacao,
       COALESCE(i.quantidade, 0)::numeric(13,3) AS quantidade,
       COALESCE(i.valorunitario, 0)::numeric(18,6) AS valorunitario,
       COALESCE(i.valortotal, 0)::numeric(15,2) AS valortotal,
       COALESCE(i.valoraproximadotributos, 0)::numeric(15,2) AS valoraproximadotributos,
       COALESCE(i.valordesconto, 0)::numeric(15,2) AS valordesconto,
       i.pedidocliente::varchar AS pedidocliente,
       i.origemsituacaotributaria::varchar AS origemsituacaotributaria,
       i.situacaotributariaicms::varchar AS situacaotributariaicms,
       i.modalidadedeterminacaobasecalculoicms::varchar AS modalidadedeterminacaobasecalculoicms,
       COALESCE(i.valorbaseicms, 0)::numeric(15,2) AS valorbaseicms,
       COALESCE(i.percaliquotaicms, 0)::numeric(5,2) AS percaliquotaicms,
       COALESCE(i.valoricms, 0)::numeric(15,2) AS valoricms,
       i.modalidadedeterminacaobasecalculosubstituicaotributariaicms::varchar AS modalidadedeterminacaobasecalculosubstituicaotributariaicms,
       COALESCE(i.percaliquotareducaobaseicms, 0)::numeric(8,4) AS percaliquotareducaobaseicms,
       COALESCE(i.percaliquotareducaobasesubstituicaotributariaicms, 0)::numeric(8,4) AS percaliquotareducaobasesubstituicaotributariaicms,
       COALESCE(i.valorbasesubstituicaotributariaicms, 0)::numeric(15,2) AS valorbasesubstituicaotributariaicms,
       COALESCE(i.percaliquotasubstituicaotributariaicms, 0)::numeric(5,2) AS percaliquotasubstituicaotributariaicms,
       COALESCE(i.valorsubstituicaotributariaicms, 0)::numeric(15,2) AS valorsubstituicaotributariaicms,
       i.classeenquadramentoipi::varchar AS classeenquadramentoipi,
       i.codigoenquadramentoipi::varchar AS codigoenquadramentoipi,
       i.situacaotributariaipi::varchar AS situacaotributariaipi,
       COALESCE(i.valorbaseipi, 0)::numeric(15,2) AS valorbaseipi,
       COALESCE(i.percaliquotaipi, 0)::numeric(5,2) AS percaliquotaipi,
       COALESCE(i.valoripi, 0)::numeric(15,2) AS valoripi,
       i.quantidadetotalunidadetributacao::numeric(12,4) AS quantidadetotalunidadetributacao,
       i.valorunidadetributavel::numeric(11,4) AS valorunidadetributavel,
       i.situacaotributariapis::varchar AS situacaotributariapis,
       i.valorbasepis::numeric(15,2) AS valorbasepis,
       i.percaliquotapis::numeric(5,2) AS percaliquotapis,
       i.valorpis::numeric(15,2) AS valorpis,
       i.quantidadevendidapis::numeric(12,4) AS quantidadevendidapis,
       i.valoraliquotapis::numeric(11,4) AS valoraliquotapis,
       COALESCE(i.valorbasesubstituicaotributariapis, 0)::numeric(15,2) AS valorbasesubstituicaotributariapis,
       COALESCE(i.percaliquotapissubstituicaotributaria, 0)::numeric(5,2) AS percaliquotapissubstituicaotributaria,
       COALESCE(i.quantidadevendidapissubstituicaotributaria, 0)::numeric(12,4) AS quantidadevendidapissubstituicaotributaria,
       COALESCE(i.valoraliquotapissubstituicaotributaria, 0)::numeric(11,4) AS valoraliquotapissubstituicaotributaria,
       COALESCE(i.valorpissubstituicaotributaria, 0)::numeric(15,2) AS valorpissubstituicaotributaria,
       i.situacaotributariacofins::varchar AS situacaotributariacofins,
       COALESCE(i.valorbasecofins, 0)::numeric(15,2) AS valorbasecofins,
       COALESCE(i.percaliquotacofins, 0)::numeric(5,2) AS percaliquotacofins,
       COALESCE(i.valorcofins, 0)::numeric(15,2) AS valorcofins,
       i.quantidadevendidacofins::numeric(12,4) AS quantidadevendidacofins,
       COALESCE(i.valoraliquotacofins, 0)::numeric(11,4) AS valoraliquotacofins,
       COALESCE(i.valorbasesubstituicaotributariacofins, 0)::numeric(15,2) AS valorbasesubstituicaotributariacofins,
       COALESCE(i.percaliquotacofinssubstituicaotributaria, 0)::numeric(5,2) AS percaliquotacofinssubstituicaotributaria,
       COALESCE(i.quantidadevendidacofinssubstituicaotributaria, 0)::numeric(12,4) AS quantidadevendidacofinssubstituicaotributaria,
       COALESCE(i.valoraliquotacofinssubstituicaotributaria, 0)::numeric(11,4) AS valoraliquotacofinssubstituicaotributaria,
       COALESCE(i.valorcofinssubstituicaotributaria, 0)::numeric(15,2) AS valorcofinssubstituicaotributaria,
       COALESCE(i.valorbaseiss, 0)::numeric(15,2) AS valorbaseiss,
       COALESCE(i.percaliquotaiss, 0)::numeric(5,2) AS percaliquotaiss,
       COALESCE(i.valoriss, 0)::numeric(15,2) AS valoriss,
       i.codigoibgeiss::integer AS codigoibgeiss,
       i.codigolistaservico::integer AS codigolistaservico,
       COALESCE(i.valorbaseimpostoexterior, 0)::numeric(15,2) AS valorbaseimpostoexterior,
       COALESCE(i.valordespesasaduaneiras, 0)::numeric(15,2) AS valordespesasaduaneiras,
       COALESCE(i.valorimpostoexterior, 0)::numeric(15,2) AS valorimpostoexterior,
       COALESCE(i.valoriof, 0)::numeric(15,2) AS valoriof,
       COALESCE(i.valorfrete, 0)::numeric(15,2) AS valorfrete,
       COALESCE(i.valorseguro, 0)::numeric(15,2) AS valorseguro,
       COALESCE(i.valoroutrasdespesasacessorias, 0)::numeric(15,2) AS valoroutrasdespesasacessorias
  FROM notafiscalsaida_item i
 WHERE i.grupo = p_grupo AND i.empresa = p_empresa AND i.filial = p_filial AND i.unidade = p_unidade
   AND i.cnpjcpfcodigoemissor = p_cnpjcpfcodigoemissor AND i.diferenciadornumero = p_diferenciadornumero
   AND i.serie = p_serie AND i.numero = p_numero
 ORDER BY i.sequencia;
$$;

CREATE OR REPLACE FUNCTION fnc_CTe_Cancela(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
  p_diferenciadornumero integer, p_serie integer, p_numero integer)
RETURNS SETOF record LANGUAGE sql AS $$
SELECT c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero,
       COALESCE(c.numerolotecte, 0), c.tipodocumento, c.ufemissorcte,
       COALESCE(c.ambienteemissaocte, up.emitirdocumentoeletronico)::varchar,
       COALESCE(up.emitirdocumentoeletronico, 0), c.chaveacessocte, COALESCE(c.numeroprotocolocte, 0)
  FROM conhecimento c
  LEFT JOIN unidade_parametro up ON up.grupo = c.grupo AND up.empresa = c.empresa AND up.filial = c.filial
   AND up.unidade = c.unidade AND up.tipodocumento = c.tipodocumento
 WHERE c.grupo = p_grupo AND c.empresa = p_empresa AND c.filial = p_filial AND c.unidade = p_unidade
   AND c.diferenciadornumero = p_diferenciadornumero AND c.serie = p_serie AND c.numero = p_numero;
$$;

CREATE OR REPLACE FUNCTION fnc_CTe_Inutiliza(p_grupo integer, p_empresa integer, p_filial integer,
  p_unidade integer, p_diferenciadornumero integer, p_serie integer, p_numeroinicial integer, p_numerofinal integer)
RETURNS SETOF record LANGUAGE sql AS $$
SELECT c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero,
       COALESCE(c.numerolotecte, 0), c.tipodocumento, c.ufemissorcte,
       COALESCE(c.ambienteemissaocte, up.emitirdocumentoeletronico)::varchar,
       COALESCE(up.emitirdocumentoeletronico, 0), c.chaveacessocte, COALESCE(c.numeroprotocolocte, 0)
  FROM conhecimento c
  LEFT JOIN unidade_parametro up ON up.grupo = c.grupo AND up.empresa = c.empresa AND up.filial = c.filial
   AND up.unidade = c.unidade AND up.tipodocumento = c.tipodocumento
 WHERE c.grupo = p_grupo AND c.empresa = p_empresa AND c.filial = p_filial AND c.unidade = p_unidade
   AND c.diferenciadornumero = p_diferenciadornumero AND c.serie = p_serie
   AND c.numero BETWEEN p_numeroinicial AND p_numerofinal
 ORDER BY c.numero;
$$;

CREATE OR REPLACE FUNCTION fnc_CTe_envia_email(p_grupo integer, p_empresa integer, p_uf varchar,
  p_tipodocumento integer, p_numerolote bigint)
RETURNS SETOF record LANGUAGE sql AS $$
SELECT c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero, c.usuario,
       c.dacteimpressa, c.chaveacessocte, rem.razaosocial, rem.email, des.razaosocial, des.email, con.razaosocial,
       con.email, pag.razaosocial, pag.email
  FROM conhecimento c
  LEFT JOIN cadastro rem ON rem.codigo = c.remetente
  LEFT JOIN cadastro des ON des.codigo = c.destinatario
  LEFT JOIN cadastro con ON con.codigo = c.consignatario
  LEFT JOIN cadastro pag ON pag.codigo = c.cnpjcpfcodigopagadorfrete
 WHERE c.grupo = p_grupo AND c.empresa = p_empresa AND c.ufemissorcte = p_uf AND c.tipodocumento = p_tipodocumento
   AND c.numerolotecte = p_numerolote
 ORDER BY c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero;
$$;

CREATE OR REPLACE FUNCTION fnc_cancelar_documentos(p_tipodocumento integer, p_grupo integer, p_empresa integer,
  p_filial integer, p_unidade integer, p_diferenciadornumero integer, p_serie integer, p_numero integer,
  p_cnpjcpfcodigoemissor text, p_dtemissao date, p_usuario integer, p_justificativa text)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  IF p_tipodocumento = 12 THEN
    UPDATE notafiscalsaida SET dtcancelamento = localtimestamp(0)
     WHERE grupo = p_grupo AND empresa = p_empresa AND filial = p_filial AND unidade = p_unidade
       AND cnpjcpfcodigoemissor = p_cnpjcpfcodigoemissor AND diferenciadornumero = p_diferenciadornumero
       AND serie = p_serie AND numero = p_numero;
  ELSIF p_tipodocumento = 97 THEN
    UPDATE conhecimentoaereoproprio SET dtcancelamento = localtimestamp(0)
     WHERE grupo = p_grupo AND empresa = p_empresa AND filial = p_filial AND unidade = p_unidade
       AND diferenciadornumero = p_diferenciadornumero AND serie = p_serie AND numero = p_numero;
  ELSE
    UPDATE conhecimento SET dtcancelamento = localtimestamp(0)
     WHERE grupo = p_grupo AND empresa = p_empresa AND filial = p_filial AND unidade = p_unidade
       AND diferenciadornumero = p_diferenciadornumero AND serie = p_serie AND numero = p_numero;
  END IF;
END
$$;

CREATE OR REPLACE FUNCTION fnc_integridadecancelardeletaralterar(p_tipodocumento integer, p_grupo integer,
  p_empresa integer, p_filial integer, p_unidade integer, p_diferenciadornumero integer, p_serie integer,
  p_numero integer, p_cnpjcpf text, p_dtemissao date, p_acao integer, p_usuario integer, p_documento text)
RETURNS text LANGUAGE plpgsql AS $$
-- An empty text allows the action; otherwise the text says why the document cannot be changed
DECLARE
  v_encontrado boolean;
  v_dtcancelamento timestamp;
BEGIN
  IF p_tipodocumento = 12 THEN
    SELECT true, dtcancelamento INTO v_encontrado, v_dtcancelamento FROM notafiscalsaida
     WHERE grupo = p_grupo AND empresa = p_empresa AND filial = p_filial AND unidade = p_unidade
       AND cnpjcpfcodigoemissor = p_cnpjcpf AND diferenciadornumero = p_diferenciadornumero
       AND serie = p_serie AND numero = p_numero;
  ELSIF p_tipodocumento = 97 THEN
    SELECT true, dtcancelamento INTO v_encontrado, v_dtcancelamento FROM conhecimentoaereoproprio
     WHERE grupo = p_grupo AND empresa = p_empresa AND filial = p_filial AND unidade = p_unidade
       AND diferenciadornumero = p_diferenciadornumero AND serie = p_serie AND numero = p_numero;
  ELSE
    SELECT true, dtcancelamento INTO v_encontrado, v_dtcancelamento FROM conhecimento
     WHERE grupo = p_grupo AND empresa = p_empresa AND filial = p_filial AND unidade = p_unidade
       AND diferenciadornumero = p_diferenciadornumero AND serie = p_serie AND numero = p_numero;
  END IF;
  IF v_encontrado IS NULL THEN
    RETURN format('%s %s não encontrado', p_documento, p_numero);
  ELSIF v_dtcancelamento IS NOT NULL THEN
    RETURN format('%s %s já está cancelado', p_documento, p_numero);
  END IF;
  RETURN '';
END
$$;

CREATE OR REPLACE FUNCTION fnc_notafiscalclientexml_importarxml_nota(p_grupo integer, p_empresa integer,
  p_filial integer, p_unidade integer, p_sequencia bigint, p_tipoinclusao integer, p_chaveacessonfe varchar,
  p_8 boolean, p_9 boolean, p_10 boolean, p_origem text)
RETURNS text LANGUAGE sql AS $$
-- Importing marks the customer's XML as imported (situacaoxml 1) and returns an empty message
UPDATE notafiscalclientexml SET situacaoxml = 1
 WHERE grupo = p_grupo AND empresa = p_empresa AND filial = p_filial AND unidade = p_unidade
   AND sequencia = p_sequencia AND chaveacessonfe = p_chaveacessonfe;
SELECT ''::text;
$$;

CREATE OR REPLACE FUNCTION fnc_nfe_select_item_exterior(p_grupo integer, p_empresa integer, p_filial integer,
  p_unidade integer, p_cnpjcpfcodigoemissor varchar, p_diferenciadornumero integer, p_serie integer,
  p_numero integer, p_sequenciaitem integer)
RETURNS TABLE (sequenciaexterior integer, numerodocumento varchar, dtdocumento date,
  paisdesembaracoaduaneiro varchar, ufdesembaracoaduaneiro varchar, cidadedesembaracoaduaneiro varchar,
  dtdesembaracoaduaneiro date, codigoexportador varchar)
LANGUAGE sql AS $$
SELECT e.sequenciaexterior, e.numerodocumento, e.dtdocumento, e.paisdesembaracoaduaneiro, e.ufdesembaracoaduaneiro,
       e.cidadedesembaracoaduaneiro, e.dtdesembaracoaduaneiro, e.codigoexportador
  FROM notafiscalsaida_item_exterior e
 WHERE e.grupo = p_grupo AND e.empresa = p_empresa AND e.filial = p_filial AND e.unidade = p_unidade
   AND e.cnpjcpfcodigoemissor = p_cnpjcpfcodigoemissor AND e.diferenciadornumero = p_diferenciadornumero
   AND e.serie = p_serie AND e.numero = p_numero AND e.sequencia = p_sequenciaitem
 ORDER BY e.sequenciaexterior;
$$;

CREATE OR REPLACE FUNCTION fnc_nfe_select_item_exterior_adicao(p_grupo integer, p_empresa integer,
  p_filial integer, p_unidade integer, p_cnpjcpfcodigoemissor varchar, p_diferenciadornumero integer,
  p_serie integer, p_numero integer, p_sequenciaitem integer, p_sequenciaexterior integer)
RETURNS TABLE (numeroadicao integer, sequenciaadicao integer, codigofabricanteestrangeiro varchar,
  valordescontoitemdi numeric)
LANGUAGE sql AS $$
SELECT a.numeroadicao, a.sequenciaadicao, a.codigofabricanteestrangeiro, a.valordescontoitemdi
  FROM notafiscalsaida_item_exterior_adicao a
 WHERE a.grupo = p_grupo AND a.empresa = p_empresa AND a.filial = p_filial AND a.unidade = p_unidade
   AND a.cnpjcpfcodigoemissor = p_cnpjcpfcodigoemissor AND a.diferenciadornumero = p_diferenciadornumero
   AND a.serie = p_serie AND a.numero = p_numero AND a.sequencia = p_sequenciaitem
   AND a.sequenciaexterior = p_sequenciaexterior
 ORDER BY a.sequenciaadicao;
$$;

CREATE OR REPLACE FUNCTION arquivo.fnc_solicitacao_incluir(p_requisicao text)
RETURNS TABLE (erro boolean, mensagem text, exceptioncontext text, idsolicitacao bigint, linkparametro text,
  linkcompleto text)
LANGUAGE plpgsql AS $$
-- The request is a query string of NOME=valor pairs joined by '&' and becomes a request with one item
DECLARE
  v_p jsonb;
  v_id bigint;
BEGIN
  SELECT jsonb_object_agg(upper(split_part(par, '=', 1)), substr(par, strpos(par, '=') + 1)) INTO v_p
    FROM regexp_split_to_table(p_requisicao, '&') par
   WHERE strpos(par, '=') > 0;
  INSERT INTO arquivo.solicitacao (tipo, acaolink, ediexportacao, dtinc)
  VALUES (1, 1, 2, localtimestamp(0))
  RETURNING id INTO v_id;
  INSERT INTO arquivo.solicitacao_item (idsolicitacao, sequencia, tipodocumento, grupo, empresa, filial, unidade,
    diferenciadornumero, serie, numeroinicial, numerofinal, cnpjcpfcodigoemissor, dtemissao, codigousuario,
    nomerelatorio, importarparametro)
  VALUES (v_id, 1, COALESCE(NULLIF(v_p->>'TIPODOCUMENTO', '')::integer, 0),
    COALESCE(NULLIF(v_p->>'GRUPO', '')::integer, 0), COALESCE(NULLIF(v_p->>'EMPRESA', '')::integer, 0),
    COALESCE(NULLIF(v_p->>'FILIAL', '')::integer, 0), COALESCE(NULLIF(v_p->>'UNIDADE', '')::integer, 0),
    NULLIF(v_p->>'DIFERENCIADORNUMERO', '')::integer, NULLIF(v_p->>'SERIE', '')::integer,
    COALESCE(NULLIF(v_p->>'NUMEROINICIAL', '')::integer, NULLIF(v_p->>'NUMERO', '')::integer, 0),
    COALESCE(NULLIF(v_p->>'NUMEROFINAL', '')::integer, NULLIF(v_p->>'NUMERO', '')::integer, 0),
    v_p->>'CNPJCPFCODIGOEMISSOR', NULLIF(v_p->>'DTEMISSAO', '')::date,
    COALESCE(NULLIF(v_p->>'CODIGOUSUARIO', '')::integer, 0), v_p->>'NOMERELATORIO', 0);
  RETURN QUERY SELECT false, NULL::text, NULL::text, v_id, 'SOLICITACAO_' || v_id,
                      'CopiaPDF.aspx?q=SOLICITACAO_' || v_id;
EXCEPTION WHEN OTHERS THEN
  RETURN QUERY SELECT true, SQLERRM, p_requisicao, NULL::bigint, NULL::text, NULL::text;
END
$$;

CREATE OR REPLACE FUNCTION arquivo.fnc_solicitacao_item(p_id bigint)
RETURNS TABLE (tipodocumento integer, grupo integer, empresa integer, filial integer, unidade integer,
  diferenciadornumero integer, serie integer, numerosequenciainicial integer, numerosequenciafinal integer,
  cnpjcpfcodigoemissor varchar, dtemissao date, dthremissao timestamp, codigousuario integer,
  emissaoeletronica integer, chaveacesso varchar, nomerelatorio varchar, idrelatorio_upload bigint,
  tipoimpressao integer, livre01 varchar, livre02 varchar, livre03 varchar, livre04 varchar, livre05 varchar,
  livre06 varchar, livre07 varchar, livre08 varchar, livre09 varchar, livre10 varchar)
LANGUAGE sql AS $$
-- One row per item; the first document of the range gives the access key, and the item's parameters 1-10 fill livre01-livre10
SELECT i.tipodocumento, i.grupo, i.empresa, i.filial, i.unidade, i.diferenciadornumero, i.serie, i.numeroinicial,
       i.numerofinal, i.cnpjcpfcodigoemissor, COALESCE(i.dtemissao, COALESCE(c.dtemissao, n.dtemissao)::date),
       COALESCE(c.dtemissao, n.dtemissao), i.codigousuario,
       COALESCE(c.emissaoeletronica, CASE WHEN n.chaveacessonfe IS NOT NULL THEN 1 END, 0),
       COALESCE(c.chaveacessocte, n.chaveacessonfe), i.nomerelatorio, i.idrelatorio_upload, NULL::integer,
       p1.valorparametro, p2.valorparametro, p3.valorparametro, p4.valorparametro, p5.valorparametro,
       p6.valorparametro, p7.valorparametro, p8.valorparametro, p9.valorparametro, p10.valorparametro
  FROM arquivo.solicitacao_item i
  LEFT JOIN conhecimento c ON i.tipodocumento = 6 AND c.grupo = i.grupo AND c.empresa = i.empresa
   AND c.filial = i.filial AND c.unidade = i.unidade AND c.diferenciadornumero = i.diferenciadornumero
   AND c.serie = i.serie AND c.numero = i.numeroinicial
  LEFT JOIN notafiscalsaida n ON i.tipodocumento = 12 AND n.grupo = i.grupo AND n.empresa = i.empresa
   AND n.filial = i.filial AND n.unidade = i.unidade AND n.cnpjcpfcodigoemissor = i.cnpjcpfcodigoemissor
   AND n.diferenciadornumero = i.diferenciadornumero AND n.serie = i.serie AND n.numero = i.numeroinicial
  LEFT JOIN arquivo.solicitacao_item_parametro p1 ON p1.idsolicitacaoitem = i.id AND p1.sequencia = 1
  LEFT JOIN arquivo.solicitacao_item_parametro p2 ON p2.idsolicitacaoitem = i.id AND p2.sequencia = 2
  LEFT JOIN arquivo.solicitacao_item_parametro p3 ON p3.idsolicitacaoitem = i.id AND p3.sequencia = 3
  LEFT JOIN arquivo.solicitacao_item_parametro p4 ON p4.idsolicitacaoitem = i.id AND p4.sequencia = 4
  LEFT JOIN arquivo.solicitacao_item_parametro p5 ON p5.idsolicitacaoitem = i.id AND p5.sequencia = 5
  LEFT JOIN arquivo.solicitacao_item_parametro p6 ON p6.idsolicitacaoitem = i.id AND p6.sequencia = 6
  LEFT JOIN arquivo.solicitacao_item_parametro p7 ON p7.idsolicitacaoitem = i.id AND p7.sequencia = 7
  LEFT JOIN arquivo.solicitacao_item_parametro p8 ON p8.idsolicitacaoitem = i.id AND p8.sequencia = 8
  LEFT JOIN arquivo.solicitacao_item_parametro p9 ON p9.idsolicitacaoitem = i.id AND p9.sequencia = 9
  LEFT JOIN arquivo.solicitacao_item_parametro p10 ON p10.idsolicitacaoitem = i.id AND p10.sequencia = 10
 WHERE i.id = p_id;
$$;

CREATE OR REPLACE FUNCTION arquivo.fnc_solicitacao_acao(p_id bigint)
RETURNS void LANGUAGE plpgsql AS $$
-- A served request has no follow-up action: the call only succeeds
BEGIN
  NULL;
END
$$;

-- The authority's answer recorded on a batch document reaches the document itself: its situation
-- (3 authorised, 4 cancelled) and protocol, by access key.
CREATE OR REPLACE FUNCTION fnc_documentoeletronicolote_documento_situacao() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
  UPDATE conhecimento SET situacaocte = NEW.situacao, numeroprotocolocte = NEW.numeroprotocolo
   WHERE chaveacessocte = NEW.chaveacesso AND NEW.situacao IS NOT NULL;
  UPDATE conhecimentoaereoproprio SET situacaocte = NEW.situacao, numeroprotocolocte = NEW.numeroprotocolo
   WHERE chaveacessocte = NEW.chaveacesso AND NEW.situacao IS NOT NULL;
  UPDATE notafiscalsaida SET situacaonfe = NEW.situacao, numeroprotocolonfe = NEW.numeroprotocolo
   WHERE chaveacessonfe = NEW.chaveacesso AND NEW.situacao IS NOT NULL;
  RETURN NEW;
END
$$;
DROP TRIGGER IF EXISTS trg_documentoeletronicolote_documento_situacao ON documentoeletronicolote_documento;
CREATE TRIGGER trg_documentoeletronicolote_documento_situacao AFTER UPDATE OF situacao, numeroprotocolo
  ON documentoeletronicolote_documento FOR EACH ROW EXECUTE FUNCTION fnc_documentoeletronicolote_documento_situacao();
