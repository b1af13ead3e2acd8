/*
 * Reads operating system, processor, time zone, feature, product and restricted-group information
 * from the local machine, mostly through WMI queries, and returns it through ref string outputs or
 * as a text dump written to a file. Public methods that take string inputs first pass them through
 * Helper_FixInstallShieldString, which cuts them at the first NUL, then validate them, run a
 * query, and turn the outcome into an integer return code plus a readable message in strErrorMsg.
 * Each WMI query builds its own ConnectionOptions with a 60-second timeout, so no connection or
 * scope is shared between calls. The meaning of return codes differs between methods, so each
 * method's codes are noted where it first returns. The helpers region also declares the Restart
 * Manager and IsWow64Process native calls, and holds a shared StringBuilder that the
 * process-output event handlers append to under a lock.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Priveren.InstallUtils
{
    public partial class OSUtils
    {
        #region "Helpers"

        // Return codes of the native calls made by the Restart Manager job.
        private const int ERROR_SUCCESS         = 0;
        /// <summary>
        /// Together with ERROR_SUCCESS above, these carry the numeric values of the Win32 system
        /// error codes of the same names, so results of the rstrtmgr.dll calls declared below can
        /// be compared against them directly; for example RmGetList reports a too-small buffer with
        /// ERROR_MORE_DATA, 234.
        /// </summary>
        private const int ERROR_INVALID_HANDLE  = 6;
        private const int ERROR_OUTOFMEMORY     = 14;
        private const int ERROR_WRITE_FAULT     = 29;
        private const int ERROR_SEM_TIMEOUT     = 121;
        private const int ERROR_BAD_ARGUMENTS   = 160;
        private const int ERROR_MORE_DATA       = 234;
        private const int ERROR_CANCELLED       = 1223;

        // Protocol and IP version names, as netstat prints them and as OSGetPortsInfo reports them.
        private const string NET_FW_IP_PROTOCOL_TCP_NAME = "TCP";
        private const string NET_FW_IP_PROTOCOL_UDP_NAME = "UDP";
        private const string NET_FW_IP_VERSION_V4_NAME   = "IPv4";
        private const string NET_FW_IP_VERSION_V6_NAME   = "IPv6";

        // Restart Manager (Windows Vista and later).
        private const int RmRebootReasonNone    = 0;
        /// <summary>
        /// Maximum name lengths in characters for a Restart Manager process record, excluding the
        /// terminating NUL; RM_PROCESS_INFO adds one to each, giving inline buffers of 256 and 64
        /// UTF-16 characters.
        /// </summary>
        private const int CCH_RM_MAX_APP_NAME   = 255;
        private const int CCH_RM_MAX_SVC_NAME   = 63;

        /// <summary>
        /// Sequential layout keeps the field order of the native RM_UNIQUE_PROCESS: the process ID
        /// followed by its FILETIME start time. The start time lets Restart Manager tell apart two
        /// processes that had the same ID at different times.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RM_UNIQUE_PROCESS
        {
            public int dwProcessId;
            public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        /// <summary>
        /// With CharSet.Unicode the two ByValTStr fields are marshalled as fixed-length inline
        /// wide-character arrays rather than pointers, so the managed struct has the native size
        /// and an array of these can be filled by RmGetList in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct RM_PROCESS_INFO
        {
            public RM_UNIQUE_PROCESS Process;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_APP_NAME + 1)]
            public string strAppName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_SVC_NAME + 1)]
            public string strServiceShortName;
            public int ApplicationType;
            public uint AppStatus;
            public uint TSSessionId;
            /// <summary>
            /// UnmanagedType.Bool marshals the flag as a 4-byte Win32 BOOL, matching the width of
            /// the native field so the struct size stays right.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool bRestartable;
        }

        /// <summary>
        /// Opens a Restart Manager session and hands back its handle. The Restart Manager sequence
        /// is RmStartSession, RmRegisterResources, RmGetList, then RmEndSession on the same handle;
        /// the end call is needed after any successful start, even when a later step fails, so the
        /// session is released.
        /// </summary>
        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

        /// <summary>
        /// Registers the files, processes and services whose users RmGetList should report; each
        /// count must match the length of its array, and an unused array is passed with a zero
        /// count.
        /// </summary>
        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmRegisterResources(uint pSessionHandle, uint nFiles, string[] rgsFilenames,
            uint nApplications, [In] RM_UNIQUE_PROCESS[] rgApplications, uint nServices, string[] rgsServiceNames);

        /// <summary>
        /// pnProcInfo is in/out: on entry the capacity of rgAffectedApps, on return the number of
        /// entries filled. When the array is too small the call returns ERROR_MORE_DATA and
        /// pnProcInfoNeeded holds the required count, so a caller retries with a larger array.
        /// lpdwRebootReasons reports why a reboot would be needed, RmRebootReasonNone meaning no
        /// reason.
        /// </summary>
        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo,
            [In, Out] RM_PROCESS_INFO[] rgAffectedApps, ref uint lpdwRebootReasons);

        /// <summary>
        /// Releases the session handle returned by RmStartSession.
        /// </summary>
        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmEndSession(uint pSessionHandle);

        /// <summary>
        /// SetLastError lets a caller read the failure code through Marshal.GetLastWin32Error after
        /// a FALSE return; the out flag is TRUE only for a 32-bit process running under WOW64 on a
        /// 64-bit OS.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool IsWow64Process(IntPtr hProcess, [MarshalAs(UnmanagedType.Bool)] out bool bWow64Process);

        // Collects the output (stdout and stderr) of a process started by OSGetPortsInfo.
        private StringBuilder g_sbRunProcessStdOutAndStdErr = null;

        // Name: Helper_FixInstallShieldString
        // 
        // Purpose: 
        // 	Returns the string cut at its first NUL character ("" for null, empty or
        //  NUL-leading input). Strings from InstallShield may carry NUL padding.
        // 
        private string Helper_FixInstallShieldString(string strInstallShieldString)
        {
            // Null and "" both come back as "", so the String.IsNullOrEmpty checks in the callers
            // treat a missing and an empty argument the same way.
            if (String.IsNullOrEmpty(strInstallShieldString)) return "";
            int iNul = strInstallShieldString.IndexOf((char)0);
            // Example: "report.txt\0\0" has its first NUL at index 10, so Substring(0, 10) returns
            // "report.txt"; "\0abc" has it at index 0 and yields "", which callers then reject as
            // not specified.
            return (iNul < 0) ? strInstallShieldString : strInstallShieldString.Substring(0, iNul);
        }

        // Name: Helper_GetOSVersion
        // 
        // Purpose: 
        // 	Returns the OS version (0.0 when it cannot be read). Never throws.
        // 
        private Version Helper_GetOSVersion()
        {
            try
            {
                return System.Environment.OSVersion.Version;
            }
            catch
            {
                // Version(0, 0) compares lower than any real OS version, so a caller testing for a
                // minimum version treats a read failure as an older system.
                return new Version(0, 0);
            }
        }

        // Name: Helper_Is64bitProcess
        // 
        // Return value:
        //  -1 unknown (any failure), 0 32-bit process, 1 64-bit process
        // 
        private int Helper_Is64bitProcess(Process objProcess)
        {
            bool    bIsWow64 = false;

            try
            {
                // A 32-bit OS runs 32-bit processes only (IsWow64Process gives FALSE there too).
                if (!Environment.Is64BitOperatingSystem)
                {
                    return 0;
                }

                // Reading objProcess.Handle opens the target process and can throw, for example
                // when the process has exited or access is denied; such exceptions fall into the
                // catch below and give -1, as does a FALSE return from IsWow64Process.
                if (!IsWow64Process(objProcess.Handle, out bIsWow64))
                {
                    return -1;
                }
            }
            catch
            {
                // E.g. access denied, or no kernel32 (not Windows).
                return -1;
            }

            // Only reached on a 64-bit OS after a successful call: a WOW64 process is a 32-bit
            // process emulated there, so 0; a process outside WOW64 is native 64-bit, so 1.
            return bIsWow64 ? 0 : 1;
        }

        // Name: Helper_CanAccessModulesInfo
        // 
        // Purpose: 
        // 	Checks whether Process.MainModule and Process.Modules can be read. Never throws.
        // 
        private bool Helper_CanAccessModulesInfo(Process objProcess)
        {
            try
            {
                // Reading MainModule enumerates the target's modules and can throw, for instance a
                // Win32Exception on access denied or when a 32-bit process inspects a 64-bit one;
                // the catch turns these into false instead of letting the caller fail later while
                // reading module data.
                return (objProcess.MainModule != null && objProcess.Modules != null);
            }
            catch
            {
                return false;
            }
        }

        // Name: Helper_GetProcessFromID
        // 
        // Purpose: 
        // 	Returns the process with the given ID, or null.
        // 
        private Process Helper_GetProcessFromID(int iProcessID)
        {
            try
            {
                // GetProcessById throws ArgumentException when no process has that ID, and can
                // throw for other reasons; all exceptions map to null, so callers must test the
                // result for null before using it.
                return Process.GetProcessById(iProcessID);
            }
            catch
            {
                return null;
            }
        }

        // Name: Helper_ProcessEvent_OutputDataReceived / Helper_ProcessEvent_ErrorDataReceived
        // 
        // Purpose: 
        // 	Append each output line plus "\r\n" to g_sbRunProcessStdOutAndStdErr.
        // 
        private void Helper_ProcessEvent_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Reading the field once into a local means the null check, the lock and the append
            // all act on the same builder even if the field is replaced or cleared while this
            // handler runs.
            StringBuilder sb = g_sbRunProcessStdOutAndStdErr;

            // A null Data marks the end of the redirected stream; skipping it avoids adding an
            // empty trailing line. A null builder means no collection is active and the line is
            // dropped.
            if (e.Data != null && sb != null)
            {
                // The output and error events can be raised on different threads, so appends are
                // serialized by locking the builder itself.
                lock (sb)
                {
                    // Each line is stored with a CRLF after it, so lines "a" then "b" produce
                    // "a\r\nb\r\n".
                    sb.Append(e.Data + "\r\n");
                }
            }
        }

        private void Helper_ProcessEvent_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Error lines go into the same builder, so the collected text holds both streams
            // interleaved in arrival order, with nothing marking which stream a line came from.
            Helper_ProcessEvent_OutputDataReceived(sender, e);
        }

        #endregion //Helpers

        #region "OS"

        // Name: OSGetWMIClassPropertyValue
        // 
        // Purpose: 
        // 	Gets the value of a WMI class property for the local computer.
        // 
        // Inputs:
        //  lRepository     Repository to use (1 = 32-bit, 2 = 64-bit)
        //  strWMINamespace WMI namespace, e.g. '\\localhost\root\cimv2'
        //  strWMIClass     WMI class name
        //  strProperty     Name of property for which to return the value
        //
        // Outputs:
        //  strValue        Property value (will not be NULL, can be empty)
        //	strErrorMsg     Detailed error message
        //
        // Return value:
        //  Error codes
        // 
        public int OSGetWMIClassPropertyValue(
            long lRepository,
            string strWMINamespace,
            string strWMIClass,
            string strProperty,
            ref string strValue,
            ref string strErrorMsg)
        {
            // bIsWin64 selects the 64-bit provider context further down; bFound records whether
            // any returned instance exposed the requested property.
            bool            bIsWin64 = false;
            bool            bFound = false;
            string          strWMINamespaceCleaned;
            string          strWMIClassCleaned;
            string          strPropertyCleaned;
            
            // All three inputs are cut at their first NUL before validation, so "root\0\0" is
            // treated as "root" and an argument starting with NUL counts as missing.
            strWMINamespaceCleaned = Helper_FixInstallShieldString(strWMINamespace);
            strWMIClassCleaned = Helper_FixInstallShieldString(strWMIClass);
            strPropertyCleaned = Helper_FixInstallShieldString(strProperty);

            if (String.IsNullOrEmpty(strWMINamespaceCleaned))
            {
                strErrorMsg = "The WMI namespace is not specified.";
                // Return codes: 0 value found, 1 invalid argument, 2 exception during the WMI
                // query, 3 property not present on any instance.
                return 1; // invalid arg
            }
            
            if (String.IsNullOrEmpty(strWMIClassCleaned))
            {
                strErrorMsg = "The WMI class name is not specified.";
                return 1; // invalid arg
            }

            // The class name is concatenated into the WQL text, so only letters, digits and
            // underscores pass; "Win32_BIOS" is accepted, while "Win32_BIOS WHERE x=1" stops at
            // the space and returns 1. The namespace goes into ManagementScope and the property
            // name is only compared, so neither is checked character by character.
            foreach (char ch in strWMIClassCleaned)
            {
                if (!char.IsLetterOrDigit(ch) && ch != '_')
                {
                    strErrorMsg = "The WMI class name is invalid.";
                    return 1; // invalid arg
                }
            }

            // Checked after the class name, so with both a bad class and an empty property the
            // class error is the one reported.
            if (String.IsNullOrEmpty(strPropertyCleaned))
            {
                strErrorMsg = "The property name is not specified.";
                return 1; // invalid arg
            }

            // Get repository.
            if (lRepository == 1)
            {
                // 32-bit
                bIsWin64 = false;
            }
            else if (lRepository == 2)
            {
                // 64-bit
                bIsWin64 = true;
            }
            else
            {
                // default
                bIsWin64 = false;
            }

            // Any lRepository other than 1 or 2, for example 0 or 3, falls to the 32-bit default
            // set above, so only the value 2 turns on the 64-bit context.
            try
            {
                System.Management.ConnectionOptions  options = new System.Management.ConnectionOptions();
                System.Management.ManagementScope   scope;
                System.Management.ObjectQuery        query;
                
                // A WMI timeout or any other failure inside this block arrives as an exception and
                // is reported below as code 2 with the full exception text.
                options.Timeout = new TimeSpan(0, 0, 60); // 60 [s] timeout limit

                // __ProviderArchitecture set to 64 together with __RequiredArchitecture set to
                // true asks WMI to load the 64-bit provider even when this process is 32-bit; with
                // the registry provider this selects the 64-bit view of the registry instead of
                // the redirected 32-bit one.
                if (bIsWin64)
                {
                    // For 64-bit OS specify that we access the 64-bit section of the registry.
                    System.Management.ManagementNamedValueCollection namedCollection = new System.Management.ManagementNamedValueCollection();
                    namedCollection.Add("__ProviderArchitecture", 64);
                    namedCollection.Add("__RequiredArchitecture", true);
                    options.Context = namedCollection;
                }

                // The namespace string is used exactly as given, so a path such as
                // \\localhost\root\cimv2 addresses the local machine and a remote path would
                // address another one.
                scope = new System.Management.ManagementScope(strWMINamespaceCleaned, options);
                // The query selects every instance with all properties; filtering to the one
                // requested property happens in the loop below, not in WQL.
                query = new System.Management.ObjectQuery("SELECT * FROM " + strWMIClassCleaned);
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                // All instances are scanned with no early exit, so when several instances expose
                // the property, strValue ends up holding the value from the last one enumerated.
                foreach (System.Management.ManagementObject objProduct in searcher.Get())
                {
                   
                    foreach (System.Management.PropertyData objProp in objProduct.Properties)
                    {
                        // Case-insensitive, so a request for "caption" matches a property named
                        // "Caption".
                        if ((string.Equals(objProp.Name, strPropertyCleaned, StringComparison.OrdinalIgnoreCase)))
                        {
                            bFound = true;
                            if (objProp.Value == null)
                            {
                                // A property that exists but holds no value yields the text
                                // "<null>", which keeps it distinct from a missing property; that
                                // case returns 3 and leaves strValue as the caller passed it.
                                strValue = "<null>";
                            }
                            else
                            {
                                // Non-string values come through ToString, so numbers become their
                                // decimal text and a string array becomes its type name,
                                // "System.String[]", rather than its elements.
                                strValue = objProp.Value.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() includes the exception type, message and stack trace, so the
                // message can span several lines.
                strErrorMsg = "Exception occurred: "  + ex.ToString();
                return 2;
            }

            if (!bFound)
            {
                strErrorMsg = "Property '" + strPropertyCleaned + "' was not found.";
                return 3; // not found
            }

            // strErrorMsg is overwritten with this text only on success; on each failure path it
            // holds the matching error text.
            strErrorMsg = "The property value was successfully retrieved.";
            return 0;
        }

        // Name: OSGetInfo
        // 
        // Purpose: 
        // 	Reads the complete OS information, i.e. all classes and all properties,
        //  for the local computer.
        // 
        // Inputs:
        //  strOutputFile   Output file to receive the information
        //
        // Outputs:
        //	strErrorMsg     Detailed error message
        //
        // Return value:
        //  Error codes
        // 
        public int OSGetInfo(
            string strOutputFile,
            ref string strErrorMsg)
        {
            string          strOutputFileCleaned;
            TextWriter      txtWriter = null;

            strOutputFileCleaned = Helper_FixInstallShieldString(strOutputFile);
            
            if (String.IsNullOrEmpty(strOutputFileCleaned))
            {
                strErrorMsg = "The output file is not specified.";
                // Return codes: 0 dump written, 1 no file name, 2 file could not be created, 3 WMI
                // failure after the file was opened.
                return 1; // invalid arg
            }

            // Open output.
            try 
            { 
                // StreamWriter creates the file or truncates an existing one and writes UTF-8; a
                // missing directory or denied access throws here and returns 2 before anything is
                // written.
                txtWriter = new StreamWriter(strOutputFileCleaned);
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred while opening output file for writing: " + ex.ToString();
                return 2; // file cannot be opened for writing
            }

            txtWriter.WriteLine("OS info.");
            // The literal "\r\n" plus WriteLine's own line end leave a blank line after the dashed
            // rule.
            txtWriter.WriteLine("------------------------------------------\r\n");
                      
            try
            {
                System.Management.ConnectionOptions  options = new System.Management.ConnectionOptions();
                System.Management.ManagementScope   scope;
                System.Management.ObjectQuery        query;
                
                options.Timeout = new TimeSpan(0, 0, 60); // 60 [s] timeout limit
                
                // Unlike OSGetWMIClassPropertyValue, the namespace and class are fixed here and no
                // 64-bit provider context is added.
                scope = new System.Management.ManagementScope("\\\\localhost\\root\\cimv2", options);
                query = new System.Management.ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                // The collection is kept in a variable so its Count can be printed before the
                // objects are listed.
                System.Management.ManagementObjectCollection searchResults = searcher.Get();
                
                txtWriter.WriteLine("Win32_OperatingSystem");
                txtWriter.WriteLine("----------------------");
                txtWriter.WriteLine("Objects (count: " + searchResults.Count + "):");
                foreach (System.Management.ManagementObject objProduct in searchResults)
                {
                    // Path.ToString() gives the full WMI object path of the instance, which
                    // identifies it in the dump.
                    txtWriter.WriteLine("Object path: '" + objProduct.Path.ToString() + "'");
                    
                    System.Management.PropertyDataCollection objProps = objProduct.Properties;
                    txtWriter.WriteLine("Properties (count: " + objProps.Count + "):");
                    foreach (System.Management.PropertyData objProp in objProps)
                    {
                        string str;

                        if (objProp.Value == null)
                        {
                            // Null values print as "null" here, without the angle brackets the
                            // getter methods use.
                            str = "null";
                        }
                        else if (objProp.Name == "SerialNumber")
                        {
                            // The SerialNumber value is written as a fixed run of asterisks, so
                            // the dump shows the property exists without its content; the name
                            // match is exact and case-sensitive, and a null serial still prints
                            // "null" because the null test comes first.
                            str = "**********************************************";
                        }
                        else
                        {
                            str = objProp.Value.ToString();
                        }

                        // Each property yields one tab-indented line such as "\tProperty:
                        // 'Caption'. Value: '...' (type: 'String')", where the type is the CimType
                        // enum name.
                        txtWriter.WriteLine("\tProperty: '" + objProp.Name + "'. Value: '" + str + "' (type: '" + objProp.Type.ToString() + "')");
                    }
                }

                txtWriter.WriteLine("");
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: "  + ex.ToString();
                // Closing flushes what was already buffered, so the file keeps the header and any
                // properties written before the exception.
                txtWriter.Close();
                return 3;
            }

            // Close flushes the buffered text and releases the file; the content on disk is
            // complete only after this call.
            txtWriter.Close();

            strErrorMsg = "OS info successfully written to '" + strOutputFileCleaned + "'.";
            return 0;
        }

        // Name: OSGetProperty
        // 
        // Purpose: 
        // 	Gets the value of an OS property for the local computer.
        // 
        // Inputs:
        //  strProperty     OS property name to retrieve
        //
        // Outputs:
        //  strValue        Property value (will not be NULL, can be empty)
        //	strErrorMsg     Detailed error message
        //
        // Return value:
        //  Error codes
        // 
        public int OSGetProperty(
            string strProperty,
            ref string strValue,
            ref string strErrorMsg)
        {
            bool    bFound = false;
            string  strPropCleaned;

            strPropCleaned = Helper_FixInstallShieldString(strProperty);

            if (String.IsNullOrEmpty(strPropCleaned))
            {
                strErrorMsg = "The property name is not specified.";
                // Return codes: 0 found, 1 no property name, 2 WMI exception, 3 no
                // Win32_OperatingSystem instance had the property.
                return 1; // invalid arg
            }

            try
            {
                System.Management.ConnectionOptions  options = new System.Management.ConnectionOptions();
                System.Management.ManagementScope   scope;
                System.Management.ObjectQuery        query;
                
                options.Timeout = new TimeSpan(0, 0, 60); // 60 [s] timeout limit
                // Same lookup as OSGetWMIClassPropertyValue, but fixed to the local cimv2
                // namespace and Win32_OperatingSystem, with no class-name check and no 64-bit
                // context.
                scope = new System.Management.ManagementScope("\\\\localhost\\root\\cimv2", options);
                query = new System.Management.ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                foreach (System.Management.ManagementObject objProduct in searcher.Get())
                {
                    foreach (System.Management.PropertyData objProp in objProduct.Properties)
                    {
                        // Case-insensitive match; all instances are scanned, so if more than one
                        // instance has the property, the last one's value is kept.
                        if ((string.Equals(objProp.Name, strPropCleaned, StringComparison.OrdinalIgnoreCase)))
                        {
                            bFound = true;
                            if (objProp.Value == null)
                            {
                                // "<null>" marks a property that exists without a value; a
                                // property that does not exist leaves strValue untouched and
                                // returns 3.
                                strValue = "<null>";
                            }
                            else
                            {
                                strValue = objProp.Value.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: "  + ex.ToString();
                return 2;
            }
            
            if (!bFound)
            {
                strErrorMsg = "OS property '" + strPropCleaned + "' was not found.";
                return 3; // not found
            }

            strErrorMsg = "OS property successfully retrieved.";
            return 0;
        }

        // Name: OSGetVersionInfo
        // 
        // Purpose: 
        // 	Returns a string with (name,value) pairs separated by newline.
        // 
        // Inputs:
        // 	strOSVerInfo   Text to which the version info is appended.
        //                 Pass an empty string if no info should be passed in.
        //
        // Outputs:
        //  strOSVerInfo    Newline separated strings in the form "name1=value1\r\nname2=value2\r\n".
        //                 Names used are the same as in the OperatingSystem class and the
        //                 Version class (properties).
        //	strErrorMsg     Detailed error message
        //
        // Return value:
        //  Error codes 
        // 
        public int OSGetVersionInfo(
            ref string  strOSVerInfo,
            ref string  strErrorMsg)
        {
            System.Version      verInfo;

            try
            {
                // Environment.OSVersion is read once, and every line below comes from this one
                // snapshot.
                System.OperatingSystem os = System.Environment.OSVersion;

                // Version as string.
                strOSVerInfo = strOSVerInfo + "Version="        + os.Version           + "\r\n";
                
                strOSVerInfo = strOSVerInfo + "VersionString="  + os.VersionString     + "\r\n";

                // Service pack.
                strOSVerInfo = strOSVerInfo + "ServicePack="    + os.ServicePack       + "\r\n";

                // Use the Version class to get the following information.
                verInfo = os.Version;
                // The Version fields follow in a fixed order, Major, MajorRevision, Minor,
                // MinorRevision, Revision and then Build, so Build comes last even though it is
                // the third version component.
                strOSVerInfo = strOSVerInfo + "Version.Major="          + verInfo.Major          + "\r\n";
                strOSVerInfo = strOSVerInfo + "Version.MajorRevision="  + verInfo.MajorRevision  + "\r\n";
                strOSVerInfo = strOSVerInfo + "Version.Minor="          + verInfo.Minor          + "\r\n";
                // MajorRevision and MinorRevision are the high and low 16 bits of Revision; for
                // Revision 65538 they are 1 and 2.
                strOSVerInfo = strOSVerInfo + "Version.MinorRevision="  + verInfo.MinorRevision  + "\r\n";
                strOSVerInfo = strOSVerInfo + "Version.Revision="       + verInfo.Revision       + "\r\n";
                strOSVerInfo = strOSVerInfo + "Version.Build="          + verInfo.Build          + "\r\n";
            }

            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                // Return codes: 0 success, 1 exception. strErrorMsg is written only on failure,
                // and strOSVerInfo then keeps the lines appended before the exception because each
                // step assigns the ref parameter directly.
                return 1;
            }

            return 0;
        }

        // Name: OSGetNumProcessors
        // 
        // Purpose: 
        // 	Gets number of processors on the local machine.
        // 
        // Inputs:
        //  none
        //
        // Outputs:
        //  strNumPhysicalProcessors Number of physical processors
        //  strNumLogicalProcessors  Number of logical processors
        //	strErrorMsg              Detailed error message
        //
        // Return value:
        //  Error codes 
        // 
        public int OSGetNumProcessors(
            ref string  strNumPhysicalProcessors,
            ref string  strNumLogicalProcessors,
            ref string  strErrorMsg)
        {
            // found becomes true when either target property is seen, so one of the two being
            // present is enough for a 0 return.
            bool found = false;

            try
            {
                System.Management.ConnectionOptions  options = new System.Management.ConnectionOptions();
                System.Management.ManagementScope   scope;
                System.Management.ObjectQuery        query;
                
                options.Timeout = new TimeSpan(0, 0, 60); // 60 [s] timeout limit
                scope = new System.Management.ManagementScope("\\\\localhost\\root\\cimv2", options);
                query = new System.Management.ObjectQuery("SELECT * FROM Win32_ComputerSystem");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                System.Management.ManagementObjectCollection searchResults = searcher.Get();
                
                if (searchResults.Count == 0)
                {
                    strErrorMsg = "No processor info was found.";
                    // Return codes: 0 success, 1 exception, 2 no Win32_ComputerSystem instance, 3
                    // first instance has no properties, 4 neither processor count found.
                    return 2; // Not found.
                }
                
                foreach (System.Management.ManagementObject objProduct in searchResults)
                {
                    System.Management.PropertyDataCollection objProps = objProduct.Properties;
                    if (objProps.Count == 0)
                    {
                        strErrorMsg = "Processor details were not found.";
                        return 3;  // Not found.
                    }

                    foreach (System.Management.PropertyData objProp in objProps)
                    {
                        string str = "";

                        if (objProp.Value == null)
                        {
                            str = "<null>";
                        }
                        else if (string.Compare(objProp.Value.ToString(), "System.String[]", true) == 0)
                        {
                            string[] arr = (string[])objProp.Value;
                            // The body breaks after its first pass, so this loop reads arr[0] when
                            // the array has elements and does nothing otherwise.
                            for (int i = 0; i < arr.Length; i++)
                            {
                                str = arr[i];
                                break;
                            }
                        }
                        else
                        {
                            str = objProp.Value.ToString();
                        }

                        // WMI's NumberOfProcessors goes to the physical output and
                        // NumberOfLogicalProcessors to the logical one. Both comparisons are
                        // case-insensitive and run for every property; an output whose property is
                        // absent keeps the caller's value.
                        if (string.Compare(objProp.Name, "NumberOfProcessors", true) == 0)
                        {
                            strNumPhysicalProcessors = str;
                            found = true;
                        }
                        if (string.Compare(objProp.Name, "NumberOfLogicalProcessors", true) == 0)
                        {
                            strNumLogicalProcessors = str;
                            found = true;
                        }
                    }

                    break; // Just use the first set of properties for a computer system.
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: "  + ex.ToString();
                return 1;
            }

            if (!found)
            {
                strErrorMsg = "Did not find processor info.";
                return 4; // Not found.
            }

            strErrorMsg = "Processor info successfully obtained.";
            return 0;
        }

        // Name: OSGetProcessorInfo
        // 
        // Purpose: 
        // 	Gets processor information.
        // 
        // Inputs:
        //  none
        //
        // Outputs:
        //  strName             Name of the processor
        //  strAddressWidth     Address width
        //  strMaxClockSpeed    Clock speed
        //  strNumCores         Number of cores
        //  strNumLogical       Number of logical processors
        //	strErrorMsg         Detailed error message
        //
        // Return value:
        //  Error codes 
        // 
        public int OSGetProcessorInfo(
            ref string  strName,
            ref string  strAddressWidth,
            ref string  strMaxClockSpeed,
            ref string  strNumCores,
            ref string  strNumLogical,
            ref string  strErrorMsg)
        {
            try
            {
                System.Management.ConnectionOptions  options = new System.Management.ConnectionOptions();
                System.Management.ManagementScope   scope;
                System.Management.ObjectQuery        query;
                
                options.Timeout = new TimeSpan(0, 0, 60); // 60 [s] timeout limit
                scope = new System.Management.ManagementScope("\\\\localhost\\root\\cimv2", options);
                query = new System.Management.ObjectQuery("SELECT * FROM CIM_Processor");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                System.Management.ManagementObjectCollection searchResults = searcher.Get();
                
                if (searchResults.Count == 0)
                {
                    strErrorMsg = "No processor info was found.";
                    // Return codes: 0 success, 1 exception, 2 no processor instance, 3 first
                    // instance without properties; no code reports that the five wanted properties
                    // were absent, and in that case the method still returns 0.
                    return 2; // Not found.
                }
                
                foreach (System.Management.ManagementObject objProduct in searchResults)
                {
                    System.Management.PropertyDataCollection objProps = objProduct.Properties;
                    if (objProps.Count == 0)
                    {
                        strErrorMsg = "Processor details were not found.";
                        return 3;  // Not found.
                    }

                    foreach (System.Management.PropertyData objProp in objProps)
                    {
                        string str = "";

                        if (objProp.Value == null)
                        {
                            str = "<null>";
                        }
                        else if (string.Compare(objProp.Value.ToString(), "System.String[]", true) == 0)
                        {
                            // Arrays are reduced to their first element, as in OSGetNumProcessors;
                            // an empty array gives "".
                            string[] arr = (string[])objProp.Value;
                            for (int i = 0; i < arr.Length; i++)
                            {
                                str = arr[i];
                                break;
                            }
                        }
                        else
                        {
                            str = objProp.Value.ToString();
                        }

                        // The five names are matched case-insensitively. When the query returns
                        // several processors only the first one enumerated is read, so its core
                        // and logical counts describe that processor alone; any output whose
                        // property never appears keeps the value the caller passed in.
                        if (string.Compare(objProp.Name, "Name", true) == 0)
                        {
                            strName = str;
                        }
                        if (string.Compare(objProp.Name, "AddressWidth", true) == 0)
                        {
                            strAddressWidth = str;
                        }
                        // MaxClockSpeed is passed on as WMI's numeric text, in megahertz.
                        if (string.Compare(objProp.Name, "MaxClockSpeed", true) == 0)
                        {
                            strMaxClockSpeed = str;
                        }
                        if (string.Compare(objProp.Name, "NumberOfCores", true) == 0)
                        {
                            strNumCores = str;
                        }
                        if (string.Compare(objProp.Name, "NumberOfLogicalProcessors", true) == 0)
                        {
                            strNumLogical = str;
                        }
                    }

                    break; // Just use the first set of properties for a processor.
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: "  + ex.ToString();
                return 1;
            }

            strErrorMsg = "Processor info successfully obtained.";
            return 0;
        }

        // Name: OSGetTimeZoneInfo
        // 
        // Purpose: 
        // 	Gets time zone information for the local machine.
        // 
        // Inputs:
        //  none
        //
        // Outputs:
        //  strTimeZoneName             Time zone name
        //  strUtcOffset                UTC offset
        //  strDaylightSavingsTimeInEffect Is daylight savings time in effect?
        //	strErrorMsg                 Detailed error message
        //
        // Return value:
        //  Error codes 
        // 
        public int OSGetTimeZoneInfo(
            ref string  strTimeZoneName,
            ref string  strUtcOffset,
            ref string  strDaylightSavingsTimeInEffect,
            ref string  strErrorMsg)
        {
            try
            {
                // TimeZone.CurrentTimeZone describes the time zone of this machine as seen by the
                // running process.
                System.TimeZone tz = System.TimeZone.CurrentTimeZone;
                // StandardName is returned even while daylight saving time is active, so the name
                // reported does not change with the season.
                strTimeZoneName = tz.StandardName;
                TimeSpan ts = tz.GetUtcOffset(System.DateTime.Now);
                // GetUtcOffset includes any daylight adjustment in force now, and TotalHours gives
                // fractional hours: +05:30 becomes "5.5" and -08:00 becomes "-8". Convert.ToString
                // formats with the current culture, so some locales write "5,5".
                strUtcOffset = Convert.ToString(ts.TotalHours);
                if (tz.IsDaylightSavingTime(System.DateTime.Now))
                {
                    strDaylightSavingsTimeInEffect = "Yes";
                }
                else
                {
                    strDaylightSavingsTimeInEffect = "No";
                }
            }

            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: "  + ex.ToString();
                // Return codes: 0 success, 1 exception; strErrorMsg is written only on failure.
                return 1;
            }

            return 0;
        }

        // Name: OSGetFeatureInfo
        // 
        // Purpose: 
        // 	Reads the complete server feature information for the local
        //  computer.
        // 
        // Inputs:
        //  strOutputFile   Output file to receive the information
        //
        // Outputs:
        //	strErrorMsg     Detailed error message
        //
        // Return value:
        //  Error codes
        // 
        public int OSGetFeatureInfo(
            string strOutputFile,
            ref string strErrorMsg)
        {
            string          strOutputFileCleaned;
            TextWriter      txtWriter = null;
            
            strOutputFileCleaned = Helper_FixInstallShieldString(strOutputFile);
            
            if (String.IsNullOrEmpty(strOutputFileCleaned))
            {
                strErrorMsg = "The output file is not specified.";
                // Return codes as in OSGetInfo: 0 dump written, 1 no file name, 2 file could not
                // be created, 3 WMI failure after the file was opened.
                return 1; // invalid arg
            }

            // Open output.
            try 
            { 
                // Creates or truncates the target file; if that fails the method returns 2 before
                // any WMI query runs.
                txtWriter = new StreamWriter(strOutputFileCleaned);
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred while opening output file for writing: " + ex.ToString();
                return 2; // file cannot be opened for writing
            }

            txtWriter.WriteLine("OS feature info.");
            txtWriter.WriteLine("------------------------------------------\r\n");
                      
            try
            {
                System.Management.ConnectionOptions  options = new System.Management.ConnectionOptions();
                System.Management.ManagementScope   scope;
                System.Management.ObjectQuery        query;
                
                options.Timeout = new TimeSpan(0, 0, 60); // 60 [s] timeout limit
                
                scope = new System.Management.ManagementScope("\\\\localhost\\root\\cimv2", options);
                // Win32_ServerFeature lists the installed roles and features; if the class cannot
                // be queried, the error is caught below and the method returns 3 after closing the
                // partly written file.
                query = new System.Management.ObjectQuery("SELECT * FROM Win32_ServerFeature");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                System.Management.ManagementObjectCollection searchResults = searcher.Get();

                txtWriter.WriteLine("Win32_ServerFeature (installed features)");
                txtWriter.WriteLine("----------------------------------------");

                // A null collection and an empty one both print "No objects found.", and the
                // method still returns 0 with the success message.
                if (searchResults == null)
                {
                    txtWriter.WriteLine("No objects found.");
                }
                else if (searchResults.Count == 0)
                {
                    txtWriter.WriteLine("No objects found.");
                }
                else
                {
                    txtWriter.WriteLine("Objects (count: " + searchResults.Count + "):");
                    foreach (System.Management.ManagementObject objProduct in searchResults)
                    {
                        txtWriter.WriteLine("Object path: '" + objProduct.Path.ToString() + "'");

                        System.Management.PropertyDataCollection objProps = objProduct.Properties;
                        txtWriter.WriteLine("Properties (count: " + objProps.Count + "):");
                        foreach (System.Management.PropertyData objProp in objProps)
                        {
                            string str;

                            if (objProp.Value == null)
                            {
                                // Null values print as "null"; unlike OSGetInfo, no property value
                                // is masked in this dump.
                                str = "null";
                            }
                            else
                            {
                                str = objProp.Value.ToString();
                            }

                            // One tab-indented line per property, in the same format as OSGetInfo,
                            // with the CimType name in brackets.
                            txtWriter.WriteLine("\tProperty: '" + objProp.Name + "'. Value: '" + str + "' (type: '" + objProp.Type.ToString() + "')");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: "  + ex.ToString();
                // Closing keeps the header and any objects already written in the file.
                txtWriter.Close();
                return 3;
            }

            txtWriter.Close();

            strErrorMsg = "OS feature info successfully written to '" + strOutputFileCleaned + "'.";
            
            return 0;
        }

        // Name: OSFindInstalledFeatures
        // 
        // Purpose: 
        // 	Finds installed OS features that match the search criteria.
        // 
        // Inputs:
        // 	strSearchStr1  Search string 1
        // 	strSearchStr2  Search string 2
        // 	strSearchStr3  Search string 3
        //
        // Outputs:
        //  strFeatures     Feature IDs matching the search criteria. If all
        //                  search strings are empty, then all features
        //                  are returned. The param has the following
        //                  format: "ID1=Name1|ID2=Name2|ID3=Name3|"
        //	strErrorMsg   Detailed error message
        //
        // Return value:
        //  Error codes 
        // 
        public int OSFindInstalledFeatures(
            string          strSearchStr1,
            string          strSearchStr2,
            string          strSearchStr3,
            ref string      strFeatures,
            ref string      strErrorMsg)
        {
            bool                bMatch;
            bool                bStr1Match;
            bool                bStr2Match;
            bool                bStr3Match;
            // Collects one "ID=Name|" entry per matching feature, in the order WMI enumerates
            // them.
            StringBuilder       builder = new StringBuilder();
            string              strSearch1Cleaned;
            string              strSearch2Cleaned;
            string              strSearch3Cleaned;
       
            // An empty argument, or one that starts with NUL, becomes "" and counts as no
            // condition.
            strSearch1Cleaned = Helper_FixInstallShieldString(strSearchStr1);
            strSearch2Cleaned = Helper_FixInstallShieldString(strSearchStr2);
            strSearch3Cleaned = Helper_FixInstallShieldString(strSearchStr3);

            try
            {
                System.Management.ConnectionOptions  options = new System.Management.ConnectionOptions();
                System.Management.ManagementScope   scope;
                System.Management.ObjectQuery        query;
                
                options.Timeout = new TimeSpan(0, 0, 60); // 60 [s] timeout limit
                
                scope = new System.Management.ManagementScope("\\\\localhost\\root\\cimv2", options);
                query = new System.Management.ObjectQuery("SELECT * FROM Win32_ServerFeature");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                foreach (System.Management.ManagementObject objProduct in searcher.Get())
                {
                    // Check the Name properties to see if the feature matches the search criteria.
                    System.Management.PropertyData objProp;
                    string strName;

                    // Only the Name property is tested against the search terms; instances with no
                    // Name value are skipped entirely.
                    objProp = objProduct.Properties["Name"];
                    if (objProp != null && objProp.Value != null)
                    {
                        strName = objProp.Value.ToString();
                        // The flags are reset for each feature so a match on an earlier feature
                        // cannot carry over.
                        bMatch = false;
                        bStr1Match = false;
                        bStr2Match = false;
                        bStr3Match = false;

                        // No search strings: every feature matches.
                        if (string.IsNullOrEmpty(strSearch1Cleaned) && string.IsNullOrEmpty(strSearch2Cleaned) && string.IsNullOrEmpty(strSearch3Cleaned))
                        {
                            bMatch = true;
                        }
                        else
                        {
                            // Determine whether we have a Name match.
                            if (string.IsNullOrEmpty(strSearch1Cleaned) || strName.Contains(strSearch1Cleaned))
                            {
                                // The three terms are combined with AND, an empty term counting as
                                // satisfied. Contains is ordinal and case-sensitive: for Name
                                // "Print and Document Services", terms "Print", "Services" and ""
                                // match, while "print" does not.
                                bStr1Match = true;
                            }
                            if (string.IsNullOrEmpty(strSearch2Cleaned) || strName.Contains(strSearch2Cleaned))
                            {
                                bStr2Match = true;
                            }
                            if (string.IsNullOrEmpty(strSearch3Cleaned) || strName.Contains(strSearch3Cleaned))
                            {
                                bStr3Match = true;
                            }

                            if (bStr1Match && bStr2Match && bStr3Match)
                            {
                                bMatch = true;
                            }
                        }
                        
                        if (bMatch)
                        {
                            string strID;

                            // Get the feature ID.
                            objProp = objProduct.Properties["ID"];
                            // A matching feature without an ID value is left out of the result.
                            if (objProp != null && objProp.Value != null)
                            {
                                // Each entry is "ID=Name" followed by a pipe, so features 7 and 12
                                // give "7=Print Services|12=Fax Server|" with a trailing pipe.
                                strID = objProp.Value.ToString();

                                // ID=Name.
                                builder.AppendFormat("{0}={1}|", strID, strName);
                            }
                        }
                    }
                }

                // With no matches strFeatures keeps the caller's value and the method still
                // returns 0, so an unchanged output is how a caller sees that nothing matched.
                if (builder.Length > 0)
                {
                    strFeatures = builder.ToString();
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                // Return codes: 0 search completed, with or without matches, 1 exception;
                // strErrorMsg is written only on failure.
                return 1;
            }

            return 0;
        }

        // Name: OSGetInstalledSubfeatures
        // 
        // Purpose: 
        // 	Gets subfeatures for the specified feature
        // 
        // Inputs:
        // 	strFeatureID        Feature ID for which to find subfeatures
        //
        // Outputs:
        //  strSubfeatures      Feature IDs matching the search criteria. 
        //                      Empty (NULL string) is considered and error and
        //                      the return param != the feature ID itself.
        //                      Othrwise the param has the following format:
        //                      "ID1=Name1|ID2=Name2|ID3=Name3|"
        //	strErrorMsg         Detailed error message
        //
        // Return value:
        //  Error codes 
        // 
        public int OSGetInstalledSubfeatures(
            string          strFeatureID,
            ref string      strSubfeatures,
            ref string      strErrorMsg)
        {
            StringBuilder       builder = new StringBuilder();
            string              strFeatureIDCleaned;
       
            // The feature ID is not checked for emptiness here; it is only compared as text with
            // each feature's ParentID below.
            strFeatureIDCleaned = Helper_FixInstallShieldString(strFeatureID);

            try
            {
                System.Management.ConnectionOptions  options = new System.Management.ConnectionOptions();
                System.Management.ManagementScope   scope;
                System.Management.ObjectQuery        query;
                
                options.Timeout = new TimeSpan(0, 0, 60); // 60 [s] timeout limit
                scope = new System.Management.ManagementScope("\\\\localhost\\root\\cimv2", options);
                query = new System.Management.ObjectQuery("SELECT * FROM Win32_ServerFeature");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                foreach (System.Management.ManagementObject objProduct in searcher.Get())
                {
                    // We just need a list of features
                    System.Management.PropertyData objProp;

                    // Get the ParentID property and see if it matches the feature we are interested in.
                    objProp = objProduct.Properties["ParentID"];
                    // Features without a ParentID value are skipped, so only features that have a
                    // parent can be listed.
                    if (objProp != null && objProp.Value != null)
                    {
                        // ParentID's string form must equal the argument exactly: a parent of 2
                        // matches "2" but not " 2" or "02". Only direct children are returned;
                        // children of those children are not looked up.
                        if (strFeatureIDCleaned == objProp.Value.ToString())
                        {
                            // We found a matching feature.
                            string strID;
                            string strName;

                            // Get feature ID.
                            objProp = objProduct.Properties["ID"];
                            // A child is listed only when both its ID and its Name have values.
                            if (objProp != null && objProp.Value != null)
                            {
                                strID = objProp.Value.ToString();

                                // Get feature name.
                                objProp = objProduct.Properties["Name"];
                                if (objProp != null && objProp.Value != null)
                                {
                                    strName = objProp.Value.ToString();
                                    
                                    // ID=Name.
                                    builder.AppendFormat("{0}={1}|", strID, strName);
                                }
                            }
                        }
                    }
                }

                // When nothing matched, strErrorMsg is set but the return code is still 0 and
                // strSubfeatures keeps the caller's value, so callers detect no subfeatures from
                // the unchanged output or from the message.
                if (builder.Length == 0)
                {
                    strErrorMsg = "Did not find any subfeatures.";
                }
                else
                {
                    strSubfeatures = builder.ToString();
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                // Return codes: 0 search completed, 1 exception.
                return 1;
            }

            return 0;
        }

        // Name: OSFeatureIsInstalled
        // 
        // Purpose: 
        // 	Checks whether a feature is installed.
        // 
        // Inputs:
        // 	strFeatureID    Feature ID
        //  
        // Outputs:
        //	strErrorMsg     Detailed error message
        //
        // Return value:
        //  Error codes 
        // 
        public int OSFeatureIsInstalled(
            string strFeatureID,
            ref string strErrorMsg)
        {
            bool    bFound = false;
            string  strFeatureIDCleaned;

            strFeatureIDCleaned = Helper_FixInstallShieldString(strFeatureID);
            if (string.IsNullOrEmpty(strFeatureIDCleaned))
            {
                strErrorMsg = "Feature ID is not specified.";
                // Return codes here differ from the other methods: 1 installed, 0 not installed,
                // -1 missing ID, 3 exception, so 1 is the positive answer and not an argument
                // error.
                return -1; // Invali arg.
            }

            try
            {
                System.Management.ConnectionOptions  options = new System.Management.ConnectionOptions();
                System.Management.ManagementScope   scope;
                System.Management.ObjectQuery        query;
                
                options.Timeout = new TimeSpan(0, 0, 60); // 60 [s] timeout limit
                scope = new System.Management.ManagementScope("\\\\localhost\\root\\cimv2", options);
                query = new System.Management.ObjectQuery("SELECT * FROM Win32_ServerFeature");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                foreach (System.Management.ManagementObject objProduct in searcher.Get())
                {
                    // We just need a list of features
                    System.Management.PropertyData objProp;

                    // Get the Id property and see if it matches the feature we are interested in.
                    objProp = objProduct.Properties["Id"];
                    if (objProp != null && objProp.Value != null)
                    {
                        // Exact, case-sensitive text comparison, so "42" matches a feature whose
                        // Id is 42. The loop goes on after a match, and later features cannot
                        // clear bFound.
                        if (strFeatureIDCleaned == objProp.Value.ToString())
                        {
                            // We found a matching feature.
                            bFound = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: "  + ex.ToString();
                return 3; // Exception.
            }

            // A feature counts as installed when its Id appears among the Win32_ServerFeature
            // instances.
            if (bFound)
            {
                strErrorMsg = "The feature is installed.";
                return 1; // Feature installed.
            }
            else
            {
                strErrorMsg = "The feature is not installed.";
                return 0; // Not installed.
            }
        }

        // Name: OSGetFeatureInstallState
        // 
        // Purpose: 
        // 	Checks the install state of a feature.
        // 
        // Inputs:
        // 	strFeatureName  Feature name as defined in the OS
        //  
        // Outputs:
        //  iInstallState   Install state, i.e. enabled, disabled and absent
        //	strErrorMsg     Detailed error message
        //
        // Return value:
        //  Error codes 
        // 
        public int OSGetFeatureInstallState(
            string strFeatureName,
            ref int iInstallState,
            ref string strErrorMsg)
        {
            // The local codes equal the WMI InstallState numbers they stand for, 1 enabled, 2
            // disabled, 3 absent, 4 unknown, so the chain below passes 1 to 4 through unchanged
            // and maps any other value to 4.
            const int   c_Unknown = 4;
            const int   c_Absent = 3;
            const int   c_Enabled = 1;
            const int   c_Disabled = 2;
            bool        bFound = false;
            // Starts as unknown, which is also what the caller receives when the feature is not
            // found.
            int         iRetVal = c_Unknown;
            string      strFeatureNameCleaned;

            strFeatureNameCleaned = Helper_FixInstallShieldString(strFeatureName);
            if (string.IsNullOrEmpty(strFeatureNameCleaned))
            {
                strErrorMsg = "Feature name is not specified.";
                // Return codes: 0 search completed, whether found or not, 1 missing name, 2 query
                // exception, 3 exception while reading InstallState; iInstallState is written only
                // when 0 is returned.
                return 1; // Invali arg.
            }

            try
            {
                System.Management.ConnectionOptions  options = new System.Management.ConnectionOptions();
                System.Management.ManagementScope   scope;
                System.Management.ObjectQuery        query;
                
                options.Timeout = new TimeSpan(0, 0, 60); // 60 [s] timeout limit
                scope = new System.Management.ManagementScope("\\\\localhost\\root\\cimv2", options);
                // Win32_OptionalFeature lists optional features together with their InstallState,
                // unlike the Win32_ServerFeature class used by the methods above.
                query = new System.Management.ObjectQuery("SELECT * FROM Win32_OptionalFeature");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                foreach (System.Management.ManagementObject objProduct in searcher.Get())
                {
                    // We just need a list of features
                    string strName;

                    try
                    {
                        // A missing or null Name throws here; turning that into "" makes the
                        // instance skip the comparison instead of aborting the whole search.
                        strName = objProduct.Properties["Name"].Value.ToString();
                    }
                    catch
                    {
                        strName = "";
                    }
                    
                    // Case-insensitive, so "TelnetClient" matches a feature named "telnetclient".
                    if (!String.IsNullOrEmpty(strName) && (string.Compare(strName, strFeatureNameCleaned, true) == 0))
                    {
                        bFound = true;
                        try
                        {
                            System.Management.PropertyData objProp;

                            objProp = objProduct.Properties["InstallState"];
            		        
                            if (objProp == null)
                            {
                                // When InstallState is missing or has no value, the state is
                                // unknown and strErrorMsg keeps its incoming value.
                                iRetVal = c_Unknown;
                            }
                            else if (objProp.Value == null)
                            {
                                iRetVal = c_Unknown;
                            }
                            else if (objProp.Value.ToString() == "1")
                            {
                                iRetVal = c_Enabled;
                                strErrorMsg = "InstallState=" + iRetVal + " (enabled)";
                            }
                            else if (objProp.Value.ToString() == "2")
                            {
                                iRetVal = c_Disabled;
                                strErrorMsg = "InstallState=" + iRetVal + " (disabled)";
                            }
                            else if (objProp.Value.ToString() == "3")
                            {
                                iRetVal = c_Absent;
                                strErrorMsg = "InstallState=" + iRetVal + " (absent)";
                            }
                            else if (objProp.Value.ToString() == "4")
                            {
                                iRetVal = c_Unknown;
                                strErrorMsg = "InstallState=" + iRetVal + " (unknown)";
                            }
                            else
                            {
                                // Other.
                                iRetVal = c_Unknown;
                                // Any value outside 1 to 4, for example 0 or 5, is reported as
                                // unknown, 4.
                                strErrorMsg = "InstallState=" + iRetVal + " (unknown)";
                            }

                            // Stops at the first feature whose name matches; later instances with
                            // the same name are not read.
                            break;
                        }
                        catch (Exception ex)
                        {
                            strErrorMsg = "Exception occurred when trying to read install status: "  + ex.ToString();
                            // Returning here skips the final assignment, so iInstallState keeps
                            // the caller's value.
                            return 3; // Exception.
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: "  + ex.ToString();
                return 2; // Exception.
            }

            // Some feature must be found.
            if (!bFound)
            {
                // A missing feature is not reported through the return code: the method returns 0
                // with state 4 and this message, so callers must read iInstallState rather than
                // rely on the return value.
                strErrorMsg = "Feature '" + strFeatureNameCleaned + "' info was not found.";
                iRetVal = c_Unknown;
            }

            iInstallState = iRetVal;

            return 0;
        }

        // Name: OSGetSoftwareFeatureInfo
        // 
        // Purpose: 
        // 	Reads the complete feature information for the local computer.
        // 
        // Inputs:
        //  strOutputFile   Output file to receive the information
        //
        // Outputs:
        //	strErrorMsg     Detailed error message
        //
        // Return value:
        //  Error codes
        // 
        public int OSGetSoftwareFeatureInfo(
            string strOutputFile,
            ref string strErrorMsg)
        {
            string          strOutputFileCleaned;
            TextWriter      txtWriter = null;

            strOutputFileCleaned = Helper_FixInstallShieldString(strOutputFile);
            
            if (String.IsNullOrEmpty(strOutputFileCleaned))
            {
                strErrorMsg = "The output file is not specified.";
                // Return codes as in OSGetInfo: 0 dump written, 1 no file name, 2 file could not
                // be created, 3 WMI failure after the file was opened.
                return 1; // invalid arg
            }

            // Open output.
            try 
            { 
                txtWriter = new StreamWriter(strOutputFileCleaned);
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred while opening output file for writing: " + ex.ToString();
                return 2; // file cannot be opened for writing
            }

            txtWriter.WriteLine("OS software feature info.");
            txtWriter.WriteLine("------------------------------------------\r\n");
            // Flush pushes the header to disk before the query starts, so it is in the file even
            // if the query runs long or the process stops during it.
            txtWriter.Flush();
                      
            try
            {
                System.Management.ConnectionOptions  options = new System.Management.ConnectionOptions();
                System.Management.ManagementScope   scope;
                System.Management.ObjectQuery        query;
                
                options.Timeout = new TimeSpan(0, 0, 60); // 60 [s] timeout limit
                
                scope = new System.Management.ManagementScope("\\\\localhost\\root\\cimv2", options);
                // Win32_SoftwareFeature lists the features of Windows Installer products, one
                // instance per feature of each product.
                query = new System.Management.ObjectQuery("SELECT * FROM Win32_SoftwareFeature");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                System.Management.ManagementObjectCollection searchResults = searcher.Get();

                // A null and an empty collection print the same line and both end with return code
                // 0.
                if (searchResults == null)
                {
                    txtWriter.WriteLine("No objects found.");
                }
                else if (searchResults.Count == 0)
                {
                    txtWriter.WriteLine("No objects found.");
                }
                else
                {
                    txtWriter.WriteLine("Objects (count: " + searchResults.Count + "):");
                    // The count line is flushed before the per-object loop; object lines written
                    // inside the loop reach the file only at the flush after the loop, when the
                    // buffer fills, or at Close.
                    txtWriter.Flush();

                    foreach (System.Management.ManagementObject objProduct in searchResults)
                    {
                        txtWriter.WriteLine("Object path: '" + objProduct.Path.ToString() + "'");

                        System.Management.PropertyDataCollection objProps = objProduct.Properties;
                        txtWriter.WriteLine("Properties (count: " + objProps.Count + "):");
                        foreach (System.Management.PropertyData objProp in objProps)
                        {
                            string str;

                            if (objProp.Value == null)
                            {
                                str = "null";
                            }
                            else
                            {
                                str = objProp.Value.ToString();
                            }

                            // Same one-line-per-property format as the other dumps, with no value
                            // masked.
                            txtWriter.WriteLine("\tProperty: '" + objProp.Name + "'. Value: '" + str + "' (type: '" + objProp.Type.ToString() + "')");
                        }
                    }

                    txtWriter.Flush();
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: "  + ex.ToString();
                // Closing keeps the header, the count and whatever object lines were already
                // written.
                txtWriter.Close();
                return 3;
            }

            txtWriter.Close();

            strErrorMsg = "OS software feature info successfully written to '" + strOutputFileCleaned + "'.";
            return 0;
        }

        // Name: OSGetWinInstallerProductInfo
        // 
        // Purpose: 
        // 	Reads the Windows Installer product information for the
        //  local computer.
        // 
        // Inputs:
        //  strOutputFile   Output file to receive the information
        //
        // Outputs:
        //	strErrorMsg     Detailed error message
        //
        // Return value:
        //  Error codes
        // 
        public int OSGetWinInstallerProductInfo(
            string strOutputFile,
            ref string strErrorMsg)
        {
            string          strOutputFileCleaned;
            TextWriter      txtWriter = null;

            strOutputFileCleaned = Helper_FixInstallShieldString(strOutputFile);
            
            if (String.IsNullOrEmpty(strOutputFileCleaned))
            {
                strErrorMsg = "The output file is not specified.";
                // Return codes as in OSGetInfo: 0 dump written, 1 no file name, 2 file could not
                // be created, 3 WMI failure after the file was opened.
                return 1; // invalid arg
            }

            // Open output.
            try 
            { 
                txtWriter = new StreamWriter(strOutputFileCleaned);
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred while opening output file for writing: " + ex.ToString();
                return 2; // file cannot be opened for writing
            }

            txtWriter.WriteLine("Windows Installer product info.");
            txtWriter.WriteLine("------------------------------------------\r\n");
            // Flushing right after the header means the file on disk shows the header even while
            // the Win32_Product query is still running.
            txtWriter.Flush();
                      
            try
            {
                System.Management.ConnectionOptions  options = new System.Management.ConnectionOptions();
                System.Management.ManagementScope   scope;
                System.Management.ObjectQuery        query;
                
                options.Timeout = new TimeSpan(0, 0, 60); // 60 [s] timeout limit
                
                scope = new System.Management.ManagementScope("\\\\localhost\\root\\cimv2", options);
                
                // Note: Use SELECT *. 
                // Selecting specific properties (i.e. Name and Version) caused an empty collection
                // to be returned when LocalSystem was running on Windows XP and LOTS of patches
                // were present.
                // SELECT * seems to work fine even on Windows XP.

                query = new System.Management.ObjectQuery("SELECT * FROM Win32_Product");

                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                System.Management.ManagementObjectCollection searchResults = searcher.Get();

                // A null and an empty collection print the same line and both end with return code
                // 0 and the success message.
                if (searchResults == null)
                {
                    txtWriter.WriteLine("No objects found.");
                }
                else if (searchResults.Count == 0)
                {
                    txtWriter.WriteLine("No objects found.");
                }
                else
                {
                    txtWriter.WriteLine("Objects (count: " + searchResults.Count + "):");
                    // The count is flushed before the per-product loop, whose lines reach the file
                    // at the flush after the loop, when the buffer fills, or at Close.
                    txtWriter.Flush();

                    foreach (System.Management.ManagementObject objProduct in searchResults)
                    {
                        txtWriter.WriteLine("Object path: '" + objProduct.Path.ToString() + "'");

                        System.Management.PropertyDataCollection objProps = objProduct.Properties;
                        txtWriter.WriteLine("Properties (count: " + objProps.Count + "):");
                        foreach (System.Management.PropertyData objProp in objProps)
                        {
                            string str;

                            if (objProp.Value == null)
                            {
                                str = "null";
                            }
                            else
                            {
                                str = objProp.Value.ToString();
                            }

                            // One line per property with its CimType name, in the same format as
                            // the other dumps.
                            txtWriter.WriteLine("\tProperty: '" + objProp.Name + "'. Value: '" + str + "' (type: '" + objProp.Type.ToString() + "')");
                        }
                    }

                    txtWriter.Flush();
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: "  + ex.ToString();
                // Closing keeps the product lines already written before the exception.
                txtWriter.Close();
                return 3;
            }

            txtWriter.Close();

            strErrorMsg = "Windows Installer product info successfully written to '" + strOutputFileCleaned + "'.";
            return 0;
        }

        // Name: OSAccountGroupIsRestricted
        // 
        // Purpose: 
        // 	Checks whether an account group is restricted.
        // 
        // Inputs:
        // 	strGroup   Group name
        //
        // Outputs:
        //  strMembers Pipe-delimited list of members.
        //	strErrorMsg   Detailed error message
        //
        // Return value:
        //   -1 == Error
        //    0 == Not restricted
        //    1 == Restricted
        // 
        public int OSAccountGroupIsRestricted(
            string strGroup,
            ref string strMembers,
            ref string strErrorMsg)
        {
            string      strGroupCleaned;

            strGroupCleaned = Helper_FixInstallShieldString(strGroup);
            
            if (string.IsNullOrEmpty(strGroupCleaned))
            {
                strErrorMsg = "The group name is not specified.";
                // Return codes: -1 missing group name or exception, 0 not restricted, 1
                // restricted; strMembers is written only when 1 is returned with a non-empty
                // member list.
                return -1; // invalid arg
            }

            try
            {
                string strGroupMembers;

                System.Management.ConnectionOptions  options = new System.Management.ConnectionOptions();
                System.Management.ManagementScope   scope;
                System.Management.ObjectQuery        query;
                
                options.Timeout = new TimeSpan(0, 0, 60); // 60 [s] timeout limit
                
                // The root\RSOP\Computer namespace holds the Resultant Set of Policy computed for
                // this machine, and RSOP_RestrictedGroup lists groups whose membership group
                // policy enforces; access failures or a missing namespace arrive as exceptions and
                // return -1.
                scope = new System.Management.ManagementScope("\\\\localhost\\root\\RSOP\\Computer", options);
                query = new System.Management.ObjectQuery("SELECT * FROM RSOP_RestrictedGroup");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                System.Management.ManagementObjectCollection searchResults = searcher.Get();

                // No restricted groups at all means this group cannot be one, so the method
                // returns 0 without looping.
                if (searchResults.Count == 0)
                {
                    strErrorMsg = "The group '" + strGroupCleaned + "' is not restricted.";
                    return 0; // Not restricted.
                }
                
                foreach (System.Management.ManagementObject objProduct in searchResults)
                {
                    System.Management.PropertyData objProp;

                    objProp = objProduct.Properties["GroupName"];
                    // GroupName must equal the argument exactly and case-sensitively, so
                    // "Administrators" does not match "administrators". The first matching
                    // instance is read and the method returns from inside the loop.
                    if (objProp != null && objProp.Value != null && objProp.Value.ToString() == strGroupCleaned)
                    {
                        strErrorMsg = "The group '" + strGroupCleaned + "' is restricted.";
                        // strGroupMembers starts empty so that a group without a Members value
                        // gives an empty list.
                        strGroupMembers = "";
                        
                        // We found our group. Now get members.
                        objProp = objProduct.Properties["Members"];
                        if (objProp != null && objProp.Value != null)
                        {
                            // String arrays, detected by their "System.String[]" ToString text,
                            // are joined with a pipe after each entry: {"A","B"} gives "A|B|". A
                            // single non-array value is copied as is, without a pipe.
                            if (string.Compare(objProp.Value.ToString(), "System.String[]", true) == 0)
                            {
                                // Array.
                                string[] arr = (string[])objProp.Value;
                                for (int i = 0; i < arr.Length; i++)
                                {
                                    strGroupMembers = strGroupMembers + arr[i] + "|";
                                }
                            }
                            else
                            {
                                // Single value.
                                strGroupMembers = objProp.Value.ToString();
                            }
                        }

                        // An empty member list leaves strMembers as the caller passed it, while
                        // the method still returns 1.
                        if (strGroupMembers.Length > 0)
                        {
                            strMembers = strGroupMembers;
                        }

                        // Restricted.
                        return 1; 
                    }
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: "  + ex.ToString();
                // Exceptions share -1 with the missing-name case; the two are told apart only by
                // the text in strErrorMsg.
                return -1;
            }

            // Reached when restricted groups exist but none has this GroupName, so the group is
            // reported as not restricted.
            strErrorMsg = "The group '" + strGroupCleaned + "' is not restricted.";
            return 0;
        }

        #endregion //OS
    }
}
