/* Stand-in for the two kernel32.dll calls of CerImporter's CertificateManager.ShowConsole
   (AllocConsole, GetStdHandle), which Mono lacks. Mapped by a dllmap in CerImporter.exe.config.
   The process already has a console: its own standard output answers. */
int AllocConsole(void)
{
    return 1;
}

long GetStdHandle(int nStdHandle)
{
    return nStdHandle == -12 ? 2 : 1; /* -11 output, -12 error: Mono's own handles of fds 1 and 2 */
}
