/*
 * Builds one CT-e batch object by hand, serializes it with the project's Serializacao, and checks
 * the element names, order and namespace. It then reads the XML back through
 * Helper.XML.Deserialize and compares key values. A second test checks that a choice element,
 * whose name is picked by ItemElementName, is written under that name and read back with both name
 * and value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.Common.XML;
using DrateVio.Virtual.BLL.CTe.XML;
using DrateVio.Virtual.Util;
using Xunit;

namespace DrateVio.Virtual.Tests
{
    /// <summary>
    /// The CT-e batch classes write the schema's element names, order and namespace, and read back
    /// equal through the project's own serializers.
    /// </summary>
    public class XmlSchemaClassesTests
    {
        const string NsCTe = "http://www.portalfiscal.inf.br/cte";

        static TEnviCTe Lote()
        {
            // Item takes a TCTeInfCteIdeToma03, so the choice is written as a toma03 element.
            var ide = new TCTeInfCteIde
            {
                cUF = TCodUfIBGE.Item35, cCT = "00000042", CFOP = "5353", natOp = "PRESTACAO DE SERVICO",
                forPag = TCTeInfCteIdeForPag.Item0, mod = TModCT.Item57, serie = "1", nCT = "42",
                dhEmi = "2026-12-14T10:00:00", tpImp = TCTeInfCteIdeTpImp.Item1, tpEmis = TCTeInfCteIdeTpEmis.Item1,
                cDV = "7", tpAmb = TAmb.Item2, tpCTe = TFinCTe.Item0, procEmi = TProcEmi.Item0, verProc = "1.0",
                cMunEnv = "3550308", xMunEnv = "SAO PAULO", UFEnv = TUf.SP, modal = TModTransp.Item01,
                tpServ = TCTeInfCteIdeTpServ.Item0, cMunIni = "3550308", xMunIni = "SAO PAULO", UFIni = TUf.SP,
                cMunFim = "3304557", xMunFim = "RIO DE JANEIRO", UFFim = TUf.RJ, retira = TCTeInfCteIdeRetira.Item1,
                Item = new TCTeInfCteIdeToma03 { toma = TCTeInfCteIdeToma03Toma.Item0 }
            };
            // The digits of the Id repeat values set in ide: cUF 35, the CNPJ, mod 57, series 001,
            // nCT 42, cCT 00000042 and cDV 7.
            var infCte = new TCTe
            {
                infCte = new TCTeInfCte
                {
                    Id = "CTe35261211222333000181570010000000421000000427",
                    versao = "1.04",
                    ide = ide,
                    emit = new TCTeInfCteEmit { CNPJ = "11222333000181", IE = "111222333444", xNome = "TRANSPORTES TESTE" },
                    vPrest = new TCTeInfCteVPrest { vTPrest = "150.00", vRec = "150.00" }
                }
            };
            return new TEnviCTe { idLote = "42", versao = "1.04", CTe = new List<TCTe> { infCte } };
        }

        [Fact]
        public void LoteCTeSerializaNaOrdemDoSchemaELeDeVolta()
        {
            var ns = new XmlSerializerNamespaces();
            // An empty prefix makes the CT-e namespace the default, so elements are written
            // without a prefix.
            ns.Add("", NsCTe);
            XmlDocument xml = new Serializacao().GetMemoryXML(typeof(TEnviCTe), Lote(), ns);

            Assert.Equal("enviCTe", xml.DocumentElement.LocalName);
            Assert.Equal(NsCTe, xml.DocumentElement.NamespaceURI);
            // versao is an attribute, so the root holds only these two child elements.
            Assert.Equal(new[] { "idLote", "CTe" }, xml.DocumentElement.ChildNodes.Cast<XmlNode>().Select(n => n.LocalName));

            var mgr = new XmlNamespaceManager(xml.NameTable);
            mgr.AddNamespace("c", NsCTe);
            XmlNode infCte = xml.SelectSingleNode("/c:enviCTe/c:CTe/c:infCte", mgr);
            Assert.Equal(new[] { "ide", "emit", "vPrest" }, infCte.ChildNodes.Cast<XmlNode>().Select(n => n.LocalName));
            Assert.Equal("CTe35261211222333000181570010000000421000000427", infCte.Attributes["Id"].Value);
            string[] ordemIde = infCte["ide"].ChildNodes.Cast<XmlNode>().Select(n => n.LocalName).ToArray();
            // The expected list is the schema's sequence for ide, down to the toma03 choice.
            Assert.Equal(new[] { "cUF", "cCT", "CFOP", "natOp", "forPag", "mod", "serie", "nCT", "dhEmi", "tpImp", "tpEmis",
                                 "cDV", "tpAmb", "tpCTe", "procEmi", "verProc", "cMunEnv", "xMunEnv", "UFEnv", "modal",
                                 "tpServ", "cMunIni", "xMunIni", "UFIni", "cMunFim", "xMunFim", "UFFim", "retira", "toma03" }, ordemIde);
            // Enum members are written as their schema values, so Item35 becomes "35" and Item57
            // becomes "57".
            Assert.Equal("35", infCte["ide"]["cUF"].InnerText);
            Assert.Equal("57", infCte["ide"]["mod"].InnerText);

            var lido = (TEnviCTe)DrateVio.Virtual.Helper.XML.Deserialize(typeof(TEnviCTe), xml.OuterXml);
            TCTeInfCte volta = lido.CTe.Single().infCte;
            Assert.Equal("42", lido.idLote);
            Assert.Equal(TCodUfIBGE.Item35, volta.ide.cUF);
            Assert.Equal(TUf.RJ, volta.ide.UFFim);
            // The choice property comes back as the same concrete type that was serialized.
            Assert.IsType<TCTeInfCteIdeToma03>(volta.ide.Item);
            Assert.Equal("11222333000181", volta.emit.CNPJ);
            Assert.Equal("150.00", volta.vPrest.vTPrest);
        }

        [Fact]
        public void ConsultaDPECPorRegistroEscreveNRegDPECELeDeVolta()
        {
            var ns = new XmlSerializerNamespaces();
            ns.Add("", "http://www.portalfiscal.inf.br/nfe");
            // ItemElementName decides the element name under which the Item string is written.
            var consulta = new BLL.NFe.XML.TConsDPEC { tpAmb = TAmb.Item2, verAplic = "1.0", versao = "1.01", Item = "135260000012345", ItemElementName = BLL.NFe.XML.ItemChoiceType9.nRegDPEC };
            XmlDocument xml = new Serializacao().GetMemoryXML(typeof(BLL.NFe.XML.TConsDPEC), consulta, ns);

            Assert.Equal("135260000012345", xml.DocumentElement["nRegDPEC"].InnerText);
            var lida = (BLL.NFe.XML.TConsDPEC)DrateVio.Virtual.Helper.XML.Deserialize(typeof(BLL.NFe.XML.TConsDPEC), xml.OuterXml);
            // Reading back restores both the choice name and the value.
            Assert.Equal(BLL.NFe.XML.ItemChoiceType9.nRegDPEC, lida.ItemElementName);
            Assert.Equal("135260000012345", lida.Item);
        }
    }
}
