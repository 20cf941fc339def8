namespace BD4ImportVB.My {
	
    /// <summary>
    /// The project's My object, which Visual Basic writes itself: here only Computer, which
    /// OSInfo reads.
    /// </summary>
    internal static class MyProject {
        
        private static readonly MyComputer computer = new MyComputer();
        
        internal static MyComputer Computer {
            get {
                return computer;
            }
        }
    }
}
