/* Stand-in for the two Windows system calls SoldeVex.dll makes (kernel32 and winspool.drv are not on
   Linux); SoldeVex.dll.config maps both library names here through Mono's dllmap.
   - GlobalMemoryStatusEx: fills Windows' MEMORYSTATUSEX (two 32-bit fields, then seven 64-bit ones), as
     MemoryStatus.MEMORYSTATUSEX declares it, from the system's own counts.
   - SetDefaultPrinter: makes the named CUPS queue the default (lpoptions -d).
   Build: gcc -shared -fPIC -O2 -o libsoldevex-native.so soldevex-native.c */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>
#include <fcntl.h>
#include <sys/wait.h>
#include <sys/sysinfo.h>

typedef struct
{
  uint32_t dwLength, dwMemoryLoad;
  uint64_t dwTotalPhys, dwAvailPhys, dwTotalPageFile, dwAvailPageFile, dwTotalVirtual, dwAvailVirtual,
    ullAvailExtendedVirtual;
} MEMORYSTATUSEX;

/* MemAvailable from /proc/meminfo in bytes, or the kernel's free count when it is missing. */
static uint64_t available_phys(const struct sysinfo *si)
{
  char line[256];
  unsigned long long kb;
  uint64_t avail = (uint64_t)si->freeram * si->mem_unit;
  FILE *f = fopen("/proc/meminfo", "r");
  if (f)
  {
    while (fgets(line, sizeof line, f))
      if (sscanf(line, "MemAvailable: %llu kB", &kb) == 1)
      {
        avail = (uint64_t)kb * 1024;
        break;
      }
    fclose(f);
  }
  return avail;
}

/* The process's own virtual size in bytes, from /proc/self/statm. */
static uint64_t used_virtual(void)
{
  unsigned long long pages = 0;
  FILE *f = fopen("/proc/self/statm", "r");
  if (f)
  {
    if (fscanf(f, "%llu", &pages) != 1) pages = 0;
    fclose(f);
  }
  return (uint64_t)pages * (uint64_t)sysconf(_SC_PAGESIZE);
}

int GlobalMemoryStatusEx(MEMORYSTATUSEX *status)
{
  struct sysinfo si;
  if (status == NULL || status->dwLength != sizeof(MEMORYSTATUSEX) || sysinfo(&si) != 0)
    return 0;

  uint64_t unit = si.mem_unit;
  uint64_t totalPhys = si.totalram * unit;
  uint64_t availPhys = available_phys(&si);
  /* The user address space: 128 TiB on 64-bit Linux, 3 GiB on 32-bit. */
  uint64_t totalVirtual = sizeof(void *) == 8 ? (uint64_t)1 << 47 : (uint64_t)3 << 30;
  uint64_t usedVirtual = used_virtual();

  status->dwMemoryLoad = totalPhys ? (uint32_t)(100 - availPhys * 100 / totalPhys) : 0;
  status->dwTotalPhys = totalPhys;
  status->dwAvailPhys = availPhys;
  status->dwTotalPageFile = totalPhys + si.totalswap * unit;
  status->dwAvailPageFile = availPhys + si.freeswap * unit;
  status->dwTotalVirtual = totalVirtual;
  status->dwAvailVirtual = usedVirtual < totalVirtual ? totalVirtual - usedVirtual : 0;
  status->ullAvailExtendedVirtual = 0;
  return 1;
}

int SetDefaultPrinter(const char *name)
{
  int status;
  pid_t pid;
  if (name == NULL || *name == '\0')
    return 0;

  pid = fork();
  if (pid == 0)
  {
    int devnull = open("/dev/null", O_WRONLY);
    if (devnull >= 0)
    {
      dup2(devnull, STDOUT_FILENO);
      dup2(devnull, STDERR_FILENO);
    }
    execlp("lpoptions", "lpoptions", "-d", name, (char *)NULL);
    _exit(127);
  }
  if (pid < 0 || waitpid(pid, &status, 0) != pid)
    return 0;
  return WIFEXITED(status) && WEXITSTATUS(status) == 0;
}
