/*
 * Declares the handler signature for error-log events carrying PerformErrorLogEventArgs.
 */
namespace MELTAZA.ELNOREN.Applications
{
    public delegate void PerformErrorLogEventHandler(object sender, PerformErrorLogEventArgs e);
}
