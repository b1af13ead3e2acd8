/*
 * Collects and acts on information about running Windows processes for an installer, reporting
 * through an int status code plus a ref message string that is filled on success as well as on
 * failure. Most string inputs first go through Helper_FixInstallShieldString, and an input that
 * comes back empty is rejected before any system call. Process snapshots come from
 * System.Diagnostics.Process; reading a process's MainModule or Modules is gated per process by
 * Helper_CanAccessModulesInfo on 64-bit Windows. OSKillApp chains OSGetProcessIds, whose
 * pipe-separated ID list it splits, into OSKillProcess. Locking-file queries go through Restart
 * Manager sessions, port data is parsed from netstat output gathered in the shared
 * g_sbRunProcessStdOutAndStdErr buffer, and task lookup scans the Task Scheduler.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using Microsoft.Win32.TaskScheduler;

namespace Priveren.InstallUtils
{
    public partial class OSUtils
    {
        #region OSGetAllProcessesInfo

        /// <summary>
        /// Method for getting all available information about all running
        /// processes.
        /// </summary>
        /// <param name="strOutputFile">
        /// Output file. (Normally this value should be generated at run 
        /// time using the TEMP system variable.)
        /// </param>
        /// <param name="strErrorMsg">
        /// Verbose info on action performed.
        /// </param>
        /// <returns>
        /// Returns 0 on success (normal case). Non-zero on failure.
        /// </returns>
        public int OSGetAllProcessesInfo(string strOutputFile, ref string strErrorMsg)
        {
            // Counts processes whose block ended in an exception. The count only appears in the
            // final message; the method still returns 0 when it is non-zero.
            int iErrorCount = 0;
            // The cleaned path is the one that is opened and reported back. If cleaning leaves it
            // empty, the call ends with code 1 before any process is enumerated or any file is
            // touched.
            string strFixedOutputFile = Helper_FixInstallShieldString(strOutputFile);

            if (string.IsNullOrEmpty(strFixedOutputFile))
            {
                strErrorMsg = "Output file is not specified.";
                return 1;
            }

            Process[] arrayProcesses = null;
            try
            {
                // One snapshot of all processes is taken up front. Processes that exit while the
                // loop runs are still in the array, and reading their properties throws inside the
                // per-process try below.
                arrayProcesses = System.Diagnostics.Process.GetProcesses();
            }
            catch (Exception exc)
            {
                strErrorMsg = "Exception occurred while attempting to " +
                    "get process objects: " + exc.ToString();

                // Code 2 covers both a thrown enumeration error and a null array, so a caller can
                // tell these two cases apart only from the message text.
                return 2;
            }

            if (arrayProcesses == null)
            {
                strErrorMsg = "Could not get process objects.";
                return 2;
            }

            System.IO.TextWriter swOut;
            try
            {
                // Opening the writer creates the file or overwrites an existing one. A bad path or
                // denied access ends the call with code 3 before anything is written.
                swOut = new System.IO.StreamWriter(strFixedOutputFile);
            }
            catch (Exception exc)
            {
                strErrorMsg = "Exception occurred while attempting to " +
                    "open output file for writing: " + exc.ToString();

                return 3;
            }

            // The header records the caller's bitness because, on a 64-bit OS, whether another
            // process's modules can be read depends on how its bitness compares with the caller's.
            if (Environment.Is64BitProcess)
            {
                // Calling process is 64-bit

                swOut.WriteLine("Calling process 32-bit/64-bit: 64-bit");
            }
            else
            {
                // Calling process is 32-bit

                swOut.WriteLine("Calling process 32-bit/64-bit: 32-bit");
            }

            // The count includes the idle process with ID 0, which the loop skips, so the file
            // holds one block fewer than this number whenever that process is listed. For example,
            // 150 listed processes give at most 149 blocks.
            swOut.WriteLine("Process count: " + arrayProcesses.Length);

            // Go through all processes

            foreach (Process objOneProcess in arrayProcesses)
            {
                // The try wraps the whole block for one process. When any property read throws,
                // for example on a process that has exited or one whose data is denied, the lines
                // already written for it stay in the file. An exception line follows them,
                // iErrorCount rises, and the loop moves on to the next process.
                try
                {
                    if (0 == objOneProcess.Id)
                    {
                        // Skip IDLE process
                        continue;
                    }

                    swOut.WriteLine(
                        "----------------------------------------------------");
                    swOut.WriteLine("Process.ID: " + objOneProcess.Id);
                    swOut.WriteLine("Process.ProcessName: '" +
                        objOneProcess.ProcessName + "'");
                    // StartTime needs to open the target process, so it is one of the reads most
                    // likely to throw for processes owned by other users or by the system. A throw
                    // here skips all the remaining fields of that process.
                    swOut.WriteLine("Process.StartTime: '" +
                        objOneProcess.StartTime + "'");
                    swOut.WriteLine("Process.StartInfo.FileName: '" +
                        objOneProcess.StartInfo.FileName + "'");
                    swOut.WriteLine("Process.StartInfo.Arguments: '" +
                        objOneProcess.StartInfo.Arguments + "'");
                    swOut.WriteLine("Process.StartInfo.WorkingDirectory: '" +
                        objOneProcess.StartInfo.WorkingDirectory + "'");
                    // The thread count is wrapped in quotes in the same way as the string fields,
                    // so every value written in this block can be parsed as a quoted token.
                    swOut.WriteLine("Process.Threads.Count: '" +
                        objOneProcess.Threads.Count + "'");

                    // Starts false, so module data is written only when one of the branches below
                    // explicitly grants access.
                    bool bCanAccessModuleInfo = false;

                    // On a 32-bit OS every process is 32-bit, so the caller and target always
                    // match and no check is made.
                    if (!Environment.Is64BitOperatingSystem)
                    {
                        // Calling process is 32-bit process on 32-bit OS

                        bCanAccessModuleInfo = true;
                    }
                    else
                    {
                        // Calling process on 64-bit OS

                        bool bTestProcessIs64bit = false;

                        //------------------------------------------
                        // WORKAROUND #1:
                        // 
                        // When the current process is 32-bit on 64-bit OS,
                        // the "Process.MainModule..." code below throws 
                        // exception with the following message:
                        // 
                        //   "Unable to enumerate modules of 64-bit processes 
                        //   from a 32-bit process"
                        // 
                        // Unexpectedly, the .NET framework does not expose a
                        // way to check whether a different 64-bit process 
                        // can be accessed from a 32-bit process.
                        // 
                        // The following approach is used: check the 
                        // architecture of the process.
                        //
                        // CAUTION: 
                        // Do not exit immediately, but continue.
                        // (so that processes' info will be saved, 
                        // except the info accessible through 64-bit only API)
                        //------------------------------------------
                        int iIs64bitResult = Helper_Is64bitProcess(objOneProcess);
                        // Each result is tested by an independent if. A negative value means the
                        // bitness could not be found, 0 means 32-bit and 1 means 64-bit. Any other
                        // value writes no bitness line and leaves the flag false.
                        if (iIs64bitResult < 0)
                        {
                            // Assuming the opposite of the caller's bitness treats an unknown
                            // target as a mismatch, the conservative case, and records that no
                            // bitness could be found.
                            swOut.WriteLine("32-bit/64-bit: could not determine");
                            // Assume the process differs from the calling
                            // process.
                            bTestProcessIs64bit = !Environment.Is64BitProcess;
                        }
                        // Know if process is 32-bit
                        if (0 == iIs64bitResult)
                        {
                            swOut.WriteLine("32-bit/64-bit: 32-bit");
                            bTestProcessIs64bit = false;
                        }
                        // Know if process is 64-bit
                        if (1 == iIs64bitResult)
                        {
                            swOut.WriteLine("32-bit/64-bit: 64-bit");
                            bTestProcessIs64bit = true;
                        }

                        bCanAccessModuleInfo = (bTestProcessIs64bit == Environment.Is64BitProcess);

                        //------------------------------------------
                        // WORKAROUND #2:
                        // 
                        // When the current process is 32-bit on 64-bit OS,
                        // the "Process.MainModule..." code below throws 
                        // exception with the following message:
                        // 
                        //   "Unable to enumerate modules of 64-bit processes 
                        //   from a 32-bit process"
                        //------------------------------------------
                        bCanAccessModuleInfo = Helper_CanAccessModulesInfo(objOneProcess);
                    }

                    // When access is not granted the process still gets its ID, name, start time,
                    // start info and thread count. Only the main-module and module-list lines are
                    // replaced by this single marker line.
                    if (!bCanAccessModuleInfo)
                    {
                        // Accessing process information may throw an
                        // exception.

                        swOut.WriteLine("Did not access modules info.");
                    }
                    else
                    {

                        // Each MainModule read goes back to the target process and can throw. A
                        // throw from any of these reads jumps to the outer catch, so the later
                        // version fields and the module list are lost for that process only.
                        swOut.WriteLine("Process.MainModule.ModuleName: '" +
                            objOneProcess.MainModule.ModuleName + "'");

                        swOut.WriteLine("Process.MainModule.FileName: '" +
                            objOneProcess.MainModule.FileName + "'");

                        swOut.WriteLine("Process.MainModule.FileVersionInfo.InternalName: '" +
                            objOneProcess.MainModule.FileVersionInfo.InternalName + "'");
                        swOut.WriteLine("Process.MainModule.FileVersionInfo.CompanyName: '" +
                            objOneProcess.MainModule.FileVersionInfo.CompanyName + "'");
                        swOut.WriteLine("Process.MainModule.FileVersionInfo.FileName: '" +
                            objOneProcess.MainModule.FileVersionInfo.FileName + "'");
                        swOut.WriteLine("Process.MainModule.FileVersionInfo.FileVersion: '" +
                            objOneProcess.MainModule.FileVersionInfo.FileVersion + "'");
                        swOut.WriteLine("Process.MainModule.FileVersionInfo.ProductVersion: '" +
                            objOneProcess.MainModule.FileVersionInfo.ProductVersion + "'");
                        swOut.WriteLine("Process.MainModule.FileVersionInfo.ProductName: '" +
                            objOneProcess.MainModule.FileVersionInfo.ProductName + "'");

                        // Reading Modules can itself throw. That also goes to the outer catch,
                        // after the main-module lines have already been written.
                        swOut.WriteLine("Process.Modules.Count: " +
                            objOneProcess.Modules.Count);

                        // Each module name is read inside its own try, so one unreadable entry
                        // becomes a "<null>" line and the remaining modules are still listed.
                        foreach (ProcessModule objOneProcessModule in
                            objOneProcess.Modules)
                        {
                            try
                            {
                                swOut.WriteLine("\tModule.ModuleName: '" +
                                    objOneProcessModule.ModuleName + "'");
                            }
                            catch
                            {
                                swOut.WriteLine("\tModule.ModuleName: <null>");
                            }
                        }
                    }

                    // The blank line ends a successful block. A block that threw ends with the
                    // exception line instead, followed directly by the next separator.
                    swOut.WriteLine("");
                }
                catch (Exception exc3)
                {
                    // The full exception text, including its stack trace, goes into the output
                    // file rather than into strErrorMsg, so per-process failures are visible only
                    // in the file.
                    swOut.WriteLine("Exception occurred while accessing " +
                        "process info: " + exc3.ToString());

                    iErrorCount++;
                }
            }

            // The footer marks a complete run. Close flushes the buffered writer, and until it
            // runs the file may be missing its final lines.
            swOut.WriteLine("");
            swOut.WriteLine(
                "--- End -------------------------------------------------");
            swOut.Close();

            // The message is set only on the success path. For example, a run where 3 processes
            // threw returns 0 with "Error count: 3" at the end of the message.
            strErrorMsg = "Saved processes info in '" + strFixedOutputFile +
                "'. Error count: " + iErrorCount;

            return 0;
        }

        #endregion

        //------------------------------------------------------------------

        #region OSFindProcessesUsingDLL

        public int OSFindProcessesUsingDLL(string strDLL,
            ref string strProcessInfo, ref string strErrorMsg)
        {
            // Chooses between two matching rules: an exact comparison with the full path, or a
            // suffix match on the module path when only a file name is given.
            bool bDLLHasPath = false;
            // Counts matching modules rather than distinct processes, and also numbers each result
            // section.
            int iMatchCount = 0;

            string strFixedDLL = Helper_FixInstallShieldString(strDLL);

            Process[] arrayProcesses = null;

            // Both outputs are reset first because the loop appends to them. Text from an earlier
            // call would otherwise remain at the start.
            strErrorMsg = "";
            strProcessInfo = "";

            if (string.IsNullOrEmpty(strFixedDLL))
            {
                strErrorMsg =
                    "Cannot search for processes: DLL is not specified.";

                return 1;
            }

            // Only a backslash after the first character counts as a path. "C:\Dir\x.dll" has one
            // at index 2 and uses exact comparison. "x.dll" has none and "\x.dll" has one only at
            // index 0, so both use the suffix rule.
            if (strFixedDLL.IndexOf('\\') > 0)
            {
                // Full path is provided (simple check)

                bDLLHasPath = true;
            }

            try
            {
                arrayProcesses = System.Diagnostics.Process.GetProcesses();
            }
            catch (Exception exc)
            {
                strErrorMsg = "Exception occurred while attempting to " +
                    "get process objects: " + exc.ToString();

                return 2;
            }

            if (arrayProcesses == null)
            {
                strErrorMsg = "Could not get process objects.";
                return 2;
            }

            foreach (Process objOneProcess in arrayProcesses)
            {
                // Some processes may have invalid ids, or no access to modules.

                try
                {
                    // The process with ID 0 has no modules to search, so it is skipped before any
                    // access check.
                    if (0 == objOneProcess.Id)
                    {
                        // Skip 'Idle' process.
                        continue;
                    }

                    bool bCanAccessModuleInfo = false;

                    // The module-access gate is the same one used when dumping all process info,
                    // but here a denied process is skipped silently with no message.
                    if (!Environment.Is64BitOperatingSystem)
                    {
                        // Calling process is 32-bit process on 32-bit OS
                        bCanAccessModuleInfo = true;
                    }
                    else
                    {
                        // Calling process on 64-bit OS
                        //
                        // Unexpectedly, the .NET framework does not expose a
                        // way to check whether a different 64-bit process 
                        // can be accessed from a 32-bit process.

                        bCanAccessModuleInfo = Helper_CanAccessModulesInfo(objOneProcess);
                    }

                    if (bCanAccessModuleInfo)
                    {
                        ProcessModuleCollection colModules = null;
                        try
                        {
                            // Enumerating modules can throw even after the access check. Such a
                            // process is skipped without adding anything to strErrorMsg, unlike
                            // the outer catch, which records the exception.
                            colModules = objOneProcess.Modules;
                        }
                        catch
                        {
                            // May get exception for some processes.
                            continue;
                        }

                        // A null collection is handled the same way as an exception: the process
                        // is skipped.
                        if (colModules == null)
                        {
                            continue;
                        }

                        // Every module of an accessible process is examined, so a single process
                        // can add several result sections if several of its modules match.
                        foreach (ProcessModule objOneProcessModule in colModules)
                        {
                            string strModuleFile = "";

                            try
                            {
                                // An empty module path cannot be compared. It adds a line to
                                // strErrorMsg and moves to the next module of the same process.
                                strModuleFile = objOneProcessModule.FileName;
                                if (string.IsNullOrEmpty(strModuleFile))
                                {
                                    strErrorMsg = strErrorMsg +
                                        "Could not get module file." + "\r\n";
                                    continue;
                                }
                            }
                            catch (Exception exc)
                            {
                                // Some 32-bit processes may not have access to
                                // 64-bit processes.

                                strErrorMsg = strErrorMsg +
                                    "Could not get module file: " + exc.ToString() +
                                    "\r\n";

                                continue;
                            }

                            string strModuleFileFullName = "";
                            try
                            {
                                // FileInfo.FullName returns the path in absolute form, so a module
                                // path and a full path supplied by the caller are compared in the
                                // same form. Malformed paths throw here and the module is skipped
                                // with a message.
                                strModuleFileFullName = new System.IO.FileInfo(strModuleFile).FullName;
                                if (string.IsNullOrEmpty(strModuleFileFullName))
                                {
                                    strErrorMsg = strErrorMsg +
                                        "Could not convert '" + strModuleFile + "' " +
                                        "to long filename format.\r\n";
                                    continue;
                                }
                            }
                            catch (Exception exc)
                            {
                                strErrorMsg = strErrorMsg +
                                    "Could not convert to long filename format: " + exc.ToString() +
                                    "\r\n";

                                continue;
                            }

                            bool bIsMatch = false;
                            if (bDLLHasPath)
                            {
                                // The comparison ignores case, so "C:\DIR\X.DLL" matches a module
                                // loaded from "c:\dir\x.dll". Any other difference in the path,
                                // such as a different folder, does not match.
                                if (String.Compare(strModuleFileFullName, strFixedDLL, true) == 0)
                                {
                                    // Module belongs to this process
                                    iMatchCount = iMatchCount + 1;
                                    bIsMatch = true;
                                }
                            }
                            else
                            {
                                // This is an ordinal, case-insensitive suffix test on the whole
                                // path. "x.dll" matches "C:\Dir\x.dll" and also "C:\Dir\ax.dll",
                                // because both end in those characters.
                                if (strModuleFileFullName.EndsWith(strFixedDLL,
                                    StringComparison.OrdinalIgnoreCase))
                                {
                                    // Module belongs to this process
                                    iMatchCount = iMatchCount + 1;
                                    bIsMatch = true;
                                }
                            }

                            if (bIsMatch)
                            {
                                System.Text.StringBuilder sbOneProcessInfo =
                                    new System.Text.StringBuilder();

                                // The section number is the running match count. Matches are
                                // numbered 1, 2, 3 in discovery order across all processes, and
                                // the count is already incremented when the header is written.
                                sbOneProcessInfo.AppendFormat("[{0}]\r\n", iMatchCount);

                                // The section describes the process's main module, not the DLL
                                // that matched. Each field has its own try, so one unreadable
                                // field becomes "<null>" and the other fields are still written.
                                try
                                {
                                    sbOneProcessInfo.AppendFormat("ModuleName={0}\r\n",
                                        objOneProcess.MainModule.ModuleName);
                                }
                                catch
                                {
                                    sbOneProcessInfo.AppendFormat("ModuleName=<null>\r\n");
                                }

                                try
                                {
                                    sbOneProcessInfo.AppendFormat("FileName={0}\r\n",
                                        objOneProcess.MainModule.FileName);
                                }
                                catch
                                {
                                    sbOneProcessInfo.AppendFormat("FileName=<null>\r\n");
                                }
                                try
                                {
                                    sbOneProcessInfo.AppendFormat("FileVersionInfo.InternalName={0}\r\n",
                                        objOneProcess.MainModule.FileVersionInfo.InternalName);
                                }
                                catch
                                {
                                    sbOneProcessInfo.AppendFormat("FileVersionInfo.InternalName=<null>\r\n");
                                }
                                try
                                {
                                    sbOneProcessInfo.AppendFormat("FileVersionInfo.CompanyName={0}\r\n",
                                        objOneProcess.MainModule.FileVersionInfo.CompanyName);
                                }
                                catch
                                {
                                    sbOneProcessInfo.AppendFormat("FileVersionInfo.CompanyName=<null>\r\n");
                                }
                                try
                                {
                                    sbOneProcessInfo.AppendFormat("FileVersionInfo.FileName={0}\r\n",
                                        objOneProcess.MainModule.FileVersionInfo.FileName);
                                }
                                catch
                                {
                                    sbOneProcessInfo.AppendFormat("FileVersionInfo.FileName=<null>\r\n");
                                }
                                try
                                {
                                    sbOneProcessInfo.AppendFormat("FileVersionInfo.FileVersion={0}\r\n",
                                        objOneProcess.MainModule.FileVersionInfo.FileVersion);
                                }
                                catch
                                {
                                    sbOneProcessInfo.AppendFormat("FileVersionInfo.FileVersion=<null>\r\n");
                                }
                                try
                                {
                                    sbOneProcessInfo.AppendFormat("FileVersionInfo.ProductVersion={0}\r\n",
                                        objOneProcess.MainModule.FileVersionInfo.ProductVersion);
                                }
                                catch
                                {
                                    sbOneProcessInfo.AppendFormat("FileVersionInfo.ProductVersion=<null>\r\n");
                                }
                                try
                                {
                                    sbOneProcessInfo.AppendFormat("FileVersionInfo.ProductName={0}\r\n",
                                        objOneProcess.MainModule.FileVersionInfo.ProductName);
                                }
                                catch
                                {
                                    sbOneProcessInfo.AppendFormat("FileVersionInfo.ProductName=<null>\r\n");
                                }

                                // Sections are concatenated in the order they are found, with CRLF
                                // line endings, giving an INI-like text of numbered sections.
                                strProcessInfo = strProcessInfo + sbOneProcessInfo.ToString();
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    // An unexpected failure for one process is appended to the message, and the
                    // search continues with the next process.
                    strErrorMsg = strErrorMsg +
                        "Exception while processing process object: " + exc.ToString() +
                        "\r\n";
                }

            } // foreach  

            // The summary replaces whatever strErrorMsg held, and the count is of matching
            // modules. For example, two processes that both load the DLL give "Found 2 processes."
            if (1 == iMatchCount)
            {
                strErrorMsg = "Found 1 process.";
            }
            else
            {
                // may be 0 or > 1  
                strErrorMsg = "Found " + iMatchCount + " processes.";
            }

            // Once the process list is obtained the result is 0 even with no matches; callers read
            // the count from the message or check whether strProcessInfo is empty.
            return 0;
        }
        #endregion

        //------------------------------------------------------------------

        #region OSGetProcessIds

        public int OSGetProcessIds(string strName,
            ref string strIDs, ref string strErrorMsg)
        {
            int iMatchCount = 0;
            int iErrorCount = 0;
            // On the return-1 and return-2 paths strIDs is left as the caller passed it; it is
            // assigned only on the two no-match paths and at the end.
            string strFixedName = Helper_FixInstallShieldString(strName);

            string strAppendedIDs = "";

            Process[] arrayProcesses = null;

            if (string.IsNullOrEmpty(strFixedName))
            {
                strErrorMsg = "Process name is not specified.";
                return 1;
            }

            try
            {
                // Lookup is by process name, the executable name without its extension, and
                // returns every instance with that name.
                arrayProcesses = System.Diagnostics.Process.GetProcessesByName(strFixedName);
            }
            catch (Exception exc)
            {
                strErrorMsg = "Exception occurred while attempting to " +
                    "get process objects: " + exc.ToString();

                return 2;
            }

            // A null array and an empty array are both reported as "not found" with code 0 and an
            // empty ID list, the same state OSKillApp treats as nothing to kill.
            if (arrayProcesses == null)
            {
                strErrorMsg = "Did not find any processes named '" +
                    strFixedName + "'.";

                strIDs = "";
                return 0;
            }

            if (0 == arrayProcesses.Length)
            {
                strErrorMsg = "Did not find any processes named '" +
                    strFixedName + "'.";

                strIDs = "";
                return 0;
            }

            iMatchCount = 0;
            iErrorCount = 0;
            // Both counters are reset again just before the loop, so the summary below reflects
            // only this pass.
            foreach (Process objOneProcess in arrayProcesses)
            {
                // Some processes may have invalid ids, or no access to modules.

                iMatchCount = iMatchCount + 1;

                try
                {
                    // The first ID is written without a separator and later ones are prefixed with
                    // '|'. For example, IDs 100, 204 and 312 give "100|204|312".
                    if (string.IsNullOrEmpty(strAppendedIDs))
                    {
                        strAppendedIDs = "" + objOneProcess.Id.ToString();
                    }
                    else
                    {
                        strAppendedIDs = strAppendedIDs + "|" + objOneProcess.Id;
                    }
                }
                catch (Exception exc)
                {
                    strErrorMsg = exc.ToString();

                    iErrorCount = iErrorCount + 1;
                }
            } // foreach  

            if (0 == iMatchCount)
            {
                strErrorMsg = "Did not find any matching processes.";
            }
            else if (1 == iMatchCount)
            {
                // A single match gets singular wording; the ID text in the message is the same
                // string returned in strIDs.
                strErrorMsg = "Found 1 matching process. Process ID: '" +
                    strAppendedIDs + "'";
            }
            else
            {
                strErrorMsg = "Found " + iMatchCount + " matching processes. " +
                    "Process IDs: '" + strAppendedIDs + "'";
            }

            // The error count is appended after the summary, so the message keeps its "Found ..."
            // prefix even when some IDs could not be read.
            if (iErrorCount > 0)
            {
                strErrorMsg = strErrorMsg + " (error count: " +
                    iErrorCount + ")";
            }

            strIDs = strAppendedIDs;
            return 0;
        } 
        #endregion

        //------------------------------------------------------------------

        #region OSKillProcess

        public int OSKillProcess(long lProcessID, string strCompanyName,
            ref string strErrorMsg)
        {
            bool bCheckCompanyName = false;
            bool bReadCompanyNameSuccess = false;
            string strFixedCompanyName = 
                Helper_FixInstallShieldString(strCompanyName);

            // ID 0 and negative values are rejected with code 1 before any lookup.
            if (lProcessID <= 0)
            {
                strErrorMsg = "Cannot kill process: invalid process ID " +
                    "specified.";

                return 1;
            }

            Process objProcessToKill = null;
            try
            {
                // The long is cast to int without a range check. In the default unchecked context
                // a value above int.MaxValue wraps around; for example, 4294967297 becomes 1.
                objProcessToKill = Process.GetProcessById((int)lProcessID);
                if (objProcessToKill == null)
                {
                    strErrorMsg = "Process " + lProcessID + " is not running.";
                    return 0;
                }
            }
            catch
            {
                // Any failure to open the process, including an ID that is not running, is
                // reported as "not running" with code 0, so a caller treats it as nothing left to
                // do.
                strErrorMsg = "Process " + lProcessID + " is not running.";
                return 0;
            }

            bCheckCompanyName = false;
            bReadCompanyNameSuccess = false;
            // The company filter applies only when a name is supplied after cleaning. Otherwise
            // the process is killed with no version-info check.
            if (!string.IsNullOrEmpty(strFixedCompanyName))
            {
                // Input is provided

                bCheckCompanyName = true;

                try
                {
                    // If access is not granted, no check is made and no error is raised. The kill
                    // still happens and the message later says the name was not verified.
                    if (Helper_CanAccessModulesInfo(objProcessToKill))
                    {
                        string strProcessCompanyName = objProcessToKill.MainModule.FileVersionInfo.CompanyName;

                        // IndexOf does a case-sensitive, culture-sensitive substring search.
                        // Filter "Soft" matches "ExampleSoft Ltd" but not "examplesoft". A null
                        // CompanyName throws here; the empty catch absorbs it and the process is
                        // then killed unverified.
                        if (strProcessCompanyName.IndexOf(strFixedCompanyName) < 0)
                        {
                            strErrorMsg = "Process " + lProcessID +
                                " was not terminated. " +
                                "'" + strFixedCompanyName + "' was not found " +
                                "in process' file version info ('" +
                                strProcessCompanyName + "').";

                            // A mismatch leaves the process running but still returns 0; the
                            // message is the only sign that nothing was terminated.
                            return 0;
                        }

                        bReadCompanyNameSuccess = true;
                    }
                }
                catch
                {
                    // Cannot get process modules for some 32-bit processes on 64-bit OS.
                    // (Error: "Unable to enumerate the process modules.")
                    // When unable to read processes' modules, the process will be
                    // terminated.
                }
            }

            try
            {
                // Kill requests termination and returns without waiting for the process to exit.
                objProcessToKill.Kill();
            }
            catch (Exception exc)
            {
                strErrorMsg = "Exception occurred when attempting to terminate " +
                    "process " + lProcessID + ": " + exc.ToString();

                // Only a failed Kill returns a non-zero code, which is what makes OSKillApp count
                // a failure for this ID.
                return 1;
            }

            // The success message records which of three cases applied: no filter, filter checked,
            // or filter requested but its value could not be read.
            if (bCheckCompanyName)
            {
                if (bReadCompanyNameSuccess)
                {
                    strErrorMsg = "Successfully terminated process " + lProcessID +
                        ". (Company name was verified)";
                }
                else
                {
                    strErrorMsg = "Successfully terminated process " + lProcessID +
                        ". (Company name was not verified)";
                }
            }
            else
            {
                strErrorMsg = "Successfully terminated process " + lProcessID + ".";
            }

            return 0;
        }

        #endregion

        //------------------------------------------------------------------

        #region OSKillApp

        public int OSKillApp(string strApp, String strCompanyName,
            ref string strErrorMsg)
        {
            // The cleaned company name is passed on to every OSKillProcess call, so the same
            // filter applies to each instance.
            string strFixedApp = Helper_FixInstallShieldString(strApp);
            string strFixedCompanyName = Helper_FixInstallShieldString(strCompanyName);
            string strOutMsg = "";

            if (string.IsNullOrEmpty(strFixedApp))
            {
                strErrorMsg = "Cannot kill app: app name is not specified.";
                return 1;
            }

            string strProcessIDs = "";

            // The raw app name is passed to OSGetProcessIds, which applies
            // Helper_FixInstallShieldString to it itself. A non-zero result there becomes code 2
            // here.
            if (0 != OSGetProcessIds(strApp, ref strProcessIDs,
                ref strOutMsg))
            {
                strErrorMsg = "Failed to search for '" +
                    strApp + "' processes: " +
                    strOutMsg;

                return 2;
            }

            // An empty ID list, whether from no match or from unreadable IDs, ends with code 0 and
            // nothing killed.
            if (string.IsNullOrEmpty(strProcessIDs))
            {
                strErrorMsg = "Did not find '" + strApp + "' process.";
                return 0;
            }

            int iReturnValue = 0;

            strErrorMsg = "";
            // The list is split on the same '|' that OSGetProcessIds inserts. For example,
            // "100|204" yields "100" and "204", and empty pieces are skipped.
            string[] strProcessIDArray = strProcessIDs.Split(new char[] { '|' });
            strErrorMsg = "";
            foreach (string strOneProcessId in strProcessIDArray)
            {
                if (string.IsNullOrEmpty(strOneProcessId))
                {
                    continue;
                }

                // Each ID is killed on its own, and a failure does not stop the rest. strOutMsg is
                // reused, so each line carries the message from the call just made.
                if (0 != OSKillProcess(Convert.ToInt64(strOneProcessId),
                    strFixedCompanyName, ref strOutMsg))
                {
                    if (strErrorMsg.Length > 0)
                    {
                        strErrorMsg = strErrorMsg + "\r\n";
                    }

                    // Failure lines and success lines are joined with CRLF in the order the IDs
                    // were listed.
                    strErrorMsg = strErrorMsg + "Failed to kill '" + strApp +
                        "' process " + strOneProcessId + ": " + strOutMsg;

                    // Once any kill fails the result stays 3, even if later kills succeed.
                    iReturnValue = 3;
                    continue;
                }

                if (strErrorMsg.Length > 0)
                {
                    strErrorMsg = strErrorMsg + "\r\n";
                }

                // OSKillProcess returns 0 for "not running" and for a company-name mismatch as
                // well, so those outcomes appear under "Successfully killed" followed by its
                // explanatory message.
                strErrorMsg = strErrorMsg + "Successfully killed '" +
                    strApp + "' - " +  strOutMsg;
            }

            // 0 means every listed ID returned 0 from OSKillProcess, and 3 means at least one Kill
            // call failed.
            return iReturnValue;
        }
        #endregion

        //------------------------------------------------------------------

        #region OSGetProcessesLockingFile
        /// <summary>
        /// Requires Windows Vista / Windows Server 2008 or later.
        /// </summary>
        /// <param name="strUsedFile"></param>
        /// <param name="strOutputInfo"></param>
        /// <param name="strErrorMsg"></param>
        /// <returns>0 for success</returns>
        public int OSGetProcessesLockingFile(string strUsedFile,
            ref string strOutputInfo, ref string strErrorMsg)
        {
            // Holds the Restart Manager result codes that are compared against the Win32 error
            // constants below.
            int iReturnValue = 0;
            string strFixedUsedFile = Helper_FixInstallShieldString(strUsedFile);

            // Major version 6 and above are the Windows versions for which this method runs the
            // Restart Manager query. Older versions return 1 before the input is checked.
            if (Helper_GetOSVersion().Major < 6)
            {
                strErrorMsg = "Cannot get processes info: this feature " +
                    "is not supported on Windows Server 2003.";

                return 1;
            }

            if (string.IsNullOrEmpty(strFixedUsedFile))
            {
                strErrorMsg = "Cannot get processes info: file to look for " +
                    "is not specified.";

                return 1;
            }

            // This code uses the Microsoft Windows Vista Restart Manager 
            // interface (Native API) to identify the process that is using 
            // the file.
            //
            // Note that according to Microsoft's documentation, the 
            // Restart Manager doesn't work on Windows Server 2003.

            strOutputInfo = "";
            // The handle stays 0 if starting the session throws; the finally block below is
            // reached only once the session has started successfully.
            uint pSessionHandle = 0;

            try
            {
                // Native method
                iReturnValue = RmStartSession(out pSessionHandle, 0, Guid.NewGuid().ToString("N"));
                if (ERROR_SUCCESS != iReturnValue)
                {
                    strErrorMsg = "Cannot get processes info: could not start " +
                        "a Restart Manager session.";
                    return 2;
                }
            }
            catch (Exception exc)
            {
                strErrorMsg = "Exception occurred when attempting to start " +
                    "a Restart Manager session: " + exc.ToString();

                return 3;
            }

            try
            {
                string[] filenames = new string[1];
                // The expectation at the moment is that a full path
                // (instead of a filename) is passed by the caller.
                // Therefore, no explicit file check is performed here.
                filenames[0] = strFixedUsedFile; // File or directory
                // Exactly one file name is registered, with no process or service filters. A
                // failed registration ends the session and returns 4.
                iReturnValue = RmRegisterResources(pSessionHandle,
                    (uint)filenames.Length, filenames, 0, null, 0, null);

                if (ERROR_SUCCESS != iReturnValue)
                {
                    // Native method
                    RmEndSession(pSessionHandle);

                    strErrorMsg = "Failed to register the file with " +
                        "Restart Manager";
                    return 4;
                }

                uint pnProcInfoNeeded = 0;
                uint pnProcInfo = 0;
                // Passed by reference so the native call can report reboot reasons; the value is
                // not read afterwards.
                uint lpdwRebootReasons = RmRebootReasonNone;

                // Native method. The first call only queries the number
                // of affected processes.
                iReturnValue = RmGetList(pSessionHandle,
                    out pnProcInfoNeeded,
                    ref pnProcInfo, null, ref lpdwRebootReasons);

                // ERROR_MORE_DATA is the expected answer to a zero-size query when at least one
                // process uses the file. The array is then sized to the reported count and the
                // call is repeated.
                if (ERROR_MORE_DATA == iReturnValue)
                {
                    RM_PROCESS_INFO[] processInfo = new 
                        RM_PROCESS_INFO[pnProcInfoNeeded];

                    // Tells the second call how many entries the array can hold. If more processes
                    // appear between the two calls, the second call fails and the method returns
                    // 5.
                    pnProcInfo = (uint)processInfo.Length;

                    // Native method
                    iReturnValue = RmGetList(pSessionHandle,
                        out pnProcInfoNeeded,
                        ref pnProcInfo, processInfo,
                        ref lpdwRebootReasons);

                    if(ERROR_SUCCESS != iReturnValue)
                    {
                        // Native method
                        RmEndSession(pSessionHandle);

                        strErrorMsg = "Failed to get processes info from " +
                            "Restart Manager.";

                        return 5;
                    }

                    // Uses the count filled in by the second call, which is also the loop bound.
                    // For example, 2 returns sections "[1]" and "[2]".
                    strErrorMsg = "Number of processes locking the file: " + pnProcInfo;

                    for (int nProcIndex = 0; nProcIndex < pnProcInfo; ++nProcIndex)
                    {
                        // The section header is written before the process is opened, so a process
                        // that has already exited still gets a header followed by the error line.
                        strOutputInfo = strOutputInfo + "[" + (nProcIndex + 1) + "]\r\n";

                        try
                        {
                            // The ID comes from the Restart Manager entry. GetProcessById throws
                            // if that process is no longer running, and the catch turns this into
                            // the error line.
                            Process objOneProcess =
                                Process.GetProcessById(processInfo[nProcIndex].Process.dwProcessId);

                            strOutputInfo = strOutputInfo + "Process.ID=" +
                                objOneProcess.Id + "\r\n";

                            strOutputInfo = strOutputInfo + "Process.StartInfo.FileName=" +
                                objOneProcess.StartInfo.FileName + "\r\n";

                            bool bCanAccessModuleInfo = false;

                            if (!Environment.Is64BitOperatingSystem)
                            {
                                // Calling process is 32-bit process on 32-bit OS
                                bCanAccessModuleInfo = true;
                            }
                            else
                            {
                                // Calling process on 64-bit OS
                                bCanAccessModuleInfo = Helper_CanAccessModulesInfo(objOneProcess);
                            }

                            // Module fields are added only with access. Without it a section holds
                            // just the ID and the start-info file name.
                            if (bCanAccessModuleInfo)
                            {
                                strOutputInfo = strOutputInfo + "Process.MainModule.ModuleName=" +
                                    objOneProcess.MainModule.ModuleName + "\r\n";

                                strOutputInfo = strOutputInfo + "Process.MainModule.FileName=" +
                                    objOneProcess.MainModule.FileName + "\r\n";

                                strOutputInfo = strOutputInfo + "Process.MainModule.FileVersionInfo.InternalName=" +
                                    objOneProcess.MainModule.FileVersionInfo.InternalName + "\r\n";
                                strOutputInfo = strOutputInfo + "Process.MainModule.FileVersionInfo.CompanyName=" +
                                    objOneProcess.MainModule.FileVersionInfo.CompanyName + "\r\n";
                                strOutputInfo = strOutputInfo + "Process.MainModule.FileVersionInfo.FileName=" +
                                    objOneProcess.MainModule.FileVersionInfo.FileName + "\r\n";
                                strOutputInfo = strOutputInfo + "Process.MainModule.FileVersionInfo.FileVersion=" +
                                    objOneProcess.MainModule.FileVersionInfo.FileVersion + "\r\n";
                                strOutputInfo = strOutputInfo + "Process.MainModule.FileVersionInfo.ProductVersion=" +
                                    objOneProcess.MainModule.FileVersionInfo.ProductVersion + "\r\n";
                                strOutputInfo = strOutputInfo + "Process.MainModule.FileVersionInfo.ProductName=" +
                                    objOneProcess.MainModule.FileVersionInfo.ProductName + "\r\n";

                                strOutputInfo = strOutputInfo + "Process.Modules.Count=" +
                                    objOneProcess.Modules.Count + "\r\n";
                            }
                        }
                        catch
                        {
                            // Any failure inside one section adds this line and moves to the next
                            // entry, so the remaining entries are still reported.
                            strOutputInfo = strOutputInfo + "(error while getting process info)" + "\r\n";
                        }
                    }
                }
                else if (ERROR_SUCCESS == iReturnValue)
                {
                    // Usually this happens when the file does not exist,
                    // or there are no processes locking the file.

                    RmEndSession(pSessionHandle);

                    // A first call that succeeds with zero buffer size means no process uses the
                    // file. This returns ERROR_SUCCESS, which matches the 0 success code, with
                    // strOutputInfo left empty.
                    strErrorMsg = "Restart Manager did not return any data.";
                    return iReturnValue;
                }
                else
                {
                    // Any other first-call result is a failure. The known Restart Manager codes
                    // get fixed text and the rest fall through to the system message.
                    strErrorMsg = "Failed to get the size of return data " +
                        "from Restart Manager. ";

                    switch (iReturnValue)
                    {
                        case ERROR_INVALID_HANDLE:
                            strErrorMsg = strErrorMsg + "Invalid Restart Manager handle.";
                            break;
                        case ERROR_OUTOFMEMORY:
                            strErrorMsg = strErrorMsg + "A Restart Manager operation " +
                                "could not complete because not enough memory was available.";
                            break;
                        case ERROR_WRITE_FAULT:
                            strErrorMsg = strErrorMsg + "An operation was unable to " +
                                "read or write to the registry.";
                            break;
                        case ERROR_BAD_ARGUMENTS:
                            strErrorMsg = strErrorMsg + "One or more arguments are " +
                                "not correct.";
                            break;
                        case ERROR_CANCELLED:
                            strErrorMsg = strErrorMsg + "The operation was canceled " +
                                "by user.";
                            break;
                        case ERROR_SEM_TIMEOUT:
                            strErrorMsg = strErrorMsg + "A Restart Manager function could " +
                                "not obtain a Registry write mutex in the allotted time. " +
                                "A system restart is recommended because further use of the " +
                                "Restart Manager is likely to fail.";
                            break;
                        default:
                            try
                            {
                                // Win32Exception looks up the system message text for the numeric
                                // code; the empty catch leaves just the prefix text if that fails.
                                strErrorMsg = strErrorMsg + new System.ComponentModel.Win32Exception(iReturnValue).Message;
                            }
                            catch { }
                            break;
                    }

                    RmEndSession(pSessionHandle);

                    // This failure shares code 4 with a failed resource registration, so only the
                    // message tells the two apart.
                    return 4;
                }
            }
            catch (Exception exc)
            {
                // Any managed exception in the query becomes code 3; the finally block still ends
                // the session.
                strErrorMsg = "Exception occurred while getting processes info: " + exc.ToString();
                return 3;
            }
            finally
            {
                // Native method
                RmEndSession(pSessionHandle);
            }

            // Reached only after the second RmGetList succeeded and all entries were written.
            return 0;
        } 
        #endregion

        #region OSGetPortsInfo

        /// <summary>
        /// Runs netstat, waits up to the timeout for it to finish, then turns each TCP or UDP line
        /// into one "Protocol=|IPversion=|PortNumber=|State=|Process=" record. Returns 0 even when
        /// some lines fail to parse; those errors are appended to strErrorMsg.
        /// </summary>
        public int OSGetPortsInfo(ref string strPortsInfo, 
            ref string strErrorMsg)
        {
            // netstat is given 30 seconds to exit, and the wait below is in milliseconds, hence
            // the multiplication by 1000.
            int iTimeoutSeconds = 30;
            int iPortCount = 0;

            strPortsInfo = "";
            strErrorMsg = "";

            try
            {
                using (Process oProcessSearch = new Process())
                {
                    oProcessSearch.StartInfo.FileName = "netstat.exe";
                    // -a lists listening ports as well as connections, -n keeps addresses numeric,
                    // and -o adds the owning process ID as the last column, which the parser below
                    // relies on.
                    oProcessSearch.StartInfo.Arguments = "-a -n -o";
                    // Shell execution must be off for stdout and stderr redirection to be allowed.
                    oProcessSearch.StartInfo.UseShellExecute = false;
                    oProcessSearch.StartInfo.ErrorDialog = false;
                    oProcessSearch.StartInfo.CreateNoWindow = true;
                    oProcessSearch.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    oProcessSearch.StartInfo.RedirectStandardInput = false;

                    // To get output (stdout), we need to enable Redirect

                    oProcessSearch.StartInfo.RedirectStandardOutput = true;
                    // Both handlers are attached before Start so no early output lines are missed.
                    oProcessSearch.OutputDataReceived +=
                        new DataReceivedEventHandler(
                        Helper_ProcessEvent_OutputDataReceived);

                    oProcessSearch.StartInfo.RedirectStandardError = true;
                    oProcessSearch.ErrorDataReceived +=
                        new DataReceivedEventHandler(
                        Helper_ProcessEvent_ErrorDataReceived);

                    // The buffer is class-level state shared with the output handlers. Clearing it
                    // before each run keeps output from an earlier run from being parsed again.
                    if (null == g_sbRunProcessStdOutAndStdErr)
                    {
                        g_sbRunProcessStdOutAndStdErr =
                            new StringBuilder();
                    }
                    else
                    {
                        g_sbRunProcessStdOutAndStdErr.Clear();
                    }

                    // If netstat.exe cannot be started, Start throws and the outer catch returns
                    // 1.
                    oProcessSearch.Start();

                    if (oProcessSearch.StartInfo.RedirectStandardOutput)
                    {
                        // The asynchronous line reads can begin only after Start; from then on,
                        // each line arrives through the handlers.
                        oProcessSearch.BeginOutputReadLine();
                    }

                    if (oProcessSearch.StartInfo.RedirectStandardError)
                    {
                        oProcessSearch.BeginErrorReadLine();
                    }

                    // The timed wait returns when the timeout passes even if netstat is still
                    // running, which is why HasExited is checked next.
                    oProcessSearch.WaitForExit(iTimeoutSeconds * 1000);

                    if (!oProcessSearch.HasExited)
                    {
                        strErrorMsg = "Waiting for Netstat.exe to exit timed out.";
                        // On timeout the method returns 2 without parsing any partial output.
                        return 2;
                    }

                    // The process has exited; this waits for the output handlers to finish.
                    oProcessSearch.WaitForExit();

                    // A non-zero netstat exit code discards the output and returns 3 with the code
                    // in the message.
                    if (0 != oProcessSearch.ExitCode)
                    {
                        strErrorMsg = "Netstat.exe returned error code " +
                            oProcessSearch.ExitCode + ".";

                        return 3;
                    }


                    // Output (stdout and stderr) is captured through
                    // the callback functions.
                    //
                    // Safety check: fail when StringBuilder instance is
                    // not valid.

                    if (null == g_sbRunProcessStdOutAndStdErr)
                    {
                        strErrorMsg = "Failed to capture Netstat.exe output.";
                        return 4;
                    }

                    // stdout and stderr go to the same buffer, so any stderr text is parsed too;
                    // such lines are dropped by the protocol check.
                    string strProcessStdOut = g_sbRunProcessStdOutAndStdErr.ToString();

                    iPortCount = 0;
                    strPortsInfo = "";

                    // Lines are split on CRLF, so this depends on the handlers storing each line
                    // followed by "\r\n".
                    foreach (string strLine in
                        System.Text.RegularExpressions.Regex.Split(
                        strProcessStdOut, "\r\n"))
                    {
                        try
                        {
                            // Empty lines, including the one left after the final CRLF, are
                            // skipped.
                            if (strLine.Length > 0)
                            {
                                iPortCount = iPortCount + 1;

                                // After splitting the line, the strings array contains:
                                // (empty), 
                                // Protocol, 
                                // LocalAddress, 
                                // RemoteAddress, 
                                // State(TCP only), 
                                // PID
                                //
                                // The total size of the array is 6 (or 5 for UDP).
                                // Process the line only when there are at least 5 items.

                                string[] strings =
                                    System.Text.RegularExpressions.Regex.Split(strLine, "\\s+");

                                // Safety check: fields must exist.
                                if (strings.Length > 4)
                                {
                                    // Safety check: protocol must be set
                                    if (strings[1].Equals(NET_FW_IP_PROTOCOL_UDP_NAME) ||
                                        strings[1].Equals(NET_FW_IP_PROTOCOL_TCP_NAME))
                                    {
                                        // Determine whether IPv4 or IPv6 is used
                                        string strSanitizedAddress =
                                            System.Text.RegularExpressions.Regex.Replace(strings[2],
                                            "\\[(.*?)\\]", "X.X.X.X");

                                        // The protocol text is taken from the line itself, after
                                        // it matched one of the two protocol constants.
                                        string strProtocol = strings[1];

                                        // Default value = IP version 4
                                        string strIPversion = NET_FW_IP_VERSION_V4_NAME;

                                        if (strSanitizedAddress.Contains("X.X.X.X"))
                                        {
                                            strIPversion = NET_FW_IP_VERSION_V6_NAME;
                                        }
                                        // Element 1 of the colon split is the local port. Only the
                                        // local address is used, so several connections on one
                                        // port produce several records.
                                        string strLocalPort = strSanitizedAddress.Split(':')[1];

                                        string strState = "N/A";
                                        // Only TCP lines have a state column. For UDP the state
                                        // stays "N/A" and the PID moves one column to the left.
                                        if (strings[1] == NET_FW_IP_PROTOCOL_TCP_NAME)
                                        {
                                            // TCP
                                            strState = strings[4];
                                        }

                                        // PID
                                        int iPidIndex = 5;
                                        if (strings[1] ==
                                            NET_FW_IP_PROTOCOL_UDP_NAME)
                                        {
                                            // UDP is different from TCP at this offset.
                                            iPidIndex = 4;
                                        }

                                        string strProcess = "";
                                        Process oProcess = null;
                                        // PID 0 is reported as the text "0" instead of a process
                                        // name.
                                        if (strings[iPidIndex] == "0")
                                        {
                                            // System Idle Process
                                            strProcess = "0";
                                        }
                                        else
                                        {
                                            // Get Proc
                                            oProcess = Helper_GetProcessFromID(
                                                Convert.ToInt32(strings[iPidIndex]));

                                            // If no process is found for the PID, the Process
                                            // field is written empty. A PID that is not numeric
                                            // throws in Convert.ToInt32 and is handled by the
                                            // per-line catch.
                                            if (null != oProcess)
                                            {
                                                strProcess = oProcess.ProcessName;
                                            }
                                        }

                                        // One line per record, with '|' between fields and CRLF at
                                        // the end, for example
                                        // "Protocol=TCP|IPversion=...|PortNumber=135|State=LISTENING|Process=svchost".
                                        strPortsInfo = strPortsInfo + "Protocol=" +
                                            strProtocol + "|" +
                                            "IPversion=" + strIPversion + "|" +
                                            "PortNumber=" + strLocalPort + "|" +
                                            "State=" + strState + "|" +
                                            "Process=" + strProcess + "\r\n";
                                    }
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            // A line that fails to parse adds an entry here and parsing continues
                            // with the next line.
                            strErrorMsg = strErrorMsg +
                                "Parsing exception: " + exc.ToString() +
                                "\r\n";
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Setup and start failures return 1. Any parse errors already collected stay in
                // front of this text.
                strErrorMsg = strErrorMsg +
                    "Exception occurred while getting ports info: " + exc.ToString();

                return 1;
            }

            return 0;
        } 
        #endregion

        //------------------------------------------------------------------

        #region OSScheduledTaskExists

        public int OSScheduledTaskExists(string strTaskPath, string strTaskName,
            ref string strErrorMsg)
        {
            // Unlike the other methods, the return value here is a three-way answer: -1 for error,
            // 0 for not found and 1 for found.
            bool bTaskExists = false;
            string strFixedTaskPath = Helper_FixInstallShieldString(strTaskPath);
            string strFixedTaskName = Helper_FixInstallShieldString(strTaskName);

            if (string.IsNullOrEmpty(strFixedTaskName))
            {
                strErrorMsg = "The task name is not specified.";
                return -1;
            }

            if (string.IsNullOrEmpty(strFixedTaskPath))
            {
                // An empty path means the root task folder.
                strFixedTaskPath = "\\";
            }
            else
            {
                // Input is PATH

                if (!strFixedTaskPath.StartsWith("\\"))
                {
                    // The path is normalized to start and end with a backslash. For example,
                    // "MyFolder" becomes "\MyFolder\", and task "Poller0" is then looked up as
                    // "\MyFolder\Poller0".
                    strFixedTaskPath = "\\" + strFixedTaskPath;
                }
                if (!strFixedTaskPath.EndsWith("\\"))
                {
                    // Path and task name are joined with a backslash.
                    strFixedTaskPath = strFixedTaskPath + "\\";
                }
            }
            

            try
            {
                // The default TaskService constructor connects to the local Task Scheduler.
                // Connection or enumeration failures are caught below and give -1.
                using (TaskService ts = new TaskService())
                {
                    // AllTasks walks tasks in every folder, and the scan stops at the first match.
                    foreach (Task t in ts.AllTasks)
                    {
                        // t.Path - returns task path AND name.
                        //          An example is '\Poller0' for the task named 'Poller0'

                        // Case insensitive
                        if (String.Compare(t.Path, strFixedTaskPath + strFixedTaskName,
                            true) == 0)
                        {
                            // One case-insensitive match is enough; further tasks are not
                            // examined.
                            bTaskExists = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors use -1, so 0 always means the scan finished without a match.
                strErrorMsg = "Exception occurred: " + exc.ToString();
                return -1;
            }

            if (bTaskExists)
            {
                // The message echoes the normalized full task path that was searched for, in both
                // outcomes.
                strErrorMsg = "Scheduled task '" + strFixedTaskPath + strFixedTaskName + "' was found.";
                return 1;
            }
            else
            {
                strErrorMsg = "Scheduled task '" + strFixedTaskPath + strFixedTaskName + "' was not found.";
                return 0;
            }            
        }
        #endregion
    }
}
