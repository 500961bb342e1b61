using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <summary>
    /// CFOP list of the NF-e 2.00 schema together with the transport CFOPs (5351-5360, 6351-6360,
    /// 7358) that retTransp/CFOP accepts.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/nfe")]
    public enum TCfop {

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1101")]
        Item1101,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1102")]
        Item1102,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1111")]
        Item1111,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1113")]
        Item1113,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1116")]
        Item1116,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1117")]
        Item1117,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1118")]
        Item1118,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1120")]
        Item1120,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1121")]
        Item1121,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1122")]
        Item1122,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1124")]
        Item1124,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1125")]
        Item1125,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1126")]
        Item1126,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1128")]
        Item1128,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1151")]
        Item1151,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1152")]
        Item1152,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1153")]
        Item1153,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1154")]
        Item1154,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1201")]
        Item1201,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1202")]
        Item1202,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1203")]
        Item1203,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1204")]
        Item1204,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1205")]
        Item1205,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1206")]
        Item1206,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1207")]
        Item1207,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1208")]
        Item1208,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1209")]
        Item1209,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1251")]
        Item1251,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1252")]
        Item1252,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1253")]
        Item1253,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1254")]
        Item1254,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1255")]
        Item1255,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1256")]
        Item1256,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1257")]
        Item1257,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1301")]
        Item1301,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1302")]
        Item1302,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1303")]
        Item1303,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1304")]
        Item1304,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1305")]
        Item1305,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1306")]
        Item1306,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1351")]
        Item1351,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1352")]
        Item1352,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1353")]
        Item1353,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1354")]
        Item1354,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1355")]
        Item1355,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1356")]
        Item1356,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1360")]
        Item1360,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1401")]
        Item1401,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1403")]
        Item1403,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1406")]
        Item1406,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1407")]
        Item1407,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1408")]
        Item1408,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1409")]
        Item1409,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1410")]
        Item1410,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1411")]
        Item1411,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1414")]
        Item1414,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1415")]
        Item1415,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1451")]
        Item1451,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1452")]
        Item1452,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1501")]
        Item1501,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1503")]
        Item1503,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1504")]
        Item1504,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1505")]
        Item1505,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1506")]
        Item1506,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1551")]
        Item1551,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1552")]
        Item1552,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1553")]
        Item1553,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1554")]
        Item1554,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1555")]
        Item1555,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1556")]
        Item1556,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1557")]
        Item1557,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1601")]
        Item1601,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1602")]
        Item1602,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1603")]
        Item1603,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1604")]
        Item1604,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1605")]
        Item1605,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1651")]
        Item1651,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1652")]
        Item1652,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1653")]
        Item1653,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1658")]
        Item1658,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1659")]
        Item1659,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1660")]
        Item1660,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1661")]
        Item1661,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1662")]
        Item1662,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1663")]
        Item1663,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1664")]
        Item1664,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1901")]
        Item1901,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1902")]
        Item1902,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1903")]
        Item1903,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1904")]
        Item1904,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1905")]
        Item1905,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1906")]
        Item1906,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1907")]
        Item1907,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1908")]
        Item1908,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1909")]
        Item1909,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1910")]
        Item1910,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1911")]
        Item1911,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1912")]
        Item1912,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1913")]
        Item1913,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1914")]
        Item1914,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1915")]
        Item1915,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1916")]
        Item1916,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1917")]
        Item1917,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1918")]
        Item1918,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1919")]
        Item1919,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1920")]
        Item1920,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1921")]
        Item1921,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1922")]
        Item1922,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1923")]
        Item1923,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1924")]
        Item1924,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1925")]
        Item1925,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1926")]
        Item1926,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1931")]
        Item1931,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1932")]
        Item1932,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1933")]
        Item1933,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1934")]
        Item1934,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1949")]
        Item1949,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2101")]
        Item2101,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2102")]
        Item2102,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2111")]
        Item2111,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2113")]
        Item2113,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2116")]
        Item2116,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2117")]
        Item2117,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2118")]
        Item2118,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2120")]
        Item2120,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2121")]
        Item2121,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2122")]
        Item2122,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2124")]
        Item2124,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2125")]
        Item2125,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2126")]
        Item2126,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2128")]
        Item2128,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2151")]
        Item2151,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2152")]
        Item2152,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2153")]
        Item2153,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2154")]
        Item2154,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2201")]
        Item2201,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2202")]
        Item2202,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2203")]
        Item2203,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2204")]
        Item2204,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2205")]
        Item2205,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2206")]
        Item2206,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2207")]
        Item2207,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2208")]
        Item2208,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2209")]
        Item2209,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2251")]
        Item2251,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2252")]
        Item2252,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2253")]
        Item2253,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2254")]
        Item2254,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2255")]
        Item2255,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2256")]
        Item2256,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2257")]
        Item2257,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2301")]
        Item2301,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2302")]
        Item2302,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2303")]
        Item2303,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2304")]
        Item2304,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2305")]
        Item2305,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2306")]
        Item2306,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2351")]
        Item2351,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2352")]
        Item2352,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2353")]
        Item2353,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2354")]
        Item2354,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2355")]
        Item2355,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2356")]
        Item2356,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2401")]
        Item2401,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2403")]
        Item2403,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2406")]
        Item2406,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2407")]
        Item2407,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2408")]
        Item2408,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2409")]
        Item2409,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2410")]
        Item2410,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2411")]
        Item2411,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2414")]
        Item2414,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2415")]
        Item2415,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2501")]
        Item2501,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2503")]
        Item2503,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2504")]
        Item2504,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2505")]
        Item2505,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2506")]
        Item2506,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2551")]
        Item2551,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2552")]
        Item2552,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2553")]
        Item2553,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2554")]
        Item2554,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2555")]
        Item2555,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2556")]
        Item2556,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2557")]
        Item2557,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2603")]
        Item2603,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2651")]
        Item2651,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2652")]
        Item2652,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2653")]
        Item2653,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2658")]
        Item2658,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2659")]
        Item2659,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2660")]
        Item2660,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2661")]
        Item2661,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2662")]
        Item2662,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2663")]
        Item2663,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2664")]
        Item2664,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2901")]
        Item2901,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2902")]
        Item2902,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2903")]
        Item2903,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2904")]
        Item2904,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2905")]
        Item2905,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2906")]
        Item2906,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2907")]
        Item2907,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2908")]
        Item2908,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2909")]
        Item2909,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2910")]
        Item2910,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2911")]
        Item2911,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2912")]
        Item2912,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2913")]
        Item2913,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2914")]
        Item2914,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2915")]
        Item2915,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2916")]
        Item2916,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2917")]
        Item2917,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2918")]
        Item2918,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2919")]
        Item2919,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2920")]
        Item2920,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2921")]
        Item2921,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2922")]
        Item2922,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2923")]
        Item2923,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2924")]
        Item2924,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2925")]
        Item2925,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2931")]
        Item2931,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2932")]
        Item2932,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2933")]
        Item2933,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2934")]
        Item2934,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2949")]
        Item2949,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3101")]
        Item3101,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3102")]
        Item3102,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3126")]
        Item3126,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3127")]
        Item3127,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3128")]
        Item3128,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3201")]
        Item3201,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3202")]
        Item3202,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3205")]
        Item3205,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3206")]
        Item3206,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3207")]
        Item3207,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3211")]
        Item3211,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3251")]
        Item3251,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3301")]
        Item3301,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3351")]
        Item3351,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3352")]
        Item3352,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3353")]
        Item3353,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3354")]
        Item3354,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3355")]
        Item3355,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3356")]
        Item3356,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3503")]
        Item3503,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3551")]
        Item3551,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3553")]
        Item3553,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3556")]
        Item3556,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3651")]
        Item3651,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3652")]
        Item3652,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3653")]
        Item3653,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3930")]
        Item3930,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3949")]
        Item3949,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5101")]
        Item5101,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5102")]
        Item5102,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5103")]
        Item5103,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5104")]
        Item5104,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5105")]
        Item5105,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5106")]
        Item5106,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5109")]
        Item5109,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5110")]
        Item5110,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5111")]
        Item5111,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5112")]
        Item5112,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5113")]
        Item5113,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5114")]
        Item5114,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5115")]
        Item5115,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5116")]
        Item5116,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5117")]
        Item5117,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5118")]
        Item5118,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5119")]
        Item5119,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5120")]
        Item5120,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5122")]
        Item5122,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5123")]
        Item5123,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5124")]
        Item5124,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5125")]
        Item5125,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5151")]
        Item5151,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5152")]
        Item5152,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5153")]
        Item5153,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5155")]
        Item5155,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5156")]
        Item5156,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5201")]
        Item5201,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5202")]
        Item5202,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5205")]
        Item5205,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5206")]
        Item5206,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5207")]
        Item5207,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5208")]
        Item5208,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5209")]
        Item5209,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5210")]
        Item5210,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5251")]
        Item5251,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5252")]
        Item5252,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5253")]
        Item5253,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5254")]
        Item5254,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5255")]
        Item5255,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5256")]
        Item5256,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5257")]
        Item5257,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5258")]
        Item5258,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5351")]
        Item5351,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5352")]
        Item5352,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5353")]
        Item5353,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5354")]
        Item5354,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5355")]
        Item5355,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5356")]
        Item5356,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5357")]
        Item5357,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5359")]
        Item5359,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5360")]
        Item5360,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5401")]
        Item5401,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5402")]
        Item5402,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5403")]
        Item5403,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5405")]
        Item5405,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5408")]
        Item5408,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5409")]
        Item5409,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5410")]
        Item5410,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5411")]
        Item5411,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5412")]
        Item5412,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5413")]
        Item5413,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5414")]
        Item5414,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5415")]
        Item5415,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5451")]
        Item5451,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5501")]
        Item5501,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5502")]
        Item5502,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5503")]
        Item5503,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5504")]
        Item5504,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5505")]
        Item5505,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5551")]
        Item5551,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5552")]
        Item5552,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5553")]
        Item5553,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5554")]
        Item5554,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5555")]
        Item5555,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5556")]
        Item5556,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5557")]
        Item5557,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5601")]
        Item5601,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5602")]
        Item5602,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5603")]
        Item5603,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5605")]
        Item5605,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5606")]
        Item5606,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5651")]
        Item5651,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5652")]
        Item5652,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5653")]
        Item5653,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5654")]
        Item5654,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5655")]
        Item5655,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5656")]
        Item5656,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5657")]
        Item5657,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5658")]
        Item5658,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5659")]
        Item5659,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5660")]
        Item5660,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5661")]
        Item5661,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5662")]
        Item5662,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5663")]
        Item5663,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5664")]
        Item5664,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5665")]
        Item5665,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5666")]
        Item5666,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5667")]
        Item5667,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5901")]
        Item5901,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5902")]
        Item5902,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5903")]
        Item5903,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5904")]
        Item5904,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5905")]
        Item5905,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5906")]
        Item5906,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5907")]
        Item5907,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5908")]
        Item5908,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5909")]
        Item5909,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5910")]
        Item5910,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5911")]
        Item5911,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5912")]
        Item5912,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5913")]
        Item5913,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5914")]
        Item5914,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5915")]
        Item5915,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5916")]
        Item5916,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5917")]
        Item5917,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5918")]
        Item5918,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5919")]
        Item5919,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5920")]
        Item5920,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5921")]
        Item5921,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5922")]
        Item5922,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5923")]
        Item5923,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5924")]
        Item5924,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5925")]
        Item5925,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5926")]
        Item5926,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5927")]
        Item5927,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5928")]
        Item5928,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5929")]
        Item5929,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5931")]
        Item5931,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5932")]
        Item5932,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5933")]
        Item5933,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5934")]
        Item5934,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5949")]
        Item5949,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6101")]
        Item6101,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6102")]
        Item6102,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6103")]
        Item6103,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6104")]
        Item6104,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6105")]
        Item6105,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6106")]
        Item6106,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6107")]
        Item6107,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6108")]
        Item6108,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6109")]
        Item6109,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6110")]
        Item6110,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6111")]
        Item6111,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6112")]
        Item6112,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6113")]
        Item6113,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6114")]
        Item6114,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6115")]
        Item6115,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6116")]
        Item6116,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6117")]
        Item6117,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6118")]
        Item6118,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6119")]
        Item6119,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6120")]
        Item6120,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6122")]
        Item6122,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6123")]
        Item6123,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6124")]
        Item6124,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6125")]
        Item6125,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6151")]
        Item6151,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6152")]
        Item6152,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6153")]
        Item6153,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6155")]
        Item6155,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6156")]
        Item6156,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6201")]
        Item6201,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6202")]
        Item6202,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6205")]
        Item6205,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6206")]
        Item6206,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6207")]
        Item6207,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6208")]
        Item6208,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6209")]
        Item6209,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6210")]
        Item6210,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6251")]
        Item6251,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6252")]
        Item6252,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6253")]
        Item6253,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6254")]
        Item6254,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6255")]
        Item6255,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6256")]
        Item6256,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6257")]
        Item6257,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6258")]
        Item6258,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6351")]
        Item6351,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6352")]
        Item6352,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6353")]
        Item6353,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6354")]
        Item6354,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6355")]
        Item6355,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6356")]
        Item6356,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6357")]
        Item6357,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6359")]
        Item6359,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6360")]
        Item6360,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6401")]
        Item6401,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6402")]
        Item6402,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6403")]
        Item6403,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6404")]
        Item6404,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6408")]
        Item6408,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6409")]
        Item6409,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6410")]
        Item6410,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6411")]
        Item6411,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6412")]
        Item6412,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6413")]
        Item6413,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6414")]
        Item6414,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6415")]
        Item6415,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6501")]
        Item6501,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6502")]
        Item6502,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6503")]
        Item6503,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6504")]
        Item6504,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6505")]
        Item6505,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6551")]
        Item6551,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6552")]
        Item6552,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6553")]
        Item6553,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6554")]
        Item6554,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6555")]
        Item6555,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6556")]
        Item6556,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6557")]
        Item6557,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6603")]
        Item6603,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6651")]
        Item6651,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6652")]
        Item6652,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6653")]
        Item6653,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6654")]
        Item6654,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6655")]
        Item6655,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6656")]
        Item6656,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6657")]
        Item6657,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6658")]
        Item6658,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6659")]
        Item6659,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6660")]
        Item6660,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6661")]
        Item6661,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6662")]
        Item6662,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6663")]
        Item6663,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6664")]
        Item6664,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6665")]
        Item6665,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6666")]
        Item6666,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6667")]
        Item6667,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6901")]
        Item6901,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6902")]
        Item6902,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6903")]
        Item6903,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6904")]
        Item6904,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6905")]
        Item6905,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6906")]
        Item6906,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6907")]
        Item6907,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6908")]
        Item6908,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6909")]
        Item6909,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6910")]
        Item6910,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6911")]
        Item6911,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6912")]
        Item6912,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6913")]
        Item6913,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6914")]
        Item6914,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6915")]
        Item6915,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6916")]
        Item6916,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6917")]
        Item6917,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6918")]
        Item6918,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6919")]
        Item6919,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6920")]
        Item6920,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6921")]
        Item6921,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6922")]
        Item6922,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6923")]
        Item6923,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6924")]
        Item6924,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6925")]
        Item6925,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6929")]
        Item6929,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6931")]
        Item6931,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6932")]
        Item6932,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6933")]
        Item6933,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6934")]
        Item6934,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6949")]
        Item6949,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7101")]
        Item7101,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7102")]
        Item7102,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7105")]
        Item7105,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7106")]
        Item7106,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7127")]
        Item7127,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7201")]
        Item7201,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7202")]
        Item7202,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7205")]
        Item7205,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7206")]
        Item7206,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7207")]
        Item7207,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7210")]
        Item7210,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7211")]
        Item7211,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7251")]
        Item7251,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7358")]
        Item7358,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7501")]
        Item7501,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7551")]
        Item7551,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7553")]
        Item7553,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7556")]
        Item7556,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7651")]
        Item7651,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7654")]
        Item7654,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7667")]
        Item7667,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7930")]
        Item7930,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7949")]
        Item7949,
    }
}
