using System;
using System.IO;

namespace MinoDex.Common.BULayer
{
    /// <summary>
    /// 文件操作通用处理类,要求具有相关文件夹的操作权限。
    /// </summary>
    public class BUIO
    {
        /// <summary>
        /// 建立新文件夹
        /// </summary>
        /// <param name="FolderName"></param>
        /// <param name="Dir"></param>
        /// <returns></returns>
        public bool CreateFolder(string FolderName,string Dir)
        {
            // The folder name is appended after a backslash. Returns true only when the folder was
            // missing and has been created. Returns false when it already existed.
            if (!Directory.Exists(Dir + "\\" + FolderName))
            {
                Directory.CreateDirectory(Dir + "\\" + FolderName);
                return true;
            }
            else
                return false;
        }

        public bool CreateFolder(string Dir)
        {
            if (!Directory.Exists(Dir))
            {
                Directory.CreateDirectory(Dir);
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// 将文件粘贴到指定目录下
        /// </summary>
        /// <param name="OldFile"></param>
        /// <param name="NewDir"></param>
        /// <returns></returns>
        public bool PasteFile(string OldFile,string NewDir)
        {
            string FileName = Path.GetFileName(OldFile);
            string NewPath = NewDir + "\\" + FileName;
            // Returns false when a file or directory of that name is already at the target path.
            if (File.Exists(NewPath) || Directory.Exists(NewPath))
            {
                return false;
            }
            else
            {
                // Returns false when the target directory is missing.
                if (Directory.Exists(NewDir)) //如果目录存在
                {
                    new FileInfo(OldFile).CopyTo(NewPath);
                    return true;
                }
                else
                    return false;

            }
        }
        /// <summary>
        /// 剪切文件到指定目录下
        /// </summary>
        /// <param name="OldFile"></param>
        /// <param name="NewDir"></param>
        /// <returns></returns>
        public bool CutFile(string OldFile,string NewDir)
        {
            string FileName = Path.GetFileName(OldFile);
            string NewPath = NewDir + "\\" + FileName;
            // Returns false when a file or directory of that name is already at the target path.
            if (File.Exists(NewPath) || Directory.Exists(NewPath))
            {
                return false;
            }
            else
            {
                if (Directory.Exists(NewDir)) //如果目录存在
                {
                    new FileInfo(OldFile).MoveTo(NewPath);
                    return true;
                }
                else
                    return false;

            }
        }

        /// <summary>
        /// 删除文件,若为目录则不做处理
        /// </summary>
        /// <param name="OldFile">为文件或目录</param>
        /// <returns></returns>
        public bool DeleteFile(string OldFile)
        {

            // A directory path returns true and nothing is deleted.
            if (Directory.Exists(OldFile)) //如果目录存在
            {
                return true;
            }
            else
            {
                // FileInfo.Delete does not throw for a missing file, so a missing path also
                // returns true.
                new FileInfo(OldFile).Delete();
                return true;
            }
        }

        /// <summary>
        /// 重命名目录
        /// </summary>
        /// <param name="SourceDirName">原始目录名</param>
        /// <param name="destDirName">现目录名</param>
        public static void RenameDir(string SourceDirName,string destDirName)
        {
            // Throws if destDirName already exists.
            Directory.Move(SourceDirName, destDirName);
        }

        /// <summary>
        /// 复制目录及其下所有文件和子目录
        /// </summary>
        /// <param name="srcPath">为原目录</param>
        /// <param name="aimPath">现目录</param>
        public static void CopyDir(string srcPath, string aimPath)
        {
            // Any exception ends the copy and reaches the caller. Files copied before the failure
            // stay in place. An empty aimPath ends here too, through the index check.
            try
            {
                // The trailing separator lets child names be appended directly.
                if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
                    aimPath += Path.DirectorySeparatorChar;
                if (!Directory.Exists(aimPath))
                    Directory.CreateDirectory(aimPath);

                string[] Paths;
                Paths = Directory.GetFileSystemEntries(srcPath);
                foreach (string path in Paths)
                {
                    if (Directory.Exists(path))
                        CopyDir(path, aimPath + Path.GetFileName(path));
                    else
                        File.Copy(path, aimPath + Path.GetFileName(path), true);
                }
            }
            catch (Exception)
            {
                throw;
            }
         }

        ///   <summary> 
        ///   删除目录
        ///   </summary> 
        ///   <param   name="aimPath">为目录 </param> 
        public static void DeleteDir(string aimPath)
        {
            // Any exception stops the deletion and reaches the caller. Entries removed before the
            // failure stay removed.
            try
            {
                if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar) aimPath += Path.DirectorySeparatorChar;
                string[] Paths;
                Paths = Directory.GetFileSystemEntries(aimPath);
                foreach (string path in Paths)
                {
                    if (Directory.Exists(path))
                    {


                        DeleteDir(aimPath + Path.GetFileName(path));

                    }
                    else
                    {
                        File.Delete(aimPath + Path.GetFileName(path)); //删除文件
                    }
                }
                // The recursive flag also removes anything the loop left behind.
                Directory.Delete(aimPath, true);  //删除文件夹
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
