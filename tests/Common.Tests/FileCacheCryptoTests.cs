/*
 * Tests the BUIO file and folder helpers and DataCacheRealization, neither of which uses the
 * database. Each instance works in its own temp folder, which Dispose removes if it still exists.
 * The BUIO test chains its steps on the same files, so each assert depends on the ones before it.
 */
using System;
using System.IO;
using System.Threading;
using MinoDex.Common.BULayer;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// 不用数据库的 MinoDex.Common.BULayer 功能: BUIO 文件操作, DataCacheRealization 缓存
    /// </summary>
    public class FileCacheCryptoTests : IDisposable
    {
        readonly string myDir = Path.Combine(Path.GetTempPath(), "io" + Guid.NewGuid().ToString("N"));

        public FileCacheCryptoTests() { Directory.CreateDirectory(myDir); }

        public void Dispose() { if (Directory.Exists(myDir)) Directory.Delete(myDir, true); }

        [Fact]
        public void BUIO_FolderAndFileJobs()
        {
            BUIO aIO = new BUIO();
            // Creating a folder that already exists returns false. The one-argument form takes a
            // full path.
            Assert.True(aIO.CreateFolder("a", myDir));
            Assert.False(aIO.CreateFolder("a", myDir));
            Assert.True(aIO.CreateFolder(Path.Combine(myDir, "b")));
            string aFile = Path.Combine(myDir, "f.txt");
            File.WriteAllText(aFile, "内容");

            // Paste copies the file and returns false when the target already holds it. Cut then
            // moves the original into b.
            Assert.True(aIO.PasteFile(aFile, Path.Combine(myDir, "a")));
            Assert.False(aIO.PasteFile(aFile, Path.Combine(myDir, "a")));
            Assert.True(aIO.CutFile(aFile, Path.Combine(myDir, "b")));
            // Pasting into a missing folder and cutting onto an existing file both return false.
            Assert.False(aIO.PasteFile(Path.Combine(myDir, "b", "f.txt"), Path.Combine(myDir, "none")));
            Assert.False(aIO.CutFile(Path.Combine(myDir, "a", "f.txt"), Path.Combine(myDir, "b")));
            Assert.False(File.Exists(aFile));
            Assert.Equal("内容", File.ReadAllText(Path.Combine(myDir, "a", "f.txt")));
            Assert.True(aIO.DeleteFile(Path.Combine(myDir, "a", "f.txt")));
            Assert.False(File.Exists(Path.Combine(myDir, "a", "f.txt")));

            // b is renamed to c and then copied to a/d using forward-slash paths. Copying a
            // missing folder throws. DeleteDir removes a, while c keeps its file.
            BUIO.RenameDir(Path.Combine(myDir, "b"), Path.Combine(myDir, "c"));
            BUIO.CopyDir(myDir + "/c", myDir + "/a/d");
            Assert.Equal("内容", File.ReadAllText(Path.Combine(myDir, "a", "d", "f.txt")));
            Assert.ThrowsAny<Exception>(() => BUIO.CopyDir(Path.Combine(myDir, "none"), Path.Combine(myDir, "e")));
            BUIO.DeleteDir(myDir + "/a");
            Assert.False(Directory.Exists(Path.Combine(myDir, "a")));
            Assert.True(File.Exists(Path.Combine(myDir, "c", "f.txt")));
        }

        [Fact]
        public void DataCache_InsertGetRemoveClear()
        {
            DataCacheRealization aCache = new DataCacheRealization();
            aCache.Insert("k1", "v1");
            // Add returns null for a new key. For an existing key it returns the stored value and
            // keeps v1.
            Assert.Null(aCache.Add("k2", 2, null, System.Web.Caching.Cache.NoAbsoluteExpiration, System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null));
            Assert.Equal("v1", aCache.Add("k1", "other", null, System.Web.Caching.Cache.NoAbsoluteExpiration, System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null));
            Assert.Equal("v1", aCache.GetCache("k1"));
            aCache.Remove("k1");
            Assert.Null(aCache.GetCache("k1"));
            Assert.Equal(2, aCache.GetCache("k2"));
            aCache.Clear();
            Assert.Null(aCache.GetCache("k2"));
        }

        [Fact]
        public void DataCache_FileDependency_DropsItemWhenFileChanges()
        {
            string aFile = Path.Combine(myDir, "dep.txt");
            File.WriteAllText(aFile, "1");
            DataCacheRealization aCache = new DataCacheRealization();
            aCache.Insert("dep", "值", aCache.CreateFileCacheDependency(aFile));
            Assert.Equal("值", aCache.GetCache("dep"));

            // The pause of over a second keeps the new write apart in time from the one seen at
            // insert. The loop then polls up to 100 times at 100 ms, about ten seconds in all, for
            // the item to drop.
            Thread.Sleep(1100);
            File.WriteAllText(aFile, "2");
            for (int i = 0; i < 100 && aCache.GetCache("dep") != null; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Null(aCache.GetCache("dep"));
        }
    }
}
