/*
 * Stand-in for DyaVideo, the native library that draws the frames of the elbow angle animation
 * (019's WDyaVideo) into a window: built by gcc into bin/libDyaVideo.so, which Mono finds for
 * [DllImport("DyaVideo")]. A native library cannot draw into a Mono window, so the stand-in
 * draws nothing and keeps the frame last asked for.
 */
static int lastFrame;

void DrawImage(void *hwnd, int idx)
{
	(void)hwnd;
	lastFrame = idx;
}
