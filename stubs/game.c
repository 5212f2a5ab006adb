/* Stand-in for the game that Run (live) patches: usage "Manager GAMEFILE MEMORYFILE". It maps
 * GAMEFILE into its own memory at GAME_RVA past its load base, the place that the PE section
 * header appended to this program by the Makefile names, waits, and on SIGTERM writes that
 * memory to MEMORYFILE, so that what the trainer wrote there can be read. */
#define _GNU_SOURCE
#include <fcntl.h>
#include <signal.h>
#include <stdio.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

/* Must match the VirtualAddress of the section header in the Makefile. */
#define GAME_RVA 0x10000000

extern char __executable_start[];

static const char *memoryFile;
static void *game;
static size_t gameSize;

static void dump(int signal)
{
    int fd = open(memoryFile, O_WRONLY | O_CREAT | O_TRUNC, 0644);
    _exit(fd < 0 || write(fd, game, gameSize) != (ssize_t)gameSize);
}

int main(int argc, char **argv)
{
    struct stat st;
    int fd;
    if (argc != 3 || (fd = open(argv[1], O_RDONLY)) < 0 || fstat(fd, &st) < 0) {
        fprintf(stderr, "usage: %s GAMEFILE MEMORYFILE\n", argv[0]);
        return 2;
    }
    memoryFile = argv[2];
    gameSize = st.st_size;
    game = mmap(__executable_start + GAME_RVA, gameSize, PROT_READ | PROT_WRITE,
                MAP_PRIVATE | MAP_FIXED_NOREPLACE, fd, 0);
    if (game == MAP_FAILED) {
        perror("mmap");
        return 1;
    }
    signal(SIGTERM, dump);
    for (;;)
        pause();
}
