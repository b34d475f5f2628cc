/*
 * Stand-in for Crystal's native print engine, crpe32.dll, built by the library's build into
 * libcrpe32.so beside C1.Win.OblaRex.dll (Mono resolves [DllImport("crpe32.dll")] to it).
 *
 * It keeps a table of open print jobs: a positive handle for a report file that exists, 0 for
 * one that doesn't; a subreport handle under an open parent job; closing a job frees its handle
 * and those of its subreports. It holds no report content, so the queries on content (the n-th
 * subreport in a section, subreport info, graph data, picture data) answer that there is none.
 */
#include <unistd.h>

#define MAX_JOBS 256

static struct
{
    int open;
    short parent;
} jobs[MAX_JOBS + 1];

static int is_open(short job)
{
    return job > 0 && job <= MAX_JOBS && jobs[job].open;
}

/* The first free handle, or 0 when the table is full. */
static short new_job(short parent)
{
    for (short job = 1; job <= MAX_JOBS; job++)
    {
        if (!jobs[job].open)
        {
            jobs[job].open = 1;
            jobs[job].parent = parent;
            return job;
        }
    }
    return 0;
}

short PEOpenPrintJob(const char *reportFilePath)
{
    return reportFilePath != 0 && access(reportFilePath, R_OK) == 0 ? new_job(0) : 0;
}

short PEOpenSubreport(short parentJob, const char *subreportName)
{
    return is_open(parentJob) && subreportName != 0 && subreportName[0] != 0 ? new_job(parentJob) : 0;
}

int PEClosePrintJob(short printJob)
{
    if (!is_open(printJob))
    {
        return 0;
    }
    for (short job = 1; job <= MAX_JOBS; job++)
    {
        if (jobs[job].open && jobs[job].parent == printJob)
        {
            PEClosePrintJob(job);
        }
    }
    jobs[printJob].open = 0;
    return 1;
}

short PEGetNthSubreportInSection(short printJob, short sectionCode, short subreportN)
{
    return -1;
}

int PEGetSubreportInfo(short printJob, short subreportHandle, void *subreportInfo)
{
    return 0;
}

int PEGetGraphDataInfo(short printJob, short sectionCode, short graphN, void *graphDataInfo)
{
    return 0;
}

int PEGetPictureData(short printJob, short sectionCode, short objectN, unsigned char *buffer, int bufferSize)
{
    return 0;
}
