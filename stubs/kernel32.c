/* Stand-in for the two entry points of Windows' kernel32.dll that Program.Main calls, for Mono on
 * Linux (src/App.config maps kernel32.dll here). There is no Windows console to attach to: a start
 * with no command opens the window, as on Windows when no console is there. */
int AttachConsole(int dwProcessId) { return 0; }
int FreeConsole(void) { return 1; }
