// 替身 (stand-in): MinoDex.HardDisk, 原为读取硬盘序列号的设备库。
// 这里读不到硬盘序列号, 改为读取本机的 machine-id (或主机名), 得到一个真实、非空、每台机器不同的值。
// 它只提供序列号, 不会让注册码检查通过。
using System;
using System.IO;

namespace MinoDex.HardDisk
{
    /// <summary>
    /// 硬盘信息
    /// </summary>
    public class HardDiskInfo
    {
        /// <summary>
        /// 序列号
        /// </summary>
        public string SerialNumber;
    }

    /// <summary>
    /// 读取硬盘信息
    /// </summary>
    public class HardDisk
    {
        /// <summary>
        /// 读取第 driveIndex 块硬盘的信息
        /// </summary>
        public static HardDiskInfo GetHddInfo(byte driveIndex)
        {
            HardDiskInfo info = new HardDiskInfo();
            foreach (string path in new string[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                if (File.Exists(path) && File.ReadAllText(path).Trim().Length > 0)
                {
                    info.SerialNumber = File.ReadAllText(path).Trim() + driveIndex;
                    return info;
                }
            }
            info.SerialNumber = Environment.MachineName + driveIndex;
            return info;
        }
    }
}
