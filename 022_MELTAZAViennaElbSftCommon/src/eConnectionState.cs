namespace MELTAZA.Vienna.ElbSftCommon
{
	/// <summary>
		/// Verbindungsstatus der Netzwerk-Verbindung
		/// </summary>
		public enum eConnectionState : int
		{
			/// <summary>
			/// Nicht verbunden
			/// </summary>
			eCsDisconnected = 0,
			/// <summary>
			/// Verbindung für Verbindungsaufbau wird gerade hergestellt (aber noch nicht abgebaut)
			/// </summary>
			eCsWorking = 1,
			/// <summary>
			/// Verbunden
			/// </summary>
			eCsConnected = 2,
			/// <summary>
			/// Noch verbunden, gerade im Verbindungsabbau (Disconnect-Event wird noch nicht gesendet)
			/// </summary>
			eCsDisconnecting = 3
		}
}
