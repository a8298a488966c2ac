using System;

namespace ZalriLio.DtsCompare.RuntimeAccess.Com
{
    /// <summary>
    /// Known COM HRESULT values.
    /// </summary>
    public enum KnownHResults : int
    {
        #region Success codes

        /// <summary>
        /// S_OK
        /// Operation successful
        /// </summary>
        OK = unchecked((int)0),
        /// <summary>
        /// S_FALSE
        /// Operation successful
        /// </summary>
        False = unchecked((int)0x00000001),
        /// <summary>
        /// E_UNEXPECTED
        /// Catastrophic failure
        /// </summary>
        Unexpected = unchecked((int)0x8000FFFF),
        /// <summary>
        /// E_NOTIMPL
        /// Not implemented
        /// </summary>
        NotImplemented = unchecked((int)0x80004001),
        /// <summary>
        /// E_OUTOFMEMORY
        /// Ran out of memory
        /// </summary>
        OutOfMemory = unchecked((int)0x8007000E),
        /// <summary>
        /// E_INVALIDARG
        /// One or more arguments are invalid
        /// </summary>
        InvalidArgument = unchecked((int)0x80070057),
        /// <summary>
        /// E_NOINTERFACE
        /// No such interface supported
        /// </summary>
        NoInterface = unchecked((int)0x80004002),
        /// <summary>
        /// E_POINTER
        /// Invalid pointer
        /// </summary>
        InvalidPointer = unchecked((int)0x80004003),
        /// <summary>
        /// E_HANDLE
        /// Invalid handle
        /// </summary>
        InvalidHandle = unchecked((int)0x80070006),
        /// <summary>
        /// E_ABORT
        /// Operation aborted
        /// </summary>
        Aborted = unchecked((int)0x80004004),
        /// <summary>
        /// E_FAIL
        /// Unspecified error
        /// </summary>
        Fail = unchecked((int)0x80004005),
        /// <summary>
        /// E_ACCESSDENIED
        /// General access denied error
        /// </summary>
        AccessDenied = unchecked((int)0x80070005),
        /// <summary>
        /// E_PENDING
        /// Call returned while still pending
        /// </summary>
        Pending = unchecked((int)0x8000000A),        

        #endregion

        #region OLE Error Codes 

        /// <summary>
        /// CO_E_INIT_TLS
        /// Thread local storage failure
        /// </summary>
        ThreadLocalStorageFailure = unchecked((int)0x80004006),
        /// <summary>
        /// CO_E_INIT_SHARED_ALLOCATOR
        /// Shared memory allocator initialization failure
        /// </summary>
        SharedAllocatorFailure = unchecked((int)0x80004007),
        /// <summary>
        /// CO_E_INIT_MEMORY_ALLOCATOR
        /// Memory allocator initialization failure
        /// </summary>
        MemoryAllocatorFailure = unchecked((int)0x80004008),
        /// <summary>
        /// CO_E_INIT_CLASS_CACHE
        /// Class cache initialization failure
        /// </summary>
        InitClassCache = unchecked((int)0x80004009),
        /// <summary>
        /// CO_E_INIT_RPC_CHANNEL
        /// RPC channel initialization failure
        /// </summary>
        InitRpcChannel = unchecked((int)0x8000400A),
        /// <summary>
        /// CO_E_INIT_TLS_SET_CHANNEL_CONTROL
        /// Thread local storage channel control failure
        /// </summary>
        TlsSetChannelControl = unchecked((int)0x8000400B),
        /// <summary>
        /// CO_E_INIT_TLS_CHANNEL_CONTROL
        /// Thread local storage channel control allocation failure
        /// </summary>
        TlsAllocChannelControl = unchecked((int)0x8000400C),
        /// <summary>
        /// CO_E_INIT_UNACCEPTED_USER_ALLOCATOR
        /// User supplied memory allocator unacceptable
        /// </summary>
        UnacceptedUserAllocator = unchecked((int)0x8000400D),
        /// <summary>
        /// CO_E_INIT_SCM_MUTEX_EXISTS
        /// Mutex for service control manager already exists
        /// </summary>
        ScmMutextExists = unchecked((int)0x8000400E),
        /// <summary>
        /// CO_E_INIT_SCM_FILE_MAPPING_EXISTS
        /// File mapping for service control manager already exists
        /// </summary>
        ScmFileMappingExists = unchecked((int)0x8000400F),
        /// <summary>
        /// CO_E_INIT_SCM_MAP_VIEW_OF_FILE
        /// Failure to map view of service control manager file
        /// </summary>
        ScmMapViewOfFile = unchecked((int)0x80004010),
        /// <summary>
        /// CO_E_INIT_SCM_EXEC_FAILURE
        /// Failure to spawn exec service control manager
        /// </summary>
        ExecFailure = unchecked((int)0x80004011),
        /// <summary>
        /// CO_E_INIT_ONLY_SINGLE_THREADED
        /// Marshaling failed because OLE/COM was not initialized
        /// </summary>
        InitOnlySingleThreaded = unchecked((int)0x80004012),
        /// <summary>
        /// CO_E_CANT_REMOTE
        /// Can't remote that interface.
        /// </summary>
        CannotRemote = unchecked((int)0x80004013),
        /// <summary>
        /// CO_E_BAD_SERVER_NAME
        /// Bad server name or the proxy is not MC enabled
        /// </summary>
        BadServerName = unchecked((int)0x80004014),
        /// <summary>
        /// CO_E_WRONG_SERVER_IDENTITY
        /// Wrong Server Identity
        /// </summary>
        WrongServerIdentity = unchecked((int)0x80004015),
        /// <summary>
        /// CO_E_OLE1DDE_DISABLED
        /// whether ole1 format is disallowed or not
        /// </summary>
        Ole1DdeDisabled = unchecked((int)0x80004016),
        /// <summary>
        /// CO_E_RUNAS_SYNTAX
        /// Bad runas/user username or flag values
        /// </summary>
        RunAsSyntax = unchecked((int)0x80004017),
        /// <summary>
        /// CO_E_CREATEPROCESS_FAILURE
        /// Failure to spawn new process
        /// </summary>
        CreateProcessFailure = unchecked((int)0x80004018),
        /// <summary>
        /// CO_E_RUNAS_CREATEPROCESS_FAILURE
        /// Failure to create server as another user
        /// </summary>
        RunAsCreateProcessFailure = unchecked((int)0x80004019),
        /// <summary>
        /// CO_E_RUNAS_LOGON_FAILURE
        /// Failure to validate user/password against domain
        /// </summary>
        RunAsLogonFailure = unchecked((int)0x8000401A),
        /// <summary>
        /// CO_E_LAUNCH_PERMSSION_DENIED
        /// Launch denied, no appropriate launch permission
        /// </summary>
        LaunchPermissionDenied = unchecked((int)0x8000401B),
        /// <summary>
        /// CO_E_START_SERVICE_FAILURE
        /// Failure to spawn new process
        /// </summary>
        StartServiceFailure = unchecked((int)0x8000401C),
        /// <summary>
        /// CO_E_REMOTE_COMMUNICATION_FAILURE
        /// Failure communicating with remote server
        /// </summary>
        RemoteCommunicationFailure = unchecked((int)0x8000401D),
        /// <summary>
        /// CO_E_SERVER_START_TIMEOUT
        /// Failure to start a server in specific time
        /// </summary>
        ServerStartTimeout = unchecked((int)0x8000401E),
        /// <summary>
        /// CO_E_CLSREG_INCONSISTENT
        /// ClassRegistration data is inconsistent between two different sources.
        /// </summary>
        ClassRegistrationInconsistent = unchecked((int)0x8000401F),
        /// <summary>
        /// CO_E_IIDREG_INCONSISTENT
        /// IID Registration data is inconsistent between two different sources.
        /// </summary>
        IidRegistrationInconsistent = unchecked((int)0x80004020),
        /// <summary>
        /// CO_E_NOT_SUPPORTED
        /// The operation attempted is not supported.
        /// </summary>
        NotSupported = unchecked((int)0x80004021),
        /// <summary>
        /// CO_E_RELOAD_DLL
        /// Signals the client to unload the DLL
        /// </summary>
        ReloadDll = unchecked((int)0x80004022),
        /// <summary>
        /// CO_E_MSI_ERROR
        /// </summary>
        MsiError = unchecked((int)0x80004023),
        /// <summary>
        /// CLASS_E_NOAGGREGATION
        /// Class does not support aggregation (or class object is remote)
        /// </summary>
        NoAggregation = unchecked((int)0x80040110),
        /// <summary>
        /// CLASS_E_CLASSNOTAVAILABLE
        /// ClassFactory cannot supply requested class
        /// </summary>
        ClassNotAvailable = unchecked((int)0x80040111),
        /// <summary>
        /// CLASS_E_NOTLICENSED
        /// Class is not licensed for use
        /// </summary>
        NotLicensed = unchecked((int)0x80040112),        

        /// <summary>
        /// CO_E_NOTINITIALIZED
        /// CoInitialize has not been called.
        /// </summary>
		NotInitialized = unchecked((int)0x800401F0),
		/// <summary>
		/// CO_E_ALREADYINITIALIZED
		/// CoInitialize* already called.
		/// </summary>
		AlreadyInitialized = unchecked((int)0x800401F1),
		/// <summary>
		/// CO_E_CANTDETERMINECLASS
		/// Unable to determine class to use.
		/// </summary>
		CannotDetermineClass = unchecked((int)0x800401F2),
		/// <summary>
		/// CO_E_CLASSSTRING
		/// Invalid CLSID specified - badly formatted string.
		/// </summary>
		InvalidClassString = unchecked((int)0x800401F3),
		/// <summary>
		/// CO_E_IIDSTRING
		/// Invalid IID specified - badly formatted string.
		/// </summary>
		InvalidInterfaceString = unchecked((int)0x800401F4),
		/// <summary>
		/// CO_E_APPNOTFOUND
		/// Application not found.
		/// </summary>
		ApplicationNotFound = unchecked((int)0x800401F5),
		/// <summary>
		/// CO_E_APPSINGLEUSE
		/// AppID already activated on some other thread
		/// </summary>
		ApplicationSingleUse = unchecked((int)0x800401F6),
		/// <summary>
		/// CO_E_ERRORINAPP
		/// Error in application
		/// </summary>
		ErrorInApplication = unchecked((int)0x800401F7),
		/// <summary>
		/// CO_E_DLLNOTFOUND
		/// DLL for class not found
		/// </summary>
		DllNotFound = unchecked((int)0x800401F8),
		/// <summary>
		/// CO_E_ERRORINDLL
		/// Error in the DLL
		/// </summary>
		ErrorInDll = unchecked((int)0x800401F9),
		/// <summary>
		/// CO_E_WRONGOSFORAPP
		/// Trying to run an app for the wrong platform or OS.
		/// </summary>
		WrongOSForApplication = unchecked((int)0x800401FA),
		/// <summary>
		/// CO_E_OBJNOTREG
		/// Unable to resolve non-existent object identities.
		/// </summary>
		ObjectNotRegistered = unchecked((int)0x800401FB),
		/// <summary>
		/// CO_E_OBJISREG
		/// An attempt to register on top of an already registered object.
		/// </summary>
		ObjectAlreadyRegistered = unchecked((int)0x800401FC),
		/// <summary>
		/// CO_E_OBJNOTCONNECTED
		/// The specific type of object is not connected.
		/// </summary>
		ObjectNotConnected = unchecked((int)0x800401FD),
		/// <summary>
		/// CO_E_APPDIDNTREG
		/// The registration information for the application says that the server
		/// did not register itself.
		/// </summary>
		ApplicationDidNotRegister = unchecked((int)0x800401FE),
		/// <summary>
		/// CO_E_RELEASED
		/// The object has been released by its host.
		/// </summary>
		ObjectReleased = unchecked((int)0x800401FF),
		/// <summary>
		/// CO_E_FAILEDTOIMPERSONATE
		/// Failed to impersonate the client
		/// </summary>
		FailedToImpersonate = unchecked((int)0x80040200),
		/// <summary>
		/// CO_E_FAILEDTOGETSECCTX
		/// Failed to get security context for the current call
		/// </summary>
		FailedToGetSecurityContext = unchecked((int)0x80040201),
		/// <summary>
		/// CO_E_INVALIDSID
		/// Invalid SID of some caller
		/// </summary>
		InvalidSecurityIdentifier = unchecked((int)0x8004020A),
    
        #endregion

        #region RPC Exceptions

        /// <summary>
        /// Too many pending I/O (overlapped) operations.
        /// </summary>
        TooManyPendingIO = (int) -2147217355,
        /// <summary>
        /// General database error (severity 16)
        /// </summary>
        GeneralRepositoryError = (int) -2147217355,

        #endregion
    }
}
