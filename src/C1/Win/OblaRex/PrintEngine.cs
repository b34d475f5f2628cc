using System.Runtime.InteropServices;

namespace C1.Win.OblaRex
{
    /// <summary>
    /// The library's wrapper of Crystal's native print engine, crpe32.dll. It is the second source
    /// of what the RAS model doesn't hand out: print jobs for the report and its subreports,
    /// subreport names by position, graph data settings and picture bytes. Print job handles are
    /// positive; 0 means the engine could not open the job.
    /// </summary>
    internal static class PrintEngine
    {
        private const string EngineDll = "crpe32.dll";

        /// <summary>
        /// Filled by GetSubreportInfo. StructSize must hold the marshaled size before the call, so
        /// the engine can tell which layout it was given.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct SubreportInfo
        {
            public short StructSize;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string Name;
        }

        /// <summary>
        /// Filled by GetGraphDataInfo; ForEachRecord is not 0 for a chart drawn for each record.
        /// StructSize must hold the marshaled size before the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct GraphDataInfo
        {
            public short StructSize;
            public short ForEachRecord;
        }

        [DllImport(EngineDll, EntryPoint = "PEOpenPrintJob", CharSet = CharSet.Ansi)]
        public static extern short OpenPrintJob(string reportFilePath);

        [DllImport(EngineDll, EntryPoint = "PEClosePrintJob")]
        public static extern bool ClosePrintJob(short printJob);

        [DllImport(EngineDll, EntryPoint = "PEOpenSubreport", CharSet = CharSet.Ansi)]
        public static extern short OpenSubreport(short parentJob, string subreportName);

        /// <summary>The handle of the n-th subreport in a section, or a negative number when there is none.</summary>
        [DllImport(EngineDll, EntryPoint = "PEGetNthSubreportInSection")]
        public static extern short GetNthSubreportInSection(short printJob, short sectionCode, short subreportN);

        [DllImport(EngineDll, EntryPoint = "PEGetSubreportInfo")]
        public static extern bool GetSubreportInfo(short printJob, short subreportHandle, ref SubreportInfo subreportInfo);

        [DllImport(EngineDll, EntryPoint = "PEGetGraphDataInfo")]
        public static extern bool GetGraphDataInfo(short printJob, short sectionCode, short graphN, ref GraphDataInfo graphDataInfo);

        /// <summary>Copies up to bufferSize bytes of the picture into buffer, which may be null; returns the picture's size, 0 when there is none.</summary>
        [DllImport(EngineDll, EntryPoint = "PEGetPictureData")]
        private static extern int GetPictureData(short printJob, short sectionCode, short objectN, byte[] buffer, int bufferSize);

        /// <summary>The bytes of the n-th object's picture in a section, or null when the engine has none.</summary>
        public static byte[] GetPictureData(short printJob, short sectionCode, short objectN)
        {
            int size = GetPictureData(printJob, sectionCode, objectN, null, 0);
            if (size <= 0)
            {
                return null;
            }

            byte[] bytes = new byte[size];
            GetPictureData(printJob, sectionCode, objectN, bytes, size);
            return bytes;
        }
    }
}
