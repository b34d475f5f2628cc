/*
 * Declares RAS report-definition enumerations for AM/PM placement, alignment, chart style
 * subtypes, bar size, chart color and data-point labels. Each carries a Guid attribute that gives
 * the type its COM identity.
 */
namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
    using System;
    using System.Runtime.InteropServices;
    using CrystalDecisions.ReportAppServer;
    
    
    /// <summary>
    /// The CrAMPMFormatEnum enumeration.
    /// </summary>
    [Guid("A2D6DCDD-EC22-4983-944B-0CD13251B73F")]
    public enum CrAMPMFormatEnum
    {
        crAMPMFormatBefore = 0,
        crAMPMFormatAfter = 1,
    }

    /// <summary>
    /// The CrAlignmentEnum enumeration.
    /// </summary>
    [Guid("2478B9D6-4173-11D3-9D7E-00902741EE80")]
    public enum CrAlignmentEnum
    {
        /// <summary>
        /// One enum holds both horizontal alignments (1 to 5) and vertical ones (6 to 8), with 0 as
        /// the default, so a value's axis is known only from its range.
        /// </summary>
        crAlignmentDefault = 0,
        crAlignmentLeft = 1,
        crAlignmentHorizontalCenter = 2,
        crAlignmentRight = 3,
        crAlignmentJustified = 4,
        crAlignmentDecimal = 5,
        crAlignmentTop = 6,
        crAlignmentVerticalCenter = 7,
        crAlignmentBottom = 8,
    }

    /// <summary>
    /// The CrAreaChartStyleSubtypeEnum enumeration.
    /// </summary>
    [Guid("ED338183-7EA3-11D4-9E22-00902741EE80")]
    public enum CrAreaChartStyleSubtypeEnum
    {
        /// <summary>
        /// First and Last bound the area subtypes: First shares 0x14 with Absolute, so ToString of
        /// 0x14 may give either name. Last is 0x1D while the highest named subtype is 0x19, so a
        /// First-to-Last range check also passes 0x1A to 0x1D.
        /// </summary>
        crAreaChartStyleSubtypeFirst = 0x14,
        crAreaChartStyleSubtypeLast = 0x1D,
        crAreaChartStyleSubtypeAbsolute = 0x14,
        crAreaChartStyleSubtypeStacked = 0x15,
        crAreaChartStyleSubtypePercent = 0x16,
        crAreaChartStyleSubtypeFaked3DAbsolute = 0x17,
        crAreaChartStyleSubtypeFaked3DStacked = 0x18,
        crAreaChartStyleSubtypeFaked3DPercent = 0x19,
    }

    /// <summary>
    /// The CrBarChartStyleSubtypeEnum enumeration.
    /// </summary>
    [Guid("ED338181-7EA3-11D4-9E22-00902741EE80")]
    public enum CrBarChartStyleSubtypeEnum
    {
        /// <summary>
        /// As with the area subtypes, First shares 0 with SideBySide, and Last is 9, above the
        /// highest named subtype, 5.
        /// </summary>
        crBarChartStyleSubtypeFirst = 0,
        crBarChartStyleSubtypeLast = 9,
        crBarChartStyleSubtypeSideBySide = 0,
        crBarChartStyleSubtypeStacked = 1,
        crBarChartStyleSubtypePercent = 2,
        crBarChartStyleSubtypeFaked3DSideBySide = 3,
        crBarChartStyleSubtypeFaked3DStacked = 4,
        crBarChartStyleSubtypeFaked3DPercent = 5,
    }
    
    /// <summary>
    /// The CrBarSizeEnum enumeration.
    /// </summary>
    [Guid("F66C3C23-45DE-11D3-9333-00A0C9B82A37")]
    public enum CrBarSizeEnum
    {
        crBarSizeMin = 0,
        crBarSizeSmall = 1,
        crBarSizeAverage = 2,
        crBarSizeLarge = 3,
        crBarSizeMax = 4,
    }

    /// <summary>
    /// The CrChartColorEnum enumeration.
    /// </summary>
    [Guid("F66C3C21-45DE-11D3-9333-00A0C9B82A37")]
    public enum CrChartColorEnum
    {
        crChartColorColor = 0,
        crChartColorBW = 1,
    }

    /// <summary>
    /// The CrChartDataPointEnum enumeration.
    /// </summary>
    [Guid("F66C3C2B-45DE-11D3-9333-00A0C9B82A37")]
    public enum CrChartDataPointEnum
    {
        crChartDataPointNone = 0,
        crChartDataPointShowLabel = 1,
        crChartDataPointShowValue = 2,
    }
}
