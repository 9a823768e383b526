/* Stands in for the Windows user32.dll entry points the main window calls (RegisterWindowMessageA,
 * BroadcastSystemMessageA); mapped to this library by the dllmap in DLSPro.exe.config. */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

#define FIRST_MESSAGE 0xC000
#define LAST_MESSAGE 0xFFFF

static char *names[LAST_MESSAGE - FIRST_MESSAGE + 1];
static int count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Gives each message name its own number in 0xC000..0xFFFF, the same number every time the same
 * name (compared without case, as Windows does) is registered; 0 for no name or when all are used. */
int RegisterWindowMessageA(const char *name)
{
    int i, message = 0;
    if (name == NULL || *name == '\0')
        return 0;
    pthread_mutex_lock(&lock);
    for (i = 0; i < count && strcasecmp(names[i], name) != 0; i++)
        ;
    if (i == count && count <= LAST_MESSAGE - FIRST_MESSAGE)
        names[count++] = strdup(name);
    if (i < count)
        message = FIRST_MESSAGE + i;
    pthread_mutex_unlock(&lock);
    return message;
}

/* No other program listens here, so the broadcast reaches no one and succeeds. */
int BroadcastSystemMessageA(int flags, int *recipients, int message, int wParam, int lParam)
{
    return 1;
}
