using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Hotel.Tests
{
    public class LockPluginTests
    {
        // The lock plug-ins as the build lays them out for the client: LockReader\<code>\<code>.dll
        internal static string LockReaderDir
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Hotel.slnx")))
                    dir = dir.Parent;
                return Path.Combine(dir.FullName, "out", "LockReader");
            }
        }

        [Fact]
        public void EveryLockPluginLoadsAsTheClientLoadsIt()
        {
            var codes = Directory.GetDirectories(LockReaderDir).Select(Path.GetFileName).ToList();
            Assert.True(codes.Count >= 58, "plug-ins built: " + codes.Count);
            foreach (var code in codes)
            {
                var assembly = Assembly.LoadFrom(Path.Combine(LockReaderDir, code, code + ".dll"));
                var type = assembly.GetType("LockNameSpace.LockInterfaceInvoke");
                Assert.True(type != null, code);
                Assert.NotNull(Activator.CreateInstance(type));
            }
        }
    }
}
