namespace WinAutoCode {
    using MinoDex.SubstrateLayer.DALayer;
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows.Forms;
    
    /// <summary>
    /// Skins must be registered and enabled before any form is created.
    /// </summary>
    internal static class Program {
        private static System.Threading.Timer myMemoryTimer;

        [STAThread]
        private static void Main() {
            DevExpress.UserSkins.OfficeSkins.Register();
            DevExpress.Skins.SkinManager.EnableFormSkins();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            BaseConfig.UseBUSequence = BaseConfig.SequenceType.HashSequenceWithTime;
            // Fires immediately, then every 120000 ms (two minutes). The timer is kept in a static
            // field so that it is not collected while the program runs.
            myMemoryTimer = new System.Threading.Timer(new TimerCallback(Program.ReduceMemory), null, 0, 120000);
            Application.Run(new frmMain());
        }
        
        private static void ReduceMemory(object obj) {
            using (Process currentProcess = Process.GetCurrentProcess()) {
                // Assigning the working-set limit back to itself makes Windows trim the process
                // working set; pages move out of RAM without changing the limit.
                currentProcess.MaxWorkingSet = currentProcess.MaxWorkingSet;
            }
        }
    }
}
