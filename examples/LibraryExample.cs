// 调用框架库的例子 (不是测试, 不由 test.sh 运行): MinoDex.SubstrateLayer.DALayer 的 BaseDBCon, MinoDex.SubstrateLayer.BULayer 的 CommandBuilder 与 BUCommon, MinoDex.Common.BULayer 的 StaffManager, Common.DALayer 的 BaseConfig.
// 构建与运行见 README "调用框架库"; 第一个参数是 MinoDex.Common.BULayer 的库的连接字符串。
using System;
using System.Collections;
using System.Data;
using MinoDex.Common.BULayer;
using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;

class LibraryExample
{
    static void Main(string[] args)
    {
        // MinoDex.SubstrateLayer.DALayer: 在给出的连接字符串上打开连接; 这样不经 BaseConfig 的注册码检查
        BaseDBCon con = new BaseDBCon(args[0]);
        con.Open();
        try
        {
            // MinoDex.Common.BULayer 的实体经 CommandBuilder 的方法保存、读取、列出, 都用这个连接
            foreach (string name in new[] { "张三", "李四" })
            {
                StaffManager staff = new StaffManager();
                staff.FullName = name;
                staff.UserName = BUCommon.GetChineseSpell(name).ToLower(); // 拼音首字母
                staff.DepartID = "D1";
                string id = staff.Save(con);
                StaffManager read = new StaffManager();
                read.Get(con, id);
                Console.WriteLine("保存后读出: " + read.FullName + " (" + read.UserName + ")");
            }
            DataSet list = new StaffManager().GetList(con, "DepartID", "D1", "FullName");
            Console.WriteLine("D1 部门的职员: " + list.Tables[0].Rows.Count);

            // 带参数的查询与分页查询的一页
            Hashtable param = new Hashtable();
            param.Add("@DepartID", "D1");
            Console.WriteLine("COUNT: " + con.ExecuteScalar("SELECT COUNT(*) FROM T_Staff WHERE DepartID = @DepartID", param));
            DataSet page = new DataSet();
            int total = con.FillPageQuery("SELECT ROW_NUMBER() OVER (ORDER BY UserName) AS ROWNUM, FullName FROM T_Staff", page, "Page", "UserName", 1, 2, PageQuery.OrderType.ASC);
            Console.WriteLine("第 2 页 (每页 1 行, 共 " + total + " 行): " + page.Tables["Page"].Rows[0]["FullName"]);
        }
        finally
        {
            con.Close();
        }

        // 不带连接的调用用 new BaseDBCon(), 要经过注册码检查
        try { new StaffManager().GetList(null, "DepartID", "D1"); }
        catch (Exception e) { Console.WriteLine("不带连接: " + e.Message); }

        // Common.DALayer: 由设置生成 OleDb 连接字符串 (Mono 没有 OleDb 提供程序, 这里不连接)
        Common.DALayer.BaseConfig.DataBaseType = "SQLSERVER";
        Common.DALayer.BaseConfig.Workstation = "127.0.0.1,14330";
        Common.DALayer.BaseConfig.DataBase = "Example";
        Common.DALayer.BaseConfig.UserName = "sa";
        Console.WriteLine("Common.DALayer: " + new Common.DALayer.BaseConfig().GetConnectionString());
    }
}
