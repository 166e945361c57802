/*
 * Drives a card-encoding lock device through native libraries, turning a table of named parameters
 * into a fixed-layout key record. Each public operation first copies the table into the private
 * fields through Assignment, then calls the native code with the shared port handle. InitDevice
 * must run first to open the port and store that handle. MakeLockCard, ReadLockCard and
 * ClearLockCard all reuse the handle, and DisposeDevice closes it and resets it to zero. Results
 * come back as "Success" or a message carrying the native return code.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
	/// <summary>
	/// 门锁接口调用。
	/// </summary>
 public class LockInterfaceInvoke
	{
		#region 成员变量
		/// <summary>
		/// Only Assignment sets these fields, and they are never reset, so a key left out of a
		/// later table keeps its value from an earlier call.
		/// </summary>
		private string _lockInterfaceCode;
		private string _lockUnlock;
		private int? _lockCardNum;
		private string _lockBuild;
		private string _lockFloor;
		private string _lockNum;
		private string _lockCom;
		private string _lockInfo;
		private string _lockParam1;
		private string _lockParam2;
		private string _lockParam3;					//门锁类型
		private string _lockParam4;
		private string _lockParam5;
		private DateTime _lockBeginTime;
		private DateTime _lockEndTime;
		#endregion

		#region 非托管动态链接库
		//打开端口
		[DllImport("rfdll.dll",CallingConvention=CallingConvention.StdCall,CharSet=CharSet.Ansi, EntryPoint="auto_open")]
		public static extern IntPtr auto_open(ref int comno);
        //关闭端口
		[DllImport("rfdll.dll",CallingConvention=CallingConvention.StdCall,CharSet=CharSet.Ansi, EntryPoint="closecomm")]
		public static extern int closecomm(IntPtr Commhandle);
		//通知门锁发射终端发射数据
		[DllImport("rfdll.dll",CallingConvention=CallingConvention.StdCall,CharSet=CharSet.Ansi, EntryPoint="dv_beep")]
		public static extern int dv_beep(IntPtr commhandle,int beeps);
		//通知门锁写钥匙
		[DllImport("hotel1.dll",CallingConvention=CallingConvention.StdCall,CharSet=CharSet.Ansi, EntryPoint="wrkey_t5557")]
		public static extern int wrkey_t5557(IntPtr Commhandle,ref KeyStruc mykey);
		//通知门锁读钥匙
		[DllImport("hotel1.dll",CallingConvention=CallingConvention.StdCall,CharSet=CharSet.Ansi, EntryPoint="rdkey_t5557")]
		public static extern int rdkey_t5557(IntPtr Commhandle,IntPtr mykey);
		//通知门锁的函数
		[DllImport("rfdll.dll",CallingConvention=CallingConvention.StdCall,CharSet=CharSet.Ansi, EntryPoint="strtohex")]
		public static extern int strtohex(string source, byte[] target,int len);
		#endregion
		#region 构造函数
		public LockInterfaceInvoke()
		{}
		#endregion
		#region 方法
		//赋值
		public void Assignment(Hashtable paramInfo)
		{
			// Keys are matched exactly, and any key not listed here is ignored. LockCardNum maps a
			// null value to 0, but every other string key calls ToString on its value and throws
			// if that value is null.
			foreach(DictionaryEntry d in paramInfo){
				if(d.Key.Equals("LockInterfaceCode"))
					_lockInterfaceCode=d.Value.ToString();
				else if(d.Key.Equals("LockUnlock"))
					_lockUnlock=d.Value.ToString();
				else if(d.Key.Equals("LockCardNum"))
					_lockCardNum=System.Convert.ToInt32(d.Value??0);
				else if(d.Key.Equals("LockBuild"))
					_lockBuild=d.Value.ToString();
				else if(d.Key.Equals("LockFloor"))
					_lockFloor=d.Value.ToString();
				else if(d.Key.Equals("LockNum"))
					_lockNum=d.Value.ToString();
				else if(d.Key.Equals("LockCom"))
					_lockCom=d.Value.ToString();
				else if(d.Key.Equals("LockInfo"))
					_lockInfo=d.Value.ToString();
				else if(d.Key.Equals("LockParam1"))
					_lockParam1=d.Value.ToString();
				else if(d.Key.Equals("LockParam2"))
					_lockParam2=d.Value.ToString();
				else if(d.Key.Equals("LockParam3"))
					_lockParam3=d.Value.ToString();
				else if(d.Key.Equals("LockParam4"))
					_lockParam4=d.Value.ToString();
				else if(d.Key.Equals("LockParam5"))
					_lockParam5=d.Value.ToString();
				else if(d.Key.Equals("LockBeginTime"))
					_lockBeginTime=System.Convert.ToDateTime(d.Value);
				else if(d.Key.Equals("LockEndTime"))
					_lockEndTime=System.Convert.ToDateTime(d.Value);
			}
		}
  
		/// <summary>
		/// Only a handle value above zero counts as success. Any other value is put into the
		/// message so the failure code can be seen.
		/// </summary>
		public string InitDevice(Hashtable paramInfo,out string cardData)
		{	
			//赋值
			Assignment(paramInfo);
			cardData=null;
			//调动函数
			commhandle=auto_open(ref portno);
			//返回结果
			if(commhandle.ToInt32()>0){
				return "Success";
			}else{
				return "打开端口失败,错误代码"+commhandle.ToString();
			}
		}
		public string MakeLockCard(Hashtable paramInfo,out string cardData)
		{
			//赋值
			Assignment(paramInfo);
			cardData="";
			//声明门卡结构变量并赋值
            KeyStruc mykey = new KeyStruc();
            // The hotel id comes from LockParam2 and the card type from LockParam3. Convert.ToByte
            // throws for text that is not a number or for values above 255, so a room number "300"
            // fails before anything is written.
            string lock_param_2 = _lockParam2.Trim();
            mykey.nCardType = System.Convert.ToByte(_lockParam3);
			mykey.nHotelID=new byte[3];
            strtohex(lock_param_2, mykey.nHotelID, 3);
			mykey.nAreaID=System.Convert.ToByte(_lockBuild);
			mykey.nFloorID=System.Convert.ToByte(_lockFloor);
			mykey.nRoomID=System.Convert.ToByte(_lockNum);
			mykey.nCardID=1;//1是发主锁
			mykey.nOffOn=0;
			// The format gives a 10-character string for the 5-byte date fields. The start is the
			// current time and the end is the checkout time from LockEndTime.
			string sysTime=DateTime.Now.ToString("yyMMddHHmm");
			string endTime=_lockEndTime.ToString("yyMMddHHmm");
			mykey.nSDate=new byte[5];
			strtohex(sysTime,mykey.nSDate,5);
			mykey.nEDate=new byte[5];
			strtohex(endTime,mykey.nEDate,5);
			string s="0000";
			mykey.nSTime=new byte[2];
			strtohex(s,mykey.nSTime,2);
			string e="2359";
			mykey.nETime=new byte[2];
			strtohex(e,mykey.nETime,2);
			mykey.nFloorCot=0;
			//调动函数
			int ret=wrkey_t5557(commhandle,ref mykey);
			//返回结果
			if(ret==0){
				dv_beep(commhandle,1);
				return "Success";
			}else{
				// The code is shown in hexadecimal, so a return of 255 reads "错误代码：ff".
				return "错误代码："+System.Convert.ToString(ret,16);
			}
		}
   
		public string ReadLockCard(Hashtable paramInfo,out string cardData)
		{
			//赋值
			Assignment(paramInfo);
			cardData=null;
			//声明钥匙结构体变量,并为结构体分配内存,函数调用成功,则返回钥匙内存地址.
			KeyStruc mykey=new KeyStruc();
			// The native reader fills this unmanaged buffer, which is sized to the marshaled
			// KeyStruc. The buffer is freed on both the success branch and the failure branch.
			IntPtr keyPtr=Marshal.AllocHGlobal(Marshal.SizeOf(typeof(KeyStruc)));
			//调用函数
			int ret=rdkey_t5557(commhandle,keyPtr);
			//返回结果
			if(ret==0){
				dv_beep(commhandle,1);
				mykey=(KeyStruc)Marshal.PtrToStructure(keyPtr,typeof(KeyStruc));
				Marshal.FreeHGlobal(keyPtr);
				// Only the room byte is reported, as a decimal string, so a room byte of 12 gives
				// cardData "12".
				cardData=System.Convert.ToString(mykey.nRoomID);
				return "Success";
			}else{
				Marshal.FreeHGlobal(keyPtr);
				return "错误代码:"+ret.ToString();
			}
		}
		public string ClearLockCard(Hashtable paramInfo,out string cardData)
		{
			//赋值
			Assignment(paramInfo);
			cardData=null;
			//声明门卡结构变量并赋值
			KeyStruc mykey=new KeyStruc();
			string  lock_param_2=_lockParam2.Trim();
			mykey.nCardType = System.Convert.ToByte(_lockParam3);
			mykey.nHotelID=new byte[3];
			strtohex(lock_param_2,mykey.nHotelID,3);
			mykey.nAreaID=System.Convert.ToByte(_lockBuild);
			mykey.nFloorID=System.Convert.ToByte(_lockFloor);
			mykey.nRoomID=System.Convert.ToByte(_lockNum);
			mykey.nCardID=1;
			mykey.nOffOn=0;
			// The record is built the same way as in MakeLockCard. The one change is that fixed
			// start and end strings replace the current time and the checkout time.
			string sysTime="1112311500";
			string endTime="1112311600";
			mykey.nSDate=new byte[5];
			strtohex(sysTime,mykey.nSDate,5);
			mykey.nEDate=new byte[5];
			strtohex(endTime,mykey.nEDate,5);
			string s="0000";
			mykey.nSTime=new byte[2];
			strtohex(s,mykey.nSTime,2);
			string e="2359";
			mykey.nETime=new byte[2];
			strtohex(e,mykey.nETime,2);
			mykey.nFloorCot=0;
			//调动函数
			int ret=wrkey_t5557(commhandle,ref mykey);
			//返回结果
			if(ret==0){
				dv_beep(commhandle,1);
				return "Success";
			}else{
				return "错误代码："+System.Convert.ToString(ret,16);
			}
		}
		public string DisposeDevice(Hashtable paramInfo,out string cardData)
		{
			//赋值
			Assignment(paramInfo);
			cardData=null;
			//关闭串口
			closecomm(commhandle);
			// Zeroing the handle means any later call made before InitDevice runs again passes a
			// zero handle to the native code.
			commhandle=IntPtr.Zero;
			//返回结果
			return "Success";
		}
		#endregion
		#region 新类型结构
		/// <summary>
		/// This record is marshaled by value to the native writer. Each ByValArray field is
		/// embedded inline, so it must be allocated at its SizeConst length before the call.
		/// </summary>
		public struct KeyStruc
		{
			public byte nCardType;
			[ MarshalAs( UnmanagedType.ByValArray,SizeConst=3)]public byte[] nHotelID;
            public byte nAreaID;
			public byte nFloorID;
			public byte nRoomID;
			public byte nCardID;
			public byte nOffOn;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]public byte[] nSDate;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]public byte[] nEDate;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst=2)]public byte[] nSTime;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst=2)]public byte[] nETime;
			public byte nFloorCot;
		}
		#endregion
		#region 成员变量
		/// <summary>
		/// The handle is shared by every operation, is set by InitDevice and is cleared by
		/// DisposeDevice.
		/// </summary>
		IntPtr commhandle=IntPtr.Zero;
		/// <summary>
		/// This starts at zero and is passed by reference to auto_open, which can write a port
		/// number back into it.
		/// </summary>
		int portno;
		#endregion
	}
}
