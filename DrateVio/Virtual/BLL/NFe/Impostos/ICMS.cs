/*
 * Holds the ICMS tax values of one item and turns them into the object that the NF-e XML layer
 * serializes; the object's Item is a different group type for each situation code. The constructor
 * stores twelve values as given and fills two lookup tables. RetornaICMS asks DetalhesICMS to pick
 * a builder by the stored situation code, and that builder reads the stored fields. Each builder
 * parses the origin into Torig, maps mode codes to enum member names through the tables, and
 * formats amounts with two decimals in invariant culture. No builder changes any field, so
 * RetornaICMS can be called more than once.
 */
using System;
using System.Globalization;
using DrateVio.Virtual.BLL.NFe.XML;
using System.Collections;

namespace DrateVio.Virtual.BLL.NFe.Impostos
{
    public class ICMS
    {
        #region "Atributos da classe"
        /// <summary>
        /// Every builder parses this with Enum.Parse against Torig, so it must be a Torig member
        /// name or a number, or the call throws.
        /// </summary>
        private string origemSituacaoTributariaICMS;
        /// <summary>
        /// The situation code picks the builder in DetalhesICMS; any code not listed there, null
        /// included, leaves the result's Item null.
        /// </summary>
        private string situacaoTributariaICMS;
        /// <summary>
        /// This is a key into modBCHash, not an enum name. It must be one of the four keys that
        /// FillHashModBC adds, or the builder fails: a missing key gives a null entry whose
        /// ToString throws, and a null key throws in the Hashtable indexer. Only CST 51 accepts an
        /// empty string here.
        /// </summary>
        private string modalidadeDeterminacaoBaseCalculoICMS;
        /// <summary>
        /// The decimals are written with the "0.00" format and the invariant culture, so the
        /// separator is always a dot, whatever the thread culture: 1234.5 becomes "1234.50" and 18
        /// becomes "18.00".
        /// </summary>
        private decimal valorBaseICMS;
        private decimal percAliquotaICMS;
        private decimal valorICMS;
        private string modalidadeDeterminacaoBaseCalculoSubstituicaoTributariaICMS;
        /// <summary>
        /// This reduction percentage is written only when it is greater than zero; zero or a
        /// negative value leaves pRedBC null.
        /// </summary>
        private decimal percAliquotaReducaoBaseICMS;
        private decimal percAliquotaReducaoBaseSubstituicaoTributariaICMS;
        /// <summary>
        /// CST 60 also writes this value as vBCSTRet, not as vBCST.
        /// </summary>
        private decimal valorBaseSubstituicaoTributariaICMS;
        private decimal percAliquotaSubstituicaoTributariaICMS;
        /// <summary>
        /// CST 60 also writes this value as vICMSSTRet.
        /// </summary>
        private decimal valorSubstituicaoTributariaICMS;
        #endregion

        #region "Hash para conversão"
        /// <summary>
        /// The table maps each key to the enum member name one step lower. For example, a stored
        /// mode "Item3" is looked up as "Item2", and Enum.Parse then returns the member Item2.
        /// </summary>
        private void FillHashModBC()
        {
            modBCHash.Add("Item1", "Item0");
            modBCHash.Add("Item2", "Item1");
            modBCHash.Add("Item3", "Item2");
            modBCHash.Add("Item4", "Item3");
        }

        /// <summary>
        /// This table works the same way as modBCHash but covers six keys, "Item1" to "Item6", for
        /// the ST mode. Hashtable.Add throws on a duplicate key, so each table may be filled only
        /// once per instance.
        /// </summary>
        private void FillHashModBCST()
        {
            modBCSTHash.Add("Item1", "Item0");
            modBCSTHash.Add("Item2", "Item1");
            modBCSTHash.Add("Item3", "Item2");
            modBCSTHash.Add("Item4", "Item3");
            modBCSTHash.Add("Item5", "Item4");
            modBCSTHash.Add("Item6", "Item5");
        }

        /// <summary>
        /// The field initializers run before either constructor body, so the Fill methods always
        /// find both tables already created.
        /// </summary>
        private Hashtable modBCHash = new Hashtable();
        private Hashtable modBCSTHash = new Hashtable();
        #endregion

        /// <summary>
        /// With this constructor every string field stays null and every decimal stays zero.
        /// RetornaICMS then falls to the default case and returns an object whose Item is null.
        /// </summary>
        public ICMS()
        {
            FillHashModBC();
            FillHashModBCST();
        }

        /// <summary>
        /// The values are stored without any check; a bad origin or mode code shows up only when
        /// RetornaICMS builds the group.
        /// </summary>
        public ICMS(string origemSituacaoTributaria, string situacaoTributaria, string modalidadeDeterminacaoBaseCalculo, decimal valorBase,
                    decimal percAliquota, decimal valor, string modalidadeDeterminacaoBaseCalculoSubstituicaoTributaria, decimal percAliquotaReducaoBase,
                    decimal percAliquotaReducaoBaseSubstituicaoTributaria, decimal valorBaseSubstituicaoTributaria, decimal percAliquotaSubstituicaoTributaria,
                    decimal valorSubstituicaoTributaria)
        {
            FillHashModBC();
            FillHashModBCST();

            origemSituacaoTributariaICMS = origemSituacaoTributaria;
            situacaoTributariaICMS = situacaoTributaria;
            modalidadeDeterminacaoBaseCalculoICMS = modalidadeDeterminacaoBaseCalculo;
            valorBaseICMS = valorBase;
            percAliquotaICMS = percAliquota;
            valorICMS = valor;
            modalidadeDeterminacaoBaseCalculoSubstituicaoTributariaICMS = modalidadeDeterminacaoBaseCalculoSubstituicaoTributaria;
            percAliquotaReducaoBaseICMS = percAliquotaReducaoBase;
            percAliquotaReducaoBaseSubstituicaoTributariaICMS = percAliquotaReducaoBaseSubstituicaoTributaria;
            valorBaseSubstituicaoTributariaICMS = valorBaseSubstituicaoTributaria;
            percAliquotaSubstituicaoTributariaICMS = percAliquotaSubstituicaoTributaria;
            valorSubstituicaoTributariaICMS = valorSubstituicaoTributaria;
        }

        /// <summary>
        /// A new wrapper is built on each call; its Item is null when the situation code matches no
        /// case.
        /// </summary>
        public TNFeInfNFeDetImpostoICMS RetornaICMS()
        {
            TNFeInfNFeDetImpostoICMS impostoICMS = new TNFeInfNFeDetImpostoICMS();
            impostoICMS.Item = DetalhesICMS();
            return impostoICMS;
        }

        /// <summary>
        /// The return type is object because each code yields a different group type. Codes 40, 41
        /// and 50 share the ICMS40 type and differ only in the CST value set on it.
        /// </summary>
        private object DetalhesICMS()
        {
            switch (situacaoTributariaICMS)
            {
                case "00":
                    return icmsCST00();
                case "10":
                    return icmsCST10();
                case "20":
                    return icmsCST20();
                case "30":
                    return icmsCST30();
                case "40":
                    return icmsCST40();
                case "41":
                    return icmsCST41();
                case "50":
                    return icmsCST50();
                case "51":
                    return icmsCST51();
                case "60":
                    return icmsCST60();
                case "70":
                    return icmsCST70();
                case "90":
                    return icmsCST90();
                default:
                    return null;
            }
        }

        private TNFeInfNFeDetImpostoICMSICMS00 icmsCST00()
        {
            TNFeInfNFeDetImpostoICMSICMS00 icms = new TNFeInfNFeDetImpostoICMSICMS00();
            // Enum.Parse throws on a null, empty or unmatched origin, so every code that has a
            // builder needs a valid origin.
            icms.orig = (Torig)Enum.Parse(typeof(Torig), origemSituacaoTributariaICMS);
            icms.CST = TNFeInfNFeDetImpostoICMSICMS00CST.Item00;
            // The mode takes two steps: the stored key is looked up in modBCHash, and the
            // resulting name is parsed into this group's own ModBC enum.
            icms.modBC = (TNFeInfNFeDetImpostoICMSICMS00ModBC)Enum.Parse(typeof(TNFeInfNFeDetImpostoICMSICMS00ModBC), modBCHash[modalidadeDeterminacaoBaseCalculoICMS].ToString());
            icms.vBC = valorBaseICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.pICMS = percAliquotaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.vICMS = valorICMS.ToString("0.00", CultureInfo.InvariantCulture);
            return icms;
        }

        private TNFeInfNFeDetImpostoICMSICMS10 icmsCST10()
        {
            TNFeInfNFeDetImpostoICMSICMS10 icms = new TNFeInfNFeDetImpostoICMSICMS10();
            icms.orig = (Torig)Enum.Parse(typeof(Torig), origemSituacaoTributariaICMS);
            icms.CST = TNFeInfNFeDetImpostoICMSICMS10CST.Item10;
            icms.modBC = (TNFeInfNFeDetImpostoICMSICMS10ModBC)Enum.Parse(typeof(TNFeInfNFeDetImpostoICMSICMS10ModBC), modBCHash[modalidadeDeterminacaoBaseCalculoICMS].ToString());
            icms.vBC = valorBaseICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.pICMS = percAliquotaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.vICMS = valorICMS.ToString("0.00", CultureInfo.InvariantCulture);
            // The ST mode uses modBCSTHash, so here the key must be in the range "Item1" to
            // "Item6".
            icms.modBCST = (TNFeInfNFeDetImpostoICMSICMS10ModBCST)Enum.Parse(typeof(TNFeInfNFeDetImpostoICMSICMS10ModBCST), modBCSTHash[modalidadeDeterminacaoBaseCalculoSubstituicaoTributariaICMS].ToString());
            icms.vBCST = valorBaseSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.pICMSST = percAliquotaSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.vICMSST = valorSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            return icms;
        }

        private TNFeInfNFeDetImpostoICMSICMS20 icmsCST20()
        {
            TNFeInfNFeDetImpostoICMSICMS20 icms = new TNFeInfNFeDetImpostoICMSICMS20();
            icms.orig = (Torig)Enum.Parse(typeof(Torig), origemSituacaoTributariaICMS);
            icms.CST = TNFeInfNFeDetImpostoICMSICMS20CST.Item20;
            icms.modBC = (TNFeInfNFeDetImpostoICMSICMS20ModBC)Enum.Parse(typeof(TNFeInfNFeDetImpostoICMSICMS20ModBC), modBCHash[modalidadeDeterminacaoBaseCalculoICMS].ToString());
            // Only this group, 51, 70 and 90 set pRedBC, and each uses the same greater-than-zero
            // test.
            icms.pRedBC = percAliquotaReducaoBaseICMS > 0 ? percAliquotaReducaoBaseICMS.ToString("0.00", CultureInfo.InvariantCulture) : null;
            icms.vBC = valorBaseICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.pICMS = percAliquotaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.vICMS = valorICMS.ToString("0.00", CultureInfo.InvariantCulture);
            return icms;
        }

        private TNFeInfNFeDetImpostoICMSICMS30 icmsCST30()
        {
            TNFeInfNFeDetImpostoICMSICMS30 icms = new TNFeInfNFeDetImpostoICMSICMS30();
            icms.orig = (Torig)Enum.Parse(typeof(Torig), origemSituacaoTributariaICMS);
            icms.CST = TNFeInfNFeDetImpostoICMSICMS30CST.Item30;
            // CST 30 fills only the ST fields; the plain base, rate and amount, and the plain
            // mode, are not read. Because the plain mode is never looked up, it may be empty or
            // unknown here.
            icms.modBCST = (TNFeInfNFeDetImpostoICMSICMS30ModBCST)Enum.Parse(typeof(TNFeInfNFeDetImpostoICMSICMS30ModBCST), modBCSTHash[modalidadeDeterminacaoBaseCalculoSubstituicaoTributariaICMS].ToString());
            icms.pRedBCST = percAliquotaReducaoBaseSubstituicaoTributariaICMS > 0 ? percAliquotaReducaoBaseSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture) : null;
            icms.vBCST = valorBaseSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.pICMSST = percAliquotaSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.vICMSST = valorSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            return icms;
        }

        /// <summary>
        /// For 40, 41 and 50 only the origin and the CST are set, so the stored amounts and modes
        /// are ignored and may hold any value.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS40 icmsCST40()
        {
            TNFeInfNFeDetImpostoICMSICMS40 icms = new TNFeInfNFeDetImpostoICMSICMS40();
            icms.orig = (Torig)Enum.Parse(typeof(Torig), origemSituacaoTributariaICMS);
            icms.CST = TNFeInfNFeDetImpostoICMSICMS40CST.Item40;
            return icms;
        }

        /// <summary>
        /// This builder produces the same ICMS40 type as code 40, with CST Item41.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS40 icmsCST41()
        {
            TNFeInfNFeDetImpostoICMSICMS40 icms = new TNFeInfNFeDetImpostoICMSICMS40();
            icms.orig = (Torig)Enum.Parse(typeof(Torig), origemSituacaoTributariaICMS);
            icms.CST = TNFeInfNFeDetImpostoICMSICMS40CST.Item41;
            return icms;
        }

        /// <summary>
        /// This builder also produces the ICMS40 type, with CST Item50.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS40 icmsCST50()
        {
            TNFeInfNFeDetImpostoICMSICMS40 icms = new TNFeInfNFeDetImpostoICMSICMS40();
            icms.orig = (Torig)Enum.Parse(typeof(Torig), origemSituacaoTributariaICMS);
            icms.CST = TNFeInfNFeDetImpostoICMSICMS40CST.Item50;
            return icms;
        }

        private TNFeInfNFeDetImpostoICMSICMS51 icmsCST51()
        {
            TNFeInfNFeDetImpostoICMSICMS51 icms = new TNFeInfNFeDetImpostoICMSICMS51();
            icms.orig = (Torig)Enum.Parse(typeof(Torig), origemSituacaoTributariaICMS);
            icms.CST = TNFeInfNFeDetImpostoICMSICMS51CST.Item51;
            // The lookup and parse run only when a mode code is given. An empty mode code is not
            // a key in the table, so it is skipped here and the specified flag below stays false.
            if (modalidadeDeterminacaoBaseCalculoICMS != string.Empty)
                icms.modBC = (TNFeInfNFeDetImpostoICMSICMS51ModBC)Enum.Parse(typeof(TNFeInfNFeDetImpostoICMSICMS51ModBC), modBCHash[modalidadeDeterminacaoBaseCalculoICMS].ToString());
            // The flag uses the same test as the guarded parse. With an empty mode the flag is
            // false and modBC keeps its default; with "Item2" it is true and modBC is Item1. A
            // null mode still passes both tests, so the lookup throws.
            icms.modBCSpecified = modalidadeDeterminacaoBaseCalculoICMS != string.Empty;
            icms.pRedBC = percAliquotaReducaoBaseICMS > 0 ? percAliquotaReducaoBaseICMS.ToString("0.00", CultureInfo.InvariantCulture) : null;
            icms.vBC = valorBaseICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.pICMS = percAliquotaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.vICMS = valorICMS.ToString("0.00", CultureInfo.InvariantCulture);
            return icms;
        }

        private TNFeInfNFeDetImpostoICMSICMS60 icmsCST60()
        {
            TNFeInfNFeDetImpostoICMSICMS60 icms = new TNFeInfNFeDetImpostoICMSICMS60();
            icms.orig = (Torig)Enum.Parse(typeof(Torig), origemSituacaoTributariaICMS);
            icms.CST = TNFeInfNFeDetImpostoICMSICMS60CST.Item60;
            // No separate retained-value fields exist, so CST 60 reads the two ST fields. Its mode
            // and rate fields are not read here, so they may be empty.
            icms.vBCSTRet = valorBaseSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.vICMSSTRet = valorSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            return icms;
        }

        private TNFeInfNFeDetImpostoICMSICMS70 icmsCST70()
        {
            TNFeInfNFeDetImpostoICMSICMS70 icms = new TNFeInfNFeDetImpostoICMSICMS70();
            icms.orig = (Torig)Enum.Parse(typeof(Torig), origemSituacaoTributariaICMS);
            icms.CST = TNFeInfNFeDetImpostoICMSICMS70CST.Item70;
            icms.modBC = (TNFeInfNFeDetImpostoICMSICMS70ModBC)Enum.Parse(typeof(TNFeInfNFeDetImpostoICMSICMS70ModBC), modBCHash[modalidadeDeterminacaoBaseCalculoICMS].ToString());
            icms.pRedBC = percAliquotaReducaoBaseICMS > 0 ? percAliquotaReducaoBaseICMS.ToString("0.00", CultureInfo.InvariantCulture) : null;
            icms.vBC = valorBaseICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.pICMS = percAliquotaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.vICMS = valorICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.modBCST = (TNFeInfNFeDetImpostoICMSICMS70ModBCST)Enum.Parse(typeof(TNFeInfNFeDetImpostoICMSICMS70ModBCST), modBCSTHash[modalidadeDeterminacaoBaseCalculoSubstituicaoTributariaICMS].ToString());
            // pMVAST is set to null here, and no stored value or constructor argument supplies it.
            icms.pMVAST = null;
            icms.pRedBCST = percAliquotaReducaoBaseSubstituicaoTributariaICMS > 0 ? percAliquotaReducaoBaseSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture) : null;
            icms.vBCST = valorBaseSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.pICMSST = percAliquotaSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.vICMSST = valorSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            return icms;
        }

        private TNFeInfNFeDetImpostoICMSICMS90 icmsCST90()
        {
            TNFeInfNFeDetImpostoICMSICMS90 icms = new TNFeInfNFeDetImpostoICMSICMS90();
            icms.orig = (Torig)Enum.Parse(typeof(Torig), origemSituacaoTributariaICMS);
            icms.CST = TNFeInfNFeDetImpostoICMSICMS90CST.Item90;
            // CST 90 fills the same plain and ST values as CST 70, through the same two tables and
            // the same reduction tests, but it does not assign pMVAST. Both mode lookups run
            // unconditionally, so both keys must be valid for this code.
            icms.modBC = (TNFeInfNFeDetImpostoICMSICMS90ModBC)Enum.Parse(typeof(TNFeInfNFeDetImpostoICMSICMS90ModBC), modBCHash[modalidadeDeterminacaoBaseCalculoICMS].ToString());
            icms.vBC = valorBaseICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.pRedBC = percAliquotaReducaoBaseICMS > 0 ? percAliquotaReducaoBaseICMS.ToString("0.00", CultureInfo.InvariantCulture) : null;
            icms.pICMS = percAliquotaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.vICMS = valorICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.modBCST = (TNFeInfNFeDetImpostoICMSICMS90ModBCST)Enum.Parse(typeof(TNFeInfNFeDetImpostoICMSICMS90ModBCST), modBCSTHash[modalidadeDeterminacaoBaseCalculoSubstituicaoTributariaICMS].ToString());
            icms.pRedBCST = percAliquotaReducaoBaseSubstituicaoTributariaICMS > 0 ? percAliquotaReducaoBaseSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture) : null;
            icms.vBCST = valorBaseSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.pICMSST = percAliquotaSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            icms.vICMSST = valorSubstituicaoTributariaICMS.ToString("0.00", CultureInfo.InvariantCulture);
            return icms;
        }
    }
}
