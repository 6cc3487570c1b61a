/*
 * Stand-in for the executable of IQConnect, the IQFeed client program, which can't be had here.
 * The IQFeed provider (005) starts it by name ("IQConnect.exe") and then waits for a process of
 * that name. Mono names a managed program's process after the runtime, so the stand-in server
 * (IQConnectServer.exe, beside this program) runs under this small native program, which lends it
 * the name: it runs the server with mono, passing its arguments on, and ends with it; the server
 * is ended when this program is.
 */
#include <libgen.h>
#include <limits.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/prctl.h>
#include <sys/wait.h>
#include <unistd.h>

int main(int argc, char *argv[])
{
    char self[PATH_MAX], server[PATH_MAX + 32];
    char **args = calloc(argc + 2, sizeof(char *));
    ssize_t length = readlink("/proc/self/exe", self, sizeof self - 1);
    int status, i;
    pid_t child;

    if (length < 0 || args == NULL)
        return 1;
    self[length] = '\0';
    snprintf(server, sizeof server, "%s/IQConnectServer.exe", dirname(self));
    args[0] = "mono";
    args[1] = server;
    for (i = 1; i < argc; i++)
        args[i + 1] = argv[i];
    child = fork();
    if (child == 0) {
        prctl(PR_SET_PDEATHSIG, SIGTERM);
        execvp("mono", args);
        perror("mono");
        _exit(127);
    }
    if (child < 0 || waitpid(child, &status, 0) < 0)
        return 1;
    return WIFEXITED(status) ? WEXITSTATUS(status) : 1;
}
