/*
 * office64: the project's native library. LogPrintf1 appends one line to the log file that the
 * environment variable OFFICE64_LOG names, or to office64.log in the user's home folder.
 */
#include <stdio.h>
#include <stdlib.h>

void LogPrintf1(const char *str)
{
    char path[4096];
    const char *log = getenv("OFFICE64_LOG");
    FILE *f;

    if (log == NULL || *log == '\0') {
        snprintf(path, sizeof(path), "%s/office64.log", getenv("HOME") ? getenv("HOME") : ".");
        log = path;
    }
    f = fopen(log, "a");
    if (f == NULL)
        return;
    fprintf(f, "%s\n", str);
    fclose(f);
}
