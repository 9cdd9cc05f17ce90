/* Stand-in for Windows API entry points (Windows system DLLs such as kernel32.dll) that Mono on Linux lacks.
   Built with gcc into libwin32.so by win32.csproj; each calling assembly maps the Windows DLL name
   to it with a <dllmap> in its .dll.config. Each entry point answers from this machine. */
#include <mntent.h>
#include <stdio.h>
#include <string.h>
#include <sys/statvfs.h>

static void copy_out(char *dst, unsigned int size, const char *src)
{
	if (dst && size > 0) {
		strncpy(dst, src, size - 1);
		dst[size - 1] = '\0';
	}
}

/* kernel32 GetVolumeInformation: every drive is the root filesystem here. The serial is the root
   filesystem's id (statvfs f_fsid), the volume name its device and the file system name its type,
   both from the root mount. */
long long GetVolumeInformation(const char *rootPath, char *volumeName, unsigned int volumeNameSize,
	unsigned int *serial, unsigned int *maxComponentLength, unsigned int *flags,
	char *fileSystemName, unsigned int fileSystemNameSize)
{
	struct statvfs st;
	char device[256] = "", type[256] = "";
	struct mntent *m;
	FILE *f;

	(void)rootPath;
	if (statvfs("/", &st) != 0)
		return 0;
	if ((f = setmntent("/proc/self/mounts", "r")) != NULL) {
		while ((m = getmntent(f)) != NULL)
			if (strcmp(m->mnt_dir, "/") == 0) {
				copy_out(device, sizeof device, m->mnt_fsname);
				copy_out(type, sizeof type, m->mnt_type);
			}
		endmntent(f);
	}
	if (serial)
		*serial = (unsigned int)(st.f_fsid ^ ((unsigned long long)st.f_fsid >> 32));
	if (maxComponentLength)
		*maxComponentLength = (unsigned int)st.f_namemax;
	if (flags)
		*flags = 0x3; /* FILE_CASE_SENSITIVE_SEARCH | FILE_CASE_PRESERVED_NAMES */
	copy_out(volumeName, volumeNameSize, device);
	copy_out(fileSystemName, fileSystemNameSize, type);
	return 1;
}
