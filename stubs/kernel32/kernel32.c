/* Stand-in for the three kernel32 calls that BizCardPlugin makes (Windows only): CreateProcess starts the
   program that the command line's first token names (quotes removed, backslashes read as path
   separators) with the rest as its arguments; GetExitCodeProcess gives 259 (STILL_ACTIVE) while it
   runs, else its exit code; CloseHandle releases the handle. A handle is the process id. */
#include <spawn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>

extern char **environ;

typedef struct { void *hProcess; void *hThread; int dwProcessId; int dwThreadId; } PROCESS_INFORMATION;

#define MAX_ARGS 64
#define STILL_ACTIVE 259

int CreateProcess(const char *application, const char *commandLine, void *processAttributes,
                  void *threadAttributes, int inheritHandles, int creationFlags, const char *environment,
                  const char *currentDirectory, void *startupInfo, PROCESS_INFORMATION *info)
{
    char *line = strdup(application ? application : commandLine);
    char *argv[MAX_ARGS];
    int argc = 0;
    char *p = line;
    while (*p && argc < MAX_ARGS - 1) {
        while (*p == ' ' || *p == '\t') p++;
        if (!*p) break;
        char *end;
        if (*p == '"') {
            argv[argc++] = ++p;
            end = strchr(p, '"');
        } else {
            argv[argc++] = p;
            end = strpbrk(p, " \t");
        }
        if (!end) break;
        *end = '\0';
        p = end + 1;
    }
    argv[argc] = NULL;
    if (argc == 0) { free(line); return 0; }
    for (char *c = argv[0]; *c; c++)
        if (*c == '\\') *c = '/';
    pid_t pid;
    int failed = posix_spawn(&pid, argv[0], NULL, NULL, argv, environ);
    free(line);
    if (failed) return 0;
    info->hProcess = (void *)(intptr_t)pid;
    info->hThread = (void *)(intptr_t)pid;
    info->dwProcessId = pid;
    info->dwThreadId = pid;
    return 1;
}

int GetExitCodeProcess(void *process, unsigned int *exitCode)
{
    int status;
    pid_t pid = (pid_t)(intptr_t)process;
    pid_t done = waitpid(pid, &status, WNOHANG);
    if (done == 0) { *exitCode = STILL_ACTIVE; return 1; }
    if (done != pid) return 0;
    *exitCode = WIFEXITED(status) ? WEXITSTATUS(status) : 1;
    return 1;
}

int CloseHandle(void *handle)
{
    waitpid((pid_t)(intptr_t)handle, NULL, WNOHANG);
    return 1;
}
