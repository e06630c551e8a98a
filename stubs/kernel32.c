/* Stand-in for Windows' kernel32 SetThreadExecutionState under Mono, loaded with LD_PRELOAD.
   It holds the execution state per thread, returns the previous one and writes each call's
   flags to stderr. */
#include <stdio.h>

#define ES_CONTINUOUS 0x80000000u

static __thread unsigned int state;

unsigned int SetThreadExecutionState(unsigned int flags)
{
    unsigned int previous = state;
    fprintf(stderr, "SetThreadExecutionState(0x%08x)\n", flags);
    if (flags & ES_CONTINUOUS)
        state = flags;
    return previous;
}
