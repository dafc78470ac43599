/* Stand-in for the one Kernel32.dll entry point that ScannerDataViewer's FileTypeAssociator calls,
 * GetShortPathName, which Mono on Linux lacks. Linux paths have no short (8.3) form, so the short
 * path of an existing path is the path itself. As on Windows: the length copied, or the buffer
 * size needed (with the terminating null) when the buffer is too small, or 0 when the path does
 * not exist. Mono maps the DLL name to this library by the <dllmap> in the program's .config. */
#include <string.h>
#include <unistd.h>

unsigned int GetShortPathName(const char *longPath, char *shortPath, unsigned int bufferLength)
{
    size_t length;

    if (longPath == NULL || access(longPath, F_OK) != 0)
    {
        return 0;
    }
    length = strlen(longPath);
    if (shortPath == NULL || bufferLength <= length)
    {
        return (unsigned int)length + 1;
    }
    memcpy(shortPath, longPath, length + 1);
    return (unsigned int)length;
}
