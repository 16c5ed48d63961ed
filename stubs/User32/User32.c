/* Stands in for the Windows User32.dll key-state call that 019's IPG laser imports by DllImport
 * (GetAsyncKeyState, polled for Escape while it waits for the source) and Mono lacks: no keyboard
 * state is kept here, so no key counts as pressed. */
short GetAsyncKeyState(int vKey) { (void)vKey; return 0; }
