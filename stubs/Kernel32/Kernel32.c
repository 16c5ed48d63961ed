/* Stands in for the two Windows Kernel32.dll timer calls that 028 Performance imports by DllImport
 * and Mono lacks: the performance counter is the monotonic clock, counted in nanoseconds. */
#include <time.h>

int QueryPerformanceFrequency(long long *theFrequency) { *theFrequency = 1000000000LL; return 1; }

int QueryPerformanceCounter(long long *theCount)
{
  struct timespec aNow;
  if (clock_gettime(CLOCK_MONOTONIC, &aNow) != 0) return 0;
  *theCount = (long long)aNow.tv_sec * 1000000000LL + aNow.tv_nsec;
  return 1;
}
