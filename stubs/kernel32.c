/* Stand-in for the four kernel32.dll calls that the trainer's live patch makes, doing the real
 * work on Linux through /proc/PID/mem. Mono sends every kernel32.dll import to the runtime
 * itself, so this library is loaded with LD_PRELOAD, where the runtime finds its functions. */
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <unistd.h>

/* A handle is the file descriptor plus one, so that no open process is the null handle. */
void *OpenProcess(int desiredAccess, int inheritHandle, int processId)
{
    char path[64];
    snprintf(path, sizeof path, "/proc/%d/mem", processId);
    int fd = open(path, O_RDWR);
    return fd < 0 ? NULL : (void *)(intptr_t)(fd + 1);
}

int ReadProcessMemory(void *process, void *address, void *buffer, int size, intptr_t *bytesRead)
{
    ssize_t n = pread((int)(intptr_t)process - 1, buffer, size, (off_t)(uintptr_t)address);
    *bytesRead = n < 0 ? 0 : n;
    return n == size;
}

int WriteProcessMemory(void *process, void *address, const void *buffer, int size, intptr_t *bytesWritten)
{
    ssize_t n = pwrite((int)(intptr_t)process - 1, buffer, size, (off_t)(uintptr_t)address);
    *bytesWritten = n < 0 ? 0 : n;
    return n == size;
}

int CloseHandle(void *handle)
{
    return close((int)(intptr_t)handle - 1) == 0;
}
