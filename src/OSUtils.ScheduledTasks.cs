/*
 * Wraps the Microsoft.Win32.TaskScheduler library so an installer can look up one scheduled task
 * and register new ones, reporting through an integer status code plus a message string passed by
 * reference. Every method first passes its string inputs through Helper_FixInstallShieldString,
 * validates the result, then normalizes the folder to begin and end with a backslash, so folder
 * plus task name forms the full task path. Lookup scans the tasks and dumps the matching one's
 * state, settings and XML. Creation either registers caller-supplied XML, builds a time-triggered
 * definition from frequency and start strings, or builds a startup-triggered definition. The codes
 * are shared: 0 success, 1 bad or unsupported input, 2 exception, 3 not found or unknown
 * frequency, 4 null registration result.
 */
namespace Priveren.InstallUtils
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.ServiceProcess;
    using System.Text;
    using System.Xml;
    using System.Threading;
    using Microsoft.Win32;
    using Ionic.Zip;

    public partial class OSUtils
    {
        /// <summary>
        /// Looks up one task by its full path. On a match it fills strInfo with a report of
        /// Key=Value lines separated by CRLF, strXmlInfo with the task's raw XML, and strErrorMsg
        /// with a status text. Returns 0 when found, 1 for a missing name, 2 when the scheduler
        /// throws and 3 when no task matches.
        /// </summary>
        public int OSScheduledTaskGetInfo(String strTaskPath, String strTaskName, ref String strInfo, ref String strXmlInfo, ref String strErrorMsg)
        {
            bool foundTask = false;

            // Both inputs pass through the helper before any check, so the emptiness tests below
            // apply to the helper's result rather than to the raw arguments.
            String strTaskPathCopy = Helper_FixInstallShieldString(strTaskPath);
            String strTaskNameCopy = Helper_FixInstallShieldString(strTaskName);
            Microsoft.Win32.TaskScheduler.TaskDefinition taskDefinition = null;
            DateTime[] nextRunTimes = null;
            StringBuilder sbScheduledTaskInfo = null;


            // Validation happens before strInfo and strXmlInfo are cleared, so on this early
            // return the caller's previous values in those ref parameters are left as they were.
            if (string.IsNullOrEmpty(strTaskNameCopy))
            {
                strErrorMsg = "The task name is not specified.";
                return 1;
            }

            // Normalizes the folder so that concatenating it with the name gives a full task path.
            // Empty becomes the root "\", and "Tools" or "Tools\" becomes "\Tools\", so the name
            // "Backup" is searched as "\Tools\Backup".
            if (string.IsNullOrEmpty(strTaskPathCopy))
            {
                strTaskPathCopy = "\\"; 
            }
            else
            {
                if (!strTaskPathCopy.StartsWith("\\"))
                    strTaskPathCopy = "\\" + strTaskPathCopy;
                if (!strTaskPathCopy.EndsWith("\\"))
                    strTaskPathCopy = strTaskPathCopy + "\\"; 
            }

            // Initialize other output parameters to empty values
            strInfo = "";
            strXmlInfo = "";

            try
            {
                // The using block disposes the TaskService connection on every exit, including the
                // break after a match and any exception thrown inside.
                using (Microsoft.Win32.TaskScheduler.TaskService ts = new Microsoft.Win32.TaskScheduler.TaskService())
                {
                    // The loop checks the tasks from AllTasks one by one. The comparison ignores
                    // case, so "\TOOLS\backup" matches "\Tools\Backup", and the break below makes
                    // the first match win.
                    foreach (Microsoft.Win32.TaskScheduler.Task t in ts.AllTasks)
                    {
                        if (string.Compare(t.Path, (strTaskPathCopy + strTaskNameCopy), true) == 0)
                        {
                            foundTask = true;
                            // The builder is created only once a match is found. The catch block
                            // treats a non-null builder as the sign that a partial report exists.
                            sbScheduledTaskInfo = new StringBuilder();

                            sbScheduledTaskInfo.AppendFormat("Name={0}\r\n", t.Name);
                            if (t.Path == null)
                                sbScheduledTaskInfo.Append("Path=null\r\n"); 
                            else
                                sbScheduledTaskInfo.AppendFormat("Path={0}\r\n", t.Path);
                            sbScheduledTaskInfo.AppendFormat("ReadOnly={0}\r\n", t.ReadOnly);
                            sbScheduledTaskInfo.AppendFormat("Enabled={0}\r\n", t.Enabled);
                            sbScheduledTaskInfo.AppendFormat("IsActive={0}\r\n", t.IsActive);
                            sbScheduledTaskInfo.AppendFormat("CurrentState={0}\r\n", t.State);
                            // Collects the run times that fall in the window from now to seven
                            // days ahead.
                            nextRunTimes = t.GetRunTimes(DateTime.Now, (DateTime.Now).AddDays(7), 0);
                            if (nextRunTimes == null)
                            {
                                sbScheduledTaskInfo.Append("RunTimes=null\r\n");
                            }
                            else 
                            {
                                // Long lists are shortened by querying again over only the next
                                // day. A task repeating hourly gives about 168 times over seven
                                // days, which exceeds 7, so the list is replaced by roughly 24
                                // times for the next 24 hours. A task that runs once a day stays
                                // within the limit and keeps its week.
                                if (nextRunTimes.Length > 7)
                                {
                                    nextRunTimes = t.GetRunTimes(DateTime.Now, (DateTime.Now).AddDays(1), 0);
                                }
                                if (nextRunTimes == null)
                                {
                                    sbScheduledTaskInfo.Append("RunTimes=null\r\n");
                                }
                                else 
                                {
                                    // Each time is followed by ", ", so the line ends with a
                                    // trailing comma and space before the CRLF. An empty array
                                    // yields "RunTimes=" with nothing after it.
                                    sbScheduledTaskInfo.Append("RunTimes=");
                                    foreach (DateTime time in nextRunTimes)
                                    {
                                            sbScheduledTaskInfo.AppendFormat("{0}, ", time);
                                    }
                                    sbScheduledTaskInfo.Append("\r\n");
                                }
                            }
                            sbScheduledTaskInfo.AppendFormat("LastRunTime={0}\r\n", t.LastRunTime);
                            sbScheduledTaskInfo.AppendFormat("LastRunResult={0}\r\n", t.LastTaskResult);
                            sbScheduledTaskInfo.AppendFormat("NextRunTime={0}\r\n", t.NextRunTime);
                            sbScheduledTaskInfo.AppendFormat("NumberOfMissedRuns={0}\r\n", t.NumberOfMissedRuns);
                            
                            // When the definition is missing, a single Definition.Principal=null
                            // line stands in for both the principal and the settings sections.
                            taskDefinition = t.Definition;
                            if (taskDefinition == null)
                            {
                                sbScheduledTaskInfo.Append("Definition.Principal=null\r\n");
                            }
                            else 
                            {
                                sbScheduledTaskInfo.AppendFormat("Definition.Principal.DisplayName={0}\r\n", taskDefinition.Principal.DisplayName);
                                sbScheduledTaskInfo.AppendFormat("Definition.Principal.GroupId={0}\r\n", taskDefinition.Principal.GroupId);
                                sbScheduledTaskInfo.AppendFormat("Definition.Principal.Id={0}\r\n", taskDefinition.Principal.Id);
                                sbScheduledTaskInfo.AppendFormat("Definition.Principal.LogonType={0}\r\n", taskDefinition.Principal.LogonType);
                                sbScheduledTaskInfo.AppendFormat("Definition.Principal.ProcessTokenSidType={0}\r\n", taskDefinition.Principal.ProcessTokenSidType);
                                sbScheduledTaskInfo.AppendFormat("Definition.Principal.UserId={0}\r\n", taskDefinition.Principal.UserId);
                                if (taskDefinition.Settings == null)
                                {
                                    sbScheduledTaskInfo.Append("Definition.Settings=null\r\n");
                                }
                                else
                                {
                                    // Settings lines share the "Definition.Settings." prefix and
                                    // keep a fixed order, so a caller can split the report on CRLF
                                    // and each line at its first '='.
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.AllowDemandStart={0}\r\n", taskDefinition.Settings.AllowDemandStart);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.AllowHardTerminate={0}\r\n", taskDefinition.Settings.AllowHardTerminate);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.DeleteExpiredTaskAfter={0}\r\n", taskDefinition.Settings.DeleteExpiredTaskAfter);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.DisallowStartIfOnBatteries={0}\r\n", taskDefinition.Settings.DisallowStartIfOnBatteries);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.DisallowStartOnRemoteAppSession={0}\r\n", taskDefinition.Settings.DisallowStartOnRemoteAppSession);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.Enabled={0}\r\n", taskDefinition.Settings.Enabled);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.ExecutionTimeLimit={0}\r\n", taskDefinition.Settings.ExecutionTimeLimit);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.Hidden={0}\r\n", taskDefinition.Settings.Hidden);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.RestartCount={0}\r\n", taskDefinition.Settings.RestartCount);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.RestartInterval={0}\r\n", taskDefinition.Settings.RestartInterval);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.RunOnlyIfIdle={0}\r\n", taskDefinition.Settings.RunOnlyIfIdle);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.RunOnlyIfLoggedOn={0}\r\n", taskDefinition.Settings.RunOnlyIfLoggedOn);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.RunOnlyIfNetworkAvailable={0}\r\n", taskDefinition.Settings.RunOnlyIfNetworkAvailable);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.StartWhenAvailable={0}\r\n", taskDefinition.Settings.StartWhenAvailable);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.StopIfGoingOnBatteries={0}\r\n", taskDefinition.Settings.StopIfGoingOnBatteries);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.UseUnifiedSchedulingEngine={0}\r\n", taskDefinition.Settings.UseUnifiedSchedulingEngine);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.Volatile={0}\r\n", taskDefinition.Settings.Volatile);
                                    sbScheduledTaskInfo.AppendFormat("Definition.Settings.WakeToRun={0}\r\n", taskDefinition.Settings.WakeToRun);
                                }
                            }

                            // The report and the XML reach the ref parameters only on a match. The
                            // break then stops the scan.
                            strInfo = sbScheduledTaskInfo.ToString();
                            strXmlInfo = t.Xml;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // e.ToString() includes the exception type, the message and the stack trace, so
                // this text can be long and span several lines.
                strErrorMsg = "Exception occurred: " + e.ToString();

                // If the exception occurred while the report was being built, the partial report
                // is returned in strInfo and also appended to the error text, showing how far the
                // dump got.
                if (sbScheduledTaskInfo != null)
                {
                    strInfo = sbScheduledTaskInfo.ToString();
                    strErrorMsg = strErrorMsg + "\r\nTask info gathered before exception occurred:\r\n" + strInfo;
                }

                return 2;
            }

            // Reaching here without an exception but with foundTask false means the scan found no
            // path match. The message echoes the normalized path rather than the raw input, so it
            // shows exactly what was searched.
            if (foundTask == false)
            {
                strErrorMsg = "Scheduled task '" + strTaskPathCopy + strTaskNameCopy + "' was not found.";
                return 3;
            }

            strErrorMsg = "Scheduled task '" + strTaskPathCopy + strTaskNameCopy + "' was found.";
            return 0;
        }

        /// <summary>
        /// Registers a task whose whole definition comes from an XML string, using CreateOrUpdate,
        /// so a task already at the same path is replaced. Returns 0 on success, 1 for invalid
        /// input, 2 on exception and 4 if registration returns null.
        /// </summary>
        public int OSScheduledTaskCreateFromXML(String strTaskPath, String strTaskName, String strTaskDefinitionXML, String strWindowsUser, String strPassword, long lRunOnlyWhenLoggedOn, ref String strErrorMsg)
        {
            bool bRunOnlyWhenLoggedOn = false;

            String strTaskPathCopy = Helper_FixInstallShieldString(strTaskPath);
            String strTaskNameCopy = Helper_FixInstallShieldString(strTaskName);
            String strTaskDefinitionXMLCopy = Helper_FixInstallShieldString(strTaskDefinitionXML);
            String strWindowsUserCopy = Helper_FixInstallShieldString(strWindowsUser);
            String strPasswordCopy = Helper_FixInstallShieldString(strPassword);


            // Checks run in the order XML, name, credentials, so input missing several values
            // reports only the first failure.
            if (string.IsNullOrEmpty(strTaskDefinitionXMLCopy))
            {
                strErrorMsg = "The task definition is not specified.";
                return 1;
            }

            if (string.IsNullOrEmpty(strTaskNameCopy))
            {
                strErrorMsg = "The task name is not specified.";
                return 1;
            }

            // A password is required only for a named account other than System. The System test
            // ignores case, so "system" also skips it, and an empty user needs no password.
            if (!string.IsNullOrEmpty(strWindowsUserCopy) && string.Compare(strWindowsUserCopy, "System", true) != 0)
            {
                if (string.IsNullOrEmpty(strPasswordCopy))
                {
                    strErrorMsg = "Password must be specified for user '" + strWindowsUserCopy + "'.";
                    return 1;
                }
            }

            // Only exactly 1 turns on logged-on-only mode; 0, 2 or -1 all leave it off. The flag
            // matters only in the named-user branch below.
            if (lRunOnlyWhenLoggedOn == 1)
            {
                bRunOnlyWhenLoggedOn = true;
            }
            else
            {
                bRunOnlyWhenLoggedOn = false;
            }

            if (string.IsNullOrEmpty(strTaskPathCopy))
            {
                strTaskPathCopy = "\\";
            }
            else
            {
                if (!strTaskPathCopy.StartsWith("\\"))
                    strTaskPathCopy = "\\" + strTaskPathCopy;
                if (!strTaskPathCopy.EndsWith("\\"))
                    strTaskPathCopy = strTaskPathCopy + "\\";
            }

            try
            {
                using (Microsoft.Win32.TaskScheduler.TaskService ts = new Microsoft.Win32.TaskScheduler.TaskService())
                {
                    Microsoft.Win32.TaskScheduler.Task tNew = null;

                    // The user value picks the principal. Empty registers with S4U logon and no
                    // user or password. System registers the SYSTEM account as ServiceAccount with
                    // no password. Any other name uses that account with its password.
                    if (string.IsNullOrEmpty(strWindowsUserCopy))
                    {
                        tNew = ts.RootFolder.RegisterTask((strTaskPathCopy + strTaskNameCopy), strTaskDefinitionXMLCopy, Microsoft.Win32.TaskScheduler.TaskCreation.CreateOrUpdate,
                                                            null, null, Microsoft.Win32.TaskScheduler.TaskLogonType.S4U, null);
                    }
                    else if (string.Compare(strWindowsUserCopy, "System", true) == 0)
                    {
                        // System task
                        tNew = ts.RootFolder.RegisterTask((strTaskPathCopy + strTaskNameCopy), strTaskDefinitionXMLCopy, Microsoft.Win32.TaskScheduler.TaskCreation.CreateOrUpdate,
                                                            "SYSTEM", null, Microsoft.Win32.TaskScheduler.TaskLogonType.ServiceAccount, null);
                    }
                    else
                    {
                        // For a named account, Password logon is the default, and InteractiveToken
                        // replaces it only when the caller passed 1.
                        Microsoft.Win32.TaskScheduler.TaskLogonType taskLogonType = Microsoft.Win32.TaskScheduler.TaskLogonType.Password;

                        if (bRunOnlyWhenLoggedOn)
                        {
                            taskLogonType = Microsoft.Win32.TaskScheduler.TaskLogonType.InteractiveToken;
                        }

                        tNew = ts.RootFolder.RegisterTask((strTaskPathCopy + strTaskNameCopy), strTaskDefinitionXMLCopy, Microsoft.Win32.TaskScheduler.TaskCreation.CreateOrUpdate,
                                                            strWindowsUserCopy, strPasswordCopy, taskLogonType, null);
                    }

                    // Exceptions from registration go to the catch block as code 2. A null task
                    // object is reported separately as code 4.
                    if (tNew == null)
                    {
                        strErrorMsg = "Failed to create the scheduled task: unknown error.";
                        return 4;
                    }
                }
            }
            catch (Exception e)
            {
                // The returned text carries the full exception, including its stack trace. Nothing
                // is registered unless RegisterTask itself completed.
                strErrorMsg = "Exception occurred: " + e.ToString();
                return 2;
            }

            strErrorMsg = "Successfully created the scheduled task.";

            return 0;
        }

        /// <summary>
        /// Builds a definition from parameters, with one executable action and one time-based
        /// trigger chosen by the frequency period (MINUTE, HOURLY or DAILY, case-insensitive), then
        /// registers it. Returns 0 on success, 1 for invalid or unsupported input, 2 on exception,
        /// 3 for an unrecognized period and 4 for a null registration result.
        /// </summary>
        public int OSScheduledTaskCreate(String strTaskPath, String strTaskName, String strTaskDescription, String strApp, String strArgs, String strStartInDir, String strWindowsUser, String strPassword, long lRunOnlyWhenLoggedOn, String strFrequencyPeriod, String strFrequencyValue, String strStartDate, String strStartTime, String strExecutionTimeout, ref String strErrorMsg)
        {
            bool bRunOnlyWhenLoggedOn = false;
            // A timeout left at 0 means no execution limit is set on the trigger or on the
            // settings below.
            int nFrequencyValue = 1;
            int timeout = 0;

            String strTaskPathCopy = Helper_FixInstallShieldString(strTaskPath);
            String strTaskNameCopy = Helper_FixInstallShieldString(strTaskName);
            String strTaskDescriptionCopy = Helper_FixInstallShieldString(strTaskDescription);
            String strAppCopy = Helper_FixInstallShieldString(strApp);
            String strArgsCopy = Helper_FixInstallShieldString(strArgs);
            String strStartInDirCopy = Helper_FixInstallShieldString(strStartInDir);
            String strWindowsUserCopy = Helper_FixInstallShieldString(strWindowsUser);
            String strPasswordCopy = Helper_FixInstallShieldString(strPassword);
            String strFrequencyPeriodCopy = Helper_FixInstallShieldString(strFrequencyPeriod);
            String strFrequencyValueCopy = Helper_FixInstallShieldString(strFrequencyValue);
            String strStartDateCopy = Helper_FixInstallShieldString(strStartDate);
            String strStartTimeCopy = Helper_FixInstallShieldString(strStartTime);
            String strExecutionTimeoutCopy = Helper_FixInstallShieldString(strExecutionTimeout);


            if (string.IsNullOrEmpty(strTaskNameCopy))
            {
                strErrorMsg = "The task name is not specified.";
                return 1;
            }

            if (string.IsNullOrEmpty(strAppCopy))
            {
                strErrorMsg = "Application name is not specified.";
                return 1;
            }

            if (!string.IsNullOrEmpty(strWindowsUserCopy) && string.Compare(strWindowsUserCopy, "System", true) != 0)
            {
                if (string.IsNullOrEmpty(strPasswordCopy))
                {
                    strErrorMsg = "Password must be specified for user '" + strWindowsUserCopy + "'.";
                    return 1;
                }
            }

            if (string.IsNullOrEmpty(strFrequencyPeriodCopy))
            {
                strErrorMsg = "Frequency period is not specified.";
                return 1;
            }

            // The frequency must parse as Int32, and values below 1 are raised to 1, so "0" or
            // "-5" becomes 1. Text such as "abc" or "5.5" makes Convert throw, which returns 1 and
            // echoes the text. Upper limits depend on the period and are applied later.
            if (string.IsNullOrEmpty(strFrequencyValueCopy))
            {
                strErrorMsg = "Frequency is not specified.";
                return 1;
            }
            else 
            {
                try
                {
                    nFrequencyValue = Convert.ToInt32(strFrequencyValueCopy);
                    if (nFrequencyValue < 1)
                        nFrequencyValue = 1;
                }
                catch 
                {
                    strErrorMsg = "Could not convert frequency ('" + strFrequencyValueCopy + "') to a number.";
                    return 1;
                }
            }

            // The timeout is optional. When given, it is clamped to the range 1 to 86400
            // (24*60*60), so "0" becomes 1 and "100000" becomes 86400. It is later used as a count
            // of minutes, so "90" gives a 90-minute limit.
            if (!string.IsNullOrEmpty(strExecutionTimeoutCopy))
            {
                try
                {
                    timeout = Convert.ToInt32(strExecutionTimeoutCopy);
                    if (timeout < 1)
                        timeout = 1;
                    if (timeout > 24 * 60 * 60)
                        timeout = 24 * 60 * 60;
                }
                catch
                {
                    strErrorMsg = "Could not convert execution timeout ('" + strExecutionTimeoutCopy + "') to a number.";
                    return 1;
                }
            }

            // Same folder normalization as in the lookup method: empty gives "\", and "Tools"
            // gives "\Tools\".
            if (string.IsNullOrEmpty(strTaskPathCopy))
            {
                strTaskPathCopy = "\\"; 
            }
            else 
            {
                if (!strTaskPathCopy.StartsWith("\\"))
                    strTaskPathCopy = "\\" + strTaskPathCopy;
                if (!strTaskPathCopy.EndsWith("\\"))
                    strTaskPathCopy = strTaskPathCopy + "\\";
            }

            if (lRunOnlyWhenLoggedOn == 1)
            {
                bRunOnlyWhenLoggedOn = true;
            }
            else
            {
                bRunOnlyWhenLoggedOn = false;
            }

            // The start boundary comes from four cases. With neither value it is now. With a date
            // only, it is that date at the current hour and minute. With a time only, it is today
            // at that time. With both, it is that exact date and time. Seconds are 0 in every case
            // except the first, which keeps the current instant.
            DateTime startDate = DateTime.Now;
            int nYear = 0;
            int nMonth = 0;
            int nDay = 0;
            int nHour = 0;
            int nMinute = 0;

            if (string.IsNullOrEmpty(strStartDateCopy) && string.IsNullOrEmpty(strStartTimeCopy))
            {
                startDate = DateTime.Now;
            }
            else if (!string.IsNullOrEmpty(strStartDateCopy) && string.IsNullOrEmpty(strStartTimeCopy))
            {
                try
                {
                    // The date is split on '/' or '-' and read in the order month, day, year: part
                    // 0 is the month, part 1 the day and part 2 the year. A string with two or
                    // four parts is rejected before any number is parsed.
                    string[] strDateParts = strStartDateCopy.Split(new char[] { '/', '-' });
                    if (strDateParts.Length != 3)
                    {
                        strErrorMsg = "Incorrect format of start date '" + strStartDateCopy + "'.";
                        return 1;
                    }
                    nMonth = Convert.ToInt32(strDateParts[0]);
                    nDay = Convert.ToInt32(strDateParts[1]);
                    nYear = Convert.ToInt32(strDateParts[2]);

                    // Out-of-range parts, such as month 13 or day 31 in a 30-day month, make the
                    // DateTime constructor throw, and the catch turns that into code 1 with the
                    // exception text.
                    startDate = new DateTime(nYear, nMonth, nDay, DateTime.Now.Hour, DateTime.Now.Minute, 0, DateTimeKind.Local);
                }
                catch (Exception e)
                {
                    strErrorMsg = "Incorrect format of start date '" + strStartDateCopy + "': " + e.ToString();
                    return 1;
                }
            }
            else if (!string.IsNullOrEmpty(strStartTimeCopy) && string.IsNullOrEmpty(strStartDateCopy))
            {
                try
                {
                    // The time must be exactly hour:minute on a 24-hour clock, so "14:30" gives
                    // hour 14 and minute 30. "14:30:00" has three parts and is rejected, while
                    // hour 24 or minute 60 throws in the constructor.
                    string[] strTimeParts = strStartTimeCopy.Split(new char[] { ':' });
                    if (strTimeParts.Length != 2)
                    {
                        strErrorMsg = "Incorrect format of start time '" + strStartTimeCopy + "'.";
                        return 1;
                    }
                    nHour = Convert.ToInt32(strTimeParts[0]);
                    nMinute = Convert.ToInt32(strTimeParts[1]);
                    startDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, nHour, nMinute, 0, DateTimeKind.Local);
                }
                catch (Exception e)
                {
                    strErrorMsg = "Incorrect format of start time '" + strStartTimeCopy + "': " + e.ToString();
                    return 1;
                }
            }
            else // both date and time specified
            {
                // The date is parsed first and the time second, in the same formats as the
                // single-value branches. The error texts here do not echo the input string.
                try
                {
                    string[] strDateParts = strStartDateCopy.Split(new char[] { '/', '-' });
                    if (strDateParts.Length != 3)
                    {
                        strErrorMsg = "Incorrect format of start date.";
                        return 1;
                    }
                    nMonth = Convert.ToInt32(strDateParts[0]);
                    nDay = Convert.ToInt32(strDateParts[1]);
                    nYear = Convert.ToInt32(strDateParts[2]);

                    string[] strTimeParts = strStartTimeCopy.Split(new char[] { ':' });
                    if (strTimeParts.Length != 2)
                    {
                        strErrorMsg = "Incorrect format of start time.";
                        return 1;
                    }
                    nHour = Convert.ToInt32(strTimeParts[0]);
                    nMinute = Convert.ToInt32(strTimeParts[1]);

                    startDate = new DateTime(nYear, nMonth, nDay, nHour, nMinute, 0, DateTimeKind.Local);
                }
                catch (Exception e)
                {
                    strErrorMsg = "Incorrect format of start date or time: " + e.ToString();
                    return 1;
                }
            }

            // The OS version is read once before connecting and used twice. A major version of 6
            // or higher selects the highest run level, and the later check needs a version above
            // 6.0 before it sets DisallowStartOnRemoteAppSession.
            Version osVersion = Helper_GetOSVersion();
            try
            {
                using (Microsoft.Win32.TaskScheduler.TaskService ts = new Microsoft.Win32.TaskScheduler.TaskService())
                {
                    // NewTask gives an unregistered definition. Everything below changes it only
                    // in memory until RegisterTaskDefinition stores it.
                    Microsoft.Win32.TaskScheduler.TaskDefinition td = ts.NewTask();

                    // Elevate privelges to admin, otherwise the task won't run
                    if (osVersion.Major >= 6)
                        td.Principal.RunLevel = Microsoft.Win32.TaskScheduler.TaskRunLevel.Highest;

                    if (!string.IsNullOrEmpty(strTaskDescriptionCopy))
                        td.RegistrationInfo.Description = strTaskDescriptionCopy;


                    // The action carries the program, its arguments and its working directory.
                    // Empty arguments or directory are passed on unchanged.
                    td.Actions.Add(new Microsoft.Win32.TaskScheduler.ExecAction(strAppCopy, strArgsCopy, strStartInDirCopy));

                    // MINUTE uses a TimeTrigger at the start boundary with a repetition interval,
                    // and no repetition duration is set here. The frequency is capped at 1439, one
                    // minute short of a day: "30" repeats every 30 minutes, and "2000" becomes
                    // 1439.
                    if (string.Compare(strFrequencyPeriodCopy, "MINUTE", true) == 0)
                    {
                        Microsoft.Win32.TaskScheduler.TimeTrigger tt = new Microsoft.Win32.TaskScheduler.TimeTrigger();

                        // The trigger's limit treats the timeout as minutes. The same value is set
                        // again on the definition's settings after the period checks.
                        if (timeout > 0)
                            tt.ExecutionTimeLimit = TimeSpan.FromMinutes(timeout);

                        if (nFrequencyValue > 1439)
                            nFrequencyValue = 1439;

                        tt.Repetition.Interval = TimeSpan.FromMinutes(nFrequencyValue);
                        tt.StartBoundary = startDate;
                        td.Triggers.Add(tt);
                    }
                    else if (string.Compare(strFrequencyPeriodCopy, "HOURLY", true) == 0)
                    {
                        // HOURLY is a trigger that fires every day and repeats inside each day
                        // every n hours, with n capped at 23, for a 24-hour duration. With "6" and
                        // a start at 08:00, runs fall at 08:00, 14:00, 20:00 and 02:00, and the
                        // pattern repeats daily.
                        Microsoft.Win32.TaskScheduler.DailyTrigger dt = new Microsoft.Win32.TaskScheduler.DailyTrigger();

                        if (timeout > 0)
                            dt.ExecutionTimeLimit = TimeSpan.FromMinutes(timeout);

                        dt.DaysInterval = 1;
                        if (nFrequencyValue > 23)
                            nFrequencyValue = 23;
                        dt.Repetition.Interval = TimeSpan.FromHours(nFrequencyValue);
                        dt.Repetition.Duration = TimeSpan.FromHours(24);
                        dt.StartBoundary = startDate;
                        td.Triggers.Add(dt);
                    }
                    else if (string.Compare(strFrequencyPeriodCopy, "DAILY", true) == 0)
                    {
                        Microsoft.Win32.TaskScheduler.DailyTrigger dt = new Microsoft.Win32.TaskScheduler.DailyTrigger();

                        if (timeout > 0)
                            dt.ExecutionTimeLimit = TimeSpan.FromMinutes(timeout);

                        // DAILY sets the number of days between runs, capped at 365 so the cast to
                        // short cannot overflow. "2" runs every other day at the start time, and
                        // "1000" becomes 365.
                        if (nFrequencyValue > 365)
                            nFrequencyValue = 365;

                        dt.DaysInterval = (short)nFrequencyValue;
                        dt.StartBoundary = startDate;
                        td.Triggers.Add(dt);
                    }
                    else if (string.Compare(strFrequencyPeriodCopy, "WEEKLY", true) == 0)
                    {
                        // WEEKLY and MONTHLY are recognized but rejected with code 1, while any
                        // other text such as "YEARLY" gets code 3. These returns happen inside the
                        // using block, so the connection is still disposed and nothing is
                        // registered.
                        strErrorMsg = "WEEKLY trigger is currently not supported.";
                        return 1;
                    }
                    else if (string.Compare(strFrequencyPeriodCopy, "MONTHLY", true) == 0)
                    {
                        strErrorMsg = "MONTHLY trigger is currently not supported.";
                        return 1;
                    }
                    else
                    {
                        strErrorMsg = "Unrecognized frequency period.";
                        return 3;
                    }
                    
                    // new TimeSpan(0, timeout, 0) takes hours, minutes and seconds, so the timeout
                    // counts minutes here too. The 86400 cap therefore allows up to 60 days.
                    if (timeout > 0)
                        td.Settings.ExecutionTimeLimit = new TimeSpan(0, timeout, 0);

                    // Fixed policy: the task is enabled and visible, can be started on demand and
                    // force-stopped, and ignores idle, battery, wake and network conditions. With
                    // IgnoreNew, a trigger that fires while an instance is still running does not
                    // start a second one.
                    td.Settings.Enabled = true;
                    td.Settings.Hidden = false;
                    td.Settings.RunOnlyIfIdle = false;
                    // Disable DisallowStartOnRemoteAppSession only if the OS is Windows 7 or newer
                    if (osVersion.Major > 6 || (osVersion.Major == 6 && osVersion.Minor > 0))
                        td.Settings.DisallowStartOnRemoteAppSession = false;
                    td.Settings.AllowHardTerminate = true;
                    td.Settings.AllowDemandStart = true;
                    td.Settings.DisallowStartIfOnBatteries = false;
                    td.Settings.WakeToRun = false;
                    td.Settings.StopIfGoingOnBatteries = false;
                    td.Settings.MultipleInstances = Microsoft.Win32.TaskScheduler.TaskInstancesPolicy.IgnoreNew;
                    td.Settings.RunOnlyIfNetworkAvailable = false;

                    Microsoft.Win32.TaskScheduler.Task task = null;
                    // Specifying NULL or an empty string in argument user of method RegisterTaskDefinition causes it to run as the user who 
                    // registers the task. In argument password, specify NULL or an empty string to store the password as an empty string.

                    if (string.IsNullOrEmpty(strWindowsUserCopy))
                    {
                        task = ts.RootFolder.RegisterTaskDefinition((strTaskPathCopy + strTaskNameCopy), td);
                    }
                    else if (string.Compare(strWindowsUserCopy, "System", true) == 0)
                    { 
                        // System task
                        task = ts.RootFolder.RegisterTaskDefinition((strTaskPathCopy + strTaskNameCopy), td, Microsoft.Win32.TaskScheduler.TaskCreation.CreateOrUpdate,
                                                                    "SYSTEM", null, Microsoft.Win32.TaskScheduler.TaskLogonType.ServiceAccount, null);
                    }
                    else
                    {
                        // For a named account, the logon type is written into the definition's
                        // principal and also passed to the registration call, so the two agree.
                        Microsoft.Win32.TaskScheduler.TaskLogonType taskLogonType = Microsoft.Win32.TaskScheduler.TaskLogonType.Password;

                        if (bRunOnlyWhenLoggedOn)
                        {
                            taskLogonType = Microsoft.Win32.TaskScheduler.TaskLogonType.InteractiveToken;
                        }

                        td.Principal.LogonType = taskLogonType;

                        task = ts.RootFolder.RegisterTaskDefinition((strTaskPathCopy + strTaskNameCopy), td, Microsoft.Win32.TaskScheduler.TaskCreation.CreateOrUpdate,
                                                                    strWindowsUserCopy, strPasswordCopy, taskLogonType, null);
                    }


                    // Exceptions during registration are handled by the catch below. A null task
                    // object without an exception is code 4.
                    if (task == null)
                    {
                        strErrorMsg = "Failed to create the scheduled task: unknown error.";
                        return 4;
                    }
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred: " + e.ToString();
                return 2;
            }

            // The success text is set only after the using block has exited and the connection has
            // been disposed.
            strErrorMsg = "Successfully created the scheduled task.";

            return 0;
        }

        /// <summary>
        /// Create a trigger based scheduled task, no matter if anybody is logged on or not. These
        /// tasks are starting at system startup.
        /// Correct elevated privileges for the user is needed, otherwise the task is not created. 
        /// </summary>
        public int OSScheduledTaskCreate2(String strTaskPath, String strTaskName, String strTaskDescription, String strApp, String strArgs, String strStartInDir, 
                                          String strWindowsUser, String strPassword, long lRunOnlyWhenLoggedOn, 
                                          long lRetryWaitPeriod, long lRetryMaxCount, long lExecutionTimeout, 
                                          ref String strErrorMsg)
        {
            // Only the value 1 selects interactive-token logon for a named user; any other value
            // keeps stored-password logon.
            bool bRunOnlyWhenLoggedOn = false;

            // Retry and timeout arrive as numbers rather than strings, so there is no parsing
            // step. Only the name, the application and the credentials are validated.
            String strTaskPathCopy = Helper_FixInstallShieldString(strTaskPath);
            String strTaskNameCopy = Helper_FixInstallShieldString(strTaskName);
            String strTaskDescriptionCopy = Helper_FixInstallShieldString(strTaskDescription);
            String strAppCopy = Helper_FixInstallShieldString(strApp);
            String strArgsCopy = Helper_FixInstallShieldString(strArgs);
            String strStartInDirCopy = Helper_FixInstallShieldString(strStartInDir);
            String strWindowsUserCopy = Helper_FixInstallShieldString(strWindowsUser);
            String strPasswordCopy = Helper_FixInstallShieldString(strPassword);

            // A bad additional parameter
            if (string.IsNullOrEmpty(strTaskNameCopy))
            {
                strErrorMsg = "The task name is not specified.";
                return 1;
            }

            // A bad additional parameter
            if (string.IsNullOrEmpty(strAppCopy))
            {
                strErrorMsg = "Application name is not specified.";
                return 1;
            }

            // A bad additional parameter
            if (!string.IsNullOrEmpty(strWindowsUserCopy) && string.Compare(strWindowsUserCopy, "System", true) != 0)
            {
                if (string.IsNullOrEmpty(strPasswordCopy))
                {
                    strErrorMsg = "Password must be specified for user '" + strWindowsUserCopy + "'.";
                    return 1;
                }
            }

            // Same normalization as the other methods: an empty folder gives the root "\", and
            // "Tools" gives "\Tools\".
            if (string.IsNullOrEmpty(strTaskPathCopy))
            {
                strTaskPathCopy = "\\";
            }
            else
            {
                if (!strTaskPathCopy.StartsWith("\\"))
                    strTaskPathCopy = "\\" + strTaskPathCopy;
                if (!strTaskPathCopy.EndsWith("\\"))
                    strTaskPathCopy = strTaskPathCopy + "\\";
            }

            if (lRunOnlyWhenLoggedOn == 1)
            {
                bRunOnlyWhenLoggedOn = true;
            }
            else
            {
                bRunOnlyWhenLoggedOn = false;
            }

            // The version is read before the connection opens. It decides the run level and the
            // remote-session setting, as in OSScheduledTaskCreate.
            Version osVersion = Helper_GetOSVersion();
            try
            {
                using (Microsoft.Win32.TaskScheduler.TaskService ts = new Microsoft.Win32.TaskScheduler.TaskService())
                {
                    Microsoft.Win32.TaskScheduler.TaskDefinition td = ts.NewTask();

                    if (!string.IsNullOrEmpty(strTaskDescriptionCopy))
                        td.RegistrationInfo.Description = strTaskDescriptionCopy;

                    // Elevate privelges to admin, otherwise the task won't run
                    if (osVersion.Major >= 6)
                        td.Principal.RunLevel = Microsoft.Win32.TaskScheduler.TaskRunLevel.Highest;

                    // This means to trigger at system startup
                    Microsoft.Win32.TaskScheduler.BootTrigger bt = new Microsoft.Win32.TaskScheduler.BootTrigger();

                    // The startup trigger waits three minutes after boot before it fires: 0 hours,
                    // 3 minutes, 0 seconds.
                    bt.Delay = new TimeSpan(0,3,0);

                    td.Triggers.Add(bt);

                    td.Actions.Add(new Microsoft.Win32.TaskScheduler.ExecAction(strAppCopy, strArgsCopy, strStartInDirCopy));

                    // The execution limit counts minutes. It applies only when the value is
                    // positive and is cast to int without clamping. Zero or a negative value
                    // leaves the new definition's default limit.
                    if (lExecutionTimeout > 0)
                        td.Settings.ExecutionTimeLimit = new TimeSpan(0, (int)lExecutionTimeout, 0);

                    // Retries are configured only when the wait period is positive, and a count
                    // below 1 is raised to 1. A wait of 5 with count 0 gives one restart after 5
                    // minutes. A wait of 10 with count 3 allows up to three restarts 10 minutes
                    // apart. A wait of 0 ignores the count.
                    if (lRetryWaitPeriod > 0)
                    {
                        td.Settings.RestartInterval = new TimeSpan(0, (int)lRetryWaitPeriod, 0);
                        td.Settings.RestartCount = lRetryMaxCount < 1 ? 1 : (int)lRetryMaxCount;
                    }

                    // These settings match the fixed policy of OSScheduledTaskCreate, so a change
                    // to one policy usually belongs in both methods.
                    td.Settings.Enabled = true;
                    td.Settings.Hidden = false;
                    td.Settings.RunOnlyIfIdle = false;
                    // Disable DisallowStartOnRemoteAppSession only if the OS is Windows 7 or newer
                    if (osVersion.Major > 6 || (osVersion.Major == 6 && osVersion.Minor > 0))
                        td.Settings.DisallowStartOnRemoteAppSession = false;
                    td.Settings.AllowHardTerminate = true;
                    td.Settings.AllowDemandStart = true;
                    td.Settings.DisallowStartIfOnBatteries = false;
                    td.Settings.WakeToRun = false;
                    td.Settings.StopIfGoingOnBatteries = false;
                    td.Settings.MultipleInstances = Microsoft.Win32.TaskScheduler.TaskInstancesPolicy.IgnoreNew;
                    td.Settings.RunOnlyIfNetworkAvailable = false;

                    Microsoft.Win32.TaskScheduler.Task task = null;
                    // Specifying NULL or an empty string in argument user of method RegisterTaskDefinition causes it to run as the user who 
                    // registers the task. In argument password, specify NULL or an empty string to store the password as an empty string.
                    if (string.IsNullOrEmpty(strWindowsUserCopy))
                    {
                        // Empty user uses the short overload. Neither this branch nor the System
                        // branch sets a logon type on the principal.
                        task = ts.RootFolder.RegisterTaskDefinition((strTaskPathCopy + strTaskNameCopy), td);
                    }
                    else if (string.Compare(strWindowsUserCopy, "System", true) == 0)
                    {
                        // System task
                        task = ts.RootFolder.RegisterTaskDefinition((strTaskPathCopy + strTaskNameCopy), td, Microsoft.Win32.TaskScheduler.TaskCreation.CreateOrUpdate,
                                                                    "SYSTEM", null, Microsoft.Win32.TaskScheduler.TaskLogonType.ServiceAccount, null);
                    }
                    else
                    {
                        Microsoft.Win32.TaskScheduler.TaskLogonType taskLogonType = Microsoft.Win32.TaskScheduler.TaskLogonType.Password;

                        if (bRunOnlyWhenLoggedOn)
                        {
                            taskLogonType = Microsoft.Win32.TaskScheduler.TaskLogonType.InteractiveToken;
                        }

                        td.Principal.LogonType = taskLogonType;

                        task = ts.RootFolder.RegisterTaskDefinition((strTaskPathCopy + strTaskNameCopy), td, Microsoft.Win32.TaskScheduler.TaskCreation.CreateOrUpdate,
                                                                    strWindowsUserCopy, strPasswordCopy, taskLogonType, null);
                    }

                    // Exceptions from registration are caught below as code 2. Only a null result
                    // without an exception reaches code 4.
                    if (task == null)
                    {
                        strErrorMsg = "Failed to create the scheduled task: unknown error.";
                        return 4;
                    }
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred: " + e.ToString();
                return 2;
            }

            // The success text is set only after the connection has been disposed without an
            // exception.
            strErrorMsg = "Successfully created the scheduled task.";

            return 0;
        }

    }
}
