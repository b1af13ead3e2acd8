/*
 * Wraps COM objects from FNCClient11Lib (an agent, a profile manager and an instrumentation
 * manager) behind public methods that return integer status codes and report detail through a ref
 * error string. Every public method first passes its string arguments through
 * Helper_FixInstallShieldString, which cuts them at the first NUL, and wraps a product GUID in
 * braces when it lacks a leading '{'. Agent, collection and notification objects are pushed onto a
 * shared static stack and released newest first by ReleaseFNCObjects.
 * FNCClient_GetAllNotifications runs Helper_GetNotificationsThread on a worker thread under a
 * watchdog and reads its result from a Helper_NotificationsThreadData object. The static download
 * event handlers share the static download-state fields, and the progress handler reports to a
 * window through WM_COPYDATA messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml;

namespace Priveren.InstallUtils
{
  /// <summary>
  /// The public entry points are instance methods, but the state used by the notification worker
  /// and the download event handlers is static. It is therefore shared by every instance and every
  /// call in the process.
  /// </summary>
  public class FNCClientUtils : DlgDownloadAndInstallConsts
  {
    private const string FNC_AGENT_INSTALL_GUID = "1427BA23-628A-43FC-BA14-3EBF4A793049";

    /// <summary>
    /// Maximum lengths handed to Helper_GetNotificationProperty for each notification field. A
    /// longer value is cut to that many characters before its line breaks are replaced.
    /// </summary>
    private const int NOTIFICATION_PROP_SIZE_SMALL = 100;
    private const int NOTIFICATION_PROP_SIZE_MEDIUM = 1024;
    private const int NOTIFICATION_PROP_SIZE_LARGE = 4096;
    /// <summary>
    /// Key names written before '=' on each line of the notifications output file, one for each
    /// notification property read in Helper_GetNotificationsThread.
    /// </summary>
    private const string NOTIFICATION_PROP_ADDITIONAL_INFO_URL = "AdditionalInfoURL";
    private const string NOTIFICATION_PROP_AUTH_INFO_URL = "AuthenticationInfoURL";
    private const string NOTIFICATION_PROP_AUTH_NOT_ENTITLED_MSG = "AuthenticationNotEntitledMsg";
    private const string NOTIFICATION_PROP_AUTH_QUESTION = "AuthenticationQuestion";
    private const string NOTIFICATION_PROP_AUTH_REQUIRED = "AuthenticationRequired";
    private const string NOTIFICATION_PROP_BASKET_PRIORITY = "BasketPriority";
    private const string NOTIFICATION_PROP_BASKETABLE = "Basketable";
    private const string NOTIFICATION_PROP_CALLOUT_URL = "CalloutURL";
    private const string NOTIFICATION_PROP_CATEGORY = "Category";
    private const string NOTIFICATION_PROP_CLIENT_ACTION = "ClientAction";
    private const string NOTIFICATION_PROP_COMMAND_LINE = "CommandLine";
    private const string NOTIFICATION_PROP_DBVERSION_ID = "DBVersionID";
    private const string NOTIFICATION_PROP_DESCRIPTION = "Description";
    private const string NOTIFICATION_PROP_DOWNLOAD_SIZE = "DownloadSize";
    private const string NOTIFICATION_PROP_DOWNLOAD_TYPE = "DownloadType";
    private const string NOTIFICATION_PROP_DOWNLOAD_URL = "DownloadURL";
    private const string NOTIFICATION_PROP_ELEVATION_REQUIRED = "ElevationRequired";
    private const string NOTIFICATION_PROP_EXPIRE_DATE = "ExpireDate";
    private const string NOTIFICATION_PROP_HIDDEN = "Hidden";
    private const string NOTIFICATION_PROP_ID = "ID";
    private const string NOTIFICATION_PROP_INSTALL_INSTRUCTIONS = "InstallInstructions";
    private const string NOTIFICATION_PROP_INSTALL_PACKAGE_TYPE = "InstallPackageType";
    private const string NOTIFICATION_PROP_LOCAL_FILENAME = "LocalFilename";
    private const string NOTIFICATION_PROP_NEW = "New";
    private const string NOTIFICATION_PROP_PRODUCT_CODE = "ProductCode";
    private const string NOTIFICATION_PROP_PRODUCT_DISPLAY_NAME = "ProductDisplayName";
    private const string NOTIFICATION_PROP_PRODUCT_NAME = "ProductName";
    private const string NOTIFICATION_PROP_PRODUCT_VERSION = "ProductVersion";
    private const string NOTIFICATION_PROP_SECONDARY_URL = "SecondaryURL";
    private const string NOTIFICATION_PROP_SECURITY_SIGNATURE = "SecuritySignature";
    private const string NOTIFICATION_PROP_SECURITY_TYPE = "SecurityType";
    private const string NOTIFICATION_PROP_SEVERITY = "Severity";
    private const string NOTIFICATION_PROP_START_DATE = "StartDate";
    private const string NOTIFICATION_PROP_TARGETDIR = "Targetdir";
    private const string NOTIFICATION_PROP_TITLE = "Title";
    private const string NOTIFICATION_PROP_TYPE = "Type";
    /// <summary>
    /// Token that replaces every line break in the Description and InstallInstructions values, so
    /// each value stays on a single key=value line of the output file.
    /// </summary>
    private const string NOTIFICATION_PROP_VAL_NEWLINE_REPLACE = "@*NEWLINE*@";

    /// <summary>
    /// Group, action and value strings whose length reaches the limit are cut to the limit minus
    /// one. A 150-character group becomes 99 characters, while a 99-character group is kept as it
    /// is.
    /// </summary>
    private const int TELEMETRY_TRANSACTION_MAX_SIZE_GROUP = 100;     /* actual: 99 */
    private const int TELEMETRY_TRANSACTION_MAX_SIZE_ACTION = 100;    /* actual: 99 */
    private const int TELEMETRY_TRANSACTION_MAX_SIZE_DESCRIPTION = 256;   /* actual: 255 */

    /* fields used to process download cancel event from FNC client */
    private static readonly Stack<object> stackFNCObjectsToRelease = new Stack<object>();
    /// <summary>
    /// Download state flags written by the FNCNotificationEvent_ handlers. DownloadComplete sets
    /// Finished and exactly one of Successful, Cancelled or Failed from the return code it
    /// receives.
    /// </summary>
    private static bool bEvent_FNCNotificationDownloadStarted = false;
    private static bool bEvent_FNCNotificationDownloadFinished = false;
    private static bool bEvent_FNCNotificationDownloadSuccessful = false;
    private static bool bEvent_FNCNotificationDownloadCancelling = false;
    /// <summary>
    /// Counts how many times the progress handler passed a cancel to the current notification
    /// through CancelUpdate.
    /// </summary>
    private static int iEvent_FNCNotificationDownloadCancelCounter = 0;
    private static bool bEvent_FNCNotificationDownloadCancelled = false;
    private static bool bEvent_FNCNotificationDownloadFailed = false;
    /// <summary>
    /// Holds -1 until FNCNotificationEvent_DownloadComplete stores the return code it receives.
    /// </summary>
    private static long lEvent_FNCNotificationDownloadResult = -1;
    /// <summary>
    /// Path checked on every progress event; while the file exists, the handler treats it as a
    /// cancel request.
    /// </summary>
    private static string strEvent_FNCNotificationDownloadCancelFile = "";
    /// <summary>
    /// Copied into the ProductID field of every message sent to the progress window.
    /// </summary>
    private static string strEvent_ProductID = "";
    /// <summary>
    /// Last raw percent seen by the progress handler. An event carrying the same value sends
    /// nothing.
    /// </summary>
    private static int iEvent_CurProgress = -1;
    /// <summary>
    /// The progress handler calls CancelUpdate only when m_oNotification is non-null; otherwise it
    /// can only report a forced cancellation.
    /// </summary>
    private static FNCClient11Lib.USAgent m_oFNCAgent = null;
    private static FNCClient11Lib.NotificationCollection m_oNotifications = null;
    private static FNCClient11Lib.Notification m_oNotification = null;
    /// <summary>
    /// Handle of the window that receives progress and cancel messages. When it is IntPtr.Zero, no
    /// message is sent, because both the progress path and Helper_SendCopyDataMsgToWindow check for
    /// zero.
    /// </summary>
    private static IntPtr intptrEvent_ProgressWnd;

    /// <summary>
    /// SendMessage blocks until the target window has processed the message. That is why
    /// Helper_SendCopyDataMsgToWindow can free its buffers right after the call.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true)]
    private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

    /// <summary>
    /// Carries inputs into Helper_GetNotificationsThread and carries its result code and message
    /// back to FNCClient_GetAllNotifications, which reads them only after the thread has ended.
    /// </summary>
    class Helper_NotificationsThreadData
    {
      public string strProductGUID { get; set; }
      public string strRegisteredVersion { get; set; }
      public string strOutputFile { get; set; }
      /// <summary>
      /// Starts at -1; the worker overwrites it with one of its result codes.
      /// </summary>
      public long lResult { get; set; }
      public string strResultMsg { get; set; }

      public Helper_NotificationsThreadData(string strGUID, string strVersion, string strOutput)
      {
        strProductGUID = strGUID;
        strRegisteredVersion = strVersion;
        strOutputFile = strOutput;
        lResult = -1;
        strResultMsg = "";
      }
    }

    /// <summary>
    /// Cuts a string at its first NUL character, so "ABC\0junk" becomes "ABC". Null, empty and
    /// NUL-leading input all give "". Every public method calls it on its string arguments before
    /// validating them, so the emptiness checks that follow see the cut value.
    /// </summary>
    private string Helper_FixInstallShieldString(string strInstallShieldString)
    {
      if (strInstallShieldString == null)
        return "";

      if (String.IsNullOrEmpty(strInstallShieldString))
        return "";

      // A leading NUL makes the whole value count as empty, the same result the loop below would
      // give.
      if (strInstallShieldString[0] == '\0')
        return "";

      StringBuilder sbFixed = new StringBuilder();
      foreach (char toAppend in strInstallShieldString)
      {
        // Everything after the first NUL is dropped, not just the NUL itself.
        if (toAppend == '\0')
          break;

        sbFixed.AppendFormat("{0}", toAppend);
      }

      return sbFixed.ToString();
    }

    /// <summary>
    /// Pops and fully releases each COM object pushed on the static stack, newest first, so
    /// notifications and the collection are released before the agent that produced them. An
    /// exception ends the loop silently. The object being released has already been popped by then,
    /// and any older objects stay on the stack until the next call.
    /// </summary>
    private static void ReleaseFNCObjects()
    {
      try
      {
        while (stackFNCObjectsToRelease.Count > 0)
        {
          // pop, then release object
          object o = stackFNCObjectsToRelease.Pop();
          // Null entries are popped and skipped without a release call.
          if (o != null)
            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(o);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Sends strMsg to a window as a WM_COPYDATA message and returns true once SendMessage has
    /// returned. A zero handle or an empty message returns false without sending anything.
    /// </summary>
    private static bool Helper_SendCopyDataMsgToWindow(IntPtr intptrWindow, string strMsg)
    {
      if (intptrWindow == IntPtr.Zero)
        return false;

      if (String.IsNullOrEmpty(strMsg))
        return false;

      IntPtr CopyDataStructPtr = IntPtr.Zero;
      try
      {
        CopyDataStruct cds = new CopyDataStruct();
        cds.dwData = (IntPtr)25;
        // The byte count includes the terminating NUL that StringToHGlobalUni writes: "abc" gives
        // 3 * 2 + 2 = 8 bytes.
        cds.cbData = (strMsg.Length * 2) + 2;   // number of bytes ('2' is number of bytes in a wide char)
        cds.lpData = Marshal.StringToHGlobalUni(strMsg);

        // The structure itself is copied to unmanaged memory, because WM_COPYDATA takes a pointer
        // to it in lParam.
        CopyDataStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
        Marshal.StructureToPtr(cds, CopyDataStructPtr, true);

        SendMessage(intptrWindow, WM_COPYDATA, IntPtr.Zero, CopyDataStructPtr);

        // Both unmanaged blocks are freed only after SendMessage returns, since the receiving
        // window reads them while it handles the message.
        Marshal.FreeHGlobal(CopyDataStructPtr);
        Marshal.FreeHGlobal(cds.lpData);
      }
      catch
      {
        // On an exception, the structure block is freed if it was allocated, and the method
        // reports false.
        if (CopyDataStructPtr != IntPtr.Zero)
          Marshal.FreeHGlobal(CopyDataStructPtr);

        return false;
      }

      return true;
    }

    /// <summary>
    /// Reads one notification property and returns "" for a whitespace-only value or any exception,
    /// so callers never get null. The value is cut to iMaxLength characters (4095 when iMaxLength
    /// is 0 or less) before line breaks are replaced. A replacement token can therefore make the
    /// result longer than iMaxLength.
    /// </summary>
    private static string Helper_GetNotificationProperty(FNCClient11Lib.Notification nNotification, FNCClient11Lib.NotificationProperty npProperty, int iMaxLength, string strNewLineReplace)
    {
      int MAX_LENGTH_DEFAULT = 4095;
      string strVal = "";
      if (iMaxLength <= 0)
        iMaxLength = MAX_LENGTH_DEFAULT;

      try
      {
        strVal = nNotification.GetProperty(npProperty);
        if (String.IsNullOrWhiteSpace(strVal))
          return "";

        if (strVal.Length > iMaxLength)
        {
          // trim the value
          strVal = strVal.Substring(0, iMaxLength);
        }

        // \r\n is replaced first, so a Windows line break becomes one token rather than two:
        // "a\r\nb" gives "a@*NEWLINE*@b". Lone \r and \n characters are then replaced one by one.
        if (!String.IsNullOrEmpty(strNewLineReplace))
        {
          strVal = strVal.Replace("\r\n", strNewLineReplace);
          strVal = strVal.Replace("\r", strNewLineReplace);
          strVal = strVal.Replace("\n", strNewLineReplace);
        }
      }
      catch (Exception e)
      {
        e.ToString();  // left so code can be debugged
        return "";
      }

      return strVal;
    }

    /// <summary>
    /// Worker body for FNCClient_GetAllNotifications. It validates the thread data, creates an
    /// agent, waits for the agent's notification server connection, fetches the notification
    /// collection and writes each notification to the output file as a numbered section of
    /// key=value lines. Outcomes are reported by appending to strResultMsg and setting lResult on
    /// the shared data object. Once the agent has been pushed, every exit calls ReleaseFNCObjects.
    /// </summary>
    private static void Helper_GetNotificationsThread(Object oInput)
    {
      const int FNC_NOTIFICATION_SERVER_NOT_AVAILABLE_ERROR = 2; // code that indicates notification server is unavailable
      const int FNC_PRODUCT_NOT_REGISTERED = 3;   // code that indicates the this product is not registered with FNC Server
      const int FNC_PRODUCT_VERSION_NOT_REGISTERED = 4;   // code that indicates the specified version of this product is not registered with FNC Server
      const int FNC_NO_NOTIFICATIONS = 1;   // code that indicates no notifications
      const int HelperRetCode_Success = 0;
      const int HelperRetCode_InvalidProductGUID = 7;
      const int HelperRetCode_InvalidVersion = 8;
      const int HelperRetCode_InvalidOutputFile = 9;
      const int HelperRetCode_FailedToInit = 10;
      const int HelperRetCode_FailedToGetNotifications = 11;
      const int HelperRetCode_UnknownErrorNumber = 12;
      const int HelperRetCode_FailedToOpenOutputFile = 13;
      const int HelperRetCode_FailedToWriteOutputFile = 14;
      int notificationCount = 0;    // notification count
      int iTimeout = 0;   // time (in seconds) to wait for notification server connection before failing
      int cTimeInterval = 0;    // amount of time (in seconds) to check for notification server connection
      string strServerURL = "";   // string URL for this product's notification server
      string productGUID = "";
      string version = "";
      string outputFile = "";
      string strVal = "";
      FNCClient11Lib.NotificationCollection oNotifications = null;

      // A null or wrongly typed argument returns with nothing set, since there is no data object
      // to report through.
      if (oInput == null)
        return;

      if (!(oInput is Helper_NotificationsThreadData))
        return;

      Helper_NotificationsThreadData threadData = ((Helper_NotificationsThreadData)oInput);
      threadData.strResultMsg = "";

      if (String.IsNullOrEmpty(threadData.strProductGUID))
      {
        threadData.strResultMsg = "Product GUID is not specified.";
        threadData.lResult = HelperRetCode_InvalidProductGUID;
        return;
      }
      // A GUID without a leading brace is wrapped, so "1234-ABCD" becomes "{1234-ABCD}". The
      // wrapped value is also written back into the thread data.
      if (!threadData.strProductGUID.StartsWith("{"))
        threadData.strProductGUID = "{" + threadData.strProductGUID + "}";
      productGUID = threadData.strProductGUID;

      if (String.IsNullOrEmpty(threadData.strRegisteredVersion))
      {
        threadData.strResultMsg = "Product version is not specified.";
        threadData.lResult = HelperRetCode_InvalidVersion;
        return;
      }
      version = threadData.strRegisteredVersion;

      if (String.IsNullOrEmpty(threadData.strOutputFile))
      {
        threadData.strResultMsg = "Output file is not specified.";
        threadData.lResult = HelperRetCode_InvalidOutputFile;
        return;
      }
      outputFile = threadData.strOutputFile;

      Stopwatch swFNCStuff = new Stopwatch();

      try
      {
        // Create a FNC Agent object
        FNCClient11Lib.USAgent fncAgent = (FNCClient11Lib.USAgent)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("B906071E-9281-44B9-BBDB-98893081D222")));
        if (fncAgent == null)
        {
          // failed to create a FNC Agent object
          threadData.strResultMsg = "Failed to create FNC Agent object.";
          threadData.lResult = HelperRetCode_FailedToInit;
          return;
        }
        else
        {
          stackFNCObjectsToRelease.Push(fncAgent);
        }

        // store notification server URL
        try
        {
          // A failure to read the server URL is only noted in the message. The URL is used later
          // in error text and stays "" in that case.
          strServerURL = fncAgent.GetNotificationServerURL(productGUID);
        }
        catch (Exception e)
        {
          threadData.strResultMsg += "Could not get notification server URL: " + e.ToString();
        }

        // wait for FNC Notification Server connection
        iTimeout = 15;    // specify the number of seconds to wait
        // With 15 seconds and a 3-second step, the loop below sleeps at most five times, 15
        // seconds in all, before it gives up on the connection.
        cTimeInterval = 3;  // specify the amount of time each check is performed (in seconds)

        // check connection to FNC Notification Server
        while (!fncAgent.IsConnectedToNotificationServer(productGUID) && iTimeout > 0)
        {
          // before checking if connected to notification server again, sleep for something less than "iTimeout" seconds
          Thread.Sleep(cTimeInterval * 1000);
          iTimeout -= cTimeInterval;      // deduct from total timeout
        }

        // at this point, either we are connected to the notification server or timeout has expired
        // see if it was a timeout that cause us to break out of the loop
        if (iTimeout <= 0 && !fncAgent.IsConnectedToNotificationServer(productGUID))
        {
          // indicate that we timed out
          threadData.strResultMsg += "Notification server is not available.";
          // Reached only when the loop used up its time and one more connection check, made after
          // the last sleep, also failed. A connection made during that final sleep is still
          // accepted.
          threadData.lResult = FNC_NOTIFICATION_SERVER_NOT_AVAILABLE_ERROR;
          ReleaseFNCObjects();
          return;
        }

        // Only the collection fetch is timed. The elapsed seconds are added to the message once a
        // non-empty collection is in hand.
        swFNCStuff.Start();
        oNotifications = fncAgent.GetNotificationCollection(productGUID);
        swFNCStuff.Stop();

        // A null collection and an empty collection are both reported as no notifications, with
        // result 1.
        if (oNotifications == null)
        {
          threadData.strResultMsg += "No new notifications.";
          threadData.lResult = FNC_NO_NOTIFICATIONS;
          ReleaseFNCObjects();
          return;
        }

        // The collection is pushed only when non-null, so ReleaseFNCObjects releases it before the
        // agent.
        stackFNCObjectsToRelease.Push(oNotifications);

        if (oNotifications.Count == 0)
        {
          threadData.strResultMsg += "No new notifications.";
          threadData.lResult = FNC_NO_NOTIFICATIONS;
          ReleaseFNCObjects();
          return;
        }

        // ElapsedMilliseconds / 1000 is integer division, so 2900 ms is reported as 2 seconds.
        threadData.strResultMsg += "Time to get notifications: " + (swFNCStuff.ElapsedMilliseconds / 1000) + " seconds." + "\r\n";

      }
      catch (Exception e)
      {
        // Exceptions without Data entries are classified by searching their text for 13001
        // (product not registered) or 13003 (version not registered). Exceptions with Data entries
        // are classified by their ErrorNumber key instead.
        if (e.Data == null || e.Data.Count == 0)
        {
          if (e.ToString().IndexOf("13001") > 0)
          {
            threadData.strResultMsg += "Product '" + productGUID + "' is not registered with FNC Server '" + strServerURL + "'.";
            threadData.lResult = FNC_PRODUCT_NOT_REGISTERED;
          }
          else if (e.ToString().IndexOf("13003") > 0)
          {
            threadData.strResultMsg += "Version '" + version + "' of '" + productGUID + "' is not registered with FNC Server '" + strServerURL + "'.";
            threadData.lResult = FNC_PRODUCT_VERSION_NOT_REGISTERED;
          }
          else
          {
            threadData.strResultMsg += "Exception occurred while attempting to get notifications: " + e.ToString();
            threadData.lResult = HelperRetCode_FailedToGetNotifications;
          }
        }
        else
        {
          IDictionaryEnumerator enumDict = e.Data.GetEnumerator();
          if (enumDict == null)
          {
            threadData.strResultMsg += "Exception occurred while attempting to get notifications: " + e.ToString();
            threadData.lResult = HelperRetCode_FailedToGetNotifications;
            ReleaseFNCObjects();
            return;
          }

          // exceptionData contains information about tye error
          while (enumDict.MoveNext())
          {
            // The key and the value are compared without case. Any other key, or an ErrorNumber
            // with another value, is skipped.
            if (String.Compare(enumDict.Key.ToString(), "ErrorNumber", true) == 0)
            {
              if (String.Compare(enumDict.Value.ToString(), "13001", true) == 0)
              {
                threadData.strResultMsg += "Product '" + productGUID + "' is not registered with FNC Server '" + strServerURL + "'.";
                threadData.lResult = FNC_PRODUCT_NOT_REGISTERED;
                ReleaseFNCObjects();
                return;
              }
              else if (String.Compare(enumDict.Value.ToString(), "13003", true) == 0)
              {
                threadData.strResultMsg += "Version '" + version + "' of '" + productGUID + "' is not registered with FNC Server '" + strServerURL + "'.";
                threadData.lResult = FNC_PRODUCT_VERSION_NOT_REGISTERED;
                ReleaseFNCObjects();
                return;
              }
            }
          }

          // Falls back to the unknown-error code only when nothing has been written to the message
          // yet.
          if (threadData.strResultMsg.Length == 0)
          {
            threadData.strResultMsg += "Exception occurred while attempting to get notifications: " + e.ToString();
            threadData.lResult = HelperRetCode_UnknownErrorNumber;
          }
        }

        // Each exception path releases the pushed objects and returns before the output file is
        // touched.
        ReleaseFNCObjects();
        return;
      }

      // The file-writing time runs from opening the file until it is closed after the last
      // notification.
      Stopwatch swFileWriting = new Stopwatch();
      swFileWriting.Start();

      TextWriter twOutput = null;
      try
      {
        // StreamWriter creates the file or overwrites it, so output from an earlier run is
        // replaced.
        twOutput = new StreamWriter(outputFile);
      }
      catch (Exception e)
      {
        // indicate that we failed to open the output file
        threadData.strResultMsg += "Exception occurred while attempting to open output file for writing: " + e.ToString();
        threadData.lResult = HelperRetCode_FailedToOpenOutputFile;
        ReleaseFNCObjects();
        return;
      }

      try
      {
        notificationCount = 0;
        // The COM collection is indexed from 1 to Count inclusive.
        for (int i = 1; i <= oNotifications.Count; i++)
        {
          FNCClient11Lib.Notification oNotification = (FNCClient11Lib.Notification)(oNotifications[i]);
          // A null item is noted in the message and skipped without advancing notificationCount,
          // so section numbers stay consecutive.
          if (oNotification == null)
          {
            threadData.strResultMsg += "Failed to create a notification object.\r\n";
            continue;
          }

          // Each notification is pushed so that it is released together with the collection and
          // the agent at the end.
          stackFNCObjectsToRelease.Push(oNotification);

          notificationCount++;

          // Each notification becomes a section headed by its running number, such as "[1]",
          // followed by one key=value line per property and then a blank line.
          twOutput.WriteLine("[" + notificationCount + "]");

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_ID, NOTIFICATION_PROP_SIZE_SMALL, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_ID + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_NEW, NOTIFICATION_PROP_SIZE_SMALL, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_NEW + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_HIDDEN, NOTIFICATION_PROP_SIZE_SMALL, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_HIDDEN + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_CATEGORY, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_CATEGORY + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_TYPE, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_TYPE + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_SEVERITY, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_SEVERITY + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_START_DATE, NOTIFICATION_PROP_SIZE_SMALL, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_START_DATE + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_EXPIRE_DATE, NOTIFICATION_PROP_SIZE_SMALL, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_EXPIRE_DATE + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_SECURITY_SIGNATURE, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_SECURITY_SIGNATURE + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_SECURITY_TYPE, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_SECURITY_TYPE + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_ELEVATION_REQUIRED, NOTIFICATION_PROP_SIZE_SMALL, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_ELEVATION_REQUIRED + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_TITLE, NOTIFICATION_PROP_SIZE_LARGE, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_TITLE + "=" + strVal);

          // Description and InstallInstructions are the only fields read with the newline token,
          // so their line breaks cannot split the key=value line.
          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_DESCRIPTION, NOTIFICATION_PROP_SIZE_LARGE, NOTIFICATION_PROP_VAL_NEWLINE_REPLACE);
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_DESCRIPTION + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_PRODUCT_NAME, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_PRODUCT_NAME + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_PRODUCT_DISPLAY_NAME, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_PRODUCT_DISPLAY_NAME + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_PRODUCT_CODE, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_PRODUCT_CODE + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_PRODUCT_VERSION, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_PRODUCT_VERSION + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_DOWNLOAD_URL, NOTIFICATION_PROP_SIZE_LARGE, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_DOWNLOAD_URL + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_DOWNLOAD_SIZE, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_DOWNLOAD_SIZE + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_DOWNLOAD_TYPE, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_DOWNLOAD_TYPE + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_SECONDARY_URL, NOTIFICATION_PROP_SIZE_LARGE, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_SECONDARY_URL + "=" + strVal);


          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_CALLOUT_URL, NOTIFICATION_PROP_SIZE_LARGE, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_CALLOUT_URL + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_ADDITIONAL_INFO_URL, NOTIFICATION_PROP_SIZE_LARGE, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_ADDITIONAL_INFO_URL + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_AUTHENTICATION_INFO_URL, NOTIFICATION_PROP_SIZE_LARGE, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_AUTH_INFO_URL + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_AUTHENTICATION_NOT_ENTITLED_MSG, NOTIFICATION_PROP_SIZE_LARGE, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_AUTH_NOT_ENTITLED_MSG + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_AUTHENTICATION_QUESTION, NOTIFICATION_PROP_SIZE_LARGE, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_AUTH_QUESTION + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_AUTHENTICATION_REQUIRED, NOTIFICATION_PROP_SIZE_SMALL, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_AUTH_REQUIRED + "=" + strVal);


          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_BASKET_PRIORITY, NOTIFICATION_PROP_SIZE_SMALL, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_BASKET_PRIORITY + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_BASKETABLE, NOTIFICATION_PROP_SIZE_SMALL, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_BASKETABLE + "=" + strVal);


          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_COMMAND_LINE, NOTIFICATION_PROP_SIZE_LARGE, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_COMMAND_LINE + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_CLIENT_ACTION, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_INSTALL_INSTRUCTIONS, NOTIFICATION_PROP_SIZE_LARGE, NOTIFICATION_PROP_VAL_NEWLINE_REPLACE);
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_INSTALL_INSTRUCTIONS + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_INSTALL_PACKAGE_TYPE, NOTIFICATION_PROP_SIZE_SMALL, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_INSTALL_PACKAGE_TYPE + "=" + strVal);


          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_DBVERSION_ID, NOTIFICATION_PROP_SIZE_SMALL, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_DBVERSION_ID + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_LOCAL_FILENAME, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_LOCAL_FILENAME + "=" + strVal);

          strVal = Helper_GetNotificationProperty(oNotification, FNCClient11Lib.NotificationProperty.NP_TARGETDIR, NOTIFICATION_PROP_SIZE_MEDIUM, "");
          if (strVal == null) strVal = "";
          twOutput.WriteLine(NOTIFICATION_PROP_TARGETDIR + "=" + strVal);

          // add an empty blank to end
          twOutput.WriteLine("");

        }

      }
      catch (Exception e)
      {
        // The writer is closed before reporting, so the partially written file is not left open.
        // The result is 14, and the pushed objects are released.
        twOutput.Close();

        // indicate that we failed to write to the output file
        threadData.strResultMsg += "Exception occurred while writing notifications data to the output file: " + e.ToString();
        threadData.lResult = HelperRetCode_FailedToWriteOutputFile;
        ReleaseFNCObjects();
        return;
      }

      twOutput.Close();
      swFileWriting.Stop();

      // On success the message ends with the timing and the number of notifications written, and
      // the result is 0.
      threadData.strResultMsg += "Time to write notifications to output file: " + (swFileWriting.ElapsedMilliseconds / 1000) + " seconds." + "\r\n";
      threadData.strResultMsg += "Number of notifications: " + notificationCount;
      threadData.lResult = HelperRetCode_Success;
      ReleaseFNCObjects();
      return;
    }

    /// <summary>
    /// Marks that the download has begun; no other state is reset here.
    /// </summary>
    private static void FNCNotificationEvent_DownloadBegin()
    {
      bEvent_FNCNotificationDownloadStarted = true;
    }

    /// <summary>
    /// While the cancel file exists, this progress handler deals with the cancellation and returns
    /// without reporting progress. Otherwise it sends a DownloadProgress message whenever the
    /// reported percent changes. Messages are pipe-separated Key=Value pairs sent through
    /// Helper_SendCopyDataMsgToWindow. Each send is wrapped so that an exception never leaves the
    /// handler.
    /// </summary>
    private static void FNCNotificationEvent_ProgressChanged(int iBytes, int iPercent, string strTransferRate, string strTimeRemaining)
    {
      /* check download-cancel file */
      if (File.Exists(strEvent_FNCNotificationDownloadCancelFile) == true)
      {
        string strMsg = "";

        // Cancelling is set only when CancelUpdate is reached. With no notification object, every
        // later event repeats the received and forcing messages. With one, later events return
        // silently while the file exists.
        if (bEvent_FNCNotificationDownloadCancelling == false)
        {
          // we just detected a cancel request, so notify the progress window
          strMsg = "StatusType=DownloadCancel|";
          strMsg += "ProductID=" + strEvent_ProductID + "|";
          strMsg += "DownloadCancelCaption=Cancelling|";
          strMsg += "ProductDetailMsg=Received cancellation request...|";

          try
          {
            Helper_SendCopyDataMsgToWindow(intptrEvent_ProgressWnd, strMsg);
          }
          catch
          {
          }

          if (m_oNotification != null)
          {
            // a proper cancel is possible
            iEvent_FNCNotificationDownloadCancelCounter++;

            strMsg = "StatusType=DownloadCancel|";
            strMsg += "ProductID=" + strEvent_ProductID + "|";
            strMsg += "DownloadCancelCaption=Cancelling|";
            strMsg += "ProductDetailMsg=Cancelling download...|";

            try
            {
              Helper_SendCopyDataMsgToWindow(intptrEvent_ProgressWnd, strMsg);
            }
            catch
            {
            }

            // Because the flag is set before CancelUpdate, any progress event arriving during or
            // after the call finds the cancel already under way and does not start another.
            bEvent_FNCNotificationDownloadCancelling = true;
            m_oNotification.CancelUpdate();
          }
          else
          {
            // we were not able to cancel the notification,
            // which may happen during the installation of the notification
            strMsg = "StatusType=DownloadCancel|";
            strMsg += "ProductID=" + strEvent_ProductID + "|";
            strMsg += "DownloadCancelCaption=Cancelling|";
            strMsg += "ProductDetailMsg=Forcing cancellation...|";

            try
            {
              Helper_SendCopyDataMsgToWindow(intptrEvent_ProgressWnd, strMsg);
            }
            catch
            {
            }
          }
        }

        // No progress is reported while the cancel file exists.
        return;
      }

      /* if no change from prev, ignore */
      if (iPercent == iEvent_CurProgress)
        return;

      // The raw value is stored before clamping, so 150 followed by 100 counts as a change even
      // though both display as 100.
      iEvent_CurProgress = iPercent;

      if (iPercent > 100)
        iPercent = 100;

      string strProgressMsg = "";
      // A negative percent is shown as 0, with both progress and time remaining marked unknown.
      // For example, -1 gives DownloadProgress=0 and "% complete: unknown".
      if (iPercent < 0)
      {
        iPercent = 0;
        strProgressMsg = "% complete: unknown";
        strTimeRemaining = "unknown";
      }
      else
      {
        strProgressMsg = "" + iPercent + "% complete";
      }

      try
      {
        if (intptrEvent_ProgressWnd != IntPtr.Zero)
        {
          string strMsg = "StatusType=DownloadProgress|";
          strMsg += "ProductID=" + strEvent_ProductID + "|";
          strMsg += "DownloadProgress=" + iPercent + "|";
          strMsg += "ProductDetailMsg=" + strProgressMsg;

          // With a time remaining, the detail message gets a second line, such as "42%
          // complete\nTime remaining: 5 min|". Without one, the field is simply closed with '|'.
          if (String.IsNullOrEmpty(strTimeRemaining))
          {
            strMsg += "|";
          }
          else
          {
            strMsg += ("\nTime remaining: " + strTimeRemaining + "|");
          }

          Helper_SendCopyDataMsgToWindow(intptrEvent_ProgressWnd, strMsg);
        }
      }
      catch
      {
      }

    }

    /// <summary>
    /// Records that the download ended and classifies iRetCode: 0 is success, the abort code is
    /// cancellation and any other value is failure. Exactly one of the three flags ends up true.
    /// </summary>
    private static void FNCNotificationEvent_DownloadComplete(int iRetCode)
    {
      // 0x80004004 (abort) as the int the notification delivers, so it still compares equal once
      // the return code is widened to long.
      const int FNCNotificationDownloadCancelled = unchecked((int)0x80004004);

      bEvent_FNCNotificationDownloadFinished = true;
      lEvent_FNCNotificationDownloadResult = iRetCode;

      if (lEvent_FNCNotificationDownloadResult == 0)
      {
        bEvent_FNCNotificationDownloadSuccessful = true;
        bEvent_FNCNotificationDownloadCancelled = false;
        bEvent_FNCNotificationDownloadFailed = false;
      }
      else if (lEvent_FNCNotificationDownloadResult == FNCNotificationDownloadCancelled)
      {
        bEvent_FNCNotificationDownloadSuccessful = false;
        bEvent_FNCNotificationDownloadCancelled = true;
        bEvent_FNCNotificationDownloadFailed = false;
      }
      else
      {
        bEvent_FNCNotificationDownloadSuccessful = false;
        bEvent_FNCNotificationDownloadCancelled = false;
        bEvent_FNCNotificationDownloadFailed = true;
      }
    }

    /// <summary>
    /// Returns 1 when the agent reports the service enabled for the product and 0 when it reports
    /// it disabled. A missing GUID or any exception gives -1, with the exception text in
    /// strErrorMsg. The agent goes through the shared stack and is released on both the success and
    /// the exception path.
    /// </summary>
    public int FNCClient_IsServiceEnabled(string strProductGUID, ref string strErrorMsg)
    {
      const int IsServiceEnabled_Error = -1;
      const int IsServiceEnabled_Disabled = 0;
      const int IsServiceEnabled_Enabled = 1;

      bool isEnabled = false;
      string cleanProductGUID = Helper_FixInstallShieldString(strProductGUID);
      if (String.IsNullOrEmpty(cleanProductGUID))
      {
        strErrorMsg = "Product GUID is not specified.";
        return IsServiceEnabled_Error;
      }
      if (!cleanProductGUID.StartsWith("{"))
        cleanProductGUID = "{" + cleanProductGUID + "}";

      try
      {
        // Create a FNC Agent object
        FNCClient11Lib.USAgent fncAgent = (FNCClient11Lib.USAgent)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("B906071E-9281-44B9-BBDB-98893081D222")));

        stackFNCObjectsToRelease.Push(fncAgent);
        isEnabled = fncAgent.IsServiceEnabled(cleanProductGUID);
      }
      catch (Exception e)
      {
        strErrorMsg = "Exception occurred: " + e.ToString();
        ReleaseFNCObjects();
        return IsServiceEnabled_Error;
      }

      ReleaseFNCObjects();
      if (isEnabled)
        return IsServiceEnabled_Enabled;

      return IsServiceEnabled_Disabled;
    }

    /// <summary>
    /// Maps lEnable 1 to enable and 2 to disable. Any other value, such as 0, returns 1 without
    /// touching the agent. On success, strErrorMsg carries a confirmation text rather than an
    /// error.
    /// </summary>
    public int FNCClient_EnableService(string strProductGUID, long lEnable, ref string strErrorMsg)
    {
      const int EnableService_Success = 0;
      const int EnableService_FNCClientError = 2;
      const int EnableService_InvalidParamter = 1;

      bool enable = false;
      string cleanProductGUID = Helper_FixInstallShieldString(strProductGUID);
      if (String.IsNullOrEmpty(cleanProductGUID))
      {
        strErrorMsg = "Product GUID is not specified.";
        return EnableService_InvalidParamter;
      }
      if (!cleanProductGUID.StartsWith("{"))
        cleanProductGUID = "{" + cleanProductGUID + "}";

      if (lEnable != 1 && lEnable != 2)
      {
        strErrorMsg = "Unsupported value in parameter - pass 1 to enable or 2 to disable.";
        return EnableService_InvalidParamter;
      }

      if (lEnable == 1)
        enable = true;
      else
        enable = false;

      try
      {
        // Create a FNC Agent object
        FNCClient11Lib.USAgent fncAgent = (FNCClient11Lib.USAgent)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("B906071E-9281-44B9-BBDB-98893081D222")));

        stackFNCObjectsToRelease.Push(fncAgent);
        fncAgent.EnableService(cleanProductGUID, enable);
      }
      catch (Exception e)
      {
        strErrorMsg = "Exception occurred: " + e.ToString();
        ReleaseFNCObjects();
        return EnableService_FNCClientError;
      }

      ReleaseFNCObjects();
      if (enable)
        strErrorMsg = "Service has been enabled.";
      else
        strErrorMsg = "Service has been disabled.";

      return EnableService_Success;
    }

    /// <summary>
    /// Registers the product and version with the agent, then sets its notification server URL, in
    /// that order. GUID, version and URL are all required, and a missing one returns 1. An
    /// exception from either call returns 2 with the exception text.
    /// </summary>
    public int FNCClient_RegisterProduct(string strProductGUID, string strVersion, string strFNCServerURL, ref string strErrorMsg)
    {
      const int RegisterProduct_Success = 0;
      const int RegisterProduct_InvalidParameter = 1;
      const int RegisterProduct_FNCClientError = 2;

      string cleanProductGUID = Helper_FixInstallShieldString(strProductGUID);
      string cleanVersion = Helper_FixInstallShieldString(strVersion);
      string cleanFNCServerURL = Helper_FixInstallShieldString(strFNCServerURL);

      if (String.IsNullOrEmpty(cleanProductGUID))
      {
        strErrorMsg = "Product GUID is not specified.";
        return RegisterProduct_InvalidParameter;
      }
      if (!cleanProductGUID.StartsWith("{"))
        cleanProductGUID = "{" + cleanProductGUID + "}";

      if (String.IsNullOrEmpty(cleanVersion))
      {
        strErrorMsg = "Product version is not specified.";
        return RegisterProduct_InvalidParameter;
      }

      if (String.IsNullOrEmpty(cleanFNCServerURL))
      {
        strErrorMsg = "FNC Server URL is not specified.";
        return RegisterProduct_InvalidParameter;
      }

      try
      {
        // Create a FNC Agent object
        FNCClient11Lib.USAgent fncAgent = (FNCClient11Lib.USAgent)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("B906071E-9281-44B9-BBDB-98893081D222")));

        // Register is called through the IUSAgent6 interface with English as the language and the
        // fixed arguments shown. SetNotificationServerURL runs only if Register did not throw.
        stackFNCObjectsToRelease.Push(fncAgent);
        ((FNCClient11Lib.IUSAgent6)fncAgent).Register(cleanProductGUID, cleanVersion, FNCClient11Lib.LanguageCode.English, "", "Default", true, "");
        fncAgent.SetNotificationServerURL(cleanProductGUID, cleanFNCServerURL);
      }
      catch (Exception e)
      {
        strErrorMsg = "Exception occurred: " + e.ToString();
        ReleaseFNCObjects();
        return RegisterProduct_FNCClientError;
      }

      ReleaseFNCObjects();
      return RegisterProduct_Success;
    }

    /// <summary>
    /// Through a newly created profile manager, adds the group, sets one property value in it and
    /// uploads the product's profile collection, in that order. All four strings must be non-empty
    /// after NUL cutting, so an empty value cannot be set here. Exception text is appended to
    /// strErrorMsg rather than assigned, so any text the caller put there is kept.
    /// </summary>
    public int FNCClient_SetProductProfileProperty(string strProductGUID, string strGroupName, string strProperty, string strValue, ref string strErrorMsg)
    {
      const int SetProfileProperty_Success = 0;
      const int SetProfileProperty_InvalidParameter = 1;
      const int SetProfileProperty_FNCClientError = 2;

      string cleanProductGUID = Helper_FixInstallShieldString(strProductGUID);
      string cleanGroupName = Helper_FixInstallShieldString(strGroupName);
      string cleanProperty = Helper_FixInstallShieldString(strProperty);
      string cleanValue = Helper_FixInstallShieldString(strValue);

      if (String.IsNullOrEmpty(cleanProductGUID))
      {
        strErrorMsg = "Product GUID is not specified.";
        return SetProfileProperty_InvalidParameter;
      }
      if (!cleanProductGUID.StartsWith("{"))
        cleanProductGUID = "{" + cleanProductGUID + "}";

      if (String.IsNullOrEmpty(cleanGroupName))
      {
        strErrorMsg = "Profile group name is not specified.";
        return SetProfileProperty_InvalidParameter;
      }

      if (String.IsNullOrEmpty(cleanProperty))
      {
        strErrorMsg = "Profile property name is not specified.";
        return SetProfileProperty_InvalidParameter;
      }

      if (String.IsNullOrEmpty(cleanValue))
      {
        strErrorMsg = "Property value is not specified.";
        return SetProfileProperty_InvalidParameter;
      }

      try
      {
        FNCClient11Lib.ProfileMgr oFNCProfileMgr = (FNCClient11Lib.ProfileMgr)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("7D39C2C5-D11A-497F-9C9C-9573C0A6D87C")));
        oFNCProfileMgr.AddGroup(cleanProductGUID, cleanGroupName);
        oFNCProfileMgr.SetValue(cleanProductGUID, cleanGroupName, cleanProperty, cleanValue);
        oFNCProfileMgr.UploadCollection(cleanProductGUID);
        // The manager is released right after the upload; it is not pushed on the shared stack.
        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(oFNCProfileMgr);
      }
      catch (Exception e)
      {
        strErrorMsg += "Exception occurred while attempting to set profile property: " + e.ToString();
        return SetProfileProperty_FNCClientError;
      }

      return SetProfileProperty_Success;
    }

    /// <summary>
    /// Runs Helper_GetNotificationsThread on a new thread and polls it once per second for up to
    /// lTimeout seconds, clamped to 60..3600. A requested 10 becomes 60, and 7200 becomes 3600. If
    /// the time runs out, the thread is aborted and 5 is returned; otherwise the worker's result
    /// code and message are passed back.
    /// </summary>
    public int FNCClient_GetAllNotifications(string strProductGUID, string strVersionRegisteredWithFNCClient, string strOutputFile, long lTimeout, ref string strErrorMsg)
    {
      const int GetAllNotifications_Timeout = 5;

      string cleanProductGUID = Helper_FixInstallShieldString(strProductGUID);
      string cleanVersion = Helper_FixInstallShieldString(strVersionRegisteredWithFNCClient);
      string cleanOutputFile = Helper_FixInstallShieldString(strOutputFile);

      // The worker validates the cleaned arguments itself, so empty inputs come back as its result
      // codes 7, 8 or 9 instead of being rejected here.
      Thread threadGetNotifications = new Thread(Helper_GetNotificationsThread);
      Helper_NotificationsThreadData threadNotificationsData = new Helper_NotificationsThreadData(cleanProductGUID, cleanVersion, cleanOutputFile);

      if (lTimeout < 60)
        lTimeout = 60;  // min timeout of 60 seconds
      if (lTimeout > 3600)
        lTimeout = 3600;  // max timeout of 1 hour

      threadGetNotifications.Start(threadNotificationsData);

      // Each pass sleeps a full second, so the wait ends up to one second after the worker
      // finishes.
      while (lTimeout > 0 && threadGetNotifications.IsAlive)
      {
        Thread.Sleep(1000);
        lTimeout--;
      }

      if (lTimeout <= 0)
      {
        /* aborting thread isn't good EXCEPT here, since this is in a 
        * dll that's called from installer, there is no other way to
        * quit exe. 
        */
        threadGetNotifications.Abort();
        strErrorMsg = "Timeout expired.";
        return GetAllNotifications_Timeout;
      }

      // at this point, the thread  has exited
      if (!String.IsNullOrEmpty(threadNotificationsData.strResultMsg))
        strErrorMsg = threadNotificationsData.strResultMsg;

      // lResult is a long, but the worker only stores small codes that fit in an int.
      return (int)threadNotificationsData.lResult;
    }

    /// <summary>
    /// Logs one telemetry transaction through a new instrumentation manager. The product GUID and
    /// the action name are required; the group and the value may be empty. Creating the manager and
    /// logging are reported with separate codes, 2 and 3.
    /// </summary>
    public int FNCClient_LogTransaction(string strProductGUID, string strGroup, string strAction, string strStage, string strValue, ref string strErrorMsg)
    {
      const int LogTransaction_Success = 0;
      const int LogTransaction_InvalidParameter = 1;
      const int LogTransaction_FailedToInit = 2;
      const int LogTransaction_FNCClientError = 3;

      string cleanProductGUID = Helper_FixInstallShieldString(strProductGUID);
      string cleanGroup = Helper_FixInstallShieldString(strGroup);
      string cleanAction = Helper_FixInstallShieldString(strAction);
      string cleanStage = Helper_FixInstallShieldString(strStage);
      string cleanValue = Helper_FixInstallShieldString(strValue);

      if (String.IsNullOrEmpty(cleanProductGUID))
      {
        strErrorMsg = "Product GUID is not specified.";
        return LogTransaction_InvalidParameter;
      }
      if (!cleanProductGUID.StartsWith("{"))
        cleanProductGUID = "{" + cleanProductGUID + "}";

      if (String.IsNullOrEmpty(cleanAction))
      {
        strErrorMsg = "Action name is not specified.";
        return LogTransaction_InvalidParameter;
      }

      // '%' in the group, action or value becomes "(percent)" before truncation, so the expansion
      // counts toward the limit. A 95-character action with one '%' grows to 103 characters and is
      // cut to 99.
      if (cleanGroup.Contains<char>('%'))
        cleanGroup = cleanGroup.Replace("%", "(percent)");
      if (cleanAction.Contains<char>('%'))
        cleanAction = cleanAction.Replace("%", "(percent)");
      if (cleanValue.Contains<char>('%'))
        cleanValue = cleanValue.Replace("%", "(percent)");

      if (cleanGroup.Length >= TELEMETRY_TRANSACTION_MAX_SIZE_GROUP)
        cleanGroup = cleanGroup.Substring(0, TELEMETRY_TRANSACTION_MAX_SIZE_GROUP - 1);
      if (cleanAction.Length >= TELEMETRY_TRANSACTION_MAX_SIZE_ACTION)
        cleanAction = cleanAction.Substring(0, TELEMETRY_TRANSACTION_MAX_SIZE_ACTION - 1);
      if (cleanValue.Length >= TELEMETRY_TRANSACTION_MAX_SIZE_DESCRIPTION)
        cleanValue = cleanValue.Substring(0, TELEMETRY_TRANSACTION_MAX_SIZE_DESCRIPTION - 1);

      // Create a InstrumentationMgr object
      FNCClient11Lib.InstrumentationMgr fncInstrMgr = null;
      try
      {
        fncInstrMgr = (FNCClient11Lib.InstrumentationMgr)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("11D3ED8F-3FA3-4642-8A03-BED919B50C2E")));
      }
      catch (Exception e)
      {
        strErrorMsg += "Exception occurred while attempting to create Instrumentation Manager object: " + e.ToString();
        return LogTransaction_FailedToInit;
      }

      try
      {
        // Stage text is matched without case: Begin or Start logs TSstart, InProcess logs
        // TSinprocess, and End or Finish logs TSend. Anything else, including an empty stage, logs
        // TSunknown, so "In Process" and "Finished" count as unknown here, unlike in the XML
        // import.
        if (String.Compare(cleanStage, "Begin", true) == 0 || String.Compare(cleanStage, "Start", true) == 0)
        {
          fncInstrMgr.LogTransaction(cleanProductGUID, cleanGroup, cleanAction, FNCClient11Lib.TStage.TSstart, cleanValue);
        }
        else if (String.Compare(cleanStage, "InProcess", true) == 0)
        {
          fncInstrMgr.LogTransaction(cleanProductGUID, cleanGroup, cleanAction, FNCClient11Lib.TStage.TSinprocess, cleanValue);
        }
        else if (String.Compare(cleanStage, "End", true) == 0 || String.Compare(cleanStage, "Finish", true) == 0)
        {
          fncInstrMgr.LogTransaction(cleanProductGUID, cleanGroup, cleanAction, FNCClient11Lib.TStage.TSend, cleanValue);
        }
        else
        {
          fncInstrMgr.LogTransaction(cleanProductGUID, cleanGroup, cleanAction, FNCClient11Lib.TStage.TSunknown, cleanValue);
        }
      }
      catch (Exception e)
      {
        strErrorMsg += "Exception occurred while attempting to log transaction: " + e.ToString();
        return LogTransaction_FNCClientError;
      }

      // cleanup
      try
      {
        // After a successful log the manager is released, and any exception from the release is
        // ignored.
        if (fncInstrMgr != null)
          System.Runtime.InteropServices.Marshal.FinalReleaseComObject(fncInstrMgr);
      }
      catch
      {
      }

      return LogTransaction_Success;
    }

    /// <summary>
    /// Checks the agent's connection to the notification server, then uploads the product's stored
    /// transactions through a new instrumentation manager. A definite not-connected answer returns
    /// 1 without uploading. If creating the agent or the check itself throws, the exception is
    /// swallowed and the upload is still attempted.
    /// </summary>
    public int FNCClient_UploadTransactions(string strProductGUID, ref string strErrorMsg)
    {
      const int UploadTransactions_Success = 0;
      const int UploadTransactions_ConnectionError = 1;
      const int UploadTransactions_InvalidParameter = 2;
      const int UploadTransactions_FNCClientError = 3;

      string cleanProductGUID = Helper_FixInstallShieldString(strProductGUID);
      FNCClient11Lib.InstrumentationMgr fncInstrMgr = null;

      if (String.IsNullOrEmpty(cleanProductGUID))
      {
        strErrorMsg = "Product GUID is not specified.";
        return UploadTransactions_InvalidParameter;
      }
      if (!cleanProductGUID.StartsWith("{"))
        cleanProductGUID = "{" + cleanProductGUID + "}";

      try
      {
        FNCClient11Lib.USAgent fncAgent = (FNCClient11Lib.USAgent)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("B906071E-9281-44B9-BBDB-98893081D222")));
        // The connection is checked once with no waiting, unlike the notification worker, which
        // retries for up to 15 seconds.
        if (fncAgent.IsConnectedToNotificationServer(cleanProductGUID) == false)
        {
          strErrorMsg += "FNC Notification Server is not available.";
          try
          {
            if (fncAgent != null)
              System.Runtime.InteropServices.Marshal.FinalReleaseComObject(fncAgent);
          }
          catch
          {
          }

          return UploadTransactions_ConnectionError;
        }
        // The agent is released directly here, not through the shared stack.
        try
        {
          if (fncAgent != null)
            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(fncAgent);
        }
        catch
        {
        }
      }
      catch
      {
      }

      try
      {
        // An upload exception returns 3 with its text appended to strErrorMsg. The finally block
        // releases the manager on both outcomes.
        fncInstrMgr = (FNCClient11Lib.InstrumentationMgr)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("11D3ED8F-3FA3-4642-8A03-BED919B50C2E")));
        fncInstrMgr.UploadTransactions(cleanProductGUID);
      }
      catch (Exception e)
      {
        strErrorMsg += "Exception occurred while attempting to upload transactions: " + e.ToString();
        return UploadTransactions_FNCClientError;
      }
      finally
      {
        try
        {
          if (fncInstrMgr != null)
            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(fncInstrMgr);
        }
        catch
        {
        }
      }

      return UploadTransactions_Success;
    }

    /// <summary>
    /// Reads a UTF-8 XML file, selects transaction nodes by XPath, logs one transaction per node
    /// from its named child elements and can then upload them. lNumTransactionsProcessed and
    /// lNumTransactionsFailed are reset to 0 and then count the logged nodes and the skipped or
    /// failed ones. strErrorMsg collects a running report, not only errors. Returns 0 on success
    /// (including an empty file), 8 when nodes were found but none could be logged, and 1 when
    /// logging worked but the upload failed.
    /// </summary>
    public int FNCClient_LogAndUploadTransactionsFromXmlFile(string strProductGUID, long lUpload, string strSourceXmlFile, string strXmlNamespace, string strTransactionXPath, string strGroupNode, string strActionNode, string strStageNode, string strValueNode, ref long lNumTransactionsProcessed, ref long lNumTransactionsFailed, ref string strErrorMsg)
    {
      const string XmlNsPrefix = "nsprefix";
      const int LogAndUpload_Success = 0;
      const int LogAndUpload_FailedToUpload = 1;
      const int LogAndUpload_InvalidParameter = 2;
      const int LogAndUpload_NotUTF8 = 3;
      const int LogAndUpload_FailedToReadFile = 4;
      const int LogAndUpload_FailedToParse = 5;
      const int LogAndUpload_NoNodesFound = 6;
      const int LogAndUpload_FNCClientError = 7;
      const int LogAndUpload_NoTransactionsLogged = 8;

      bool bUpload;

      string cleanProductGUID = Helper_FixInstallShieldString(strProductGUID);
      string cleanSourceXmlFile = Helper_FixInstallShieldString(strSourceXmlFile);
      string cleanXmlNamespace = Helper_FixInstallShieldString(strXmlNamespace);
      string cleanTransactionXPath = Helper_FixInstallShieldString(strTransactionXPath);
      string cleanGroupNode = Helper_FixInstallShieldString(strGroupNode);
      string cleanActionNode = Helper_FixInstallShieldString(strActionNode);
      string cleanStageNode = Helper_FixInstallShieldString(strStageNode);
      string cleanValueNode = Helper_FixInstallShieldString(strValueNode);
      string strSourceXmlData = "";

      lNumTransactionsProcessed = 0;
      lNumTransactionsFailed = 0;

      if (String.IsNullOrEmpty(cleanProductGUID))
      {
        strErrorMsg = "Product GUID is not specified.";
        return LogAndUpload_InvalidParameter;
      }
      if (!cleanProductGUID.StartsWith("{"))
        cleanProductGUID = "{" + cleanProductGUID + "}";

      if (String.IsNullOrEmpty(cleanSourceXmlFile))
      {
        strErrorMsg = "Source XML file is not specified.";
        return LogAndUpload_InvalidParameter;
      }

      // The stage node name is optional. Without it, every transaction is logged at the start
      // stage.
      if (String.IsNullOrEmpty(cleanTransactionXPath) || String.IsNullOrEmpty(cleanGroupNode)
      || String.IsNullOrEmpty(cleanActionNode) || String.IsNullOrEmpty(cleanValueNode))
      {
        strErrorMsg = "Source XML node info is not specified.";
        return LogAndUpload_InvalidParameter;
      }

      // The report is cleared here so it starts empty; the validation failures above each assign a
      // single message of their own instead.
      strErrorMsg = "";

      // Only 1 requests the upload; 0, 2 or any other value skips it.
      if (lUpload == 1)
        bUpload = true;
      else
        bUpload = false;

      // The path gets a leading slash when it lacks one, so "Transactions/Item" becomes
      // "/Transactions/Item".
      if (cleanTransactionXPath.StartsWith("/") == false)
        cleanTransactionXPath = "/" + cleanTransactionXPath;

      /* read the XML file */
      try
      {
        // The true argument lets the reader detect the encoding from a byte order mark. A file
        // without one is read as UTF-8.
        StreamReader srSource = new StreamReader(cleanSourceXmlFile, true);
        strSourceXmlData = srSource.ReadToEnd();
        // A blank or whitespace-only file counts as success with nothing processed, and the method
        // returns before the encoding check.
        if (String.IsNullOrWhiteSpace(strSourceXmlData))
        {
          lNumTransactionsProcessed = 0;
          lNumTransactionsFailed = 0;
          strErrorMsg = "The file is empty. No transaction items to upload.";
          srSource.Close();
          return LogAndUpload_Success;
        }

        // CurrentEncoding reflects byte order mark detection only after a read, which is why the
        // check comes after ReadToEnd. A UTF-16 file with a byte order mark is rejected with 3.
        if (srSource.CurrentEncoding.EncodingName != System.Text.Encoding.UTF8.EncodingName)
        {
          strErrorMsg = "The specified XML file is not in UTF-8 format.";
          srSource.Close();
          return LogAndUpload_NotUTF8;
        }

        srSource.Close();
      }
      catch (Exception e)
      {
        strErrorMsg = "Failed to read the XML file: " + e.ToString();
        return LogAndUpload_FailedToReadFile;
      }

      XmlDocument doc;
      XmlNamespaceManager nsManager;
      try
      {
        doc = new XmlDocument();
        // With no resolver, external DTDs and entities are not fetched while the document loads.
        doc.XmlResolver = null;
        doc.LoadXml(strSourceXmlData);
        // The namespace is bound to the fixed prefix "nsprefix" so that XPath steps can name
        // elements in a default namespace, which unprefixed XPath 1.0 steps cannot match.
        nsManager = new XmlNamespaceManager(doc.NameTable);
        if (cleanXmlNamespace.Length > 0)
          nsManager.AddNamespace(XmlNsPrefix, cleanXmlNamespace);
      }
      catch (Exception e)
      {
        strErrorMsg = "Exception occurred while parsing XML data: " + e.ToString();
        return LogAndUpload_FailedToParse;
      }

      // from doc, select nodes that match given the transaction node-path
      XmlNodeList nList;
      try
      {
        if (cleanXmlNamespace.Length > 0)
        {
          // The path, its '/' separator and "nsprefix:" are passed to
          // XMLUtils.Helper_AddPrefixToTokens. The result is searched on the descendant axis from
          // the document element, using the namespace manager.
          string strWithPrefix = XMLUtils.Helper_AddPrefixToTokens(cleanTransactionXPath, '/', (XmlNsPrefix + ":"));
          nList = doc.DocumentElement.SelectNodes("descendant::" + strWithPrefix, nsManager);
        }
        else
        {
          nList = doc.DocumentElement.SelectNodes(cleanTransactionXPath);
        }
      }
      catch (Exception e)
      {
        strErrorMsg = "Xml parsing error: " + e.ToString();
        // XPath errors are reported with the same code 6 as an empty match.
        return LogAndUpload_NoNodesFound;
      }

      if (nList == null)
      {
        strErrorMsg = "Xml parsing error: no nodes matching '" + cleanTransactionXPath + "' were found.";
        return LogAndUpload_NoNodesFound;
      }

      if (nList.Count == 0)
      {
        strErrorMsg = "No nodes matching '" + cleanTransactionXPath + "' were found.";
        return LogAndUpload_NoNodesFound;
      }

      // create a InstrumentationMgr object
      FNCClient11Lib.InstrumentationMgr fncInstrMgr = null;
      try
      {
        fncInstrMgr = (FNCClient11Lib.InstrumentationMgr)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("11D3ED8F-3FA3-4642-8A03-BED919B50C2E")));
      }
      catch (Exception e)
      {
        strErrorMsg = "Exception occurred while attempting to create Instrumentation Manager object: " + e.ToString();
        return LogAndUpload_FNCClientError;
      }

      int numBadTransactions = 0;
      // Nodes are processed in document order, and each one gives at most one transaction.
      foreach (XmlNode node in nList)
      {
        // reset values
        string strGroup = "", strActionName = "", strValue = "";
        // The stage defaults to start and changes only for the in-progress or end spellings listed
        // below. Any other text, such as "Begin", stays at start.
        FNCClient11Lib.TStage stageTransaction = FNCClient11Lib.TStage.TSstart;

        // get values from child nodes
        XmlNodeList cnList = node.ChildNodes;
        foreach (XmlNode cNode in cnList)
        {
          // Child names are compared by LocalName without case, so prefixes are ignored. If
          // several children match the same name, the last one's text wins. The checks are
          // separate ifs, so one child can fill more than one field when node names coincide.
          if (String.Compare(cNode.LocalName, cleanGroupNode, true) == 0)
          {
            strGroup = cNode.InnerText;
          }
          if (String.Compare(cNode.LocalName, cleanActionNode, true) == 0)
          {
            strActionName = cNode.InnerText;
          }
          if (cleanStageNode.Length > 0 && String.Compare(cNode.LocalName, cleanStageNode, true) == 0)
          {
            if (String.Compare(cNode.InnerText, "InProgress", true) == 0
            || String.Compare(cNode.InnerText, "In Progress", true) == 0
            || String.Compare(cNode.InnerText, "InProcess", true) == 0
            || String.Compare(cNode.InnerText, "In Process", true) == 0)
            {
              stageTransaction = FNCClient11Lib.TStage.TSinprocess;
            }
            if (String.Compare(cNode.InnerText, "End", true) == 0
            || String.Compare(cNode.InnerText, "Finish", true) == 0
            || String.Compare(cNode.InnerText, "Finished", true) == 0)
            {
              stageTransaction = FNCClient11Lib.TStage.TSend;
            }
          }
          if (String.Compare(cNode.LocalName, cleanValueNode, true) == 0)
          {
            strValue = cNode.InnerText;
          }
        }

        // A node missing its group, action or value text is counted as both bad and failed and is
        // not logged. The stage child is optional.
        if (String.IsNullOrEmpty(strGroup) || String.IsNullOrEmpty(strActionName) || String.IsNullOrEmpty(strValue))
        {
          numBadTransactions++;
          lNumTransactionsFailed++;
          continue;
        }

        try
        {
          // The same limit-minus-one truncation as in FNCClient_LogTransaction applies, but '%' is
          // not replaced here.
          if (strGroup.Length >= TELEMETRY_TRANSACTION_MAX_SIZE_GROUP)
            strGroup = strGroup.Substring(0, TELEMETRY_TRANSACTION_MAX_SIZE_GROUP - 1);
          if (strActionName.Length >= TELEMETRY_TRANSACTION_MAX_SIZE_ACTION)
            strActionName = strActionName.Substring(0, TELEMETRY_TRANSACTION_MAX_SIZE_ACTION - 1);
          if (strValue.Length >= TELEMETRY_TRANSACTION_MAX_SIZE_DESCRIPTION)
            strValue = strValue.Substring(0, TELEMETRY_TRANSACTION_MAX_SIZE_DESCRIPTION - 1);

          fncInstrMgr.LogTransaction(cleanProductGUID, strGroup, strActionName, stageTransaction, strValue);
        }
        catch
        {
          // A log exception counts as failed but not as bad, so the bad count is always part of
          // the failed count.
          lNumTransactionsFailed++;
          continue;
        }

        lNumTransactionsProcessed++;

        // Only the first 20 logged transactions are listed. The 21st adds a single note, and later
        // ones add nothing.
        if (lNumTransactionsProcessed <= 20)
          strErrorMsg += "\r\nGroup: '" + strGroup + "', action: '" + strActionName + "', value: '" + strValue + "'";
        if (lNumTransactionsProcessed == 21)
          strErrorMsg += "\r\nNot showing transaction above count 20.";

        // slow down a bit to avoid duplicate log file names
        Thread.Sleep(10);   // 10ms is arbitrary, can probably use a lower value
      }

      // remove reference to FNCClient object
      try
      {
        if (fncInstrMgr != null)
          System.Runtime.InteropServices.Marshal.FinalReleaseComObject(fncInstrMgr);
      }
      catch
      {
      }

      // The found count covers every selected node, including skipped ones. For example, 10 nodes
      // with 2 missing data are reported as 10 found and 2 without required data.
      if (numBadTransactions == 0)
        strErrorMsg += "\r\nFound " + nList.Count + " transaction items. All items contained required data.";
      else
        strErrorMsg += "\r\nFound " + nList.Count + " transaction items. " + numBadTransactions + " items did not contain required data.";

      // With nothing logged, the method returns 8 before the upload step, whether the nodes lacked
      // data or every log call threw.
      if (lNumTransactionsProcessed == 0)
      {
        strErrorMsg += "\r\nFailed to log all " + lNumTransactionsFailed + " transactions.";
        return LogAndUpload_NoTransactionsLogged;
      }

      if (lNumTransactionsFailed == 0)
      {
        strErrorMsg += "\r\nSuccessfully logged all " + lNumTransactionsProcessed + " transaction(s).";
      }
      else
      {
        strErrorMsg += "\r\nSuccessfully logged " + lNumTransactionsProcessed + " transaction(s). Failed to log " + lNumTransactionsFailed + " transaction(s).";
      }

      if (!bUpload)
      {
        strErrorMsg += "\r\nSkipped upload.";
        return LogAndUpload_Success;
      }

      string strUploadErrMsg = "";
      // The upload goes through FNCClient_UploadTransactions with the already-braced GUID. Any
      // non-zero result there becomes 1 here, with that method's message appended.
      if (FNCClient_UploadTransactions(cleanProductGUID, ref strUploadErrMsg) != 0)
      {
        strErrorMsg += "\r\nFailed to upload the transactions: " + strUploadErrMsg;
        return LogAndUpload_FailedToUpload;
      }
      strErrorMsg += "\r\nSuccessfully uploaded all transactions.";

      return LogAndUpload_Success;
    }

    /// <summary>
    /// Reads the current Windows account name and SID and creates the per-user folder chain under
    /// %APPDATA%. It then stores the account name as a profile property whose value is the SID, and
    /// uploads the profile collection. Failures reading the account are only noted, and the method
    /// carries on. Folder or profile failures return 2, 3 or 4, while an upload failure is only
    /// noted and the result is still 0.
    /// </summary>
    public int FNCClient_CreateUserProfile(string strProductGUID, ref string strErrorMsg)
    {
      const int CreateUserProfile_Success = 0;
      const int CreateUserProfile_InvalidParameter = 1;
      const int CreateUserProfile_FailedToCreateFolder = 2;
      const int CreateUserProfile_FailedToInit = 3;
      const int CreateUserProfile_FNCClientError = 4;

      string cleanProductGUID = Helper_FixInstallShieldString(strProductGUID);
      string strWindowsUserAccountName = "";
      string strWindowsUserNameWithoutDomain = "";
      string strWindowsUserAccountSID = "";

      if (String.IsNullOrEmpty(cleanProductGUID))
      {
        strErrorMsg = "Product GUID is not specified.";
        return CreateUserProfile_InvalidParameter;
      }
      if (!cleanProductGUID.StartsWith("{"))
        cleanProductGUID = "{" + cleanProductGUID + "}";

      strErrorMsg = "";


      try
      {
        System.Security.Principal.WindowsIdentity user = System.Security.Principal.WindowsIdentity.GetCurrent();
        strWindowsUserAccountName = user.Name;
        if (String.IsNullOrEmpty(strWindowsUserAccountName))
        {
          strWindowsUserAccountName = "";
        }
        else if (strWindowsUserAccountName.Contains<char>('\\'))
        {
          // Only the part after the last backslash is kept, so "DOMAIN\alice" gives "alice". A
          // name without a backslash is used whole.
          strWindowsUserNameWithoutDomain = strWindowsUserAccountName.Substring(strWindowsUserAccountName.LastIndexOf('\\') + 1);
        }
        else
        {
          strWindowsUserNameWithoutDomain = strWindowsUserAccountName;
        }

        // The user's own SID is the profile value; the token owner is the Administrators group
        // when the installer runs elevated.
        strWindowsUserAccountSID = user.User.ToString();
        if (String.IsNullOrEmpty(strWindowsUserAccountSID))
        {
          strWindowsUserAccountSID = "";
        }
      }
      catch (Exception e)
      {
        strErrorMsg += "Failed to get Windows account info: " + e.ToString() + Environment.NewLine;
      }


      // Each of the three nested folders is created only if it is missing, and each step is
      // recorded in strErrorMsg.
      try
      {
        // determine %APPDATA% location
        string strAppDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        strErrorMsg += "%APPDATA% dir: '" + strAppDataDir + "'" + Environment.NewLine;

        string strFLEXDir = Path.Combine(strAppDataDir, "FLEXnet");
        if (Directory.Exists(strFLEXDir) == false)
        {
          strErrorMsg += "Creating '" + strFLEXDir + "'..." + Environment.NewLine;
          Directory.CreateDirectory(strFLEXDir);
        }

        string strConnectDir = Path.Combine(strFLEXDir, "Connect");
        if (Directory.Exists(strConnectDir) == false)
        {
          strErrorMsg += "Creating '" + strConnectDir + "'..." + Environment.NewLine;
          Directory.CreateDirectory(strConnectDir);
        }

        string strTelemetryDir = Path.Combine(strConnectDir, "Database");
        if (Directory.Exists(strTelemetryDir) == false)
        {
          strErrorMsg += "Creating '" + strTelemetryDir + "'..." + Environment.NewLine;
          Directory.CreateDirectory(strTelemetryDir);
        }
        else
        {
          strErrorMsg += "'" + strTelemetryDir + "' already exists." + Environment.NewLine;
        }

        /* user can be re-mapped using SID, but account name is overridden by the key,
         * so must create a dir w/ correct account name */
        if (String.IsNullOrEmpty(strWindowsUserNameWithoutDomain) == false
          && strAppDataDir.Contains(@"\" + strWindowsUserNameWithoutDomain + @"\") == false
          && strAppDataDir.Contains(@"\Default\") == true)
        {
          // Reached when the %APPDATA% path runs through a Default folder and does not already
          // contain the user's name. For user alice, "C:\Users\Default\AppData\Roaming" becomes
          // "C:\Users\alice\AppData\Roaming", and the same three-level folder chain is created
          // there too.
          strAppDataDir = strAppDataDir.Replace("Default", strWindowsUserNameWithoutDomain);

          strFLEXDir = Path.Combine(strAppDataDir, "FLEXnet");
          if (Directory.Exists(strFLEXDir) == false)
          {
            strErrorMsg += "Creating '" + strFLEXDir + "'..." + Environment.NewLine;
            Directory.CreateDirectory(strFLEXDir);
          }

          strConnectDir = Path.Combine(strFLEXDir, "Connect");
          if (Directory.Exists(strConnectDir) == false)
          {
            strErrorMsg += "Creating '" + strConnectDir + "'..." + Environment.NewLine;
            Directory.CreateDirectory(strConnectDir);
          }

          strTelemetryDir = Path.Combine(strConnectDir, "Database");
          if (Directory.Exists(strTelemetryDir) == false)
          {
            strErrorMsg += "Creating '" + strTelemetryDir + "'..." + Environment.NewLine;
            Directory.CreateDirectory(strTelemetryDir);
          }
          else
          {
            strErrorMsg += "'" + strTelemetryDir + "' already exists." + Environment.NewLine;
          }
        }
      }
      catch (Exception e)
      {
        // A failure in either folder chain stops the method with 2 before the profile manager is
        // created.
        strErrorMsg += "Failed to create FNC Agent's user profile folder: " + e.ToString();
        return CreateUserProfile_FailedToCreateFolder;
      }


      // create FNC Profile Manager object
      FNCClient11Lib.ProfileMgr fncProfileMgr;

      try
      {
        fncProfileMgr = (FNCClient11Lib.ProfileMgr)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("7D39C2C5-D11A-497F-9C9C-9573C0A6D87C")));
        if (fncProfileMgr == null)
        {
          strErrorMsg += "Failed to initialize Profile Manager object.";
          return CreateUserProfile_FailedToInit;
        }

        // An empty name or SID falls back to "Default", so SetValue always gets non-empty text.
        // The account name is the property name and the SID is its value, in the product's unnamed
        // group "".
        if (String.IsNullOrEmpty(strWindowsUserAccountName))
          strWindowsUserAccountName = "Default";
        if (String.IsNullOrEmpty(strWindowsUserAccountSID))
          strWindowsUserAccountSID = "Default";

        // set values in profile
        fncProfileMgr.SetValue(cleanProductGUID, "", strWindowsUserAccountName, strWindowsUserAccountSID);
        strErrorMsg += "Successfully set profile property." + Environment.NewLine;

      }
      catch (Exception e)
      {
        strErrorMsg += "Exception occurred while attempting to configure user profile: " + e.ToString();
        return CreateUserProfile_FNCClientError;
      }


      // upload profile
      try
      {
        // An upload exception is only appended to the report, and the method still returns
        // success.
        fncProfileMgr.UploadCollection(cleanProductGUID);
        strErrorMsg += "Successfully uploaded profile collection." + Environment.NewLine;

      }
      catch (Exception e)
      {
        strErrorMsg += "Exception occurred while attempting to upload user profile: " + e.ToString();
      }

      // cleanup
      try
      {
        if (fncProfileMgr != null)
          System.Runtime.InteropServices.Marshal.FinalReleaseComObject(fncProfileMgr);
      }
      catch
      {
      }

      return CreateUserProfile_Success;
    }

  }
}
