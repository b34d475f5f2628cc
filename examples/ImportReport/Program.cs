/*
 * Command-line front end to the Crystal import. With exactly two arguments it imports the report
 * file and prints the result code and each message. It then writes every imported report as XAML
 * into the output folder, creating the folder if needed. The exit code is 0 on success, 1 on a
 * failed import and 2 on wrong usage.
 */
using System;
using System.IO;
using System.Linq;
using System.Xaml;
using C1.Win.OblaRex;

namespace ImportReport
{
    /// <summary>
    /// Imports a report file and writes each imported report into a folder as XAML:
    /// ImportReport.exe REPORT-FILE OUTPUT-FOLDER
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ImportReport.exe REPORT-FILE OUTPUT-FOLDER");
                return 2;
            }

            var filter = new CrystalFilter();
            ImportErrorCode result = filter.Import(args[0]);
            Console.WriteLine(result);
            foreach (ImportMessage message in filter.Messages)
            {
                Console.WriteLine(message);
            }

            Directory.CreateDirectory(args[1]);
            foreach (var report in filter.Reports)
            {
                // Each character that is not allowed in a file name becomes '_', so a report named
                // "Sales/Q1" is written as Sales_Q1.xaml.
                string name = new string(report.ReportName.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray());
                string path = Path.Combine(args[1], name + ".xaml");
                File.WriteAllText(path, XamlServices.Save(report));
                Console.WriteLine("Wrote " + path);
            }
            return result == ImportErrorCode.Success ? 0 : 1;
        }
    }
}
