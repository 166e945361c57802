/*
 * Loads each built door-lock plug-in the way the client does, through ProxyObject by folder code,
 * and calls it by method name with the pair Card builds: a Hashtable of lock settings and a slot
 * for card data. The lock device behind the plug-ins is steered by environment variables:
 * LOCKDEVICE_PORT set to "2" makes card-making fail, and LOCKDEVICE_CARD names the file the made
 * card is written to, which some tests read line by line. Member card readers go through
 * McardInterface after their files and a settings file are copied into the test base directory.
 * Blank cards are made by clearing through the Lock2009FEIG plug-in; MFDLL, HXE1 and the member
 * readers then read them as empty.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Common;
using Common.InterfaceFile.Mcard;
using LockType.LanveVex;
using LockType.Lockstar36;
using Xunit;

namespace Hotel.Tests
{
    public class LockPluginTests
    {
        // The lock plug-ins as the build lays them out for the client: LockReader\<code>\<code>.dll
        internal static string RepoRoot
        {
            get
            {
                // Walks up from the test output folder until a folder holds Hotel.slnx; if none
                // does, dir ends as null and reading FullName throws, so the tests have to run
                // from inside the repository tree.
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Hotel.slnx")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }

        static string LockReaderDir => Path.Combine(RepoRoot, "out", "LockReader");

        [Fact]
        public void EveryLockPluginLoadsAsTheClientLoadsIt()
        {
            // Each subfolder name is a plug-in code; Quatenix.3 holds vendor data that Load
            // copies, not a plug-in, so it is left out.
            var codes = Directory.GetDirectories(LockReaderDir).Select(Path.GetFileName).Where(c => c != "Quatenix.3").ToList();
            // The message shows the count found, so a build that produced too few plug-ins is
            // clear from the failure.
            Assert.True(codes.Count >= 62, "plug-ins built: " + codes.Count);
            foreach (var code in codes)
                Load(code);
            // A missing plug-in file comes back as the LockerFileNotExists result rather than as
            // an exception.
            Assert.Equal(Constants.LockerFileNotExists, new ProxyObject().LoadAssembly(Path.Combine(LockReaderDir, "NoSuchLock", "NoSuchLock.dll")));
        }
        // A card for room and period made on the device stand-in (stubs/LockDevice), then read back;
        // made while the device sits on another port than the plug-in's, the card fails as the device would.
        [Theory]
        [InlineData("BT56", "301", "301", true)]
        [InlineData("BmsDoorLock", "301", "1#3#301#", true)]
        [InlineData("CS_LockInterface", "301", "301", true)]
        [InlineData("CloudLockInvoke", "301", "301", true)]
        [InlineData("DormeVio", "301;LockParam1=2", "00000301", true)]
        [InlineData("EquipOperate", "000000301", "000000301", false)]
        [InlineData("Hotel1", "301", "30100000", true)]
        [InlineData("HotelLock20100423", "301", "301", false)]
        [InlineData("HotelLockDocking", "301", "000301", false)]
        [InlineData("Insight", "301", "0000030104", true)]
        [InlineData("LanveVexFR", "301", "301", true)]
        [InlineData("LocTempLCRFRW_SDK", "301", "0000030104", true)]
        [InlineData("Lock0918SolbeRenV12", "00010301", "00010301", false)]
        [InlineData("Lock1", "301", "301", false)]
        [InlineData("Lock2009FEIG", "301", "301", true)]
        [InlineData("LockCSharpDispenser", "301", "301", true)]
        [InlineData("LockCyraTorV8", "301", "301", false)]
        [InlineData("LockDalveTorV9", "010301", "010301", true)]
        [InlineData("LockDllV100", "301", "301", true)]
        [InlineData("LockDllV8", "301", "301", true)]
        [InlineData("LockFunction", "301", "301", false)]
        [InlineData("LockHXE1", "301", "301", false)]
        [InlineData("LockInfoMFV2.0", "301", "301", true)]
        [InlineData("LockInner", "301", "301", false)]
        [InlineData("LockInterfaceInvoke307", "301", "301", true)]
        [InlineData("LockInterfaceInvokeCore", "301", "301", false)]
        [InlineData("LockIssueTcrd", "301", "301", true)]
        [InlineData("LockLCRFRW32", "00000301", "00000301", true)]
        [InlineData("LockLCRFRWSDK", "301", "0000030104", true)]
        [InlineData("LockLORRILIARFV3C", "301", "0000030104", true)]
        [InlineData("LockLarkDravaBex", "010301", "010301", true)]
        [InlineData("LockMF1Key2007", "301", "301", true)]
        [InlineData("LockMF308V3", "301", "301", true)]
        [InlineData("LockMFDLL", "301", "301", true)]
        [InlineData("LockSDKV12", "301", "301", false)]
        [InlineData("LockT307V10", "301", "301", true)]
        [InlineData("LockT307rc71", "301", "301", true)]
        [InlineData("LockT5557", "1", "301", true)]
        [InlineData("LockV77", "010301", "010301", true)]
        [InlineData("LockValmeTix", "0301", "0301", false)]
        [InlineData("Lock_K1", "301", "301", true)]
        [InlineData("Lock_cyrf32", "301", "301", false)]
        [InlineData("Lockbl10", "301", "301", true)]
        [InlineData("Lockbtlock57912", "301", "301", true)]
        [InlineData("Lockbtlock57L", "301", "301", true)]
        [InlineData("Lockfr3", "301", "301", true)]
        [InlineData("Lockmbt2005", "301", "301", false)]
        [InlineData("LockscRFwt8", "010301", "010301", true)]
        [InlineData("Locksqmicc", "010301", "010301", true)]
        [InlineData("MFInvoke", "301", "301", false)]
        [InlineData("MyNewInterface", "301", "301", true)]
        [InlineData("OnityV7PMS", "301", "301", true)]
        [InlineData("RFv2", "301;LockParam1=2", "00000301", true)]
        [InlineData("T0307V3", "301", "301", true)]
        [InlineData("TorrolioSDK", "301", "301", false)]
        [InlineData("V9_QuasaVan", "010301", "010301", false)]
        [InlineData("lannevex_5n1D_hotelcom", "301;LockParam4=301", "301", true)]
        [InlineData("pririlix", "201;LockParam2=0A0B0C", "201", false)]
        public void PluginMakesAndReadsACard(string code, string lockNum, string expected, bool checksPort)
        {
            // lockNum may carry ";key=value" extras that Card writes over the defaults, e.g.
            // "301;LockParam1=2" gives LockNum "301" and LockParam1 "2"; expected only has to
            // appear inside the data read back, e.g. "00000301".
            var plugin = Load(code);
            object[] args;
            if (checksPort)
            {
                // The port variable is set only around the failing attempt and cleared in finally,
                // so later calls use the device's usual port even if the assertion throws.
                Environment.SetEnvironmentVariable("LOCKDEVICE_PORT", "2");
                try
                {
                    args = Card(lockNum);
                    Call(plugin, "InitDevice", args);
                    Assert.NotEqual("Success", Call(plugin, "MakeLockCard", args));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("LOCKDEVICE_PORT", null);
                }
            }
            // New arguments are built so nothing left in them by the failed attempt reaches the
            // real run.
            args = Card(lockNum);
            Assert.Equal("Success", Call(plugin, "InitDevice", args));
            Assert.Equal("Success", Call(plugin, "MakeLockCard", args));
            // The read hands its card data back in args[1], which is emptied first so a value left
            // by MakeLockCard cannot pass the check.
            args[1] = "";
            Assert.Equal("Success", Call(plugin, "ReadLockCard", args));
            Assert.Contains(expected, (string)args[1]);
        }

        // the member card readers as the client reads them: Common's McardInterface loads MemberReader\<code>\<code>.dll
        // named by the local setting MemberReaderType, on the port LockerReaderCom
        [Theory]
        [InlineData("MemKRF35")]
        [InlineData("MemMtURDR330")]
        public void MemberCardReaderReadsTheCardItWrote(string reader)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string source = Path.Combine(RepoRoot, "out", "MemberReader", reader);
            // McardInterface looks for the reader under the base directory, so the built files are
            // copied there, overwriting copies from earlier runs.
            Directory.CreateDirectory(Path.Combine(baseDir, "MemberReader", reader));
            foreach (var file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(baseDir, "MemberReader", reader, Path.GetFileName(file)), true);
            // The local settings file names the reader and its port, which is how McardInterface
            // chooses what to load.
            File.WriteAllText(Path.Combine(baseDir, Constants.LocalSettingConfigName), "MemberReaderType=" + reader + "\nLockerReaderCom=COM1\n");

            string result = null;
            McardInterface.MakeCard(ref result, "M0000123456");
            Assert.Equal("Success", result);
            // ReadCard returns the card number, and it must be the one MakeCard wrote.
            Assert.Equal("M0000123456", McardInterface.ReadCard(out result));
            // the card cleared (on the door-lock encoder's store), the reader finds no card
            Call(Load("Lock2009FEIG"), "ClearLockCard", Card("301"));
            // After the clear, ReadCard returns null rather than an empty string.
            Assert.Null(McardInterface.ReadCard(out result));
        }

        // BWUSB's card is "A" + "11111111", the 6-wide lock number, end, begin, "000001": the read hands back the lock number,
        // by which the DoorLock window looks up the room
        [Fact]
        public void BWUSBReadsBackTheLockNumberOfTheCard()
        {
            var plugin = Load("BWUSB");
            // The lock number is already six digits wide, so the read must give it back exactly,
            // not just contain it.
            var args = Card("000301");
            Assert.Equal("Success", Call(plugin, "InitDevice", args));
            Assert.Equal("Success", Call(plugin, "MakeLockCard", args));
            args[1] = "";
            Assert.Equal("Success", Call(plugin, "ReadLockCard", args));
            Assert.Equal("000301", args[1]);
        }

        // a blank card reads as the device's error
        [Fact]
        public void BlankCardReadsAsTheDevicesError()
        {
            var plugin = Load("Lock2009FEIG");
            var args = Card("301");
            Assert.Equal("Success", Call(plugin, "ClearLockCard", args));
            // A failed read returns the device's error text itself, not just something other than
            // "Success".
            Assert.Equal("读数据失败", Call(plugin, "ReadLockCard", args));
        }

        // the DoorLock window calls 073 LockType itself for the interface codes LocksAdel and Lockstar36
        [Fact]
        public void DoorLockMakesAndReadsLockTypeCards()
        {
            // Element 0 of Card's pair is the settings Hashtable, passed directly because these
            // classes are called without ProxyObject and return card data through an out
            // parameter.
            var card = (Hashtable)Card("301")[0];
            string cardData;
            Environment.SetEnvironmentVariable("LOCKDEVICE_PORT", "2");
            try
            {
                Assert.NotEqual("Success", new LanveVex().InitDevice(card, out cardData));
            }
            finally
            {
                Environment.SetEnvironmentVariable("LOCKDEVICE_PORT", null);
            }
            // A fresh instance is used for the run that should succeed.
            var adel = new LanveVex();
            Assert.Equal("Success", adel.InitDevice(card, out cardData));
            Assert.Equal("Success", adel.MakeLockCard(card, out cardData));
            Assert.Equal("Success", adel.ReadLockCard(card, out cardData));
            // Both classes read back the bare lock number with no padding.
            Assert.Equal("301", cardData);
            var star = new Lockstar36();
            Assert.Equal("Success", star.InitDevice(card, out cardData));
            Assert.Equal("Success", star.MakeLockCard(card, out cardData));
            Assert.Equal("Success", star.ReadLockCard(card, out cardData));
            Assert.Equal("301", cardData);
        }

        // LocksAdel's card made on the device hands back the card number the device gave it
        [Fact]
        public void LanveVexCardHandsBackTheDevicesCardNumber()
        {
            var card = (Hashtable)Card("301")[0];
            string cardData;
            var adel = new LanveVex();
            Assert.Equal("Success", adel.InitDevice(card, out cardData));
            Assert.Equal("Success", adel.MakeLockCard(card, out cardData));
            // Without LOCKDEVICE_CARD the card file is read from /tmp/lockdevice.card; its tenth
            // line must equal the card data MakeLockCard returned.
            var made = File.ReadAllLines(Environment.GetEnvironmentVariable("LOCKDEVICE_CARD") ?? "/tmp/lockdevice.card");
            Assert.Equal(made[9], cardData);
        }

        static object[] Card(string lockNum)
        {
            var now = DateTime.Now;
            // The start is cut to the whole hour, and the end is two days less two hours later: a
            // card made at 14:35 runs from 14:00 to 12:00 two days on, 46 hours.
            var begin = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0);
            var card = new Hashtable
            {
                ["LockUnlock"] = "0", ["LockCardNum"] = 1, ["LockBuild"] = "1", ["LockFloor"] = "3", ["LockInfo"] = "1",
                ["LockCom"] = "COM1", ["LockBeginTime"] = begin, ["LockEndTime"] = begin.AddDays(2).AddHours(-2)
            };
            // All five LockParam values default to "1", and the extras in lockNum may overwrite
            // them.
            for (int i = 1; i <= 5; i++)
                card["LockParam" + i] = "1";
            var parts = lockNum.Split(';');
            card["LockNum"] = parts[0];
            foreach (var extra in parts.Skip(1))
                card[extra.Split('=')[0]] = extra.Split('=')[1];
            // The empty second slot is where the plug-in methods return card data.
            return new object[] { card, "" };
        }

        // as the client's DoorLock window does: Common.ProxyObject loads LockReader\<code>\<code>.dll and invokes by name
        static ProxyObject Load(string code)
        {
            // the vendor's data folder that MyNewInterface copies on its first start, as it ships beside the plug-ins
            string data = AppDomain.CurrentDomain.BaseDirectory + @"LockReader\Quatenix.3";
            // The vendor data is copied on every Load, overwriting what is there, so each plug-in
            // finds it whatever order the tests run in.
            Directory.CreateDirectory(data);
            foreach (var file in Directory.GetFiles(Path.Combine(LockReaderDir, "Quatenix.3")))
                File.Copy(file, Path.Combine(data, Path.GetFileName(file)), true);
            var proxy = new ProxyObject();
            // A plug-in that does not load fails the calling test here, before any of its methods
            // are called.
            Assert.Equal("Success", proxy.LoadAssembly(Path.Combine(LockReaderDir, code, code + ".dll")));
            return proxy;
        }

        static string Call(ProxyObject plugin, string method, object[] args)
        {
            return plugin.Invoke(method, args);
        }

        // a blank card read or cleared on MFDLL answers the device's error
        [Fact]
        public void MFDLLBlankCardAnswersTheDevicesError()
        {
            var plugin = Load("LockMFDLL");
            var args = Card("301");
            Assert.Equal("Success", Call(plugin, "InitDevice", args));
            // The card is cleared only after InitDevice, so the blank card is what the read and
            // the clear then meet.
            Call(Load("Lock2009FEIG"), "ClearLockCard", Card("301"));
            Assert.Equal("没有检测到有效的卡片", Call(plugin, "ReadLockCard", args));
            Assert.Equal("没有检测到有效的卡片", Call(plugin, "ClearLockCard", args));
        }

        // HXE1 reads a blank card as the device's error, with no card data
        [Fact]
        public void HXE1BlankCardReadsAsTheDevicesError()
        {
            var plugin = Load("LockHXE1");
            var args = Card("301");
            Assert.Equal("Success", Call(plugin, "InitDevice", args));
            Call(Load("Lock2009FEIG"), "ClearLockCard", Card("301"));
            Assert.Equal("没有找到可用的卡片", Call(plugin, "ReadLockCard", args));
            // A failed read leaves the data slot empty.
            Assert.Equal("", args[1]);
        }

        // a card made within the hour starts at that hour (yyMMddHH); its length in hours reaches the check-out time
        [Fact]
        public void OnityCardOpensUntilCheckOut()
        {
            var plugin = Load("OnityV7PMS");
            var args = Card("301");
            Assert.Equal("Success", Call(plugin, "InitDevice", args));
            Assert.Equal("Success", Call(plugin, "MakeLockCard", args));
            var card = File.ReadAllLines(Environment.GetEnvironmentVariable("LOCKDEVICE_CARD") ?? "/tmp/lockdevice.card");
            // Line three of the card file is the start hour as yyMMddHH, and line five is the
            // length in hours.
            var start = DateTime.ParseExact(card[2], "yyMMddHH", null);
            // The card's start plus its hours must reach LockEndTime; with the start on Card's
            // begin hour, that needs at least 46 hours. On failure, the message shows every line
            // of the card file.
            Assert.True(start.AddHours(int.Parse(card[4])) >= (DateTime)((Hashtable)args[0])["LockEndTime"], string.Join("|", card));
        }
    }
}
