/*
 * Holds a message number and two integer parameters, all zeroed by the constructor through
 * Initialize, which can be called again to reset them.
 */
namespace ValvoVik
{
    public class ThreadParamPool
    {
		public enum eThreadTASKS
		{
			eTTaskUnknown = 0x00,
			eTTaskIndicateElbCommEvent,

		}

        public int nMsg = 0;
        public int nWParam = 0;
        public int nLParam = 0;

        public ThreadParamPool()
        {
            Initialize();
        }

        public void Initialize()
        {
			nMsg = 0;
			nWParam = 0;
			nLParam = 0;
        }
	}
}
