/* Stand-in for the native DeviceInfo library (the video transmitter's USB detection).
   The transmitter is present as COM<n> when a link named COM<n> (n = 1..99) exists in the
   working folder; the link points at the port device (the video peer links it to a pty). */
#include <stdio.h>
#include <sys/stat.h>

/* The lowest n with a link ./COM<n>, or -1 when there is none. */
int GetVideoSerialPort(void)
{
    char name[16];
    struct stat st;
    int n;
    for (n = 1; n <= 99; n++)
    {
        snprintf(name, sizeof(name), "COM%d", n);
        if (lstat(name, &st) == 0 && S_ISLNK(st.st_mode))
        {
            return n;
        }
    }
    return -1;
}
