-- Configuração que acompanha o banco (carregada por start.sh depois de schema.sql; pode ser
-- carregada de novo): países e estados, os serviços da SEFAZ com os seus schemas, a URL de cada
-- serviço por estado e tipo de documento (os stand-ins da SEFAZ em 127.0.0.1:8081) e os códigos de
-- retorno que dão a situação de um documento.

INSERT INTO pais (codigo, nome, ativoinativo, dtinc, dtalt, codigoisoalfa2, codigonormaexecucaocief)
VALUES ('BR', 'BRASIL', 1, now(), now(), 'BR', '1058')
ON CONFLICT DO NOTHING;

INSERT INTO estado (pais, sigla, nome, ativoinativo, dtinc, codigoibge)
SELECT 'BR', sigla, nome, 1, now(), codigoibge
  FROM (VALUES ('RO', 'RONDONIA', 11), ('AC', 'ACRE', 12), ('AM', 'AMAZONAS', 13), ('RR', 'RORAIMA', 14),
               ('PA', 'PARA', 15), ('AP', 'AMAPA', 16), ('TO', 'TOCANTINS', 17), ('MA', 'MARANHAO', 21),
               ('PI', 'PIAUI', 22), ('CE', 'CEARA', 23), ('RN', 'RIO GRANDE DO NORTE', 24), ('PB', 'PARAIBA', 25),
               ('PE', 'PERNAMBUCO', 26), ('AL', 'ALAGOAS', 27), ('SE', 'SERGIPE', 28), ('BA', 'BAHIA', 29),
               ('MG', 'MINAS GERAIS', 31), ('ES', 'ESPIRITO SANTO', 32), ('RJ', 'RIO DE JANEIRO', 33),
               ('SP', 'SAO PAULO', 35), ('PR', 'PARANA', 41), ('SC', 'SANTA CATARINA', 42),
               ('RS', 'RIO GRANDE DO SUL', 43), ('MS', 'MATO GROSSO DO SUL', 50), ('MT', 'MATO GROSSO', 51),
               ('GO', 'GOIAS', 52), ('DF', 'DISTRITO FEDERAL', 53)) AS e (sigla, nome, codigoibge)
ON CONFLICT DO NOTHING;

-- Serviços na ordem de DrateVioVirtual.asmx.cs: recepção, retorno da recepção, cancelamento,
-- inutilização, consulta da situação e status do serviço; 1-6 do CT-e, 7-12 da NF-e.
INSERT INTO servicodocumentoeletronico (codigo, schemaxsd)
VALUES (1, 'enviCTe_v{0}.xsd'), (2, NULL), (3, 'cancCTe_v{0}.xsd'), (4, 'inutCTe_v{0}.xsd'), (5, NULL), (6, NULL),
       (7, 'enviNFe_v{0}.xsd'), (8, NULL), (9, NULL), (10, 'inutNFe_v{0}.xsd'), (11, NULL), (12, NULL)
ON CONFLICT DO NOTHING;

-- O lote da NF-e vai, como o código o envia, pela recepção, retorno e status do CT-e.
INSERT INTO estado_parametrodocumentoeletronico (pais, sigla, tipodocumento, servicodocumentoeletronico,
  urlwebservicedocumentoeletronicoproducao, urlwebservicedocumentoeletronicohomologacao, versaolayout)
SELECT estado.pais, estado.sigla, s.tipodocumento, s.servico,
       'http://127.0.0.1:8081/SEFAZ/' || s.caminho, 'http://127.0.0.1:8081/SEFAZ/' || s.caminho, s.versaolayout
  FROM estado
 CROSS JOIN (VALUES (6, 1, 'CTe/CteRecepcao.asmx', '1.04'), (6, 2, 'CTe/CteRetRecepcao.asmx', '1.04'),
                    (6, 3, 'CTe/CteCancelamento.asmx', '1.04'), (6, 4, 'CTe/CteInutilizacao.asmx', '1.04'),
                    (6, 5, 'CTe/CteConsulta.asmx', '1.04'), (6, 6, 'CTe/CteStatusServico.asmx', '1.04'),
                    (12, 7, 'CTe/CteRecepcao.asmx', '2.00'), (12, 8, 'CTe/CteRetRecepcao.asmx', '2.00'),
                    (12, 9, 'NFe/NfeCancelamento2.asmx', '2.00'), (12, 10, 'NFe/NfeInutilizacao2.asmx', '2.00'),
                    (12, 11, 'NFe/NfeConsulta2.asmx', '2.00'), (12, 12, 'CTe/CteStatusServico.asmx', '2.00'))
       AS s (tipodocumento, servico, caminho, versaolayout)
 WHERE estado.pais = 'BR'
ON CONFLICT DO NOTHING;

-- Respostas por documento e o que fazem da sua situação (tipo 1 autorizado, 2 rejeitado, 3
-- cancelado). O 204 (duplicidade) fica de fora: sem linha, a situação fica nula e os leitores de
-- DocumentoEletronicoLote_Documento dão o documento por autorizado.
INSERT INTO documentoeletronicoretorno (tipodocumento, codigo, dtinc, descricao, tipo)
VALUES (6, 100, current_date, 'Autorizado o uso do CT-e', 1), (6, 101, current_date, 'Cancelamento de CT-e homologado', 3),
       (6, 206, current_date, 'Rejeição: Número de CT-e já está inutilizado na Base de dados da SEFAZ', 2),
       (12, 100, current_date, 'Autorizado o uso da NF-e', 1), (12, 101, current_date, 'Cancelamento de NF-e homologado', 3),
       (12, 206, current_date, 'Rejeição: NF-e já está inutilizada na Base de dados da SEFAZ', 2)
ON CONFLICT DO NOTHING;
