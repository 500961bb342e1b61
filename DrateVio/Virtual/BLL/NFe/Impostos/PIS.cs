/*
 * Builds the PIS tax block of an NF-e item from a tax situation code and amounts given to the
 * constructor. RetornaPIS wraps whatever DetalhesPIS picks. DetalhesPIS maps the two-digit code to
 * one of four XML shapes: percentage-based (01, 02), quantity-based (03), code-only (04, 06 to 09)
 * or the open "other" shape for every remaining code. All amounts are written as strings with two
 * decimals and a dot separator, regardless of the machine's culture.
 */
using System;
using System.Globalization;
using DrateVio.Virtual.BLL.NFe.XML;

namespace DrateVio.Virtual.BLL.NFe.Impostos {
	public class PIS {
        /// <summary>
        /// The fields are readonly and set only by the six-argument constructor, so one instance
        /// always produces the same block.
        /// </summary>
        private readonly string situacaoTributariaPIS;
        private readonly decimal valorBasePIS;
        private readonly decimal percAliquotaPIS;
        private readonly decimal valorPIS;
        private readonly decimal quantidadeVendidaPIS;
        private readonly decimal valorAliquotaPIS;

        /// <summary>
        /// Leaves the code null and every amount zero, so DetalhesPIS falls to the default branch
        /// and pisOutros.
        /// </summary>
        public PIS() {}

        public PIS(string situacaoTributaria, decimal valorBase, decimal percAliquota, decimal valor, decimal quantidadeVendida, decimal valorAliquota) {
            situacaoTributariaPIS = situacaoTributaria;
            valorBasePIS = valorBase;
            percAliquotaPIS = percAliquota;
            valorPIS = valor;
            quantidadeVendidaPIS = quantidadeVendida;
            valorAliquotaPIS = valorAliquota;
        }

        /// <summary>
        /// The XML type exposes the chosen group through a single object Item, so the concrete
        /// class returned by DetalhesPIS is what decides the element written.
        /// </summary>
        public TNFeInfNFeDetImpostoPIS RetornaPIS() {
            var pis = new TNFeInfNFeDetImpostoPIS {
                Item = DetalhesPIS()
            };
            return pis;
        }

        public object DetalhesPIS() {
            // Matching is exact on the string, so "1" or " 01" does not hit case "01" and ends in
            // pisOutros. Codes with no case, such as "05" or "49", also go there.
            switch (situacaoTributariaPIS) {
                case "01":
                    return pisCST01();
                case "02":
                    return pisCST02();
                case "03":
                    return pisCST03();
                case "04":
                    return pisCST04();
                case "06":
                    return pisCST06();
                case "07":
                    return pisCST07();
                case "08":
                    return pisCST08();
                case "09":
                    return pisCST09();
                default:
                    return pisOutros();
            }
        }

        /// <summary>
        /// Uses base times percentage, with vPIS taken as given and not recomputed. For example, a
        /// base of 100 with rate 1.65 and value 1.65 is written as "100.00", "1.65" and "1.65".
        /// </summary>
        private TNFeInfNFeDetImpostoPISPISAliq pisCST01() {
            var pisST = new TNFeInfNFeDetImpostoPISPISAliq {
                CST = TNFeInfNFeDetImpostoPISPISAliqCST.Item01,
                vBC = valorBasePIS.ToString("0.00", CultureInfo.InvariantCulture),
                pPIS = percAliquotaPIS.ToString("0.00", CultureInfo.InvariantCulture),
                vPIS = valorPIS.ToString("0.00", CultureInfo.InvariantCulture)
            };
            return pisST;
        }

        private TNFeInfNFeDetImpostoPISPISAliq pisCST02() {
            var pisST = new TNFeInfNFeDetImpostoPISPISAliq {
                CST = TNFeInfNFeDetImpostoPISPISAliqCST.Item02,
                vBC = valorBasePIS.ToString("0.00", CultureInfo.InvariantCulture),
                pPIS = percAliquotaPIS.ToString("0.00", CultureInfo.InvariantCulture),
                vPIS = valorPIS.ToString("0.00", CultureInfo.InvariantCulture)
            };
            return pisST;
        }

        /// <summary>
        /// The quantity-based shape writes the quantity sold and the per-unit amount instead of a
        /// monetary base. A quantity of 10 and a unit amount of 0.5 become "10.00" and "0.50".
        /// </summary>
        private TNFeInfNFeDetImpostoPISPISQtde pisCST03() {
            var pisST = new TNFeInfNFeDetImpostoPISPISQtde {
                CST = TNFeInfNFeDetImpostoPISPISQtdeCST.Item03,
                qBCProd = quantidadeVendidaPIS.ToString("0.00", CultureInfo.InvariantCulture),
                vAliqProd = valorAliquotaPIS.ToString("0.00", CultureInfo.InvariantCulture),
                vPIS = valorPIS.ToString("0.00", CultureInfo.InvariantCulture)
            };
            return pisST;
        }

        /// <summary>
        /// The code-only cases are static because they read no amounts. Any base or value given to
        /// the constructor is dropped from the XML.
        /// </summary>
        private static TNFeInfNFeDetImpostoPISPISNT pisCST04() {
            var pisST = new TNFeInfNFeDetImpostoPISPISNT {
                CST = TNFeInfNFeDetImpostoPISPISNTCST.Item04
            };
            return pisST;
        }

        private static TNFeInfNFeDetImpostoPISPISNT pisCST06() {
            var pisST = new TNFeInfNFeDetImpostoPISPISNT {
                CST = TNFeInfNFeDetImpostoPISPISNTCST.Item06
            };
            return pisST;
        }

        private static TNFeInfNFeDetImpostoPISPISNT pisCST07() {
            var pisST = new TNFeInfNFeDetImpostoPISPISNT {
                CST = TNFeInfNFeDetImpostoPISPISNTCST.Item07
            };
            return pisST;
        }

        private static TNFeInfNFeDetImpostoPISPISNT pisCST08() {
            var pisST = new TNFeInfNFeDetImpostoPISPISNT {
                CST = TNFeInfNFeDetImpostoPISPISNTCST.Item08
            };
            return pisST;
        }

        private static TNFeInfNFeDetImpostoPISPISNT pisCST09() {
            var pisST = new TNFeInfNFeDetImpostoPISPISNT {
                CST = TNFeInfNFeDetImpostoPISPISNTCST.Item09
            };
            return pisST;
        }

        /// <summary>
        /// Builds the enum member name by prefixing "Item", so code "49" becomes Item49. Enum.Parse
        /// throws ArgumentException when no member has that name. The quantity pair is chosen only
        /// when the base is exactly zero and the quantity is non-zero: base 0 with quantity 10
        /// gives qBCProd and vAliqProd, while base 0 with quantity 0 still takes the base and
        /// percentage pair.
        /// </summary>
        private TNFeInfNFeDetImpostoPISPISOutr pisOutros() {
            var pisST = new TNFeInfNFeDetImpostoPISPISOutr {
                CST = (TNFeInfNFeDetImpostoPISPISOutrCST)Enum.Parse(typeof(TNFeInfNFeDetImpostoPISPISOutrCST), string.Format("Item{0}", situacaoTributariaPIS)),
                Items = (valorBasePIS == 0 && quantidadeVendidaPIS != 0) ? QuantidadeVendidaValorAliquota() : ValorBaseCalculoPercentual(),
                ItemsElementName = (valorBasePIS == 0 && quantidadeVendidaPIS != 0) ? QuantidadeVendidaValorAliquotaEstrutura() : ValorBaseCalculoPercentualEstrutura(),
                vPIS = valorPIS.ToString("0.00", CultureInfo.InvariantCulture)
            };
            return pisST;
        }

        /// <summary>
        /// Position matters: index 0 is the base and index 1 is the percentage, read against the
        /// same index of ValorBaseCalculoPercentualEstrutura.
        /// </summary>
        private string[] ValorBaseCalculoPercentual() {
            var valores = new[] {
                valorBasePIS.ToString("0.00", CultureInfo.InvariantCulture),
                percAliquotaPIS.ToString("0.00", CultureInfo.InvariantCulture)
            };
            return valores;
        }

        /// <summary>
        /// The serializer names each element of Items from this array at the same index, so both
        /// arrays must keep equal length and matching order.
        /// </summary>
        private static ItemsChoiceType1[] ValorBaseCalculoPercentualEstrutura() {
            var valores = new[] {
                ItemsChoiceType1.vBC,
                default(ItemsChoiceType1)
            };
            return valores;
        }

        /// <summary>
        /// Index 0 is the quantity and index 1 is the per-unit amount, paired with qBCProd and
        /// vAliqProd from QuantidadeVendidaValorAliquotaEstrutura.
        /// </summary>
        private string[] QuantidadeVendidaValorAliquota() {
            var valores = new[] {
                quantidadeVendidaPIS.ToString("0.00", CultureInfo.InvariantCulture),
                valorAliquotaPIS.ToString("0.00", CultureInfo.InvariantCulture)
            };
            return valores;
        }

        private static ItemsChoiceType1[] QuantidadeVendidaValorAliquotaEstrutura() {
            var valores = new[] {
                ItemsChoiceType1.qBCProd,
                ItemsChoiceType1.vAliqProd
            };
            return valores;
        }
	}
}
