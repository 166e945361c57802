using System.Windows;

namespace InitServer
{
    /// <summary>
    /// 初始化向导：启动即打开 MainWindow（第1步 数据库连接 → 第2步 酒店信息并初始化数据 → 第3步 完成）
    /// </summary>
    public partial class App : Application
    {
    }
}
