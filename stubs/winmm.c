/*
 * Stand-in for WinMM.dll (the sound card): PlaySound plays nothing. It appends what it was asked to
 * play or to stop, "<flags> <file name>" (the name is "(null)" for a stop), as a line to the file
 * that WINMM_LOG names (default /tmp/WinMM.log), where a test can read it, and returns true.
 */
#include <stdio.h>
#include <stdlib.h>

int PlaySound(const char *fname, int mod, int flags)
{
    const char *log = getenv("WINMM_LOG");
    FILE *f = fopen(log ? log : "/tmp/WinMM.log", "a");
    (void)mod;
    if (f == NULL)
        return 0;
    fprintf(f, "%d %s\n", flags, fname ? fname : "(null)");
    fclose(f);
    return 1;
}
