/* Stand-in for Windows winmm.dll's waveOutGetNumDevs on this machine: counts the sound output
   (playback PCM) devices listed under /proc/asound (entries cardN/pcmMp); 0 when there is no /proc/asound.
   ASOUND_DIR may be set at compile time (-DASOUND_DIR=...) only to test the count on a fake tree. */
#include <glob.h>

#ifndef ASOUND_DIR
#define ASOUND_DIR "/proc/asound"
#endif

int waveOutGetNumDevs(void)
{
    glob_t g;
    int n = 0;
    if (glob(ASOUND_DIR "/card*/pcm*p", GLOB_NOSORT, 0, &g) == 0)
        n = (int)g.gl_pathc;
    globfree(&g);
    return n;
}
