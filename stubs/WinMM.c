/* Stand-in for Windows' WinMM.dll, which clsPlaySound calls: built as libWinMM.so and found
 * through LD_LIBRARY_PATH. PlaySound answers as WinMM does, whether the named file can be played
 * (it is there and readable), and plays nothing. */
#include <stdio.h>

int PlaySound(const char *fname, int mod, int flag)
{
    FILE *f = fname ? fopen(fname, "rb") : NULL;

    (void)mod;
    (void)flag;
    if (f == NULL)
        return 0;
    fclose(f);
    return 1;
}
