/*
 * Declares COM interop types for SQL-DMO: a server interface exposing Connect and DisConnect, and
 * a backup-type enum, both tied to their COM counterparts through type equivalence.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SQLDMO {

  [ComImport, Guid("10020206-E260-11CF-AE68-00AA004A34D5"), TypeIdentifier]
  [DefaultMember("Databases")]
  public interface _SQLServer : _IVSQLDMOStdObject {
    /// <summary>
    /// Each argument is marshaled as a VARIANT and may be omitted by the caller.
    /// </summary>
    [DispId(100)]
    void Connect([In, Optional, MarshalAs(UnmanagedType.Struct)] object ServerName,
    [In, Optional, MarshalAs(UnmanagedType.Struct)] object Login,
    [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password);

    [DispId(102)]
    void DisConnect();
  }

  [TypeIdentifier("10010001-e260-11cf-ae68-00aa004a34d5"
  , "SQLDMO.SQLDMO_BACKUP_TYPE")]
  public enum SQLDMO_BACKUP_TYPE {
    SQLDMOBackup_Database = 0,
    SQLDMOBackup_Differential = 1,
    SQLDMOBackup_Files = 2,
    SQLDMOBackup_Log = 3,
  }

}//namespace SQLDMO
