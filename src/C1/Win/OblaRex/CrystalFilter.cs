using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using C1.Win.FlexReport;
using CrystalDecisions.CrystalReports.Engine;

namespace C1.Win.OblaRex
{
    /// <summary>
    /// A message of an import: its type and its text.
    /// </summary>
    public class ImportMessage
    {
        public ImportMessage(ImportMessageType type, string text)
        {
            Type = type;
            Text = text;
        }

        public ImportMessageType Type { get; private set; }

        public string Text { get; private set; }

        public override string ToString()
        {
            return Type + ": " + Text;
        }
    }

    /// <summary>
    /// The messages of an import, in the order they were added.
    /// </summary>
    public class ImportMessageCollection : List<ImportMessage>
    {
        public void Add(ImportMessageType type, string text)
        {
            Add(new ImportMessage(type, text));
        }
    }

    /// <summary>
    /// Imports a Crystal report file into FlexReport definitions. Make one, call Import on a report
    /// file, then read Reports (the main report first, then each embedded subreport) and Messages.
    /// </summary>
    public class CrystalFilter
    {
        public CrystalFilter()
        {
            Reports = new List<C1FlexReport>();
            Messages = new ImportMessageCollection();
        }

        /// <summary>The imported reports: the main report first, then each embedded subreport.</summary>
        public List<C1FlexReport> Reports { get; private set; }

        /// <summary>The information, warnings and errors of the last import.</summary>
        public ImportMessageCollection Messages { get; private set; }

        /// <summary>
        /// Imports the report file. BadArguments when it doesn't exist, CrystalNotInstalled when
        /// the RAS runtime can't be loaded or is too old, GeneralError when reading or converting
        /// the report fails; each with an error message.
        /// </summary>
        public ImportErrorCode Import(string fileName)
        {
            Reports.Clear();
            Messages.Clear();

            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                Messages.Add(ImportMessageType.Error, string.Format("The report file \"{0}\" does not exist.", fileName));
                return ImportErrorCode.BadArguments;
            }

            try
            {
                string notInstalled = CheckRASInstalled();
                if (notInstalled != null)
                {
                    Messages.Add(ImportMessageType.Error, notInstalled);
                    return ImportErrorCode.CrystalNotInstalled;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is TypeLoadException || ex is TypeInitializationException)
            {
                Messages.Add(ImportMessageType.Error, "Crystal Reports RAS could not be loaded: " + ex.Message);
                return ImportErrorCode.CrystalNotInstalled;
            }

            return ImportReport(fileName);
        }

        /// <summary>
        /// Null when the RAS runtime is installed and supported, else why not. Utils itself needs
        /// the RAS types, so it is only touched here, where a failure to load them is caught.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string CheckRASInstalled()
        {
            return Utils.IsRASInstalledAndSupported ? null : string.Format("Crystal Reports RAS {0} or later is not installed.", Utils.MinSupportedRASVersion);
        }

        /// <summary>
        /// Kept apart from Import so that the RAS types are only loaded once they are found
        /// installed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ImportErrorCode ImportReport(string fileName)
        {
            ReportDocument report = new ReportDocument();
            short printJob = 0;
            try
            {
                report.Load(fileName);
                printJob = PrintEngine.OpenPrintJob(fileName);

                var context = new MainReportImportContext(this, Path.GetFileNameWithoutExtension(fileName), printJob, report);
                new ReportRASConverter(context).Import(new C1FlexReport());
                return ImportErrorCode.Success;
            }
            catch (Exception ex)
            {
                Messages.Add(ImportMessageType.Error, string.Format("The report file \"{0}\" could not be imported: {1}", fileName, ex.Message));
                return ImportErrorCode.GeneralError;
            }
            finally
            {
                if (printJob > 0)
                {
                    PrintEngine.ClosePrintJob(printJob);
                }
                report.Close();
            }
        }
    }
}
