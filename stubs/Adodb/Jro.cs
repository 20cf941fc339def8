// Stand-in for JRO (Jet and Replication Objects, a Windows COM library): the compaction member that
// 046's JetConn calls. No Jet exists here, so it throws.
using System;

namespace JRO
{
	public interface JetEngine
	{
		void CompactDatabase(string sourceConnection, string destConnection);
	}

	public class JetEngineClass : JetEngine
	{
		public void CompactDatabase(string sourceConnection, string destConnection)
		{
			throw new PlatformNotSupportedException("JRO: no Jet engine on this system.");
		}
	}
}
