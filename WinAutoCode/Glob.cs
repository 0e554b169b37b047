/*
 * Keeps one solution manager for the whole application, plus two helpers that use it: one builds a
 * database entity from its connection settings, and one closes the main window's child forms that
 * belong to the open solution.
 */
namespace WinAutoCode {
    using WinAutoCode.BULayer;
    using System.Windows.Forms;
    
    public class Glob {
        
        /// <summary>
        /// Created once when the class loads, so every reader of Glob.Solution shares this one
        /// instance.
        /// </summary>
        public static SolutionManager Solution = new SolutionManager();
        
        /// <summary>
        /// Copies the open project's connection settings into a new entity.
        /// </summary>
        public static DBEntity getDBEntity() {
            // Each call returns a new entity holding the values current at that moment.
            DBEntity entity = new DBEntity();
            entity.DataBase = Solution.DataBase;
            entity.DataBaseType = Solution.DBType;
            entity.Password = Solution.DBPwd;
            entity.UserName = Solution.DBUser;
            entity.Workstation = Solution.DBServer;
            return entity;
        }
        
        public static void CloseSolutionForm(frmMain myMain) {
            // Closing a child shrinks MdiChildren, which is re-read on each pass, so walking down
            // from the last index keeps the lower indexes valid.
            for (int i = myMain.MdiChildren.Length - 1; i >= 0; i--) {
                string name = myMain.MdiChildren[i].GetType().Name;
                if (name != null) {
                    if (name == "FrmSqlCode") {
                        myMain.MdiChildren[i].Close();
                        continue;
                    }
                    if (name == "frmCodeCreator") {
                        myMain.MdiChildren[i].Close();
                        continue;
                    }
                    if (name == "frmTableEdit") {
                        myMain.MdiChildren[i].Close();
                        continue;
                    }
                    if (name == "frmSolution") {
                        myMain.MdiChildren[i].Close();
                        continue;
                    }
                    if (name == "WebExplorer") {
                        // Only the explorer captioned "表结构" is closed, and the SchemaExplorer
                        // reference to it is cleared; other WebExplorer windows stay open.
                        if (myMain.MdiChildren[i].Text == "表结构") {
                            myMain.MdiChildren[i].Close();
                            myMain.SchemaExplorer = null;
                        }
                        continue;
                    }
                }
            }
        }
    }
}
