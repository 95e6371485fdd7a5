/*
 * Carries one progress sample as three public doubles, progress, elapsed time and speed, set
 * together by the constructor; the code fixes no units or ranges.
 */
using System.Runtime.CompilerServices;

namespace FreeAllDownload
{
    public class DownloadProgressData
    {
        public double dProgress;
        public double dElapsedTime;
        public double dSpeed;

        [MethodImpl(MethodImplOptions.NoInlining)]
    	public DownloadProgressData(double progress, double elapsedTime, double speed)
        {
            dProgress = progress;
            dElapsedTime = elapsedTime;
            dSpeed = speed;
        }
    }
}
