/* Stands in for the shell's "open" of a link or a file (ShellExecute), preloaded (LD_PRELOAD)
   into Mono. Mono 6.6+ never reaches xdg-open from Process.Start("http://...") (mono/mono#19836)
   nor from Process.Start of a document: it first runs the target as a program (<cwd>/<link>, or
   the file) and gives up when that fails. Here a path ending in a link that does not exist
   ("<dir>/<scheme>:...") and an existing file that no one may run pass as programs, and running
   one runs xdg-open with the link or the file instead. Every other path is left to libc. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

static int (*real_access)(const char *, int);
static int (*real_stat)(const char *, struct stat *);
static int (*real_execve)(const char *, char *const[], char *const[]);

/* Also run from link_of: a library may call stat before this constructor has run. */
__attribute__((constructor)) static void init(void)
{
    real_access = dlsym(RTLD_NEXT, "access");
    real_stat = dlsym(RTLD_NEXT, "stat");
    real_execve = dlsym(RTLD_NEXT, "execve");
}

/* The link in "<dir>/<scheme>:<rest>" when no such file exists, else NULL. */
static const char *link_of(const char *path)
{
    struct stat st;
    if (!real_stat)
        init();
    const char *colon = path ? strchr(path, ':') : NULL, *p = colon;
    if (!colon || real_stat(path, &st) == 0)
        return NULL;
    while (p > path && (isalnum((unsigned char)p[-1]) || strchr("+.-", p[-1])))
        p--;
    return p > path && p[-1] == '/' && colon - p >= 2 && isalpha((unsigned char)*p) ? p : NULL;
}

/* path when it is an existing regular file without an execute bit, else NULL. */
static const char *file_of(const char *path)
{
    struct stat st;
    if (!real_stat)
        init();
    return path && real_stat(path, &st) == 0 && S_ISREG(st.st_mode) && !(st.st_mode & 0111) ? path : NULL;
}

int access(const char *path, int mode)
{
    return link_of(path) || ((mode & X_OK) && file_of(path)) ? 0 : real_access(path, mode);
}

int stat(const char *path, struct stat *st)
{
    const char *link = link_of(path);
    return real_stat(link ? "/bin/sh" : path, st);
}

int execve(const char *path, char *const argv[], char *const envp[])
{
    const char *target = link_of(path) ? link_of(path) : file_of(path);
    char *const sh[] = { "sh", "-c", "exec xdg-open \"$0\"", (char *)target, NULL };
    return real_execve(target ? "/bin/sh" : path, target ? sh : argv, envp);
}
