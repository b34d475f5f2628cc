/*
 * Translates report definitions read through the Crystal Reports Report Application Server (RAS)
 * SDK into the values FlexReport uses: colors, line styles and widths, alignment, paper size and
 * orientation, sort direction, fonts, and .NET format strings for date, time, date-time and
 * numeric fields. RAS formula text for special variables and aggregates is rewritten into
 * FlexReport expressions through two lookup tables that the static constructor fills once before
 * any member runs. Two lazily computed, cached static properties probe the machine: one loads the
 * four RAS assemblies and checks their version, recording what it found in public static fields;
 * the other searches Program Files for the xtreme.mdb sample database.
 */
using C1.Win.C1Document;
using C1.Win.FlexReport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

using CrystalDecisions.ReportAppServer.ClientDoc;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;
using CrystalDecisions.Shared;
using System.Diagnostics;
using System.Reflection;

namespace C1.Win.OblaRex
{
   /// <summary>
   /// Holds only static members; the lookup tables and the two cached probe results are shared by
   /// every caller for the life of the process.
   /// </summary>
   internal class Utils
   {
      // key is formula from RAS [sample: PrintDate]
      // value is expression for FlexReport and value type of the field
      private static readonly IDictionary<string, Tuple<string, CrFieldValueTypeEnum>> SpecialVars = new Dictionary<string, Tuple<string, CrFieldValueTypeEnum>>();

      // key is name from RAS, value is name used in FlexReport
      private static readonly IDictionary<string, string> AggregateNames = new Dictionary<string, string>(); 

      //Crystal Reports Server .NET SDK
      private const string RASClientDocName = "CrystalDecisions.ReportAppServer.ClientDoc, Version=13.0.4000.0, Culture=neutral, PublicKeyToken=692FBEA5521E1304";
      private const string RASControllersName = "CrystalDecisions.ReportAppServer.Controllers, Version=13.0.4000.0, Culture=neutral, PublicKeyToken=692FBEA5521E1304";
      private const string RASDataDefModelName = "CrystalDecisions.ReportAppServer.DataDefModel, Version=13.0.4000.0, Culture=neutral, PublicKeyToken=692FBEA5521E1304";
      private const string RASReportDefModelName = "CrystalDecisions.ReportAppServer.ReportDefModel, Version=13.0.4000.0, Culture=neutral, PublicKeyToken=692FBEA5521E1304";
      /// <summary>
      /// The partial names carry no version or key, so they are tried only when the exact strong
      /// names fail with an IOException; whatever version they load is then checked against
      /// MinSupportedRASVersion.
      /// </summary>
      private const string RASClientDocPartialName = "CrystalDecisions.ReportAppServer.ClientDoc";
      private const string RASControllersPartialName = "CrystalDecisions.ReportAppServer.Controllers";
      private const string RASDataDefModelPartialName = "CrystalDecisions.ReportAppServer.DataDefModel";
      private const string RASReportDefModelPartialName = "CrystalDecisions.ReportAppServer.ReportDefModel";

      /// <summary>
      /// Compared with the assembly version of the ClientDoc assembly, not its file version; an
      /// older assembly makes IsRASInstalledAndSupported false even when all four assemblies load.
      /// </summary>
      public static readonly Version MinSupportedRASVersion = new Version(13, 0, 2000, 0);
      public static readonly Version MinSupportedRASFileVersion = new Version(13, 0, 14, 1720);     

      /// <summary>
      /// Runs once before the first use of Utils, so the lookup tables are complete before any Try*
      /// method reads them; adding a duplicate key here would throw and leave the class unusable.
      /// </summary>
      static Utils()
      {
         SpecialVars.Add("ReportTitle", Tuple.Create("Report.ReportName", CrFieldValueTypeEnum.crFieldValueTypeStringField));
         SpecialVars.Add("PrintDate", Tuple.Create("Now()", CrFieldValueTypeEnum.crFieldValueTypeDateField));
         SpecialVars.Add("PrintTime", Tuple.Create("Now()", CrFieldValueTypeEnum.crFieldValueTypeTimeField));
         SpecialVars.Add("PageNumber", Tuple.Create("[Page]", CrFieldValueTypeEnum.crFieldValueTypeNumberField));
         SpecialVars.Add("PageCount", Tuple.Create("[Pages]", CrFieldValueTypeEnum.crFieldValueTypeNumberField));

         // No RAS name in this table is a prefix of another, so the StartsWith scans in
         // TryConvertAggregate and TryGetAggregate match at most one key whatever the dictionary's
         // enumeration order.
         AggregateNames.Add("Sum", "Sum");
         AggregateNames.Add("Count", "Count");
         AggregateNames.Add("Average", "Avg");
         AggregateNames.Add("Minimum", "Min");
         AggregateNames.Add("Maximum", "Max");
         AggregateNames.Add("PopVariance", "VarP");
         AggregateNames.Add("SampleVariance", "Var");
         AggregateNames.Add("PopStandardDeviation", "StDevP");
         AggregateNames.Add("SampleStandardDeviation", "StDev");
         // PercentOfSum has no FlexReport counterpart in this table and falls back to a plain Sum
         // of the same field.
         AggregateNames.Add("PercentOfSum", "Sum");
      }

      /// <summary>
      /// Tri-state cache: null means not yet checked, and after the first check it holds the final
      /// answer, so the assemblies are probed at most once.
      /// </summary>
      private static bool? _isRASInstalledAndSupported = null;

      /// <summary>
      /// Reading this property is what fills RASVersion and RASFileVersion; code that reads those
      /// fields first sees null and an empty string.
      /// </summary>
      public static bool IsRASInstalledAndSupported
      {
         get
         {
            if (!_isRASInstalledAndSupported.HasValue)
            {
               VerifyRasInstalledAndSupported();
            }

            return _isRASInstalledAndSupported.HasValue && _isRASInstalledAndSupported.Value;
         }
      }

      /// <summary>
      /// Set as a side effect of VerifyRasInstalledAndSupported; RASVersion stays null when the
      /// ClientDoc assembly could not be loaded.
      /// </summary>
      public static Version RASVersion = null;
      public static string RASFileVersion = "";

      /// <summary>
      /// Loads the four RAS assemblies, strong name first and partial name as a fallback, then
      /// records the ClientDoc assembly's version and file version and caches whether everything
      /// loaded at a supported version.
      /// </summary>
      private static void VerifyRasInstalledAndSupported()
      {
         // Guards against repeating the probe if called directly after the cache is already set.
         if (_isRASInstalledAndSupported.HasValue) return;

         Assembly clientDocAssembly = null;
         Assembly controllersAssembly = null;
         Assembly dataDefModelAssembly = null;
         Assembly reportDefModelAssembly = null;

         try
         {
            // FileNotFoundException derives from IOException, so a missing strong-named assembly
            // lands in the inner catch; a load failure in the fallback, or a
            // BadImageFormatException from either, falls through to the outer catch.
            try
            {
               // Need to use try-catch as Assembly.Load throws a FileNotFoundException if it cannot
               // find the assembly in the GAC
               clientDocAssembly = Assembly.Load(RASClientDocName);
               controllersAssembly = Assembly.Load(RASControllersName);
               dataDefModelAssembly = Assembly.Load(RASDataDefModelName);
               reportDefModelAssembly = Assembly.Load(RASReportDefModelName);
            }
            catch (System.IO.IOException)
            {
               // The fallback reloads all four by partial name, replacing any assemblies already
               // loaded by strong name before the failure.
               clientDocAssembly = Assembly.Load(RASClientDocPartialName);
               controllersAssembly = Assembly.Load(RASControllersPartialName);
               dataDefModelAssembly = Assembly.Load(RASDataDefModelPartialName);
               reportDefModelAssembly = Assembly.Load(RASReportDefModelPartialName);
            }
         }
         catch (Exception ex) when (ex is BadImageFormatException || ex is System.IO.IOException)
         {
            // Assembly.Load error, or an assembly not found by either name. Hard to tell anything.
         }

         // All four assemblies must load; an assembly that fails to load leaves the rest null.
         bool isRasAssemblyLoaded = (clientDocAssembly != null) && (controllersAssembly != null)
            && (dataDefModelAssembly != null) && (reportDefModelAssembly != null);
         // Assembly version, for example 13.0.4000.0 when the strong name succeeded; this is the
         // value compared with MinSupportedRASVersion below.
         RASVersion = clientDocAssembly != null ? clientDocAssembly.GetName().Version : null;
         // Throws when clientDocAssembly is null or its location yields no version info;
         // RASFileVersion then keeps its previous value.
         try
         {
            RASFileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(clientDocAssembly.Location).FileVersion;
         }
         catch { }

         // The null test short-circuits before the comparison, so a missing ClientDoc assembly
         // gives false rather than comparing a null version.
         bool isRasVersionOk = clientDocAssembly != null && RASVersion >= MinSupportedRASVersion;

         // Once set, this value is never recomputed, even if the assemblies become available later
         // in the process.
         _isRASInstalledAndSupported = isRasAssemblyLoaded && isRasVersionOk;
      }

      // static for Xtreme Sample Path
      private static string _xtremeSamplePath = null;

      /// <summary>
      /// FindXtremeSample always assigns a non-null path, so the search runs only on the first read
      /// and later reads return the cached string.
      /// </summary>
      public static string XtremeSamplePath
      {
         get
         {
            if (_xtremeSamplePath != null)
            {
               return _xtremeSamplePath;
            }

            FindXtremeSample();

            return _xtremeSamplePath;
         }
      }

      /// <summary>
      /// Chooses the sample database path in priority order: the first Databases\xtreme.mdb found
      /// under a legacy sample folder, then the fixed current path under Program Files, otherwise
      /// the hard-coded default assigned first.
      /// </summary>
      private static void FindXtremeSample()
      {
         string programFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

         // set default xtreme.mdb path
         _xtremeSamplePath = @"c:\Program Files\Microsoft Visual Studio .NET\Crystal Reports\Samples\Database\xtreme.mdb";

         // Searched in list order, newest first, and the loop stops at the first hit, so when
         // several are installed the earliest entry in this list wins.
         var legacyPaths = new List<string>
         {
            @"\Microsoft Visual Studio 11.0\Crystal Reports\Samples",
            @"\Microsoft Visual Studio 10.0\Crystal Reports\Samples",
            @"\Microsoft Visual Studio 9.0\Crystal Reports\Samples",
            @"\Microsoft Visual Studio 8\Crystal Reports\Samples",
            @"\Business Objects\Common\3.5\Samples",
            @"\Business Objects\Crystal Reports 11\Samples",
            @"\Crystal Decisions\Crystal Reports 10\Samples",
            @"\Crystal Decisions\Crystal Reports 9\Samples"
         };

         // Each entry is appended to the Program Files folder of the running process, which for a
         // 32-bit process on a 64-bit system is the x86 folder.
         foreach (var legacyPath in legacyPaths)
         {
            if (Directory.Exists(programFilesPath + legacyPath))
            {
               // Every subfolder of a samples folder is checked, so the database is found whatever
               // language or edition subfolder it sits in.
               foreach (string dir in Directory.GetDirectories(programFilesPath + legacyPath))
               {
                  string xtremePath = dir + @"\Databases\xtreme.mdb";
                  if (File.Exists(xtremePath))
                  {
                     _xtremeSamplePath = xtremePath;
                     return;
                  }
               }
            }
         }

         // Reached only when no legacy folder holds the file; if this path is missing too, the
         // default set at the top stays in place.
         string currentPath = programFilesPath + @"\Microsoft Visual Studio .NET\Crystal Reports\Samples\Databases\xtreme.mdb";
         if (File.Exists(currentPath))
         {
            _xtremeSamplePath = currentPath;
         }
      }

      /// <summary>
      /// Returns the zero-based position of obj among all report objects of its section, found by
      /// walking the section's collection and comparing with Equals.
      /// </summary>
      public static short GetElementIndex(ImportContext context, ISCRReportObject obj)
      {
         ReportObjects reportObjects = context.CrReportDef.FindSectionByName(obj.SectionName).ReportObjects;
         short cnt = 0;
         foreach (object reportObj in reportObjects)
         {
            // Objects of every kind are counted, so with section objects [text, line, obj] the
            // result is 2.
            if (reportObj.Equals(obj))
            {
               return cnt;
            }

            cnt++;
         }
         // If obj is not in its section, the loop ends and the result is the number of objects in
         // the section, one past the last valid index.
         return cnt;
      }

      /// <summary>
      /// Returns how many subreport objects precede obj in its section, which gives the subreport's
      /// zero-based index among subreports of that section.
      /// </summary>
      public static short GetSubreportIndex(ImportContext context, ISCRReportObject obj)
      {
         ReportObjects reportObjects = context.CrReportDef.FindSectionByName(obj.SectionName).ReportObjects;
         short cnt = 0;
         // Each element is treated as ISCRReportObject so that its Kind can be read.
         foreach (ISCRReportObject reportObj in reportObjects)
         {
            if (reportObj.Equals(obj))
            {
               return cnt;
            }

            // Only subreports advance the counter; with section objects [text, subreport A, line,
            // subreport B], B gets index 1.
            if (reportObj.Kind == CrReportObjectKindEnum.crReportObjectKindSubreport)
            {
               cnt++;
            }
         }

         // When obj is not found, the result is the total number of subreports in the section.
         return cnt;
      }

      /// <summary>
      /// Converts RAS color to color that is used in FlexReport.
      /// </summary>
      /// <param name="color">
      /// UInt32 value of RAS color. Each 8 bits represent RGB components of color. 
      /// Transparent color is represented by uint.MaxValue.
      /// </param>
      /// <returns>
      /// Color that is used in FlexReport. 
      /// If color equals to uint.MaxValue returns transparent color, 
      /// otherwise returns color that is converted from OLE color.
      /// </returns>
      public static Color ConvertColorFromUint(uint color)
      {
         // if color == uint.MaxValue then color is Transparent
         if (color == uint.MaxValue)
         {
            return C1.Win.Interop.C1Colors.Transparent;
         }

         // FromOle reads the low byte as red, the next as green and the third as blue, so 0x0000FF
         // becomes pure red.
         return ColorTranslator.FromOle((int)color);
      }

      /// <summary>
      /// Converts RAS line style to line style that is used in FlexReport.
      /// </summary>
      /// <param name="crLineStyle">Line style of RAS object.</param>
      /// <returns>Line style that is used in FlexReport.</returns>
      public static DashStyle ConvertLineStyle(CrLineStyleEnum crLineStyle)
      {
         // Only the dash pattern is mapped here; line thickness, including the doubled width for
         // double lines, comes from GetLineWidth.
         switch (crLineStyle)
         {
            case CrLineStyleEnum.crLineStyleDashed:
               return DashStyle.Dash;
            case CrLineStyleEnum.crLineStyleDotted:
               return DashStyle.Dot;
            case CrLineStyleEnum.crLineStyleSingle:
            // A double line has no dash style of its own and is drawn solid; GetLineWidth gives it
            // twice the single width.
            case CrLineStyleEnum.crLineStyleDouble:
               return DashStyle.Solid;
            case CrLineStyleEnum.crLineStyleNoLine:
               return DashStyle.Empty;
         }

         return DashStyle.Empty;         // none
      }

      /// <summary>
      /// Converts RAS alignment enum to alignment enum that is used in FlexReport.
      /// </summary>
      /// <param name="crAlignment">Reporting Application Services alignment enum.</param>
      /// <returns>FlexReport alignment enum.</returns>
      public static FieldAlignEnum ConvertAlignmentEnum(CrAlignmentEnum crAlignment)
      {
         // Every result is top-aligned; only the horizontal part of the RAS setting carries over.
         switch (crAlignment)
         {
            // FlexReport has no decimal alignment here, so decimal-aligned fields are
            // right-aligned, the same as crAlignmentRight.
            case CrAlignmentEnum.crAlignmentDecimal:
               return FieldAlignEnum.RightTop;  // decimal align; //2
            case CrAlignmentEnum.crAlignmentHorizontalCenter:
               return FieldAlignEnum.CenterTop; //1
            case CrAlignmentEnum.crAlignmentJustified:
               return FieldAlignEnum.JustTop;  // justified align;//9
            case CrAlignmentEnum.crAlignmentLeft:
               return FieldAlignEnum.LeftTop;  // left align;//0
            case CrAlignmentEnum.crAlignmentRight:
               return FieldAlignEnum.RightTop;  //right align;//2
         }

         return FieldAlignEnum.General; // general
      }

      public static OrientationEnum ConvertPaperOrientation(CrPaperOrientationEnum paperOrientation)
      {
         switch (paperOrientation)
         {
            case CrPaperOrientationEnum.crPaperOrientationPortrait:
               return OrientationEnum.Portrait;
            case CrPaperOrientationEnum.crPaperOrientationLandscape:
               return OrientationEnum.Landscape;
            default:
               break;
         }

         return OrientationEnum.Auto; // auto
      }

      public static OrientationEnum ConvertPaperOrientation(PaperOrientation paperOrientation)
      {
         switch (paperOrientation)
         {
            case PaperOrientation.Portrait:
               return OrientationEnum.Portrait;
            case PaperOrientation.Landscape:
               return OrientationEnum.Landscape;
            default:
               break;
         }

         return OrientationEnum.Auto; // auto
      }

      /// <summary>
      /// Relies on each enum name beginning with the five letters "Paper": PaperA4 becomes "A4" and
      /// parses case-insensitively to PaperKind.A4; a name with no matching PaperKind gives Letter.
      /// </summary>
      public static PaperKind ConvertPaperSize(CrystalDecisions.Shared.PaperSize paperSize)
      {
         // PaperA4 --> A4
         // PaperUser --> User
         // etc.
         PaperKind paperKind;
         // A name shorter than five characters makes Substring throw before TryParse runs.
         if (Enum.TryParse(paperSize.ToString().Substring(5), true, out paperKind))
            return paperKind;
         else
            return PaperKind.Letter;
      }

      /// <summary>
      /// Strips the 16-character prefix "crPaperSizePaper" from the enum name and parses the
      /// remainder as a PaperKind.
      /// </summary>
      public static PaperKind ConvertPaperSize(CrPaperSizeEnum paperSize)
      {
         string ppSize = paperSize.ToString();

         // crPaperSizePaperA4 --> A4
         // etc.
         if (ppSize.Length > 16)
         {
            PaperKind paperKind;
            if (Enum.TryParse(ppSize.Substring(16), true, out paperKind))
               return paperKind;
            else
               return PaperKind.Letter;
         }

         // A name no longer than the prefix leaves nothing to parse and is treated as a custom
         // paper size, while a parse failure above falls back to Letter.
         return PaperKind.Custom;
      }

      /// <summary>
      /// Top-N and bottom-N orders keep only their direction; the N limit itself is not carried
      /// over by this conversion.
      /// </summary>
      public static SortEnum ConvertSortDirection(CrSortDirectionEnum sortDirection)
      {
         switch (sortDirection)
         {
            case CrSortDirectionEnum.crSortDirectionAscendingOrder:
            case CrSortDirectionEnum.crSortDirectionTopNOrder:
               return SortEnum.Ascending;
            case CrSortDirectionEnum.crSortDirectionDescendingOrder:
            case CrSortDirectionEnum.crSortDirectionBottomNOrder:
               return SortEnum.Descending;
            default:
               return SortEnum.NoSort;
         }
      }

      /// <summary>
      /// Looks the formula up by exact, case-sensitive key; on a hit the FlexReport expression is
      /// returned, for example PageCount becomes "[Pages]".
      /// </summary>
      public static bool TryConvertSpecialVar(string formula, out string expression)
      {
         Tuple<string, CrFieldValueTypeEnum> specVar;
         if (SpecialVars.TryGetValue(formula, out specVar))
         {
            expression = specVar.Item1; // expression
            return true;
         }

         expression = null;
         return false;
      }

      /// <summary>
      /// PrintDate and PrintTime share the expression Now(), so this value type is what separates
      /// them, as a date field versus a time field, when the caller picks a format.
      /// </summary>
      public static bool TryGetSpecialVarValueType(string formula, out CrFieldValueTypeEnum valueType)
      {
         Tuple<string, CrFieldValueTypeEnum>  specVar;
         if (SpecialVars.TryGetValue(formula, out specVar))
         {
            valueType = specVar.Item2; // valueType
            return true;
         }

         // On a miss the type is set to unknown, which GetFormat treats as needing no format.
         valueType = CrFieldValueTypeEnum.crFieldValueTypeUnknownField;
         return false;
      }

      /// <summary>
      /// Rewrites a RAS aggregate formula into a FlexReport aggregate over its first argument,
      /// converted through context.GetExpression.
      /// </summary>
      public static bool TryConvertAggregate(ImportContext context, string formula, out string expression)
      {
         // Matching is by prefix on the RAS name, so a formula is recognized only when it begins
         // with the aggregate name.
         foreach (string key in AggregateNames.Keys)
         {
            if (formula.StartsWith(key))
            {
               // Keeps the text after the first '(', then cuts at the first ',' and then at the
               // first ')'; for "Average({Orders.Amount}, {Orders.Region})" the argument left is
               // "{Orders.Amount}".
               int n = formula.IndexOf('(');
               if (n > -1)
               {
                  formula = formula.Substring(n + 1);
               }

               // Any second argument, such as a group field, is dropped, so the result aggregates
               // only over the first argument.
               n = formula.IndexOf(',');
               if (n > -1)
               {
                  formula = formula.Substring(0, n);
               }

               n = formula.IndexOf(')');
               if (n > -1)
               {
                  formula = formula.Substring(0, n);
               }

               // The extracted argument is converted as a field reference, so
               // "Average({Orders.Amount}, ...)" becomes "Avg(" plus that field's FlexReport
               // expression plus ")".
               formula = context.GetExpression(formula);
               expression = string.Format("{0}({1})", AggregateNames[key], formula);

               return true;
            }
         }

         // When no aggregate name matches, the formula comes back unchanged so callers can use it
         // as is.
         expression = formula;
         return false;
      }

      /// <summary>
      /// Parses like TryConvertAggregate but keeps the RAS aggregate name and the raw first
      /// argument, leaving both unconverted for the caller.
      /// </summary>
      public static bool TryGetAggregate(string formula, out string aggregate, out string parameters)
      {
         foreach (string key in AggregateNames.Keys)
         {
            if (formula.StartsWith(key))
            {
               int n = formula.IndexOf('(');
               if (n > -1)
               {
                  formula = formula.Substring(n + 1);
               }

               n = formula.IndexOf(',');
               if (n > -1)
               {
                  formula = formula.Substring(0, n);
               }

               n = formula.IndexOf(')');
               if (n > -1)
               {
                  formula = formula.Substring(0, n);
               }

               // The key, not the mapped FlexReport name, is returned, so "Average" stays
               // "Average" here.
               aggregate = key;
               parameters = formula;
               return true;
            }
         }

         aggregate = null;
         parameters = formula;
         return false;
      }

      // returns {FORMULA} from {FORMULA,...} or "" if formula is null
      // Ex. from {PARAMETER,//Table/Parameter} returns "{PARAMETER}"
      public static string GetFieldFormula(string formula)
      {
         if (formula == null)
         {
            return "";
         }

         // Only text wrapped in braces at both ends is changed; anything else, including an empty
         // string, is returned unchanged.
         if (formula.StartsWith("{") && formula.EndsWith("}"))
         {
            formula = formula.Substring(1, formula.Length - 2);
            int n = formula.IndexOf(',');
            if (n > -1)
            {
               formula = formula.Substring(0, n);
            }

            formula = "{" + formula + "}";
         }

         return formula;
      }

      // each line width is 0,15 point;
      // line style is double --> width is 0.30
      public static int GetLineWidth(CrLineStyleEnum crLineStyle)
      {
         switch (crLineStyle)
         {
            case CrLineStyleEnum.crLineStyleNoLine:
               return 0;

            // Values are in hundredths of a point, so 30 is 0.30 pt; crLineStyleDashed,
            // crLineStyleDotted and crLineStyleSingle all fall to the default of 15.
            case CrLineStyleEnum.crLineStyleDouble:
               return 30;

            default:
               return 15;
         }
      }

      /// <summary>
      /// Picks the format builder by field value type: date, time and date-time types get their own
      /// strings, non-numeric types get an empty string, and every other type is treated as
      /// numeric.
      /// </summary>
      public static string GetFormat(CrFieldValueTypeEnum valueType, ISCRFieldFormat fieldFormat)
      {
         string format = "";

         switch (valueType)
         {
            case CrFieldValueTypeEnum.crFieldValueTypeDateTimeField:
               format = GetDateTimeFormatString(fieldFormat.DateTimeFormat, fieldFormat.DateFormat, fieldFormat.TimeFormat);
               break;
            case CrFieldValueTypeEnum.crFieldValueTypeDateField:
               format = GetDateFormatString(fieldFormat.DateFormat);
               break;
            case CrFieldValueTypeEnum.crFieldValueTypeTimeField:
               format = GetTimeFormatString(fieldFormat.TimeFormat);
               break;
            case CrFieldValueTypeEnum.crFieldValueTypeBooleanField:
            case CrFieldValueTypeEnum.crFieldValueTypeStringField:
            case CrFieldValueTypeEnum.crFieldValueTypePersistentMemoField:
            case CrFieldValueTypeEnum.crFieldValueTypeBlobField:
            case CrFieldValueTypeEnum.crFieldValueTypeBitmapField:
            case CrFieldValueTypeEnum.crFieldValueTypeIconField:
            case CrFieldValueTypeEnum.crFieldValueTypePictureField:
            case CrFieldValueTypeEnum.crFieldValueTypeOleField:
            case CrFieldValueTypeEnum.crFieldValueTypeChartField:
            case CrFieldValueTypeEnum.crFieldValueTypeUnknownField:
               break;
            // Any type not listed above, such as number or currency, ends up here.
            default:
            {
               try
               {
                  format = GetNumericFormatString(fieldFormat.NumericFormat);
               }
               catch
               {
                  // A failure while reading the numeric format is only written to the console; the
                  // field keeps the empty format.
                  System.Console.WriteLine("not currency...");
               }
               break;
            }
         }

         return format;
      }

      #region Format Str

      /// <summary>
      /// Builds a .NET custom time format from the RAS hour, minute and second settings and their
      /// separators; for a 24-hour clock with leading zeros and ":" separators the result is
      /// "HH:mm:ss".
      /// </summary>
      public static string GetTimeFormatString(ISCRTimeFieldFormat crTimeFormat)
      {
         string timeFmtStr = string.Empty;

         string hourFmtStr = string.Empty,
            minFmtStr = string.Empty,
            secFmtStr = string.Empty;

         // A hour format not matched here, such as no hour, leaves the part empty, and hasHour
         // below keeps it out of the result.
         switch (crTimeFormat.HourFormat)
         {
            case CrHourFormatEnum.crHourFormatNumericHour:
               hourFmtStr = "hh";
               break;
            case CrHourFormatEnum.crHourFormatNoLeadingZeroNumericHour:
               hourFmtStr = "h";
               break;
         }

         switch (crTimeFormat.MinuteFormat)
         {
            case CrMinuteFormatEnum.crMinuteFormatNumericMinute:
               minFmtStr = "mm";
               break;
            case CrMinuteFormatEnum.crMinuteFormatNoLeadingZeroNumericMinute:
               minFmtStr = "m";
               break;
         }

         switch (crTimeFormat.SecondFormat)
         {
            case CrSecondFormatEnum.crSecondFormatNumericSecond:
               secFmtStr = "ss";
               break;
            case CrSecondFormatEnum.crSecondFormatNoLeadingZeroNumericSecond:
               secFmtStr = "s";
               break;
         }

         // 12-hour clock uses "hh", 24-hour clock uses "HH"
         hourFmtStr = crTimeFormat.TimeBase == CrTimeBaseEnum.crTimeBase12Hour ? hourFmtStr.ToLower() : hourFmtStr.ToUpper();

         // hour "HH" or "hh", minute "mm", second "ss", TimePeriod "tt", separator ":"
         bool hasHour = crTimeFormat.HourFormat != CrHourFormatEnum.crHourFormatNoHour;
         bool hasMin = crTimeFormat.MinuteFormat != CrMinuteFormatEnum.crMinuteFormatNoMinute;
         bool hasSec = crTimeFormat.SecondFormat != CrSecondFormatEnum.crSecondFormatNoSecond;
         // Each present part is followed by its separator, which is removed again when nothing
         // follows it, so a 24-hour hour-and-minute format gives "HH:mm" rather than "HH:mm:".
         if (hasHour)
         {
            timeFmtStr = timeFmtStr + hourFmtStr + crTimeFormat.HourMinuteSeparator;

            if (hasMin)
            {
               timeFmtStr = timeFmtStr + minFmtStr + crTimeFormat.MinuteSecondSeparator;
               if (hasSec)
               {
                  timeFmtStr = timeFmtStr + secFmtStr;
               }
               else if (crTimeFormat.MinuteSecondSeparator.Length > 0)
               {
                  // Removes the trailing minute-second separator by length, since no seconds
                  // follow it.
                  timeFmtStr = timeFmtStr.Remove(timeFmtStr.Length - crTimeFormat.MinuteSecondSeparator.Length);
               }
            }
            else if (hasSec)
            {
               // With hour and seconds but no minutes, the hour-minute separator is kept between
               // them, giving for example "HH:ss".
               timeFmtStr = timeFmtStr + secFmtStr;
            }
            else if (crTimeFormat.HourMinuteSeparator.Length > 0)
            {
               timeFmtStr = timeFmtStr.Remove(timeFmtStr.Length - crTimeFormat.HourMinuteSeparator.Length);
            }
         }
         else if (hasMin)
         {
            timeFmtStr = timeFmtStr + minFmtStr + crTimeFormat.MinuteSecondSeparator;
            if (hasSec)
            {
               timeFmtStr = timeFmtStr + secFmtStr;
            }
            else if (crTimeFormat.MinuteSecondSeparator.Length > 0)
            {
               timeFmtStr = timeFmtStr.Remove(timeFmtStr.Length - crTimeFormat.MinuteSecondSeparator.Length);
            }
         }
         else if (hasSec)
         {
            timeFmtStr = timeFmtStr + secFmtStr;
         }

         // The AM/PM designator "tt" is joined with no space: after the time gives "hh:mm:sstt",
         // before it gives "tthh:mm:ss".
         if (crTimeFormat.TimeBase == CrTimeBaseEnum.crTimeBase12Hour)
         {
            timeFmtStr = crTimeFormat.AMPMFormat == CrAMPMFormatEnum.crAMPMFormatAfter ? timeFmtStr + "tt" : "tt" + timeFmtStr;
         }

         return timeFmtStr;
      }

      /// <summary>
      /// Builds a .NET custom date format from the RAS month, day and year settings, their order
      /// and separators, and an optional day of week; for day-month-year with "dd", "MM", "yyyy"
      /// and "/" separators the result is "dd/MM/yyyy".
      /// </summary>
      public static string GetDateFormatString(ISCRDateFieldFormat dateFmt)
      {
         string dateFmtStr = string.Empty;

         string monthPart = string.Empty, dayPart = string.Empty, yearPart = string.Empty;
         switch (dateFmt.MonthFormat)
         {
            case CrMonthFormatEnum.crMonthFormatNumericMonth:
               monthPart = "M";
               break;
            case CrMonthFormatEnum.crMonthFormatLeadingZeroNumericMonth:
               // monthPart is still empty here, so this yields plain "MM".
               monthPart = monthPart + "MM";
               break;
            case CrMonthFormatEnum.crMonthFormatShortMonth:
               monthPart = "MMM";
               break;
            case CrMonthFormatEnum.crMonthFormatLongMonth:
               monthPart = "MMMM";
               break;
         }

         switch (dateFmt.DayFormat)
         {
            case CrDayFormatEnum.crDayFormatNumericDay:
               dayPart = "d";
               break;
            case CrDayFormatEnum.crDayFormatLeadingZeroNumericDay:
               dayPart = "dd";
               break;
         }

         switch (dateFmt.YearFormat)
         {
            case CrYearFormatEnum.crYearFormatShortYear:
               yearPart = "yy";
               break;
            case CrYearFormatEnum.crYearFormatLongYear:
               yearPart = "yyyy";
               break;
         }

         dateFmtStr = string.Empty;

         // The prefix and suffix separators wrap the three combined parts; a date order not listed
         // below leaves the date string empty, though a day of week can still be added.
         switch (dateFmt.DateOrder)
         {
            case CrDateOrderEnum.crDateOrderDayMonthYear:
               {
                  dateFmtStr = dateFmt.DatePrefixSeparator + CombineThreePartOfDate(dateFmt.DateFirstSeparator, dateFmt.DateSecondSeparator, dayPart, monthPart, yearPart) + dateFmt.DateSuffixSeparator;
                  break;
               }
            case CrDateOrderEnum.crDateOrderMonthDayYear:
               {
                  dateFmtStr = dateFmt.DatePrefixSeparator + CombineThreePartOfDate(dateFmt.DateFirstSeparator, dateFmt.DateSecondSeparator, monthPart, dayPart, yearPart) + dateFmt.DateSuffixSeparator;
                  break;
               }
            case CrDateOrderEnum.crDateOrderYearMonthDay:
               {
                  dateFmtStr = dateFmt.DatePrefixSeparator + CombineThreePartOfDate(dateFmt.DateFirstSeparator, dateFmt.DateSecondSeparator, yearPart, monthPart, dayPart) + dateFmt.DateSuffixSeparator;
                  break;
               }
         }

         string dayOfWeekStr = string.Empty;
         CrDayOfWeekTypeEnum dayOfWeekType = dateFmt.DayOfWeekType;
         if (dayOfWeekType == CrDayOfWeekTypeEnum.crDayOfWeekTypeShort)
         {
            dayOfWeekStr = "ddd";
         }
         else if (dayOfWeekType == CrDayOfWeekTypeEnum.crDayOfWeekTypeLong)
         {
            dayOfWeekStr = "dddd";
         }

         var strWithDayOfWeek = dateFmtStr;
         // The day of week is joined with its own separator on the chosen side; with a long day
         // before the date and ", " as separator, "dd/MM/yyyy" becomes "dddd, dd/MM/yyyy".
         if (dateFmt.DayOfWeekType != CrDayOfWeekTypeEnum.crDayOfWeekTypeNoDayOfWeek)
         {
            if (dateFmt.DayOfWeekPosition == CrDayOfWeekPositionEnum.crDayOfWeekPositionBeforeDate)
               strWithDayOfWeek = dayOfWeekStr + dateFmt.DayOfWeekSeparator + dateFmtStr;
            else
               strWithDayOfWeek = dateFmtStr + dateFmt.DayOfWeekSeparator + dayOfWeekStr;
         }

         return strWithDayOfWeek;
      }

      /// <summary>
      /// Joins up to three parts, placing a separator only between parts that are both present, so
      /// missing parts leave no stray separators.
      /// </summary>
      public static string CombineThreePartOfDate(string firstSeparator, string secondSeparator, string firstPart, string secondPart, string thirdPart)
      {
         bool hasFirstPart = !string.IsNullOrEmpty(firstPart);
         bool hasSecondPart = !string.IsNullOrEmpty(secondPart);
         bool hasThirdPart = !string.IsNullOrEmpty(thirdPart);
         StringBuilder dateFormat = new StringBuilder();
         if (hasFirstPart)
         {
            dateFormat.Append(firstPart);
            // When the second part is empty but the third is present, only the first separator
            // joins them: "dd", "", "yyyy" with "/" and "-" gives "dd/yyyy".
            if (hasSecondPart || hasThirdPart)
            {
               dateFormat.Append(firstSeparator);
            }
         }
         if (hasSecondPart)
         {
            dateFormat.Append(secondPart);
            if (hasThirdPart)
            {
               dateFormat.Append(secondSeparator);
            }
         }
         if (hasThirdPart)
         {
            dateFormat.Append(thirdPart);
         }

         return dateFormat.ToString();
      }

      /// <summary>
      /// Combines the date and time strings in the order RAS specifies; an unrecognized order is
      /// treated as date then time.
      /// </summary>
      public static string GetDateTimeFormatString(ISCRDateTimeFieldFormat crDateTimeFormat, ISCRDateFieldFormat crDateFormat, ISCRTimeFieldFormat crTimeFormat)
      {
         switch (crDateTimeFormat.DateTimeOrder)
         {
            case CrDateTimeOrderEnum.crDateTimeOrderDateOnly:
               {
                  return GetDateFormatString(crDateFormat);
               }
            case CrDateTimeOrderEnum.crDateTimeOrderDateThenTime:
               {
                  // A space is always inserted after the date-time separator, so an empty
                  // separator gives "dd/MM/yyyy HH:mm:ss" and a "," gives "dd/MM/yyyy, HH:mm:ss".
                  return string.Format("{0}{1} {2}", GetDateFormatString(crDateFormat), crDateTimeFormat.DateTimeSeparator, GetTimeFormatString(crTimeFormat));
               }
            case CrDateTimeOrderEnum.crDateTimeOrderTimeOnly:
               {
                  return GetTimeFormatString(crTimeFormat);
               }
            case CrDateTimeOrderEnum.crDateTimeOrderTimeThenDate:
               {
                  return string.Format("{0}{1} {2}", GetTimeFormatString(crTimeFormat), crDateTimeFormat.DateTimeSeparator, GetDateFormatString(crDateFormat));
               }
            default:
               {
                  return string.Format("{0}{1} {2}", GetDateFormatString(crDateFormat), crDateTimeFormat.DateTimeSeparator, GetTimeFormatString(crTimeFormat));
               }
         }
      }

      /// <summary>
      /// Turns a RAS numeric format into a .NET format string: currency fields use the standard "C"
      /// format with the decimal count, all others a two-section custom pattern for positive and
      /// negative values.
      /// </summary>
      public static string GetNumericFormatString(ISCRNumericFieldFormat crNumericFormat)
      {
         if (crNumericFormat.CurrencySymbolFormat != CrCurrencySymbolTypeEnum.crCurrencySymbolNoSymbol)
         {
            // Only the number of decimals is kept for currency, so two places give "C2" and the
            // symbol comes from the current culture.
            return "C" + crNumericFormat.NDecimalPlaces.ToString();
         }
         else
         {
            // With leading zero, 0.5 prints as "0.5"; with "#,###", a value below one prints no
            // integer digits.
            string numberFmtStr = crNumericFormat.EnableUseLeadZero ? "#,##0" : "#,###";

            if (crNumericFormat.NDecimalPlaces > 0)
            {
               numberFmtStr = numberFmtStr + "." + new string('0', crNumericFormat.NDecimalPlaces);
            }

            string negativeFmt = string.Empty;
            // In a two-section .NET format the negative section is used without an automatic minus
            // sign, so the sign or brackets must appear in the pattern itself; the not-negative
            // style therefore shows negatives with no sign.
            switch (crNumericFormat.NegativeFormat)
            {
               case CrNegativeTypeEnum.crNegativeTypeBracketed:
                  negativeFmt = string.Format("({0})", numberFmtStr);
                  break;
               case CrNegativeTypeEnum.crNegativeTypeLeadingMinus:
                  negativeFmt = string.Format("-{0}", numberFmtStr);
                  break;
               case CrNegativeTypeEnum.crNegativeTypeNotNegative:
                  negativeFmt = numberFmtStr;
                  break;
               case CrNegativeTypeEnum.crNegativeTypeTrailingMinus:
                  negativeFmt = string.Format("{0}-", numberFmtStr);
                  break;
            }

            // With a leading zero, two decimals and brackets the result is "#,##0.00;(#,##0.00)";
            // a negative type not listed leaves the second section empty.
            return string.Format("{0};{1}", numberFmtStr, negativeFmt);
         }
      }

      #endregion

      /// <summary>
      /// Builds a new GDI+ font in points from the RAS font, merging the style flags with the
      /// numeric weight.
      /// </summary>
      public static System.Drawing.Font ConvertFontFromRASFont(ISCRFont crFont)
      {

         var fontstyle = FontStyle.Regular;
         if (crFont.Bold)
         {
            fontstyle |= FontStyle.Bold;
         }

         if (crFont.Italic)
         {
            fontstyle |= FontStyle.Italic;
         }

         if (crFont.Strikethrough)
         {
            fontstyle |= FontStyle.Strikeout;
         }

         if (crFont.Underline)
         {
            fontstyle |= FontStyle.Underline;
         }

         // A weight above 400 also counts as bold, so weight 700 makes the font bold even when the
         // Bold flag is false; the two checks only add bold, never remove it.
         if (crFont.Weight > 400)  // 400 = crFont.Weight --> Bold 
         {
            fontstyle |= FontStyle.Bold;
         }

         // The character set is narrowed to a byte as GDI+ expects; the caller owns the returned
         // Font and its disposal.
         return new System.Drawing.Font(crFont.Name, (float)crFont.Size, fontstyle, GraphicsUnit.Point, (byte)crFont.Charset);
      }

      /// <summary>
      /// Copies the RAS font settings onto an existing FontHolder instead of creating a new font; a
      /// null holder is ignored.
      /// </summary>
      public static void ConvertFont(ISCRFont crFont, FontHolder font)
      {
         if (font == null)
         {
            return;
         }

         font.Bold = crFont.Bold;
         font.Italic = crFont.Italic;
         font.Strikethrough = crFont.Strikethrough;
         font.Underline = crFont.Underline;

         // Applied after the Bold flag is copied so that a heavy weight can turn bold on, keeping
         // this conversion in step with ConvertFontFromRASFont.
         if (crFont.Weight > 400) // 400 = crFont.Weight --> Bold 
         {
            font.Bold = true;
         }

         font.Name = crFont.Name;
         font.Size = (float)crFont.Size;
         // The character set is narrowed to a byte, as in ConvertFontFromRASFont.
         font.GdiCharSet = (byte)crFont.Charset;
      }
   }
}
