/*
 * Declares enumerations for the report data definition model: locale identifiers, connection
 * kinds, field display name types and field kinds. The last three carry Guid attributes that give
 * them a fixed identity for COM interop; the locale enumeration has none. Zero is a defined member
 * in every enumeration, so the default value of a variable of any of these types is a named
 * member.
 */
using System;
using System.Runtime.InteropServices;
namespace CrystalDecisions.ReportAppServer.DataDefModel
{

    /// <summary>
    /// Members are Windows locale identifiers (LCIDs). The low 10 bits hold the primary language
    /// and the bits above hold the sublanguage, so regional variants of one language share the low
    /// bits. For example, 1033 is 0x0409 (language 0x09, sublanguage 1) and English Australia,
    /// 3081, is 0x0C09 (the same language, sublanguage 3).
    /// </summary>
    public enum CeLocale
    {
        ceLocaleNeutral = 0,
        /// <summary>
        /// 1024 (0x0400) and 2048 (0x0800) have a neutral language with sublanguage 1 or 2; these
        /// are the Windows values for the user's and the system's default locale.
        /// </summary>
        ceLocaleUserDefault = 1024,
        ceLocaleSystemDefault = 2048,
        ceLocaleGerman = 1031,
        ceLocaleGermanSwitzerland = 2055,
        ceLocaleGermanAustria = 3079,
        ceLocaleGermanLuxembourg = 4103,
        ceLocaleGermanLiechtenstein = 5127,
        ceLocaleEnglish = 1033,
        /// <summary>
        /// This member is an alias with the same value as ceLocaleEnglish, so formatting 1033 back
        /// to a name cannot tell the two apart.
        /// </summary>
        ceLocaleEnglishUS = ceLocaleEnglish,
        ceLocaleEnglishUK = 2057,
        ceLocaleEnglishAustralia = 3081,
        ceLocaleEnglishCanada = 4105,
        ceLocaleEnglishNewZealand = 5129,
        ceLocaleEnglishIreland = 6153,
        ceLocaleEnglishSouthAfrica = 7177,
        ceLocaleEnglishJamaica = 8201,
        ceLocaleEnglishCaribbean = 9225,
        ceLocaleEnglishBelize = 10249,
        ceLocaleEnglishTrinidad = 11273,
        ceLocaleEnglishZimbabwe = 12297,
        ceLocaleEnglishPhilippines = 13321,
        ceLocaleFrench = 1036,
        ceLocaleFrenchBelgium = 2060,
        ceLocaleFrenchCanada = 3084,
        ceLocaleFrenchSwitzerland = 4108,
        ceLocaleFrenchLuxembourg = 5132,
        ceLocaleFrenchMonaco = 6156,
        ceLocaleJapanese = 1041,
        ceLocaleSpanish = 1034,
        ceLocaleSpanishMexico = 2058,
        ceLocaleSpanishModern = 3082,
        ceLocaleSpanishGuatemala = 4106,
        ceLocaleSpanishCostaRica = 5130,
        ceLocaleSpanishPanama = 6154,
        ceLocaleSpanishDominicanRepublic = 7178,
        ceLocaleSpanishVenezuela = 8202,
        ceLocaleSpanishColombia = 9226,
        ceLocaleSpanishPeru = 10250,
        ceLocaleSpanishArgentina = 11274,
        ceLocaleSpanishEcuador = 12298,
        ceLocaleSpanishChile = 13322,
        ceLocaleSpanishUruguay = 14346,
        ceLocaleSpanishParaguay = 15370,
        ceLocaleSpanishBolivia = 16394,
        ceLocaleSpanishElSalvador = 17418,
        ceLocaleSpanishHonduras = 18442,
        ceLocaleSpanishNicaragua = 19466,
        ceLocaleSpanishPuertoRico = 20490,
        ceLocaleItalian = 1040,
        ceLocaleItalianSwitzerland = 2064,
        ceLocalePortuguese = 2070,
        /// <summary>
        /// Portuguese uses sublanguage 2 (2070 is 0x0816), while Brazilian Portuguese uses
        /// sublanguage 1 (1046 is 0x0416).
        /// </summary>
        ceLocalePortugueseBrazilian = 1046,
        ceLocaleChineseTaiwanRegion = 1028,
        ceLocaleChinesePRChina = 2052,
        ceLocaleChineseHongKong = 3076,
        ceLocaleChineseSingapore = 4100,
        ceLocaleChineseMacao = 5124,
        ceLocaleKorean = 1042,
        ceLocaleRussian = 1049,
        ceLocaleRussianMoldova = 2073,
        ceLocaleThai = 1054,
        ceLocaleHebrew = 1037,
        ceLocaleArabicSaudiArabia = 1025,
        ceLocaleArabicIraq = 2049,
        ceLocaleArabicEgypt = 3073,
        ceLocaleArabicLibya = 4097,
        ceLocaleArabicAlgeria = 5121,
        ceLocaleArabicMorocco = 6145,
        ceLocaleArabicTunisia = 7169,
        ceLocaleArabicOman = 8193,
        ceLocaleArabicYemen = 9217,
        ceLocaleArabicSyria = 10241,
        ceLocaleArabicJordan = 11265,
        ceLocaleArabicLebanon = 12289,
        ceLocaleArabicKuwait = 13313,
        ceLocaleArabicUAE = 14337,
        ceLocaleArabicBahrain = 15361,
        ceLocaleArabicQatar = 16385,
        ceLocaleDutchNetherlands = 1043,
        ceLocaleDutchBelgium = 2067,
        /// <summary>
        /// A few members, such as 29 here, 62 for Malay and 20 for Norwegian, are below 1024. They
        /// therefore hold a primary language with no sublanguage, unlike the full identifiers
        /// around them.
        /// </summary>
        ceLocaleSwedish = 29,
        ceLocaleSwedishFinland = 2077,
        ceLocaleSwedishSweden = 1053,
        ceLocaleSerbian = 2074,
        ceLocaleSerbianBosnia = 6170,
        ceLocaleBulgarian = 1026,
        ceLocaleCatalan = 1027,
        ceLocaleCzech = 1029,
        ceLocaleDanish = 1030,
        ceLocaleGreek = 1032,
        ceLocaleFinnish = 1035,
        ceLocaleHungarian = 1038,
        ceLocaleIcelandic = 1039,
        ceLocaleMalay = 62,
        ceLocaleMalayMalaysia = 1086,
        ceLocaleMalayBrunei = 2110,
        ceLocaleNorwegian = 20,
        ceLocaleNorwegianBokmal = 1044,
        ceLocaleNorwegianNynorsk = 2068,
        ceLocalePolish = 1045,
        ceLocaleRomanian = 1048,
        ceLocaleCroatian = 1050,
        ceLocaleSlovak = 1051,
        ceLocaleAlbanian = 1052,
        ceLocaleTurkish = 1055,
        ceLocaleIndonesian = 1057,
        ceLocaleUkrainian = 1058,
        ceLocaleBelarusian = 1059,
        ceLocaleSlovenian = 1060,
        ceLocaleEstonian = 1061,
        ceLocaleLatvian = 1062,
        ceLocaleLithuanian = 1063,
        ceLocalePersian = 1065,
        ceLocaleVietnamese = 1066,
        ceLocaleArmenian = 1067,
        ceLocaleBasque = 1069,
        ceLocaleMacedonian = 1071,
        ceLocaleAfrikaans = 1078,
        ceLocaleFaroese = 1080,
        ceLocaleHindi = 1081,
        ceLocaleSwahili = 1089,
        ceLocaleGujarati = 1095,
        ceLocaleTamil = 1097,
        ceLocaleTelugu = 1098,
        ceLocaleKannada = 1099,
        ceLocaleMarathi = 1102,
        ceLocaleGallegan = 1110,
        ceLocaleKonkani = 1111,
        ceLocaleAzerbaijani = 1068,
        ceLocaleBengali = 1093,
        ceLocaleBosnian = 5146,
        ceLocaleGeorgian = 1079,
        ceLocaleKazakh = 1087,
        ceLocaleMalayalam = 1100,
        ceLocaleMaltese = 1082,
        ceLocaleMongolian = 1104,
        ceLocalePunjabi = 1094,
        ceLocaleSami = 1083,
        ceLocaleSyriac = 1114,
        ceLocaleTswana = 1074,
        ceLocaleUzbek = 1091,
        ceLocaleWelsh = 1106,
        ceLocaleXhosa = 1076,
        ceLocaleZulu = 1077,
    }

    /// <summary>
    /// Connection kinds run from 0 (Unknown) to 10 with no gaps. They cross COM as plain integers,
    /// so each member's number, not its name, is what identifies it.
    /// </summary>
    [Guid("AD5C0FA1-A4B7-4207-8B8F-DD5CF091F517")]
    public enum CrConnectionInfoKindEnum
    {
        crConnectionInfoKindUnknown = 0,
        crConnectionInfoKindSQL = 1,
        crConnectionInfoKindQuery = 2,
        crConnectionInfoKindMetaData = 3,
        crConnectionInfoKindDBFile = 4,
        crConnectionInfoKindCRQE = 5,
        crConnectionInfoKindOLAP = 6,
        crConnectionInfoKindUniverse = 7,
        crConnectionInfoKindDSL = 8,
        crConnectionInfoKindBICS = 9,
        crConnectionInfoKindPQuery = 10,
    }

    /// <summary>
    /// Selects which form of a field's name is shown, from the plain name (0) through short, long,
    /// description and formula to heading text (5).
    /// </summary>
    [Guid("9CDC8842-E43E-11D3-90CC-00A0C9E71419")]
    public enum CrFieldDisplayNameTypeEnum
    {
        crFieldDisplayNameName = 0,
        crFieldDisplayNameShort = 1,
        crFieldDisplayNameLong = 2,
        crFieldDisplayNameDescription = 3,
        crFieldDisplayNameFormula = 4,
        crFieldDisplayNameHeadingText = 5,
    }

    /// <summary>
    /// Classifies where a field's value comes from: database, formula, parameter, special, summary,
    /// group name or running total, numbered 1 to 7. Unknown is 0, which is also the value of an
    /// unset variable of this type.
    /// </summary>
    [Guid("78F74B34-14AE-11D4-9DFC-00902741EE80")]
    public enum CrFieldKindEnum
    {
        crFieldKindUnknownField = 0,
        crFieldKindDBField = 1,
        crFieldKindFormulaField = 2,
        crFieldKindParameterField = 3,
        crFieldKindSpecialField = 4,
        crFieldKindSummaryField = 5,
        crFieldKindGroupNameField = 6,
        crFieldKindRunningTotalField = 7,
    }
}
