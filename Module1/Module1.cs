using System;
using System.Xml;

using _belmeVia.K2.Json;
using _belmeVia.K2.SQLite;
using _belmeVia.K2.Xml;
using _belmeVia.K2.Server;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;

internal unsafe partial class Module1
{
   /// <summary>
   /// Encoded pointer one past the last filled entry of the app-domain exit table;
   /// _initatexit_app_domain sets it equal to the begin pointer so the table starts empty.
   /// </summary>
   [FixedAddressValueType]
   internal static delegate*<void>* __onexitend_app_domain;
   /// <summary>
   /// Raw value of the GCHandle for the module lock object; null means no lock object exists, and
   /// GetLockHandle turns a non-null value back into a GCHandle.
   /// </summary>
   [FixedAddressValueType]
   internal static void* lockHandle;
   /// <summary>
   /// Number of InitializeLock calls not yet matched by UninitializeLock; AddLockRef resets it to 0
   /// when it creates the lock object, and ReleaseLockRef destroys the object when it drops back to
   /// 0.
   /// </summary>
   [FixedAddressValueType]
   internal static int lockRefCount;
   /// <summary>
   /// Capacity of the app-domain exit table in entries, not bytes; it starts at 32 because the
   /// first block is 128 bytes of 4-byte entries.
   /// </summary>
   [FixedAddressValueType]
   internal static uint __exit_list_size_app_domain;
   /// <summary>
   /// Encoded start of the app-domain exit table; it must go through DecodePointer before it is
   /// dereferenced or resized.
   /// </summary>
   [FixedAddressValueType]
   internal static delegate*<void>* __onexitbegin_app_domain;
   /// <summary>
   /// Start-up progress marker for this stage; ResetVtablesProgress returns it to its default
   /// value.
   /// </summary>
   [FixedAddressValueType]
   internal static b.Progress vtablesProgress;
   /// <summary>
   /// 0/1 flag that DomainUnload sets with Interlocked.Exchange, so its teardown runs once even if
   /// the unload event is raised again or from another thread.
   /// </summary>
   [FixedAddressValueType]
   internal static int unloadHandled;
   /// <summary>
   /// Start-up progress marker that ResetNativeProgress returns to its default value.
   /// </summary>
   [FixedAddressValueType]
   internal static b.Progress nativeProgress;
   /// <summary>
   /// DomainUnload does nothing while this is 0; ResetModuleInitialized writes 0 here.
   /// </summary>
   [FixedAddressValueType]
   internal static int moduleInitialized;
   /// <summary>
   /// Start-up progress marker that ResetPerProcessProgress clears.
   /// </summary>
   [FixedAddressValueType]
   internal static b.Progress perProcessProgress;
   /// <summary>
   /// Cleared to false by ResetProcessEntered.
   /// </summary>
   [FixedAddressValueType]
   internal static bool processEntered;
   /// <summary>
   /// Start-up progress marker that ResetPerAppDomainProgress clears.
   /// </summary>
   [FixedAddressValueType]
   internal static b.Progress perAppDomainProgress;

   #region (methods)

   /// <summary>
   /// _atexit_helper uses this to turn the stored begin and end pointers of an exit table back into
   /// real addresses before it reads, grows or appends to the table.
   /// </summary>
   [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
   [SuppressUnmanagedCodeSecurity]
   [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
   [SecurityCritical]
   public static extern unsafe void* DecodePointer(void* _Ptr);

   /// <summary>
   /// The exit-table begin and end pointers are kept only in this encoded form, so every write to
   /// them in _atexit_helper and the _initatexit functions goes through here.
   /// </summary>
   [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
   [SuppressUnmanagedCodeSecurity]
   [SecurityCritical]
   [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
   public static extern unsafe void* EncodePointer(void* _Ptr);

   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe ATL.CAtlComModule* CAtlComModuleCtor(
      ATL.CAtlComModule* p0);

   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void CAtlComModuleDtor(
      ATL.CAtlComModule* p0);

   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void CAtlComModuleTerm(
      ATL.CAtlComModule* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int32 ApplicationContextStart(
      CApplicationContext* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe IDisposingSource* DisposablePtrAssign(
      IDisposablePtr* p0, IDisposingSource* p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void DisposablePtrDtor(
      IDisposablePtr* p0);

   /// <summary>
   /// The day, month and year getters feed ServerIsValidEscapeToken; the year comes back as a
   /// signed 16-bit value and is widened to Int32 for the DateTime constructor.
   /// </summary>
   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe UInt16 DataDateGetDay(
      DataDate* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe UInt16 DataDateGetMonth(
      DataDate* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int16 DataDateGetYear(
      DataDate* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe UInt16 DataDateGetHour(
      DataDate* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe UInt16 DataDateGetMinute(
      DataDate* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe UInt16 DataDateGetSecond(
      DataDate* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void DataDateClear(
      DataDate* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe ATL.av* CStringAssign(
      ATL.av* p0, Char* p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe ATL.av* CStringAssign(
      ATL.av* p0, ATL.av* p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void CStringDtor(
      ATL.av* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe ATL.av* CStringConcat(
      ATL.av* p0, ATL.av* p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe ATL.av* CStringConcat(
      ATL.av* p0);

   /// <summary>
   /// Reads the character buffer of a native string object; the Json* functions pass its result to
   /// the String constructor to make a managed copy.
   /// </summary>
   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Char* CStringGetString(
      ATL.bi* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void CStringRelease(
      ATL.bi* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe ATL.bi* CStringCtor(
      ATL.bi* p0, ATL.IAtlStringMgr* p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe CApplicationContext* AfxGetApplicationContext();

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int32 ApplicationContextExceptionFilter(
      CApplicationContext* p0, SByte* p1, UInt32 p2, SByte* p3, SByte* p4, Int32 p5);

   /// <summary>
   /// AllocateAligned calls this when the raw allocation returns null.
   /// </summary>
   [DllImport("", EntryPoint = "_invalid_parameter_noinfo_noreturn", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern void _invalid_parameter_noinfo_noreturn();

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe CRuntimeClass* GetObjectRuntimeClass();

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int32 WideCharToMultiByte(
      UInt32 p0, UInt32 p1, Char* p2, Int32 p3, SByte* p4, Int32 p5, SByte* p6, Int32* p7);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void free(void* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe CRuntimeClass* GetBaseObjectRuntimeClass();

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe DataDate* DataDateCtor(
      DataDate* p0, DataDate* p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe DataDate* DataDateCtor(
      DataDate* p0, UInt16 p1, UInt16 p2, Int16 p3, UInt16 p4, UInt16 p5, UInt16 p6);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void* LocalFree(void* p0);

   [DllImport("", EntryPoint = "_CxxThrowException", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void* AllocateBlock(UInt32 p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe CRuntimeClass* GetFatalExceptionRuntimeClass();

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void AfxThrowArchiveException(Int32 p0, Char* p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe CRuntimeClass* GetArchiveExceptionRuntimeClass();

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern void AfxThrowMemoryException();

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe CRuntimeClass* GetMemoryExceptionRuntimeClass();

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern void AfxThrowInvalidArgException();

   /// <summary>
   /// Sized release used by the ReleaseNodeBuffer overloads; the size each passes matches the node
   /// size of an AllocateNodes overload.
   /// </summary>
   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void delete(void* p0, UInt32 p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void delete(void* p0);

   [DllImport("", EntryPoint = "__std_exception_copy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void __std_exception_copy(
      __std_exception_data* p0, __std_exception_data* p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int32 ObjectIsKindOf(
      CObject* p0, CRuntimeClass* p1);

   [DllImport("", EntryPoint = "GetCurrentThreadId", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern UInt32 GetCurrentThreadId();

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe UInt32 ArchiveRead(
      CArchive* p0, void* p1, UInt32 p2);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void ArchiveWrite(
      CArchive* p0, void* p1, UInt32 p2);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe UInt32 ArchiveReadCount(
      CArchive* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void ArchiveDelete(
      CArchive* p0, UInt32 p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void TraceLine(
      SByte* p0);

   /// <summary>
   /// All the Create* and allocation helpers in this class get raw memory here and test the result
   /// for null before using it.
   /// </summary>
   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void* @new(UInt32 p0);

   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern void _com_issue_error(
      Int32 p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void ObArraySetAt(
      CObArray* p0, Int32 p1, CObject* p2);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe CPlex* PlexCreate(
      CPlex** p0, UInt32 p1, UInt32 p2);

   [DllImport("", EntryPoint = "memmove", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void* memmove(
      void* p0, void* p1, UInt32 p2);

   /// <summary>
   /// FreeMarshalContext releases its block through the single-argument overload of this name.
   /// </summary>
   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void FreeBlock(
      void* p0, UInt32 p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void FreeBlock(
      void* p0);

   [DllImport("", EntryPoint = "__std_exception_destroy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void __std_exception_destroy(
      __std_exception_data* p0);

   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe CRuntimeClass* GetApplicationRuntimeClass();

   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe TK2Counters* CountersCtor(
      TK2Counters* p0, Int32 p1);

   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe TK2Parameters* ParametersCtor(
      TK2Parameters* p0, Int32 p1);

   [DllImport("", EntryPoint = "__CxxQueryExceptionSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern Int32 __CxxQueryExceptionSize();

   [DllImport("", EntryPoint = "__CxxDetectRethrow", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int32 __CxxDetectRethrow(
      void* p0);

   [DllImport("", EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void __CxxUnregisterExceptionObject(
      void* p0, Int32 p1);

   [DllImport("", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int32 __CxxExceptionFilter(
      void* p0, void* p1, Int32 p2, void* p3);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void FormDocFirst(
      CAbstractFormDoc* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void FormDocSecond(
      CAbstractFormDoc* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void FormDocThird(
      CAbstractFormDoc* p0);

   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe TRK2Counters* RKCountersCtor(
      TRK2Counters* p0, CAbstractFormDoc* p1);

   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe CK2ClientDoc* ClientDocCtor(
      CK2ClientDoc* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe SqlRecord* SqlRecordAppend(
      SqlRecord* p0, SqlRecord* p1);

   [DllImport("", EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int32 __CxxRegisterExceptionObject(
      void* p0, void* p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void StringArraySetSize(
      CStringArray* p0, Int32 p1, Int32 p2);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void StringArraySetAt(
      CStringArray* p0, Int32 p1, ATL.av* p2);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   [return: MarshalAs(UnmanagedType.U1)]
   internal static extern unsafe Boolean IosBaseGood(
      std.ios_base* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int32 IosBasePrecision(
      std.ios_base* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int64 IosBaseWidth(
      std.ios_base* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int64 IosBaseWidth(
      std.ios_base* p0, Int64 p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Char* DataStrGetValue(
      DataStr* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe DataStr* DataStrSet(
      DataStr* p0, Char* p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void DataEnumSet(
      DataEnum* p0, Int32 p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe UInt32 DataEnumGetValue(
      DataEnum* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe DataGuid* DataGuidSet(
      DataGuid* p0, Char* p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int32 DataObjCheck(
      DataObj* p0);

   /// <summary>
   /// ReleaseDBLock calls MutexUnlock on the address 104 bytes into the object it is given.
   /// </summary>
   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void MutexLock(
      std.be* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void MutexUnlock(
      std.bg* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void LockitDtor(
      std.bh* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Char* CStringGetData(
      ATL.bi* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe std.be* StdObjectCtor(
      std.be* p0, std.bh* p1, Int32 p2);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe std.bg* FacetBaseCtor(
      std.bg* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   [return: MarshalAs(UnmanagedType.U2)]
   internal static extern unsafe Char FacetIncref(
      std.bg* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe std.bh* FacetDecref(
      std.bg* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void FacetRegister(
      std.bg* p0, Int32 p1, [MarshalAs(UnmanagedType.U1)] Boolean p2);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Char* LocaleName(
      std.bh* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void LocaleInit(
      std.bh* p0, Char* p1, Char* p2, Char* p3);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Char* LocaleCStr(
      std.bh* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Char* LocaleGetLocinfo(
      std.bh* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Char* LocaleGetMbcinfo(
      std.bh* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Char* LocaleGetCtype(
      std.bh* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe std.bf* CtypeCtor(
      std.bf* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void CtypeDtor(
      std.bf* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe std.bf* LocaleGetFacet(
      std.bg* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void LocaleRegister(
      std.bh* p0, Char* p1, Char* p2);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe std.bh* LocaleDtor(
      std.bh* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Char* LocaleGetTable(
      std.bh* p0);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe UInt16 CtypeNarrow(
      std.bh* p0, [MarshalAs(UnmanagedType.U2)] Char p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int64 CtypeNarrowString(
      std.bh* p0, Char* p1, Int64 p2);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe ATL.av* DataDateFormat(
      DataDate* p0, ATL.av* p1);

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe CRuntimeClass* GetStackRuntimeClass();

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe CRuntimeClass* GetDelayStackRuntimeClass();

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe CRuntimeClass* GetTimeStackRuntimeClass();

   [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   [return: MarshalAs(UnmanagedType.U1)]
   internal static extern Boolean IsStaticGuardSet();

   [DllImport("", EntryPoint = "__FrameUnwindFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe Int32 __FrameUnwindFilter(
      _EXCEPTION_POINTERS* p0);

   /// <summary>
   /// TerminateOnCxxException writes the context of a caught C++ exception through the pointer
   /// returned here and the exception record through the one from __current_exception.
   /// </summary>
   [DllImport("", EntryPoint = "__current_exception_context", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void** __current_exception_context();

   [DllImport("", EntryPoint = "terminate", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern void terminate();

   [DllImport("", EntryPoint = "__current_exception", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void** __current_exception();

   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern void _Init_thread_wait(
      UInt32 p0);

   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern void _Init_thread_notify();

   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe void* _getFiberPtrId();

   /// <summary>
   /// NativeExitCallback calls this only when native initialization was started from the class
   /// constructor.
   /// </summary>
   [DllImport("", EntryPoint = "_cexit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern void _cexit();

   [DllImport("", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern void Sleep(
      UInt32 p0);

   [DllImport("", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
   [MethodImpl(MethodImplOptions.Unmanaged)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern void abort();

   [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern void __security_init_cookie();

   #endregion

   /// <summary>
   /// Empty body: calling this releases nothing.
   /// </summary>
   internal static void delete(void* A_0, void* A_1, c.__clr_placement_new_t A_2)
   {
   }

   internal static void ReleaseObject(CObject* p)
   {
   }

   /// <summary>
   /// The Create* helpers pass this function's address to ___CxxCallUnwindDelDtor so that the raw
   /// 8-byte block is freed when a wrapper constructor throws.
   /// </summary>
   internal static void DeleteObject(void* p)
   {
      delete(p);
   }

   /// <summary>
   /// Registers agg on the exit list through _atexit_m by casting its address to a function
   /// pointer.
   /// </summary>
   internal static void RegisterExitHandler()
   {
      _atexit_m((delegate*<void>)&agg);
   }

   internal static void JsonWrapperObjCleanup(CK2JsonWrapperObj* p)
   {
   }

   internal static CK2JsonWrapperObj* CreateJsonWrapper()
   {
      CK2JsonWrapper* p = (CK2JsonWrapper*)@new(8u);
      Boolean constructed = false;
      CK2JsonWrapper* result = null;
      try
      {
         if (p != null)
            result = JsonWrapperCtor(p);
         // Set after the constructor returns, and also when the block was null, so the finally
         // block frees memory only when construction threw part-way.
         constructed = true;
      }
      finally
      {
         if (!constructed)
            ___CxxCallUnwindDelDtor((delegate*<void*, void>)&DeleteObject, (void*)p);
      }
      return (CK2JsonWrapperObj*)result;
   }

   /// <summary>
   /// Same allocate-then-construct pattern as CreateJsonWrapper, except that the JSON text pointer
   /// is passed to the constructor.
   /// </summary>
   internal static CK2JsonWrapperObj* CreateJsonWrapperFromJson(std.bb* Json)
   {
      CK2JsonWrapper* p = (CK2JsonWrapper*)@new(8u);
      Boolean constructed = false;
      CK2JsonWrapper* result = null;
      try
      {
         if (p != null)
            result = JsonWrapperCtor(p, Json);
         constructed = true;
      }
      finally
      {
         if (!constructed)
            ___CxxCallUnwindDelDtor((delegate*<void*, void>)&DeleteObject, (void*)p);
      }
      return (CK2JsonWrapperObj*)result;
   }

   /// <summary>
   /// Removes children of the root when FromRoot is true, otherwise children of the current object;
   /// with no attached K2JsonFile it returns without doing anything.
   /// </summary>
   internal static void JsonRemoveChilds(CK2JsonWrapper* p, [MarshalAs(UnmanagedType.U1)] Boolean FromRoot)
   {
      // Each Json* function finds the managed object's handle slot 4 bytes into the 8-byte wrapper
      // block, the same offset the handle accessors below expect.
      bc* a = (bc*)((nint)p + 4);
      if (PeekJsonFile(a) != null)
      {
         if (FromRoot)
            GetJsonFile(a).RemoveRootChilds();
         else
            GetJsonFile(a).RemoveCurrentObjectChilds();
      }
   }

   internal static void JsonRemoveCurrentObject(CK2JsonWrapper* p, [MarshalAs(UnmanagedType.U1)] Boolean MoveToParent)
   {
      bc* a = (bc*)((nint)p + 4);
      if (PeekJsonFile(a) != null)
         GetJsonFile(a).RemoveCurrentObject(MoveToParent);
   }

   /// <summary>
   /// Returns false when no K2JsonFile is attached, otherwise the result of
   /// MoveCurrentObjectToParent.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean JsonMoveCurrentObjectToParent(CK2JsonWrapper* p)
   {
      bc* a = (bc*)((nint)p + 4);
      if (PeekJsonFile(a) == null)
         return false;
      return GetJsonFile(a).MoveCurrentObjectToParent();
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean JsonIsCurrentObjectRoot(CK2JsonWrapper* p)
   {
      bc* a = (bc*)((nint)p + 4);
      if (PeekJsonFile(a) == null)
         return false;
      return GetJsonFile(a).IsCurrentObjectRoot();
   }

   /// <summary>
   /// Copies the native path into a managed string, passes an empty string for both object-name
   /// arguments and discards the out value, so only the boolean from Save comes back.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean JsonSave(CK2JsonWrapper* p, ATL.av* FilePath)
   {
      bc* a = (bc*)((nint)p + 4);
      if (PeekJsonFile(a) == null)
         return false;
      String FilePath_ = new String(CStringGetString((ATL.bi*)FilePath));
      String ObjectName = "";
      String ObjectName_ = ObjectName;
      return GetJsonFile(a).Save(FilePath_, ObjectName, ObjectName, out ObjectName_);
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean JsonAddChild(CK2JsonWrapper* p, std.bb* ObjectName, [MarshalAs(UnmanagedType.U1)] Boolean AsArray,
      [MarshalAs(UnmanagedType.U1)] Boolean ToRoot, [MarshalAs(UnmanagedType.U1)] Boolean SetCurrentObject, [MarshalAs(UnmanagedType.U1)] Boolean AtBegin,
      [MarshalAs(UnmanagedType.U1)] Boolean AtBeginOfArray)
   {
      bc* a = (bc*)((nint)p + 4);
      if (PeekJsonFile(a) == null)
         return false;
      // Native string layout: when the value at offset 20 is 8 or more, the first word holds a
      // pointer to the characters; below 8 the characters sit inline in the first 16 bytes. A
      // 5-character name with 7 at offset 20 is read in place; a 30-character one is read through
      // the pointer.
      Char* objectName_ = (Char*)ObjectName;
      if (*(UInt32*)((nint)ObjectName + 20) >= 8u)
         objectName_ = *(Char**)ObjectName;
      // ToRoot only selects AddRootChild or AddCurrentObjectChild; the array, set-current and
      // position flags pass through unchanged.
      if (ToRoot)
         return GetJsonFile(a).AddRootChild(new String(objectName_), AsArray, SetCurrentObject, AtBegin, AtBeginOfArray);
      return GetJsonFile(a).AddCurrentObjectChild(new String(objectName_), AsArray, SetCurrentObject, AtBegin, AtBeginOfArray);
   }

   /// <summary>
   /// Returns false with no K2JsonFile; otherwise the list key is copied into a managed string and
   /// SetNthObjectAsCurrent decides the result.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean JsonSetNthObjectAsCurrent(CK2JsonWrapper* p, Int32 nObject, ATL.av* ListKey)
   {
      bc* a = (bc*)((nint)p + 4);
      if (PeekJsonFile(a) == null)
         return false;
      String ListKey_ = new String(CStringGetString((ATL.bi*)ListKey));
      return GetJsonFile(a).SetNthObjectAsCurrent(nObject, ListKey_);
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean JsonSetCurrentObject(CK2JsonWrapper* p, ATL.av* XPath)
   {
      bc* a = (bc*)((nint)p + 4);
      if (PeekJsonFile(a) == null)
         return false;
      String XPath_ = new String(CStringGetString((ATL.bi*)XPath));
      return GetJsonFile(a).SetCurrentObject(XPath_);
   }

   /// <summary>
   /// Returns 0 rather than false when no K2JsonFile is attached; otherwise it returns the Int32
   /// from SetList after copying the three native strings.
   /// </summary>
   internal static Int32 JsonSetList(CK2JsonWrapper* p, ATL.av* Key, ATL.av* XPath, [MarshalAs(UnmanagedType.U1)] Boolean OnCurrentObject,
      ATL.av* OnListKey, [MarshalAs(UnmanagedType.U1)] Boolean ForceRefresh)
   {
      bc* a = (bc*)((nint)p + 4);
      if (PeekJsonFile(a) == null)
         return 0;
      // Each native string is copied out through CStringGetString before the managed call, so the
      // managed side keeps no pointer into native memory.
      String Key_ = new String(CStringGetString((ATL.bi*)Key));
      String XPath_ = new String(CStringGetString((ATL.bi*)XPath));
      String OnListKey_ = new String(CStringGetString((ATL.bi*)OnListKey));
      return GetJsonFile(a).SetList(Key_, XPath_, OnCurrentObject, OnListKey_, ForceRefresh);
   }

   internal static void JsonResetAllLists(CK2JsonWrapper* p)
   {
      bc* a = (bc*)((nint)p + 4);
      if (PeekJsonFile(a) != null)
         GetJsonFile(a).ResetAllLists();
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean JsonSetListObject(CK2JsonWrapper* p, ATL.av* Key, Int32 ObjectNo, [MarshalAs(UnmanagedType.U1)] Boolean SetCurrentObjectAlso)
   {
      bc* a = (bc*)((nint)p + 4);
      if (PeekJsonFile(a) == null)
         return false;
      String Key_ = new String(CStringGetString((ATL.bi*)Key));
      return GetJsonFile(a).SetListObject(Key_, ObjectNo, SetCurrentObjectAlso);
   }

   internal static void JsonResetListObject(CK2JsonWrapper* p, ATL.av* Key)
   {
      bc* a = (bc*)((nint)p + 4);
      if (PeekJsonFile(a) != null)
      {
         String Key_ = new String(CStringGetString((ATL.bi*)Key));
         GetJsonFile(a).ResetListObject(Key_);
      }
   }

   /// <summary>
   /// Reads the 32-bit value in the slot as a GCHandle and casts its target. The target is null
   /// between AllocJsonFileHandle and SetJsonFile.
   /// </summary>
   [SecuritySafeCritical]
   internal static K2JsonFile GetJsonFile(bc* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      return (K2JsonFile)handle.Target;
   }

   /// <summary>
   /// Same read as GetJsonFile; callers use it for the null test and call GetJsonFile again for the
   /// real call, so both calls see the same target unless something changes it in between.
   /// </summary>
   [SecuritySafeCritical]
   internal static K2JsonFile PeekJsonFile(bc* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      return (K2JsonFile)handle.Target;
   }

   /// <summary>
   /// Replaces the target of an existing handle without allocating; AllocJsonFileHandle must
   /// already have filled the slot.
   /// </summary>
   [SecurityCritical]
   [DebuggerStepThrough]
   internal static bc* SetJsonFile(bc* p, K2JsonFile PathOrJSON)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      handle.Target = PathOrJSON;
      return p;
   }

   /// <summary>
   /// Frees the handle and zeroes the slot so the freed handle value does not remain in the
   /// wrapper.
   /// </summary>
   [SecurityCritical]
   [DebuggerStepThrough]
   internal static void FreeJsonFileHandle(bc* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      handle.Free();
      *(Int32*)p = 0;
   }

   /// <summary>
   /// Allocates a handle with a null target and stores its value in the 4-byte slot; the K2JsonFile
   /// is attached later through SetJsonFile, and until then Peek returns null and every Json*
   /// function takes its no-object path.
   /// </summary>
   [SecuritySafeCritical]
   [DebuggerStepThrough]
   internal static bc* AllocJsonFileHandle(bc* p)
   {
      IntPtr target = (IntPtr)GCHandle.Alloc(null);
      *(Int32*)p = (Int32)target.ToPointer();
      return p;
   }

   /// <summary>
   /// The first word of the context holds the address of the block that is released.
   /// </summary>
   internal static void FreeMarshalContext(msclr.interop.details.bd* p)
   {
      FreeBlock((void*)*(Int32*)p);
   }

   internal static void DestroyAllocator(std.bj* p)
   {
   }

   internal static void DestroyBuffer(std.bk._Bxty* p)
   {
   }

   internal static UInt32 StringMaxSize(std.bb* p)
   {
      return 2147483646u;
   }

   internal static Char* AllocateChars(std.bl* p, UInt32 _Count)
   {
      if (_Count > 2147483647u)
         ThrowBadArrayNewLength();
      UInt32 _Total_size = _Count * 2u;
      void* _Result = _Total_size >= 4096u ? AllocateAligned(_Total_size) : (_Total_size != 0u ? @new(_Total_size) : null);
      return (Char*)_Result;
   }

   /// <summary>
   /// Over-allocates by 35 bytes so there is room to round up to a 32-byte boundary and still keep
   /// the 4-byte address of the raw block just before the returned pointer.
   /// </summary>
   internal static void* AllocateAligned(UInt32 _Bytes)
   {
      UInt32 _Total = _Bytes + 35u;
      // A sum that does not grow means it wrapped past 32 bits: 4294967290 plus 35 gives 29, which
      // is not larger, so the request is rejected.
      if (_Total <= _Bytes)
         ThrowBadArrayNewLength();
      UInt32 _Block = (UInt32)@new(_Total);

      if (_Block != 0u)
      {
         // Rounds up to a multiple of 32 and records the raw address just below the result.
         // Example: a raw block at 0x1000 gives (0x1000 + 35) & 0xFFFFFFE0 = 0x1020, and 0x1000 is
         // stored at 0x101C, which still lies inside the block.
         void* _Ptr = (void*)((_Block + 35u) & 0xFFFFFFE0u);
         ((UInt32*)_Ptr)[-1] = _Block;
         return _Ptr;
      }
      // Reached only when @new returned null.
      _invalid_parameter_noinfo_noreturn();
      return null;
   }

   /// <summary>
   /// Copies exactly the stored length, read at offset 16, into a managed string, so embedded null
   /// characters are kept and no terminator is needed.
   /// </summary>
   internal static String ToManagedString(std.bb* _from_obj)
   {
      UInt32 length = *(UInt32*)((nint)_from_obj + 16);
      Char* data = (Char*)_from_obj;
      // Uses the same inline-or-pointer rule as JsonAddChild, keyed on the value at offset 20
      // being at least 8.
      if (*(UInt32*)((nint)_from_obj + 20) >= 8u)
         data = *(Char**)_from_obj;
      // A length above Int32.MaxValue cannot be passed to the String constructor, so it is
      // reported as ArgumentOutOfRangeException before any copy.
      if (length > 2147483647u)
         throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
      return new String(data, 0, (Int32)length);
   }

   /// <summary>
   /// Orders hosts by the string at offset 24 first and breaks ties with the string at offset 0,
   /// returning true only when strictly less. Example: equal offset-24 strings with "a" versus "b"
   /// at offset 0 give -1, so the result is true; fully equal keys give false.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean HostLess(sK2host* p, sK2host* Right)
   {
      Int32 result = StringCompare((std.bb*)((nint)p + 24), (std.bb*)((nint)Right + 24));
      if (result == 0)
         result = StringCompare((std.bb*)p, (std.bb*)Right);
      return result < 0;
   }

   /// <summary>
   /// Reverse key order of HostLess: the string at offset 0 decides first and the string at offset
   /// 24 breaks ties.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean CompanyLess(sK2company* p, sK2company* Right)
   {
      Int32 result = StringCompare((std.bb*)p, (std.bb*)Right);
      if (result == 0)
         result = StringCompare((std.bb*)((nint)p + 24), (std.bb*)((nint)Right + 24));
      return result < 0;
   }

   internal static void ServerWrapperObjCleanup(CK2ServerWrapperObj* p)
   {
   }

   /// <summary>
   /// Forwards a user record to the attached K2Server after copying the three native strings; with
   /// no server attached nothing happens.
   /// </summary>
   internal static void ServerAddUser(CK2ServerWrapper* p, std.bb* User, std.bb* Product, [MarshalAs(UnmanagedType.U1)] Boolean NoCALMsg,
      CK2ServerWrapperObj.ProductCheckType* ProductChecked, [MarshalAs(UnmanagedType.U1)] Boolean FunctionalityChecked, std.bb* Functionality)
   {
      fi* a = (fi*)((nint)p + 4);
      if (PeekServer(a) != null)
      {
         ProductCheckType ProductChecked_;
         // Maps the native check value: 0 stays 0, 1 becomes 1, and any other value becomes -1.
         // Example: native 2 leaves temp1 at -1; native 1 negates it to 1.
         Int32 temp = *(Int32*)ProductChecked;
         if (temp == 0)
            ProductChecked_ = (ProductCheckType)0;
         else
         {
            int temp1 = -1;
            if (temp == 1)
               temp1 = -temp1;
            ProductChecked_ = (ProductCheckType)temp1;
         }
         GetServer(a).AddUser(ToManagedString(User), ToManagedString(Product), NoCALMsg, ProductChecked_, FunctionalityChecked, ToManagedString(Functionality));
      }
   }

   /// <summary>
   /// Returns true, not false, when no K2Server is attached, so callers see the token as valid in
   /// that case.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean ServerIsValidEscapeToken(CK2ServerWrapper* p, [MarshalAs(UnmanagedType.U1)] Boolean Async, std.bb* ConfigurationID,
      std.bb* HostID, std.bb* ClientToken, DataDate* EscapeTo, std.bb* ServerToken)
   {
      fi* a = (fi*)((nint)p + 4);
      if (PeekServer(a) == null)
         return true;
      // Only year, month and day are carried over; hour, minute and second of EscapeTo are
      // dropped. A year, month or day outside DateTime's range makes the constructor throw.
      DateTime EscapeTo_ = new DateTime(DataDateGetYear(EscapeTo), DataDateGetMonth(EscapeTo), DataDateGetDay(EscapeTo));
      // The Async flag, taken second by this function, goes last in the managed call.
      return GetServer(a).SOAP_IsValidEscapeToken(ToManagedString(ConfigurationID), ToManagedString(HostID), ToManagedString(ClientToken), EscapeTo_, ToManagedString(ServerToken), Async);
   }

   /// <summary>
   /// Releases every node of the tree and then its head node through EraseTreeAndHead.
   /// </summary>
   internal static void ReleaseTree(std.er* p)
   {
      EraseTreeAndHead((std.fq*)p, (std.fx*)p);
   }

   /// <summary>
   /// Two iterators are equal when their first words, the node pointers they hold, are equal.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean IteratorEquals(std.fa* p, std.fa* _Right)
   {
      return *(Int32*)p == *(Int32*)_Right;
   }

   /// <summary>
   /// Stores the node found by FindNode into the caller's iterator and returns that iterator.
   /// </summary>
   internal static std.fa* TreeFind(std.fb* p, std.fa* s, std.bb* _Keyval)
   {
      *(Int32*)s = (Int32)FindNode(p, _Keyval);
      return s;
   }

   /// <summary>
   /// Empties the tree in place. The root is read from offset 4 of the head node; the walk stops at
   /// any node whose byte at offset 13 is nonzero, which CreateHeadNode sets on the head, so links
   /// that lead back to the head end it.
   /// </summary>
   internal static void ClearTree(std.fb* p)
   {
      std.fp* _Head = *(std.fp**)p;
      std.fp* _Pnode = *(std.fp**)((nint)_Head + 4);
      while (*(SByte*)((nint)_Pnode + 13) == 0)
      {
         // The branch at offset 8 is erased by recursion, while the branch at offset 0 is followed
         // by the loop. Example: a root whose offset-8 child is a leaf frees the leaf first, then
         // steps to the offset-0 link, frees the root, and stops at the head.
         EraseSubtree((std.fq*)p, (std.fx*)p, *(std.fp**)((nint)_Pnode + 8));
         std.fp* _Erased = _Pnode;
         _Pnode = *(std.fp**)_Pnode;
         FreeNode((std.fx*)p, _Erased);
      }
      *(std.fp**)((nint)_Head + 4) = _Head;
      *(std.fp**)_Head = _Head;
      *(std.fp**)((nint)_Head + 8) = _Head;
      *(Int32*)((nint)p + 4) = 0;
   }

   /// <summary>
   /// The element count is kept at offset 4 of the container.
   /// </summary>
   internal static UInt32 TreeSize(std.fb* p)
   {
      return *(UInt32*)((nint)p + 4);
   }

   /// <summary>
   /// Copies the container's first word, the head node pointer, into the iterator and returns it.
   /// </summary>
   internal static std.fa* TreeBegin(std.fb* p, std.fa* s)
   {
      *(Int32*)s = *(Int32*)p;
      return s;
   }

   /// <summary>
   /// Same emptying walk as the other ClearTree overloads, for 48-byte nodes; afterwards the head
   /// links to itself and the count at offset 4 is 0.
   /// </summary>
   internal static void ClearTree(std.ff* p)
   {
      std.fr* _Head = *(std.fr**)p;
      std.fr* _Pnode = *(std.fr**)((nint)_Head + 4);
      while (*(SByte*)((nint)_Pnode + 13) == 0)
      {
         EraseSubtree((std.fs*)p, (std.fz*)p, *(std.fr**)((nint)_Pnode + 8));
         std.fr* _Erased = _Pnode;
         _Pnode = *(std.fr**)_Pnode;
         FreeNode((std.fz*)p, _Erased);
      }
      *(std.fr**)((nint)_Head + 4) = _Head;
      *(std.fr**)_Head = _Head;
      *(std.fr**)((nint)_Head + 8) = _Head;
      *(Int32*)((nint)p + 4) = 0;
   }

   /// <summary>
   /// Same emptying walk for 104-byte nodes.
   /// </summary>
   internal static void ClearTree(std.fh* p)
   {
      std.ft* _Head = *(std.ft**)p;
      std.ft* _Pnode = *(std.ft**)((nint)_Head + 4);
      while (*(SByte*)((nint)_Pnode + 13) == 0)
      {
         EraseSubtree((std.fu*)p, (std.ga*)p, *(std.ft**)((nint)_Pnode + 8));
         std.ft* _Erased = _Pnode;
         _Pnode = *(std.ft**)_Pnode;
         FreeNode((std.ga*)p, _Erased);
      }
      *(std.ft**)((nint)_Head + 4) = _Head;
      *(std.ft**)_Head = _Head;
      *(std.ft**)((nint)_Head + 8) = _Head;
      *(Int32*)((nint)p + 4) = 0;
   }

   /// <summary>
   /// K2Server accessors follow the JSON handle pattern: Alloc fills the slot with a null-target
   /// handle, Set attaches the server, Get and Peek read it, Free releases it and zeroes the slot.
   /// </summary>
   [SecuritySafeCritical]
   internal static K2Server GetServer(fi* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      return (K2Server)handle.Target;
   }

   /// <summary>
   /// Same read as GetServer; the Server* functions use it only to test for an attached server.
   /// </summary>
   [SecuritySafeCritical]
   internal static K2Server PeekServer(fi* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      return (K2Server)handle.Target;
   }

   /// <summary>
   /// Changes the target of the existing handle; the slot must already hold a handle from
   /// AllocServerHandle.
   /// </summary>
   [SecurityCritical, DebuggerStepThrough]
   internal static fi* SetServer(fi* p, K2Server Server)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      handle.Target = Server;
      return p;
   }

   /// <summary>
   /// After this the slot holds 0, so the freed handle value is not left in the wrapper.
   /// </summary>
   [SecurityCritical, DebuggerStepThrough]
   internal static void FreeServerHandle(fi* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      handle.Free();
      *(Int32*)p = 0;
   }

   /// <summary>
   /// Leaves a live handle with a null target, which makes Server* functions take their no-server
   /// path until SetServer runs.
   /// </summary>
   [SecuritySafeCritical]
   [DebuggerStepThrough]
   internal static fi* AllocServerHandle(fi* p)
   {
      IntPtr target = (IntPtr)GCHandle.Alloc(null);
      *(Int32*)p = (Int32)target.ToPointer();
      return p;
   }

   /// <summary>
   /// Compares the node pointers in the first words of the two iterators.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean IteratorNotEquals(std.dz* p, std.dz* _Right)
   {
      return !(*(Int32*)p == *(Int32*)_Right);
   }

   /// <summary>
   /// Advances through the overload for the other iterator type, which reads the same storage, and
   /// returns p so calls can be chained.
   /// </summary>
   internal static std.dz* IteratorIncrement(std.dz* p)
   {
      IteratorIncrement((std.eb*)p);
      return p;
   }

   /// <summary>
   /// The element value is stored 16 bytes into the node that the iterator points at.
   /// </summary>
   internal static std.eu* IteratorValue(std.dz* p)
   {
      return (std.eu*)(*(Int32*)p + 16);
   }

   /// <summary>
   /// Same emptying walk as the other ClearTree overloads, for 64-byte nodes.
   /// </summary>
   internal static void ClearTree(std.fj* p)
   {
      std.fv* _Head = *(std.fv**)p;
      std.fv* _Pnode = *(std.fv**)((nint)_Head + 4);
      while (*(SByte*)((nint)_Pnode + 13) == 0)
      {
         EraseSubtree((std.fw*)p, (std.gb*)p, *(std.fv**)((nint)_Pnode + 8));
         std.fv* _Erased = _Pnode;
         _Pnode = *(std.fv**)_Pnode;
         FreeNode((std.gb*)p, _Erased);
      }
      *(std.fv**)((nint)_Head + 4) = _Head;
      *(std.fv**)_Head = _Head;
      *(std.fv**)((nint)_Head + 8) = _Head;
      *(Int32*)((nint)p + 4) = 0;
   }

   internal static UInt32 TreeSize(std.fj* p)
   {
      return *(UInt32*)((nint)p + 4);
   }

   /// <summary>
   /// Like the other TreeBegin, copies the head node pointer held in the container's first word.
   /// </summary>
   internal static std.dz* TreeBegin(std.fj* p, std.dz* s)
   {
      *(Int32*)s = *(Int32*)p;
      return s;
   }

   /// <summary>
   /// Sets the length to 0 and writes a terminator at the start of the character data, inline or
   /// through the pointer by the offset-20 rule; the buffer and the value at offset 20 stay as they
   /// are.
   /// </summary>
   internal static void StringClear(std.bb* p)
   {
      *(Int32*)((nint)p + 16) = 0;
      Char* data = (Char*)p;
      if (*(UInt32*)((nint)p + 20) >= 8u)
         data = *(Char**)p;
      *data = '\0';
   }

   /// <summary>
   /// Stores the node pointer as the iterator's only word; the container argument is not read.
   /// </summary>
   internal static std.ey* IteratorInit(std.ey* p, std.fn* _Pnode, std.fo* _Plist)
   {
      *(Int32*)p = (Int32)_Pnode;
      return p;
   }

   /// <summary>
   /// Zeroes head and count, then installs a fresh self-linked head node, which is the empty-tree
   /// state ClearTree also restores.
   /// </summary>
   internal static std.fb* TreeCtor(std.fb* p, std.fy* _Parg)
   {
      *(Int32*)p = 0;
      *(Int32*)((nint)p + 4) = 0;
      *(std.fp**)p = CreateHeadNode((std.fx*)p);
      return p;
   }

   internal static std.fe* IteratorInit(std.fe* p, std.fr* _Pnode, std.fs* _Plist)
   {
      *(Int32*)p = (Int32)_Pnode;
      return p;
   }

   internal static std.ec* IteratorInit(std.ec* p, std.ft* _Pnode, std.fu* _Plist)
   {
      *(Int32*)p = (Int32)_Pnode;
      return p;
   }

   internal static std.eb* IteratorInit(std.eb* p, std.fv* _Pnode, std.fw* _Plist)
   {
      *(Int32*)p = (Int32)_Pnode;
      return p;
   }

   /// <summary>
   /// Frees a subtree: recursion on the offset-8 branch, iteration along the offset-0 branch,
   /// stopping at any node whose offset-13 byte is nonzero. Recursion depth therefore grows only
   /// with the offset-8 branches.
   /// </summary>
   internal static void EraseSubtree(std.fq* p, std.fx* _Al, std.fp* _Rootnode)
   {
      while (*(SByte*)((nint)_Rootnode + 13) == 0)
      {
         EraseSubtree(p, _Al, *(std.fp**)((nint)_Rootnode + 8));
         std.fp* _Erased = _Rootnode;
         _Rootnode = *(std.fp**)_Rootnode;
         FreeNode(_Al, _Erased);
      }
   }

   internal static void EraseSubtree(std.fs* p, std.fz* _Al, std.fr* _Rootnode)
   {
      while (*(SByte*)((nint)_Rootnode + 13) == 0)
      {
         EraseSubtree(p, _Al, *(std.fr**)((nint)_Rootnode + 8));
         std.fr* _Erased = _Rootnode;
         _Rootnode = *(std.fr**)_Rootnode;
         FreeNode(_Al, _Erased);
      }
   }

   internal static void EraseSubtree(std.fu* p, std.ga* _Al, std.ft* _Rootnode)
   {
      while (*(SByte*)((nint)_Rootnode + 13) == 0)
      {
         EraseSubtree(p, _Al, *(std.ft**)((nint)_Rootnode + 8));
         std.ft* _Erased = _Rootnode;
         _Rootnode = *(std.ft**)_Rootnode;
         FreeNode(_Al, _Erased);
      }
   }

   internal static void EraseSubtree(std.fw* p, std.gb* _Al, std.fv* _Rootnode)
   {
      while (*(SByte*)((nint)_Rootnode + 13) == 0)
      {
         EraseSubtree(p, _Al, *(std.fv**)((nint)_Rootnode + 8));
         std.fv* _Erased = _Rootnode;
         _Rootnode = *(std.fv**)_Rootnode;
         FreeNode(_Al, _Erased);
      }
   }

   /// <summary>
   /// Builds the sentinel head: its links at offsets 0, 4 and 8 all point to itself, and the bytes
   /// at 12 and 13 are 1. With offset 4 pointing back to the head, ClearTree and EraseSubtree stop
   /// at once on an empty tree.
   /// </summary>
   internal static std.fp* CreateHeadNode(std.fx* _Al)
   {
      std.fp* _Pnode = AllocateNodes(_Al, 1u);
      *(std.fp**)_Pnode = _Pnode;
      *(std.fp**)((nint)_Pnode + 4) = _Pnode;
      *(std.fp**)((nint)_Pnode + 8) = _Pnode;
      *(SByte*)((nint)_Pnode + 12) = 1;
      *(SByte*)((nint)_Pnode + 13) = 1;
      return _Pnode;
   }

   internal static std.fp* AllocateNodes(std.fx* p, UInt32 _Count)
   {
      if (_Count > 107374182u)
         ThrowBadArrayNewLength();
      UInt32 _Total_size = _Count * 40u;
      void* _Result = _Total_size >= 4096u ? AllocateAligned(_Total_size) : (_Total_size != 0u ? @new(_Total_size) : null);
      return (std.fp*)_Result;
   }

   /// <summary>
   /// Compares UTF-16 code units as unsigned values; the first difference decides. Example: "ab"
   /// against "ac" with count 2 stops at 0x62 against 0x63 and returns -1; a count of 0 returns 0.
   /// </summary>
   internal static Int32 CompareChars(Char* _First1, Char* _First2, UInt32 _Count)
   {
      for (; 0u < _Count; --_Count, ++_First1, ++_First2)
         if (*(UInt16*)_First1 != *(UInt16*)_First2)
            return *(UInt16*)_First1 < *(UInt16*)_First2 ? -1 : 1;
      return 0;
   }

   /// <summary>
   /// Each DestroyNodeHolder overload forwards to the ReleaseNodeBuffer overload that frees with
   /// its matching node size.
   /// </summary>
   internal static void DestroyNodeHolder(std.gp* p)
   {
      ReleaseNodeBuffer((std.go*)p);
   }

   /// <summary>
   /// The held node pointer is at offset 4; a zero pointer means nothing is owned. The size 40
   /// matches the 40-byte nodes from AllocateNodes.
   /// </summary>
   internal static void ReleaseNodeBuffer(std.go* p)
   {
      UInt32 _Ptr = *(UInt32*)((nint)p + 4);
      if (_Ptr != 0u)
         delete((void*)_Ptr, 40u);
   }

   internal static void DestroyNodeHolder(std.hd* p)
   {
      ReleaseNodeBuffer((std.gv*)p);
   }

   internal static void DestroyNodeHolder(std.he* p)
   {
      ReleaseNodeBuffer((std.gx*)p);
   }

   internal static void DestroyNodeHolder(std.hf* p)
   {
      ReleaseNodeBuffer((std.gz*)p);
   }

   internal static void DestroyNodeHolder(std.hg* p)
   {
      ReleaseNodeBuffer((std.hb*)p);
   }

   /// <summary>
   /// Frees a held 100-byte node, the size AllocateNodes uses for its 100-byte overload.
   /// </summary>
   internal static void ReleaseNodeBuffer(std.gv* p)
   {
      UInt32 _Ptr = *(UInt32*)((nint)p + 4);
      if (_Ptr != 0u)
         delete((void*)_Ptr, 100u);
   }

   internal static void ReleaseNodeBuffer(std.gx* p)
   {
      UInt32 _Ptr = *(UInt32*)((nint)p + 4);
      if (_Ptr != 0u)
         delete((void*)_Ptr, 64u);
   }

   internal static void ReleaseNodeBuffer(std.gz* p)
   {
      UInt32 _Ptr = *(UInt32*)((nint)p + 4);
      if (_Ptr != 0u)
         delete((void*)_Ptr, 48u);
   }

   internal static void ReleaseNodeBuffer(std.hb* p)
   {
      UInt32 _Ptr = *(UInt32*)((nint)p + 4);
      if (_Ptr != 0u)
         delete((void*)_Ptr, 104u);
   }

   /// <summary>
   /// 42949672 nodes times 100 bytes is 4294967200, the largest multiple of 100 that fits 32 bits.
   /// </summary>
   internal static std.fn* AllocateNodes(std.hc* p, UInt32 _Count)
   {
      if (_Count > 42949672u)
         ThrowBadArrayNewLength();
      UInt32 _Total_size = _Count * 100u;
      void* _Result = _Total_size >= 4096u ? AllocateAligned(_Total_size) : (_Total_size != 0u ? @new(_Total_size) : null);
      return (std.fn*)_Result;
   }

   /// <summary>
   /// 89478485 times 48 bytes is 4294967280, so the byte count cannot overflow.
   /// </summary>
   internal static std.fr* AllocateNodes(std.fz* p, UInt32 _Count)
   {
      if (_Count > 89478485u)
         ThrowBadArrayNewLength();
      UInt32 _Total_size = _Count * 48u;
      void* _Result = _Total_size >= 4096u ? AllocateAligned(_Total_size) : (_Total_size != 0u ? @new(_Total_size) : null);
      return (std.fr*)_Result;
   }

   /// <summary>
   /// 41297762 times 104 bytes is 4294967248, just under the 32-bit limit.
   /// </summary>
   internal static std.ft* AllocateNodes(std.ga* p, UInt32 _Count)
   {
      if (_Count > 41297762u)
         ThrowBadArrayNewLength();
      UInt32 _Total_size = _Count * 104u;
      void* _Result = _Total_size >= 4096u ? AllocateAligned(_Total_size) : (_Total_size != 0u ? @new(_Total_size) : null);
      return (std.ft*)_Result;
   }

   /// <summary>
   /// 67108863 times 64 bytes is 4294967232, the largest multiple of 64 below 2^32.
   /// </summary>
   internal static std.fv* AllocateNodes(std.gb* p, UInt32 _Count)
   {
      if (_Count > 67108863u)
         ThrowBadArrayNewLength();
      UInt32 _Total_size = _Count * 64u;
      void* _Result = _Total_size >= 4096u ? AllocateAligned(_Total_size) : (_Total_size != 0u ? @new(_Total_size) : null);
      return (std.fv*)_Result;
   }

   internal static void SQLiteWrapperObjCleanup(CK2SQLiteWrapperObj* p)
   {
   }

   /// <summary>
   /// Same guarded allocate-then-construct pattern as CreateJsonWrapper, for the SQLite wrapper.
   /// </summary>
   internal static CK2SQLiteWrapperObj* CreateSQLiteWrapper()
   {
      CK2SQLiteWrapper* p = (CK2SQLiteWrapper*)@new(8u);
      Boolean constructed = false;
      CK2SQLiteWrapper* result = null;
      try
      {
         if (p != null)
            result = SQLiteWrapperCtor(p);
         constructed = true;
      }
      finally
      {
         if (!constructed)
            ___CxxCallUnwindDelDtor((delegate*<void*, void>)&DeleteObject, (void*)p);
      }
      return (CK2SQLiteWrapperObj*)result;
   }

   /// <summary>
   /// SQLite accessors use the same GCHandle slot scheme: allocate with a null target, set the
   /// K2SQLiteDB, read it, then free and zero the slot.
   /// </summary>
   [SecuritySafeCritical]
   internal static K2SQLiteDB GetSQLiteDB(hr* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      return (K2SQLiteDB)handle.Target;
   }

   [SecurityCritical]
   [DebuggerStepThrough]
   internal static hr* SetSQLiteDB(hr* p, K2SQLiteDB DB)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      handle.Target = DB;
      return p;
   }

   [SecurityCritical]
   [DebuggerStepThrough]
   internal static void FreeSQLiteDBHandle(hr* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      handle.Free();
      *(Int32*)p = 0;
   }

   [SecuritySafeCritical]
   [DebuggerStepThrough]
   internal static hr* AllocSQLiteDBHandle(hr* p)
   {
      IntPtr target = (IntPtr)GCHandle.Alloc(null);
      *(Int32*)p = (Int32)target.ToPointer();
      return p;
   }

   internal static void ReleaseDBLock(std.ei* p)
   {
      // The mutex address is 104 bytes into the object; att is called on it before MutexUnlock is
      // called on the same address.
      std.ei* s = (std.ei*)((nint)p + 104);
      att(s);
      MutexUnlock((std.bg*)s);
   }

   internal static void XmlSchemaWrapperObjCleanup(CK2XmlSchemaWrapperObj* p)
   {
   }

   internal static void XmlWrapperObjCleanup(CK2XmlWrapperObj* p)
   {
   }

   /// <summary>
   /// Same guarded allocate-then-construct pattern, for the schema cache wrapper.
   /// </summary>
   internal static CK2XmlSchemaWrapperObj* CreateXmlSchemaWrapper()
   {
      CK2XmlSchemaWrapper* p = (CK2XmlSchemaWrapper*)@new(8u);
      Boolean constructed = false;
      CK2XmlSchemaWrapper* result = null;
      try
      {
         if (p != null)
            result = XmlSchemaWrapperCtor(p);
         constructed = true;
      }
      finally
      {
         if (!constructed)
            ___CxxCallUnwindDelDtor((delegate*<void*, void>)&DeleteObject, (void*)p);
      }
      return (CK2XmlSchemaWrapperObj*)result;
   }

   /// <summary>
   /// Returns false when no K2XmlSchemaCache is attached; otherwise the three native strings are
   /// copied and AddSchema decides.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean SchemaAddSchema(CK2XmlSchemaWrapper* p, [MarshalAs(UnmanagedType.U1)] Boolean bForRead, std.bb* SetName,
      std.bb* TargetNamespace, std.bb* SchemaURI)
   {
      iq* a = (iq*)((nint)p + 4);
      if (PeekSchemaCache(a) == null)
         return false;
      return GetSchemaCache(a).AddSchema(bForRead, ToManagedString(SetName), ToManagedString(TargetNamespace), ToManagedString(SchemaURI));
   }

   /// <summary>
   /// Same no-cache default of false; otherwise HasSet answers for the given set name and
   /// read/write flag.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean SchemaHasSet(CK2XmlSchemaWrapper* p, [MarshalAs(UnmanagedType.U1)] Boolean bForRead, std.bb* SetName)
   {
      iq* a = (iq*)((nint)p + 4);
      if (PeekSchemaCache(a) == null)
         return false;
      return GetSchemaCache(a).HasSet(bForRead, ToManagedString(SetName));
   }

   /// <summary>
   /// Passes root name, prefix, URI and the declaration flag straight to the constructor, inside
   /// the same guard that frees the block if construction throws.
   /// </summary>
   internal static CK2XmlWrapperObj* CreateXmlWrapper(std.bb* RootName, std.bb* RootPrefix, std.bb* RootURI, [MarshalAs(UnmanagedType.U1)] Boolean AddDeclaration)
   {
      CK2XmlWrapper* p = (CK2XmlWrapper*)@new(8u);
      Boolean constructed = false;
      CK2XmlWrapper* result = null;
      try
      {
         if (p != null)
            result = XmlWrapperCtor(p, RootName, RootPrefix, RootURI, AddDeclaration);
         constructed = true;
      }
      finally
      {
         if (!constructed)
            ___CxxCallUnwindDelDtor((delegate*<void*, void>)&DeleteObject, (void*)p);
      }
      return (CK2XmlWrapperObj*)result;
   }

   /// <summary>
   /// Returns 0 when no K2XmlFile is attached, so 0 is also what callers see with no file.
   /// </summary>
   internal static Int32 XmlGetRootVersion(CK2XmlWrapper* p)
   {
      ip* a = (ip*)((nint)p + 4);
      if (PeekXmlFile(a) == null)
         return 0;
      return GetXmlFile(a).GetRootVersion();
   }

   internal static void XmlIncRootVersion(CK2XmlWrapper* p)
   {
      ip* a = (ip*)((nint)p + 4);
      if (PeekXmlFile(a) != null)
         GetXmlFile(a).IncRootVersion();
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean XmlMoveCurrentNodeToParent(CK2XmlWrapper* p)
   {
      ip* a = (ip*)((nint)p + 4);
      if (PeekXmlFile(a) == null)
         return false;
      return GetXmlFile(a).MoveCurrentNodeToParent();
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean XmlIsCurrentNodeRootParent(CK2XmlWrapper* p)
   {
      ip* a = (ip*)((nint)p + 4);
      if (PeekXmlFile(a) == null)
         return false;
      return GetXmlFile(a).IsCurrentNodeRootParent();
   }

   /// <summary>
   /// Empty strings go to both object-name arguments and the out value is discarded; only the
   /// boolean from Save is returned.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean XmlSave(CK2XmlWrapper* p, std.bb* FilePath, [MarshalAs(UnmanagedType.U1)] Boolean AddHash)
   {
      ip* a = (ip*)((nint)p + 4);
      if (PeekXmlFile(a) == null)
         return false;
      String ObjectName = "";
      String ObjectName_ = ObjectName;
      return GetXmlFile(a).Save(ToManagedString(FilePath), ObjectName, ObjectName, AddHash, out ObjectName_);
   }

   /// <summary>
   /// Needs both an attached K2XmlFile and a non-null schema wrapper; either one missing gives
   /// false before any string is converted.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean XmlValidate(CK2XmlWrapper* p, CK2XmlSchemaWrapperObj* pSchemaCache, [MarshalAs(UnmanagedType.U1)] Boolean bForRead,
      std.bb* SchemaSetName)
   {
      ip* a = (ip*)((nint)p + 4);
      if (PeekXmlFile(a) == null || pSchemaCache == null)
         return false;
      // The schema cache is read from the schema wrapper's own slot at offset 4; if that wrapper
      // has no cache attached, null is passed on to Validate.
      K2XmlSchemaCache SchemaCache = PeekSchemaCache((iq*)((nint)pSchemaCache + 4));
      return GetXmlFile(a).Validate(SchemaCache, bForRead, ToManagedString(SchemaSetName));
   }

   internal static void XmlPurgeAttribute(CK2XmlWrapper* p, std.bb* AttributeName)
   {
      ip* a = (ip*)((nint)p + 4);
      if (PeekXmlFile(a) != null)
         GetXmlFile(a).PurgeAttribute(ToManagedString(AttributeName));
   }

   /// <summary>
   /// The target node comes from GetNodeByListKey; when it returns null, nothing is renamed.
   /// </summary>
   internal static void XmlRenameAttribute(CK2XmlWrapper* p, std.bb* OldAttributeName, std.bb* NewAttributeName, std.bb* RefNodeListKey)
   {
      ip* a = (ip*)((nint)p + 4);
      if (PeekXmlFile(a) != null)
      {
         XmlNode RefNode = GetNodeByListKey(p, RefNodeListKey);
         if (RefNode != null)
            GetXmlFile(a).RenameAttribute(RefNode, ToManagedString(OldAttributeName), ToManagedString(NewAttributeName));
      }
   }

   internal static void XmlRemoveAttribute(CK2XmlWrapper* p, std.bb* AttributeName, std.bb* RefNodeListKey)
   {
      ip* a = (ip*)((nint)p + 4);
      if (PeekXmlFile(a) != null)
      {
         XmlNode RefNode = GetNodeByListKey(p, RefNodeListKey);
         if (RefNode != null)
            GetXmlFile(a).RemoveAttribute(RefNode, ToManagedString(AttributeName));
      }
   }

   /// <summary>
   /// With ChildsOnly, removes every child of the node and returns true even if it had none;
   /// otherwise detaches the node from its parent. It returns false when no file is attached, the
   /// key resolves to no node, the node has no parent, or RemoveChild returns null.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean XmlRemoveNode(CK2XmlWrapper* p, std.bb* RefNodeListKey, [MarshalAs(UnmanagedType.U1)] Boolean ChildsOnly)
   {
      ip* a = (ip*)((nint)p + 4);
      if (PeekXmlFile(a) == null)
         return false;
      XmlNode RefNode = GetNodeByListKey(p, RefNodeListKey);
      if (RefNode != null)
      {
         if (ChildsOnly)
         {
            // Removes the first child each pass until none remain, so the loop does not depend on
            // a child list that changes while it runs.
            while (RefNode.HasChildNodes)
            {
               // Clears CurrentNode before it is detached, so the file does not keep pointing at a
               // removed direct child.
               if ((object)GetXmlFile(a).CurrentNode == (object)RefNode.FirstChild)
                  GetXmlFile(a).CurrentNode = (XmlNode)null;
               RefNode.RemoveChild(RefNode.FirstChild);
            }
            return true;
         }
         // A node without a parent cannot be removed this way, so the code falls through to return
         // false.
         if (RefNode.ParentNode != null)
         {
            if ((object)GetXmlFile(a).CurrentNode == (object)RefNode)
               GetXmlFile(a).CurrentNode = (XmlNode)null;
            if (RefNode.ParentNode.RemoveChild(RefNode) != null)
               return true;
         }
      }
      return false;
   }

   /// <summary>
   /// Returns true when no file is attached, and false only when the key resolves to no node. For
   /// an element, setting InnerText replaces all its children with one text node.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean XmlSetText(CK2XmlWrapper* p, std.bb* NodeListKey, std.bb* Text)
   {
      ip* a = (ip*)((nint)p + 4);
      if (PeekXmlFile(a) == null)
         return true;
      XmlNode RefNode = GetNodeByListKey(p, NodeListKey);
      if (RefNode != null)
      {
         RefNode.InnerText = ToManagedString(Text);
         return true;
      }
      return false;
   }

   /// <summary>
   /// Like XmlSetText, returns true with no file and false when no node is found.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean XmlSetCDATA(CK2XmlWrapper* p, std.bb* NodeListKey, std.bb* CDATA)
   {
      ip* a = (ip*)((nint)p + 4);
      if (PeekXmlFile(a) == null)
         return true;
      XmlNode RefNode = GetNodeByListKey(p, NodeListKey);
      if (RefNode != null)
      {
         // Only the first CDATA child is updated and the method returns at once; later CDATA
         // children keep their values, and AddCDATA runs only when there is none.
         foreach (XmlNode Node in RefNode.ChildNodes)
         {
            if (Node.NodeType == XmlNodeType.CDATA)
            {
               Node.Value = ToManagedString(CDATA);
               return true;
            }
         }
         return GetXmlFile(a).AddCDATA(RefNode, ToManagedString(CDATA));
      }
      return false;
   }

   /// <summary>
   /// Frees the attribute map's nodes and head node together.
   /// </summary>
   internal static void DestroyAttributeMap(std.hv* p)
   {
      EraseTreeAndHead((std.it*)p, (std.iy*)p);
   }

   /// <summary>
   /// Does nothing when no file is attached or the map's count at offset 4 is 0; otherwise the node
   /// is resolved and SetNodeAttributes applies the map.
   /// </summary>
   internal static void XmlSetAttributes(CK2XmlWrapper* p, std.bb* NodeListKey, std.hv* Attributes)
   {
      if (PeekXmlFile((ip*)((nint)p + 4)) != null && *(UInt32*)((nint)Attributes + 4) > 0u)
      {
         XmlNode RefNode = GetNodeByListKey(p, NodeListKey);
         if (RefNode != null)
            SetNodeAttributes(p, RefNode, Attributes);
      }
   }

   /// <summary>
   /// Returns false when no file is attached, when the attribute name is empty, or when the node is
   /// not found.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean XmlSetAttribute(CK2XmlWrapper* p, std.bb* NodeListKey, std.bb* Attribute, std.bb* Value,
      Int32 AddEmptyAlso)
   {
      ip* xmlwrapper = (ip*)((nint)p + 4);
      if (PeekXmlFile(xmlwrapper) == null)
         return false;
      // The attribute name's length is read at offset 16; 0 means an empty name, which is refused.
      if (*(Int32*)((nint)Attribute + 16) != 0)
      {
         XmlNode RefNode = GetNodeByListKey(p, NodeListKey);
         if (RefNode != null)
         {
            // Any nonzero AddEmptyAlso counts as true; null goes to SetAttribute as its last
            // argument.
            Boolean AddEmptyAlso_ = AddEmptyAlso == 0 ? false : true;
            return GetXmlFile(xmlwrapper).SetAttribute(RefNode, ToManagedString(Attribute), ToManagedString(Value), AddEmptyAlso_, (object)null);
         }
      }
      return false;
   }

   internal static void DestroyAttributeList(std.hy* p)
   {
      EraseTreeAndHead((std.iw*)p, (std.ix*)p);
   }

   /// <summary>
   /// Same guards as XmlSetAttributes; the nonzero-means-true flag is passed on unchanged to
   /// SetNodeAttributesEx.
   /// </summary>
   internal static void XmlSetAttributesEx(CK2XmlWrapper* p, std.bb* NodeListKey, std.hy* Attributes, Int32 AddEmptyAlso)
   {
      if (PeekXmlFile((ip*)((nint)p + 4)) != null && *(UInt32*)((nint)Attributes + 4) > 0u)
      {
         XmlNode RefNode = GetNodeByListKey(p, NodeListKey);
         if (RefNode != null)
            SetNodeAttributesEx(p, RefNode, Attributes, AddEmptyAlso);
      }
   }

   /// <summary>
   /// XmlLockCurrentNode and XmlUnlockCurrentNode simply forward to the attached file and do
   /// nothing without one.
   /// </summary>
   internal static void XmlLockCurrentNode(CK2XmlWrapper* p)
   {
      ip* p_ = (ip*)((nint)p + 4);
      if (PeekXmlFile(p_) != null)
         GetXmlFile(p_).LockCurrentNode();
   }

   internal static void XmlUnlockCurrentNode(CK2XmlWrapper* p)
   {
      ip* p_ = (ip*)((nint)p + 4);
      if (PeekXmlFile(p_) != null)
         GetXmlFile(p_).UnlockCurrentNode();
   }

   /// <summary>
   /// Same construction as TreeCtor, with the 44-byte head node of the attribute map.
   /// </summary>
   internal static std.hv* AttributeMapCtor(std.hv* p)
   {
      *(Int32*)p = 0;
      *(Int32*)((nint)p + 4) = 0;
      *(std.ir**)p = CreateHeadNode((std.iy*)p);
      return p;
   }

   /// <summary>
   /// XML file accessors repeat the handle slot scheme: Alloc with a null target, Set the
   /// K2XmlFile, Get/Peek to read, Free to release and zero.
   /// </summary>
   [SecuritySafeCritical]
   internal static K2XmlFile GetXmlFile(ip* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      return (K2XmlFile)handle.Target;
   }

   [SecuritySafeCritical]
   internal static K2XmlFile PeekXmlFile(ip* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      return (K2XmlFile)handle.Target;
   }

   [DebuggerStepThrough]
   [SecurityCritical]
   internal static ip* SetXmlFile(ip* p, K2XmlFile PathOrXML)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      handle.Target = PathOrXML;
      return p;
   }

   [DebuggerStepThrough]
   [SecurityCritical]
   internal static void FreeXmlFileHandle(ip* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      handle.Free();
      *(Int32*)p = 0;
   }

   [SecuritySafeCritical]
   [DebuggerStepThrough]
   internal static ip* AllocXmlFileHandle(ip* p)
   {
      IntPtr target = (IntPtr)GCHandle.Alloc(null);
      *(Int32*)p = (Int32)target.ToPointer();
      return p;
   }

   /// <summary>
   /// Schema cache accessors repeat the same scheme for K2XmlSchemaCache, read from offset 4 of the
   /// schema wrapper.
   /// </summary>
   [SecuritySafeCritical]
   internal static K2XmlSchemaCache GetSchemaCache(iq* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      return (K2XmlSchemaCache)handle.Target;
   }

   [SecuritySafeCritical]
   internal static K2XmlSchemaCache PeekSchemaCache(iq* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      return (K2XmlSchemaCache)handle.Target;
   }

   [SecurityCritical, DebuggerStepThrough]
   internal static iq* SetSchemaCache(iq* p, K2XmlSchemaCache Cache)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      handle.Target = Cache;
      return p;
   }

   [SecurityCritical, DebuggerStepThrough]
   internal static void FreeSchemaCacheHandle(iq* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      handle.Free();
      *(Int32*)p = 0;
   }

   [SecuritySafeCritical]
   [DebuggerStepThrough]
   internal static iq* AllocSchemaCacheHandle(iq* p)
   {
      IntPtr target = (IntPtr)GCHandle.Alloc(null);
      *(Int32*)p = (Int32)target.ToPointer();
      return p;
   }

   /// <summary>
   /// Stores a new self-linked 48-byte head node in the list's first word.
   /// </summary>
   internal static void AttributeListCtor(std.ii* p)
   {
      *(std.iv**)p = CreateHeadNode((std.ix*)p);
   }

   /// <summary>
   /// Bit 0 clear gives 4; bit 1 clear adds 2; bit 3 adds 8; bit 2 adds 16. Example: 0x03 gives 0;
   /// 0x00 gives 6; 0x0D gives 0 + 2 + 8 + 16 = 26.
   /// </summary>
   internal static Int32 TranslateOpenMode(Int32 _Mode)
   {
      Int32 result = (_Mode & 0x01) != 0 ? 0 : 4;
      if ((_Mode & 0x02) == 0)
         result |= 2;
      if ((_Mode & 0x08) != 0)
         result |= 8;
      if ((_Mode & 0x04) != 0)
         result |= 16;
      return result;
   }

   /// <summary>
   /// Takes the length at offset 16 and the characters by the offset-20 rule, and writes exactly
   /// that many characters with no terminator.
   /// </summary>
   internal static std.bf* WriteString(std.bf* _Ostr, std.bb* _Str)
   {
      UInt32 _Count = *(UInt32*)((nint)_Str + 16);
      Char* data = (Char*)_Str;
      if (*(UInt32*)((nint)_Str + 20) >= 8u)
         data = *(Char**)_Str;
      return WriteChars(_Ostr, data, _Count);
   }

   /// <summary>
   /// Same self-linked sentinel layout as the 40-byte CreateHeadNode, here for 48-byte nodes.
   /// </summary>
   internal static std.iv* CreateHeadNode(std.ix* _Al)
   {
      std.iv* _Pnode = AllocateNodes(_Al, 1u);
      *(std.iv**)_Pnode = _Pnode;
      *(std.iv**)((nint)_Pnode + 4) = _Pnode;
      *(std.iv**)((nint)_Pnode + 8) = _Pnode;
      *(SByte*)((nint)_Pnode + 12) = 1;
      *(SByte*)((nint)_Pnode + 13) = 1;
      return _Pnode;
   }

   internal static std.ir* CreateHeadNode(std.iy* _Al)
   {
      std.ir* _Pnode = AllocateNodes(_Al, 1u);
      *(std.ir**)_Pnode = _Pnode;
      *(std.ir**)((nint)_Pnode + 4) = _Pnode;
      *(std.ir**)((nint)_Pnode + 8) = _Pnode;
      *(SByte*)((nint)_Pnode + 12) = 1;
      *(SByte*)((nint)_Pnode + 13) = 1;
      return _Pnode;
   }

   /// <summary>
   /// Like the other 48-byte overload, 89478485 times 48 is 4294967280, so the product fits 32
   /// bits.
   /// </summary>
   internal static std.iv* AllocateNodes(std.ix* p, UInt32 _Count)
   {
      if (_Count > 89478485u)
         ThrowBadArrayNewLength();
      UInt32 _Total_size = _Count * 48u;
      void* _Result = _Total_size >= 4096u ? AllocateAligned(_Total_size) : (_Total_size != 0u ? @new(_Total_size) : null);
      return (std.iv*)_Result;
   }

   /// <summary>
   /// 97612893 times 44 bytes is 4294967292, only 3 below the 32-bit maximum.
   /// </summary>
   internal static std.ir* AllocateNodes(std.iy* p, UInt32 _Count)
   {
      if (_Count > 97612893u)
         ThrowBadArrayNewLength();
      UInt32 _Total_size = _Count * 44u;
      void* _Result = _Total_size >= 4096u ? AllocateAligned(_Total_size) : (_Total_size != 0u ? @new(_Total_size) : null);
      return (std.ir*)_Result;
   }

   /// <summary>
   /// Same subtree walk as the earlier EraseSubtree overloads: recursion on offset 8, iteration on
   /// offset 0, stop at a nonzero offset-13 byte.
   /// </summary>
   internal static void EraseSubtree(std.iw* p, std.ix* _Al, std.iv* _Rootnode)
   {
      while (*(SByte*)((nint)_Rootnode + 13) == 0)
      {
         EraseSubtree(p, _Al, *(std.iv**)((nint)_Rootnode + 8));
         std.iv* _Erased = _Rootnode;
         _Rootnode = *(std.iv**)_Rootnode;
         FreeNode(_Al, _Erased);
      }
   }

   internal static void EraseSubtree(std.it* p, std.iy* _Al, std.ir* _Rootnode)
   {
      while (*(SByte*)((nint)_Rootnode + 13) == 0)
      {
         EraseSubtree(p, _Al, *(std.ir**)((nint)_Rootnode + 8));
         std.ir* _Erased = _Rootnode;
         _Rootnode = *(std.ir**)_Rootnode;
         FreeNode(_Al, _Erased);
      }
   }

   /// <summary>
   /// Each holder forwards to the ReleaseNodeBuffer that frees with 48 or 44 bytes, matching the
   /// two attribute-node allocators.
   /// </summary>
   internal static void DestroyNodeHolder(std.jk* p)
   {
      ReleaseNodeBuffer((std.jh*)p);
   }

   internal static void DestroyNodeHolder(std.jl* p)
   {
      ReleaseNodeBuffer((std.jj*)p);
   }

   internal static void ReleaseNodeBuffer(std.jh* p)
   {
      UInt32 _Ptr = *(UInt32*)((nint)p + 4);
      if (_Ptr != 0u)
         delete((void*)_Ptr, 48u);
   }

   internal static void ReleaseNodeBuffer(std.jj* p)
   {
      UInt32 _Ptr = *(UInt32*)((nint)p + 4);
      if (_Ptr != 0u)
         delete((void*)_Ptr, 44u);
   }

   /// <summary>
   /// Exception filter that ends the process on a C++ exception and returns 0, which lets the
   /// search continue, for anything else.
   /// </summary>
   [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
   [SecurityCritical]
   [SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
   internal static Int32 TerminateOnCxxException(_EXCEPTION_POINTERS* pExPtrs)
   {
      // The first word of the exception pointers block is the exception record, whose first field
      // is the exception code; the second word, read below, is the context record.
      EHExceptionRecord* pExcept = *(EHExceptionRecord**)pExPtrs;
      // not a C++ exception (0xE06D7363): keep searching
      if (*(Int32*)pExcept != unchecked((Int32)0xE06D7363))
         return 0;
      *(EHExceptionRecord**)__current_exception() = pExcept;
      *(Int32*)__current_exception_context() = *(Int32*)((nint)pExPtrs + 4);
      // Before terminate runs, the record and context are published as the current exception so
      // terminate handlers can see them; the return after it is reached only if terminate returns.
      terminate();
      return 0;
   }

   /// <summary>
   /// Returns the lock's GCHandle boxed as a ValueType, or null when lockHandle is null.
   /// </summary>
   [DebuggerStepThrough]
   [SecurityCritical]
   internal static ValueType GetLockHandle()
   {
      if (lockHandle != null)
      {
         IntPtr p = new IntPtr(lockHandle);
         return (ValueType)GCHandle.FromIntPtr(p);
      }
      return null;
   }

   /// <summary>
   /// Clears lockHandle first so SetLockObject starts with no handle in place.
   /// </summary>
   [SecurityCritical, DebuggerStepThrough]
   internal static void InitLockObject(Object value)
   {
      lockHandle = null;
      SetLockObject(value);
   }

   [DebuggerStepThrough]
   [SecurityCritical]
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean IsLockInitialized()
   {
      return GetLockObject() != null;
   }

   /// <summary>
   /// The first caller creates the lock object and resets the count to 0 before the shared
   /// increment, so one call leaves the count at 1. Example: three InitializeLock calls give 3, and
   /// three UninitializeLock calls bring it to 0 and destroy the object.
   /// </summary>
   [DebuggerStepThrough]
   [SecurityCritical]
   internal static void AddLockRef()
   {
      if (!IsLockInitialized())
      {
         InitLockObject(new Object());
         lockRefCount = 0;
      }

      lockRefCount++;
   }

   /// <summary>
   /// Destroys the lock object only when the decrement lands exactly on 0.
   /// </summary>
   [DebuggerStepThrough]
   [SecurityCritical]
   internal static void ReleaseLockRef()
   {
      lockRefCount--;
      if (lockRefCount == 0)
         DestroyLockObject();
   }

   /// <summary>
   /// Calls Monitor.Enter on the lock object; it must have been created by AddLockRef first.
   /// </summary>
   [DebuggerStepThrough]
   [SecurityCritical]
   internal static void EnterLock()
   {
      Monitor.Enter(GetLockObject());
   }

   [DebuggerStepThrough]
   [SecurityCritical]
   internal static void ExitLock()
   {
      Monitor.Exit(GetLockObject());
   }

   /// <summary>
   /// Returns false without entering when no lock object exists, which makes _atexit_helper skip
   /// registration and report -1.
   /// </summary>
   [DebuggerStepThrough]
   [SecurityCritical]
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean TryEnterLock()
   {
      Boolean p = false;
      if (IsLockInitialized())
      {
         EnterLock();
         p = true;
      }
      return p;
   }

   [DebuggerStepThrough]
   [SecurityCritical]
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean TryExitLock()
   {
      Boolean p = false;
      if (IsLockInitialized())
      {
         ExitLock();
         p = true;
      }

      return p;
   }

   /// <summary>
   /// Adds a reference, creating the lock object if needed, and reports whether it now exists.
   /// </summary>
   [DebuggerStepThrough]
   [SecurityCritical]
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean InitializeLock()
   {
      AddLockRef();
      return IsLockInitialized();
   }

   [DebuggerStepThrough]
   [SecurityCritical]
   internal static void UninitializeLock()
   {
      ReleaseLockRef();
   }

   /// <summary>
   /// Appends func to an encoded exit table under the module lock, growing the table when it is
   /// full. Returns 0 on success and -1 for a null func, a missing lock object, or an
   /// OutOfMemoryException on the append path, which is caught and leaves fpTemp null.
   /// </summary>
   [SecurityCritical]
   internal static Int32 _atexit_helper(delegate*<void> func, UInt32* __pexit_list_size, delegate*<void>** __ponexitend_e,
      delegate*<void>** __ponexitbegin_e)
   {
      delegate*<void> fpTemp = null;
      if (func == null)
         return -1;
      if (TryEnterLock())
      {
         try
         {
            // Both pointers are decoded first; oncnt is the used size in bytes and, with 4-byte
            // entries, oncnt >> 2 is the number of registered functions.
            delegate*<void>* onexitBegin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
            delegate*<void>* onexitEnd = (delegate*<void>*)DecodePointer(*__ponexitend_e);
            // size of the function pointer table in bytes
            Int32 oncnt = (Int32)((nint)onexitEnd - (nint)onexitBegin);

            // The table is full when the used entry count reaches the capacity. Example: capacity
            // 32 and 32 entries gives oncnt 128, 128 >> 2 = 32, and 31 < 32, so the table grows.
            if ((UInt32)(*__pexit_list_size - 1) < ((UInt32)oncnt >> 2))
            {
               try
               {
                  // grow the block, by at most 2048 bytes
                  UInt32 oldSize = *__pexit_list_size * 4;
                  // Doubles the byte size but by at most 2048 bytes. Example: 32 entries are 128
                  // bytes, grown by 128 to 256.
                  UInt32 growBytes = oldSize < 2048u ? oldSize : 2048u;

                  // ReAllocHGlobal may move the block, so the end pointer is rebuilt as new base
                  // plus oncnt rather than kept.
                  IntPtr newBlock = Marshal.ReAllocHGlobal(new IntPtr((void*)onexitBegin), new IntPtr((Int32)(oldSize + growBytes)));
                  onexitEnd = (delegate*<void>*)((nint)newBlock.ToPointer() + oncnt);
                  onexitBegin = (delegate*<void>*)newBlock.ToPointer();

                  UInt32 listSize = *__pexit_list_size;
                  // The entry capacity grows by the same amount in entries, at most 512, which is
                  // 2048 bytes; 32 entries become 64.
                  UInt32 growEntries = 512u < listSize ? 512u : listSize;
                  *__pexit_list_size = listSize + growEntries;
               }
               catch (OutOfMemoryException)
               {
                  // Fallback when the larger request fails: ask for only 4 more entries (16 bytes)
                  // and rebase the end pointer by the same distance. If this also fails, the outer
                  // catch swallows it and -1 is returned.
                  IntPtr newBlock = Marshal.ReAllocHGlobal(new IntPtr((void*)onexitBegin), new IntPtr((Int32)(*__pexit_list_size * 4 + 16)));
                  onexitEnd = (delegate*<void>*)((nint)newBlock.ToPointer() - (nint)onexitBegin + (nint)onexitEnd);
                  onexitBegin = (delegate*<void>*)newBlock.ToPointer();
                  *__pexit_list_size += 4;
               }
            }

            *onexitEnd = func;
            // Stores func in the first free entry, then re-encodes both pointers so the shared
            // variables always hold encoded values.
            onexitEnd++;
            fpTemp = func;
            *__ponexitbegin_e = (delegate*<void>*)EncodePointer(onexitBegin);
            *__ponexitend_e = (delegate*<void>*)EncodePointer(onexitEnd);
         }
         catch (OutOfMemoryException)
         {
         }
         finally
         {
            TryExitLock();
         }
      }

      // fpTemp is set only after the function was stored, so it tells success from every failure
      // path.
      if (fpTemp != null)
         return 0;
      else
         return -1;
   }

   /// <summary>
   /// Sets up the module exit table: a 128-byte block holds 32 four-byte entries, and begin equals
   /// end so the table is empty. Returns 1 only when the lock could be initialized, otherwise 0.
   /// </summary>
   [SecurityCritical, DebuggerStepThrough]
   internal static Int32 _initatexit_m()
   {
      Int32 comSafeResult = 0;
      if (InitializeLock())
      {
         // The block comes from AllocHGlobal because _atexit_helper later resizes it with
         // ReAllocHGlobal.
         IntPtr ptr = Marshal.AllocHGlobal(128);

         __onexitbegin_m = (delegate*<void>*)EncodePointer(ptr.ToPointer());
         __onexitend_m = __onexitbegin_m;
         __exit_list_size = 32u;
         comSafeResult = 1;
      }
      return comSafeResult;
   }

   /// <summary>
   /// Same setup for the app-domain exit table, but it returns 1 even when the lock could not be
   /// initialized.
   /// </summary>
   [SecurityCritical]
   [DebuggerStepThrough]
   internal static Int32 _initatexit_app_domain()
   {
      if (InitializeLock())
      {
         IntPtr ptr = Marshal.AllocHGlobal(128);

         __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(ptr.ToPointer());
         __onexitend_app_domain = __onexitbegin_app_domain;
         __exit_list_size_app_domain = 32u;
      }
      return 1;
   }

   /// <summary>
   /// Reports a second failure that occurred while cleaning up after the first, keeping both
   /// exceptions.
   /// </summary>
   internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
   {
      throw new b.ModuleLoadExceptionHandlerException(
         "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException,
         nestedException);
   }

   internal static void ThrowModuleLoadException(String errorMessage)
   {
      throw new b.ModuleLoadException(errorMessage);
   }

   internal static void ThrowModuleLoadException(String errorMessage, Exception innerException)
   {
      throw new b.ModuleLoadException(errorMessage, innerException);
   }

   /// <summary>
   /// Adds the handler to the module uninitializer's handler list; InitializeUninitializer passes
   /// DomainUnload here.
   /// </summary>
   internal static void RegisterModuleUninitializer(EventHandler handler)
   {
      b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
   }

   /// <summary>
   /// Builds a Guid from the standard GUID layout: a 32-bit field, two 16-bit fields, then eight
   /// single bytes at offsets 8 through 15.
   /// </summary>
   [SecuritySafeCritical]
   internal static Guid ToGuid(_GUID* guid)
   {
      return new Guid(*(UInt32*)guid, *(UInt16*)((nint)guid + 4), *(UInt16*)((nint)guid + 6),
         *(Byte*)((nint)guid + 8), *(Byte*)((nint)guid + 9), *(Byte*)((nint)guid + 10), *(Byte*)((nint)guid + 11),
         *(Byte*)((nint)guid + 12), *(Byte*)((nint)guid + 13), *(Byte*)((nint)guid + 14), *(Byte*)((nint)guid + 15));
   }

   /// <summary>
   /// Reasons 0 and 1 report false; any other value reports true.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean __scrt_is_safe_for_managed_code()
   {
      switch (__scrt_native_dllmain_reason)
      {
      case 0:
      case 1:
         return false;
      }
      return true;
   }

   /// <summary>
   /// Calls GC.KeepAlive on a boxed Int32.MaxValue and returns 0; the cookie is not read.
   /// </summary>
   [SecuritySafeCritical]
   internal static Int32 KeepAliveCallback(void* cookie)
   {
      GC.KeepAlive(Int32.MaxValue);
      return 0;
   }

   /// <summary>
   /// True when the per-process part exists and is not yet initialized, or when the native part
   /// exists, is not initialized, and native start-up is still in the uninitialized state.
   /// </summary>
   [SecuritySafeCritical]
   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean NeedsNativeInitialization()
   {
      return (HasPerProcess() && !initializedPerProcess) ||
         (HasNative() && !initializedNative && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal static Boolean GetInitializedFlag()
   {
      return aff;
   }

   /// <summary>
   /// The Reset* methods return each start-up flag or progress marker to 0, false or its default
   /// value.
   /// </summary>
   internal static void ResetModuleInitialized()
   {
      moduleInitialized = 0;
   }

   internal static void ResetUnloadHandled()
   {
      unloadHandled = 0;
   }

   internal static void ResetProcessEntered()
   {
      processEntered = false;
   }

   internal static void ResetPerAppDomainProgress()
   {
      perAppDomainProgress = default(b.Progress);
   }

   internal static void ResetPerProcessProgress()
   {
      perProcessProgress = default(b.Progress);
   }

   internal static void ResetVtablesProgress()
   {
      vtablesProgress = default(b.Progress);
   }

   internal static void ResetNativeProgress()
   {
      nativeProgress = default(b.Progress);
   }

   /// <summary>
   /// The message is set before the work, so if DefaultDomainInitialize throws, Initialize's catch
   /// reports this stage's text.
   /// </summary>
   [SecuritySafeCritical]
   internal static void InitializeDefaultDomain(b.LanguageSupport* p)
   {
      SetMessageString((jo*)p, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
      DefaultDomainInitialize();
   }

   /// <summary>
   /// Same message-first step as InitializeDefaultDomain, then DomainUnload is registered for the
   /// unload events.
   /// </summary>
   [DebuggerStepThrough]
   [SecurityCritical]
   internal static void InitializeUninitializer(b.LanguageSupport* p)
   {
      SetMessageString((jo*)p, "The C++ module failed to load during registration for the unload events.\n");
      RegisterModuleUninitializer(new EventHandler(DomainUnload));
   }

   [SecurityCritical]
   internal static void RunAppExitCallbacks()
   {
      _app_exit_callback();
   }

   /// <summary>
   /// Runs the exit callbacks and clears the per-process flag. Only when native start-up came from
   /// the class constructor does it call _cexit and put the native start-up state back to
   /// uninitialized; the native flag is cleared in every case, and 0 is returned.
   /// </summary>
   [SecurityCritical]
   internal static Int32 NativeExitCallback(void* cookie)
   {
      _exit_callback();
      initializedPerProcess = false;
      if (initializedNativeFromCctor)
      {
         _cexit();
         __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
         initializedNativeFromCctor = false;
      }
      initializedNative = false;
      return 0;
   }

   [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
   [SecurityCritical]
   [PrePrepareMethod]
   internal static void DomainUnload(Object A_0, EventArgs A_1)
   {
      // Runs only after the module finished initializing, and only for the first caller that swaps
      // unloadHandled from 0 to 1.
      if (moduleInitialized != 0 && Interlocked.Exchange(ref unloadHandled, 1) == 0)
      {
         // domainCount counts the domains that loaded this module. Only the domain that drops it to
         // zero runs the process-wide teardown.
         Boolean lastDomain = Interlocked.Decrement(ref domainCount) == 0;
         // App exit callbacks run in every domain, while the default-domain teardown below runs
         // only in the domain that brought the count to 0.
         RunAppExitCallbacks();
         if (lastDomain)
            DefaultDomainUninitialize();
      }
   }

   /// <summary>
   /// Undoes the domain count taken in Initialize after a start-up failure and runs the same exit
   /// steps as DomainUnload, without its once-only guards.
   /// </summary>
   [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
   [SecurityCritical]
   [DebuggerStepThrough]
   internal static void Cleanup(b.LanguageSupport* p, Exception innerException)
   {
      try
      {
         Boolean lastDomain = Interlocked.Decrement(ref domainCount) == 0;
         RunAppExitCallbacks();
         if (lastDomain)
            DefaultDomainUninitialize();
      }
      catch (Exception ex)
      {
         // A failure during cleanup is rethrown as a nested load exception carrying both the
         // original and the new exception; the catch-all below covers throws that are not
         // Exception objects and passes null.
         ThrowNestedModuleLoadException(innerException, ex);
      }
      catch
      {
         ThrowNestedModuleLoadException(innerException, null);
      }
   }

   /// <summary>
   /// Allocates the message handle that every SetMessageString and GetMessageString call on this
   /// object relies on; LanguageSupportDtor frees it.
   /// </summary>
   [SecurityCritical]
   internal static b.LanguageSupport* LanguageSupportCtor(b.LanguageSupport* p)
   {
      AllocMessageHandle((jo*)p);
      return p;
   }

   [SecurityCritical]
   internal static void LanguageSupportDtor(b.LanguageSupport* p)
   {
      FreeMessageHandle((jo*)p);
   }

   /// <summary>
   /// Counts this domain, then runs InitializeCore; on any failure it undoes the count through
   /// Cleanup and throws ModuleLoadException with the message of the stage that failed.
   /// </summary>
   [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
   [DebuggerStepThrough]
   [SecurityCritical]
   internal static void Initialize(b.LanguageSupport* p)
   {
      Boolean counted = false;
      // The increment runs in the finally of an empty try inside a constrained region, so a thread
      // abort cannot fall between the increment and setting counted.
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
         SetMessageString((jo*)p, "The C++ module failed to load.\n");
         RuntimeHelpers.PrepareConstrainedRegions();
         try
         {
         }
         finally
         {
            Interlocked.Increment(ref domainCount);
            counted = true;
         }
         // Stages inside InitializeCore overwrite the message before their own work, so the catch
         // below reports the last stage that started.
         InitializeCore(p);
      }
      catch (Exception ex)
      {
         if (counted)
            Cleanup(p, ex);

         // Cleanup runs only if the count was taken, so a failure before the increment does not
         // decrement domainCount below its true value. If Cleanup itself throws, its nested
         // exception replaces this one.
         ThrowModuleLoadException(GetMessageString((jo*)p), ex);
      }
      catch
      {
         if (counted)
            Cleanup(p, null);

         ThrowModuleLoadException(GetMessageString((jo*)p), (Exception)null);
      }
   }

   /// <summary>
   /// Message accessors use the same handle slot scheme as the wrappers, holding a String at the
   /// first word of the object.
   /// </summary>
   [SecuritySafeCritical]
   internal static String GetMessageString(jo* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      return (String)handle.Target;
   }

   [SecurityCritical]
   [DebuggerStepThrough]
   internal static jo* SetMessageString(jo* p, String s)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      handle.Target = s;
      return p;
   }

   [SecurityCritical]
   [DebuggerStepThrough]
   internal static void FreeMessageHandle(jo* p)
   {
      IntPtr target = new IntPtr(*(Int32*)p);
      GCHandle handle = (GCHandle)target;
      handle.Free();
      *(Int32*)p = 0;
   }

   /// <summary>
   /// Leaves a null-target handle in the slot; SetMessageString fills it before any stage can fail.
   /// </summary>
   [DebuggerStepThrough]
   [SecuritySafeCritical]
   internal static jo* AllocMessageHandle(jo* p)
   {
      IntPtr target = (IntPtr)GCHandle.Alloc(null);
      *(Int32*)p = (Int32)target.ToPointer();
      return p;
   }

   /// <summary>
   /// Returns the handle of the module that defines b.ThisModule, which is where
   /// ResolveMethodPointer looks up tokens.
   /// </summary>
   [DebuggerStepThrough]
   internal static ModuleHandle GetThisModuleHandle()
   {
      return typeof(b.ThisModule).Module.ModuleHandle;
   }

   [DebuggerStepThrough]
   [SecurityCritical]
   internal static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
   {
      ModuleHandle moduleHandle = GetThisModuleHandle();
      // The incoming pointer value is used as a 32-bit metadata token, resolved in this module,
      // and the method's native entry point is returned as the new pointer.
      RuntimeMethodHandle handle = moduleHandle.ResolveMethodHandle((Int32)(void*)methodToken);
      IntPtr value = handle.GetFunctionPointer();
      return (delegate*<void*>)value.ToPointer();
   }
}
