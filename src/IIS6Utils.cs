using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.DirectoryServices;
using System.Reflection;

namespace Priveren.InstallUtils
{
    //=================================================================================================
    // Class:   IIS6Utils
    // Purpose: Export IIS6 functions.
    //=================================================================================================
    public class IIS6Utils
    {
        //=================================================================================================
        // Function: Helper_FixInstallShieldString
        // Purpose:  Review an InstallShield string and remove non-human-readable characters from it.
        // Input:    strInstallShieldString: String from InstallShield.
        // Return:   The fixed string.
        // Note:     The string returned by InstallShield contains non-human-readable characters.
        //           This function reviews the string and removes all non-human-readable characters.
        //=================================================================================================
        private string Helper_FixInstallShieldString(string strInstallShieldString)
        {
            // Null and empty input both give "", and a NUL as the first character also gives ""
            // before anything is copied. Otherwise the characters are copied up to the first NUL,
            // so a padded buffer such as "web1\0\0\0" comes back as "web1". Every public method
            // runs its string inputs through here, so later checks such as Length == 0 and
            // StartsWith see the trimmed value.
            if (strInstallShieldString == null) return "";
            if (string.IsNullOrEmpty(strInstallShieldString)) return "";
            if (strInstallShieldString[0] == (char)0) return "";
            StringBuilder sbRet = new StringBuilder();
            foreach (char ch in strInstallShieldString)
            {
                // The loop stops at the first NUL instead of skipping it, so any text after an
                // embedded NUL is dropped: "a\0b" gives "a".
                if (ch == 0) break;
                sbRet.AppendFormat("{0}", ch);
            }
            return sbRet.ToString();
        }

        //=================================================================================================
        // Function: Helper_StringIsInList
        // Purpose:  Determine if a specific string is in a list of strings.
        // Input:    list:     The string list.
        //           strStr:   The string to look for.
        // Input/Output: None.
        // Output:   None.
        // Return:   True if the string is in the list; false otherwise.
        //=================================================================================================
        private bool Helper_StringIsInList(List<string> list, string strStr, bool bIgnoreCase)
        {
            // A null or empty list gives false, and so does a null or empty search string, so an
            // empty value never counts as present. Matching uses string.Compare with the
            // ignore-case flag, so with bIgnoreCase true "Default" matches "default". The first
            // match ends the scan.
            if (list == null) return false;
            if (list.Count == 0) return false;
            if (string.IsNullOrEmpty(strStr)) return false;
            foreach (string str in list)
            {
                if (string.Compare(str, strStr, bIgnoreCase) == 0) return true;
            }
            return false;
        }

        //=================================================================================================
        // Function: Helper_DirEntryExists
        // Purpose:  Determine if an object exists in the directory service.
        // Input:    deDirEntry:     A directory entry object.
        //           strDirEntryPath: The path of the object to look for.
        //           bFirstCall:     True if this is the first call (in a recursive function), false otherwise.
        // Input/Output: None.
        // Output:   strErr:         A descriptive status string in case of error.
        // Notes:    The output is either of:
        //           -1 - Error
        //            0 - Not found
        //            1 - Found
        //=================================================================================================
        private int Helper_DirEntryExists(DirectoryEntry deDirEntry, string strDirEntryPath, bool bFirstCall, ref string strErr)
        {
            int iRes;
            string strPath;
            // Only the outermost call trims the path. Recursive calls pass the string that is
            // already trimmed, so it is not processed again at every level.
            if (bFirstCall)
            {
                strPath = Helper_FixInstallShieldString(strDirEntryPath);
            }
            else
            {
                strPath = strDirEntryPath;
            }
            iRes = string.Compare(deDirEntry.Path, strPath, true);
            if (iRes == 0) return 1;

            try
            {
                // The walk is depth-first and pre-order: each child's path is compared, then that
                // child's subtree is searched before the next sibling. The first hit returns 1 at
                // once. A -1 from any depth stops the whole walk and rises to the top with strErr
                // already set by the level that failed. A result of 0 means the whole subtree was
                // visited, so a miss under a broad root costs a full walk of that tree.
                foreach (DirectoryEntry de in deDirEntry.Children)
                {
                    iRes = string.Compare(de.Path, strPath, true);
                    if (iRes == 0) return 1;
                    iRes = Helper_DirEntryExists(de, strPath, false, ref strErr);
                    if (iRes == -1) return -1;
                    if (iRes == 1) return 1;
                }
            }
            catch (Exception ex)
            {
                // Any exception while enumerating children or reading a path becomes -1, with the
                // full exception text in strErr. A failing recursive call reports to its parent
                // through this return value instead of throwing.
                strErr = ex.ToString();
                return -1;
            }
            return 0;
        }

        //=================================================================================================
        // Function: Helper_DirEntryGetAllPropertiesAndValues
        // Purpose:  Return all directory entry properties and their values.
        // Input:    deDirEntry: A directory entry object.
        //           listProperties: The list to add directory entry properties and their values to.
        // Input/Output: None.
        // Output:   None.
        //=================================================================================================
        private int Helper_DirEntryGetAllPropertiesAndValues
        (
            DirectoryEntry deDirEntry,
            ref List<string> listProperties
        )
        {
            try
            {
                // The caller's list is emptied first, so its earlier contents are lost even if the
                // method then fails. Each property becomes one "Name=Value" line built from the
                // Value's ToString, so a multi-valued property shows the array type name
                // "System.Object[]". A property whose Value is null throws inside the try, and the
                // method then returns -1 with the list partly filled. On success the return is the
                // number of lines, one per property.
                listProperties.Clear();
                System.Collections.IEnumerator ienum = deDirEntry.Properties.PropertyNames.GetEnumerator();
                while (ienum.MoveNext())
                {
                    string strProperty = ienum.Current.ToString();
                    string strValue = deDirEntry.Properties[strProperty].Value.ToString();
                    listProperties.Add(strProperty + "=" + strValue);
                }
            }
            catch
            {
                return -1;
            }
            return listProperties.Count;
        }

        //=================================================================================================
        // Function: Helper_DirEntryGetAllInfo
        // Purpose:  Return all directory entry properties and their values.
        // Input:    deDirEntry: A directory entry object.
        //           listProperties: The list to add directory entry properties and their values to.
        //           strErr: A descriptive status string in case of an error.
        // Input/Output: None.
        // Output:   None.
        //=================================================================================================
        private int Helper_DirEntryGetAllInfo
        (
            DirectoryEntry deDirEntry,
            ref List<string> listProperties,
            ref string strErr
        )
        {
            try
            {
                // The list is cleared, and then seven header lines about the entry come first,
                // each starting with a space and quoting its value. After them comes one line per
                // property. Everything is in one try, so a failure reading any header (for example
                // Parent) or any property returns -1 with strErr set and the list partly filled.
                // On success the return is the final line count: 7 plus the number of properties.
                listProperties.Clear();
                listProperties.Add(" Schema entry: '" + deDirEntry.SchemaEntry.ToString() + "'");
                listProperties.Add(" Name: '" + deDirEntry.Name + "'");
                listProperties.Add(" Path: '" + deDirEntry.Path + "'");
                listProperties.Add(" Parent: '" + deDirEntry.Parent.ToString() + "'");
                listProperties.Add(" Authentication type: '" + deDirEntry.AuthenticationType.ToString() + "'");
                listProperties.Add(" Guid: '" + deDirEntry.Guid.ToString() + "'");
                listProperties.Add(" Username: '" + deDirEntry.Username + "'");
                string strProperty, strPropValue, strPropType;
                System.Collections.IEnumerator ienum = deDirEntry.Properties.PropertyNames.GetEnumerator();
                while (ienum.MoveNext())
                {
                    strProperty = ienum.Current.ToString();
                    // A null Value is shown as "null" for both the value and the type, instead of
                    // calling GetType or ToString on it.
                    if (deDirEntry.Properties[strProperty].Value == null)
                    {
                        strPropValue = "null";
                        strPropType = "null";
                    }
                    else
                    {
                        strPropType = deDirEntry.Properties[strProperty].Value.GetType().ToString();
                        // Multi-valued properties come back as object[]. Each element is listed
                        // with a 1-based index and its own runtime type, and ends with "|". For
                        // example, the two strings "a" and "b" give
                        // "(1-System.String)a|(2-System.String)b|".
                        if (string.Compare(strPropType, "System.Object[]", true) == 0)
                        {
                            StringBuilder sbObj = new StringBuilder();
                            int iArrIndex = 0;
                            string strArrayType;
                            foreach (object obj in deDirEntry.Properties[strProperty])
                            {
                                iArrIndex++;
                                strArrayType = obj.GetType().ToString();
                                sbObj.Append("(" + iArrIndex.ToString() + "-" + strArrayType + ")" + obj.ToString() + "|");
                            }
                            strPropValue = sbObj.ToString();
                        }
                        else if (string.Compare(strPropType, "System.__ComObject", true) == 0)
                        {
                            strPropValue = deDirEntry.Properties[strProperty].Value.ToString();
                        }
                        else
                        {
                            strPropValue = deDirEntry.Properties[strProperty].Value.ToString();
                        }
                    }
                    // The mask keeps the usual "Name=... (type: T)" shape, so these lines sort and
                    // read like the others while their values never reach the output.
                    if (string.Equals(strProperty, "AnonymousUserPass", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(strProperty, "WAMUserPass", StringComparison.OrdinalIgnoreCase))
                    {
                        // Do not retrieve the potential password of the user.
                        listProperties.Add(strProperty + "=********** (type: " + strPropType + ")");
                    }
                    else
                    {
                        listProperties.Add(strProperty + "=" + strPropValue + " (type: " + strPropType + ")");
                    }
                }
                // The default string comparer sorts whole lines, header lines included. So the
                // result is ordered by that comparer, not in the order the lines were added.
                listProperties.Sort();
            }
            catch (Exception ex)
            {
                strErr = ex.ToString();
                return -1;
            }
            return listProperties.Count;
        }

        //=================================================================================================
        // Function: Helper_DirEntryGetAllChildrenClassNamesAndPaths
        // Purpose:  Retrieve all directory entry children names and paths.
        // Input:    deDirEntry: A directory entry object.
        //           strClassNamePrefix: Prefix to set before the class name.
        //           listClassNames: The list of strings to add the child class name (plus the path) to.
        // Input/Output: None.
        // Output:   None.
        //=================================================================================================
        private int Helper_DirEntryGetAllChildrenClassNamesAndPaths
        (
            DirectoryEntry deDirEntry,
            string strClassNamePrefix,
            ref List<string> listClassNames
        )
        {
            try
            {
                string strClassName, strDirEntry;
                foreach (DirectoryEntry de in deDirEntry.Children)
                {
                    // With an empty prefix the path starts at the child's schema class. Otherwise
                    // the class is appended after a "/". With the prefix "IIsWebService", a site
                    // child gives "IIsWebService/IIsWebServer", and that site's root directory
                    // gives "IIsWebService/IIsWebServer/IIsWebVirtualDir".
                    if (strClassNamePrefix.Length == 0)
                    {
                        strClassName = de.SchemaClassName;
                    }
                    else
                    {
                        strClassName = strClassNamePrefix + "/" + de.SchemaClassName;
                    }
                    // Each line has the form "ClassPath  (Name: 'n', Path: 'p')", with two spaces
                    // before the parenthesis.
                    strDirEntry = strClassName;
                    strDirEntry = strDirEntry + "  (Name: '" + de.Name + "'";
                    strDirEntry = strDirEntry + ", Path: '" + de.Path + "')";
                    // Lines are added in pre-order: the child's line goes in before its own
                    // children, which the recursive call appends using the longer class path as
                    // their prefix. The recursive call's return value is not looked at. The list
                    // is not cleared, so the count returned includes anything the caller put in
                    // beforehand.
                    listClassNames.Add(strDirEntry);
                    Helper_DirEntryGetAllChildrenClassNamesAndPaths(de, strClassName, ref listClassNames);
                }
            }
            catch
            {
                return -1;
            }
            return listClassNames.Count;
        }

        //=================================================================================================
        // Function: Helper_DirEntryGetAllChildrenPaths
        // Purpose:  Retrieve all directory entry children paths.
        // Input:    deDirEntry: A directory entry object.
        //           strClassName: The class name of children to retrieve.
        //           listPaths: The list of strings to add the child path to.
        // Input/Output: None.
        // Output:   None.
        //=================================================================================================
        private int Helper_DirEntryGetAllChildrenPaths
        (
            DirectoryEntry deDirEntry,
            string strClassName,
            ref List<string> listPaths
        )
        {
            try
            {
                foreach (DirectoryEntry de in deDirEntry.Children)
                {
                    // An empty class name selects every descendant. Otherwise the schema class
                    // must match exactly, case included. The recursion runs for every child,
                    // matched or not, so matching entries that sit under entries of another class
                    // (such as virtual directories under a site) are still found.
                    if (strClassName.Length == 0 ||
                        strClassName == de.SchemaClassName)
                    {
                        listPaths.Add(de.Path);
                    }
                    Helper_DirEntryGetAllChildrenPaths(de, strClassName, ref listPaths);
                }
            }
            catch
            {
                return -1;
            }
            // Returns the list's total count. Callers in this class pass a new list, so for them
            // this equals the number of matches.
            return listPaths.Count;
        }

        //=================================================================================================
        // Function: IIS6GetSchema
        // Purpose:  Retrieve all objects in the IIS schema.
        // Input:    strOutputFile: A string specifying the output file.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6GetSchema
        (
            string strOutputFile,
            ref string strErrorMsg
        )
        {
            // The name is cut at the installer's NUL padding; null, empty and NUL-led names are
            // rejected here.
            strOutputFile = Helper_FixInstallShieldString(strOutputFile);
            // Return codes: 1 when the output name is missing or the file cannot be opened, 2 when
            // browsing the schema fails, and 0 on success.
            if (strOutputFile == "")
            {
                strErrorMsg = "The output file is not specified.";
                return 1;
            }
            TextWriter tw = null;
            try
            {
                // StreamWriter creates the file or overwrites an existing one, so each run
                // replaces the previous dump.
                tw = new StreamWriter(strOutputFile);
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred while opening output file for writing: " + ex.ToString();
                return 1;
            }

            int iRet, iNumSchemaChildren;
            iNumSchemaChildren = 0;
            try
            {
                tw.WriteLine("Browsing 'IIS://localhost/Schema'...");
                // Each direct child of the schema container gets a separator line and then eight
                // lines, each carrying the 1-based counter, for example "IIS schema child 3 -
                // name: '...'".
                DirectoryEntry schemaRoot = new DirectoryEntry("IIS://localhost/Schema");
                foreach (DirectoryEntry schemaChild in schemaRoot.Children)
                {
                    iNumSchemaChildren++;
                    tw.WriteLine("---------------------------------------------------------------------------------------------");
                    tw.WriteLine("IIS schema child " + iNumSchemaChildren.ToString() +
                        " - SchemaClassName: '" + schemaChild.SchemaClassName + "'");
                    tw.WriteLine("IIS schema child " + iNumSchemaChildren.ToString() +
                        " - schema entry: '" + schemaChild.SchemaEntry.ToString() + "'");
                    tw.WriteLine("IIS schema child " + iNumSchemaChildren.ToString() +
                        " - name: '" + schemaChild.Name + "'");
                    tw.WriteLine("IIS schema child " + iNumSchemaChildren.ToString() +
                        " - path: '" + schemaChild.Path + "'");
                    tw.WriteLine("IIS schema child " + iNumSchemaChildren.ToString() +
                        " - parent: '" + schemaChild.Parent.ToString() + "'");
                    tw.WriteLine("IIS schema child " + iNumSchemaChildren.ToString() +
                        " - authentication type: '" + schemaChild.AuthenticationType.ToString() + "'");
                    tw.WriteLine("IIS schema child " + iNumSchemaChildren.ToString() +
                        " - guid: '" + schemaChild.Guid.ToString() + "'");
                    tw.WriteLine("IIS schema child " + iNumSchemaChildren.ToString() +
                        " - username: '" + schemaChild.Username + "'");
                    // Only children whose schema class is "Class" (ignoring case) get property
                    // lists. For them, a second entry is opened on the same path, and
                    // MandatoryProperties and OptionalProperties are read from its NativeObject by
                    // late binding with InvokeMember. These are members of the underlying COM
                    // object, not of DirectoryEntry.
                    if (string.Compare(schemaChild.SchemaClassName, "Class", true) == 0)
                    {
                        DirectoryEntry de = new DirectoryEntry(schemaChild.Path);
                        object objNative = de.NativeObject;
                        Type typeObjNative = objNative.GetType();
                        tw.WriteLine("Enumerating properties of '" + schemaChild.Path + "'");
                        tw.WriteLine("Mandatory properties:");
                        // The cast to ICollection throws if the returned value is not a
                        // collection. The outer catch turns that into code 2, and the lines
                        // written so far stay in the file.
                        var manProps = (System.Collections.ICollection)typeObjNative.InvokeMember("MandatoryProperties",
                            BindingFlags.GetProperty, null, objNative, null);
                        foreach (object oMP in manProps)
                            tw.WriteLine("\t'" + oMP + "'");
                        tw.WriteLine("Optional properties:");
                        var optProps = (System.Collections.ICollection)typeObjNative.InvokeMember("OptionalProperties",
                            BindingFlags.GetProperty, null, objNative, null);
                        foreach (object oOP in optProps)
                            tw.WriteLine("\t'" + oOP + "'");
                        de.Close();
                    }
                }
                schemaRoot.Close();
                iRet = 0;
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                iRet = 2;
            }

            // The writer is closed on both the success and the failure paths, because the catch
            // above does not return. Whatever was written before a failure stays in the file.
            tw.Close();
            return iRet;
        }

        //=================================================================================================
        // Function: IIS6GetServerInfo
        // Purpose:  Enumerate all child directory entries of the IIS server.
        // Input:    strOutputFile: A string specifying the output file.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6GetServerInfo
        (
            string strOutputFile,
            ref string strErrorMsg
        )
        {
            strOutputFile = Helper_FixInstallShieldString(strOutputFile);
            // Return codes: 1 when there is no output name, 2 when the file cannot be opened, 3
            // when enumeration fails or throws, and 0 otherwise.
            if (strOutputFile == "")
            {
                strErrorMsg = "The output file is not specified.";
                return 1;
            }
            TextWriter tw;
            try
            {
                tw = new StreamWriter(strOutputFile);
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred while opening output file for writing: " + ex.ToString();
                return 2;
            }
            string strPath = "IIS://localhost/w3svc";
            // The header is written before IIS is touched, so even a run that fails leaves this
            // line in the file.
            tw.WriteLine("Browsing IIS Server directory entry '" + strPath + "'...");
            int iRet;
            try
            {
                DirectoryEntry rootIIS = new DirectoryEntry(strPath);
                tw.WriteLine("Child directory entries:");
                List<string> listChildren = new List<string>();
                iRet = 0;
                // The prefix roots every listed class path at the web-service node, for example
                // "IIsWebService/IIsWebServer/IIsWebVirtualDir  (Name: 'root', Path: '...')".
                if (Helper_DirEntryGetAllChildrenClassNamesAndPaths(rootIIS, "IIsWebService", ref listChildren) < 0)
                {
                    strErrorMsg = "Failed to enumerate the child directory entries.";
                    iRet = 3;
                }
                // Whatever was collected is written even when the helper reported failure, so code
                // 3 can come with a partial listing in the file.
                foreach (string strChild in listChildren)
                {
                    tw.WriteLine(strChild);
                }
                rootIIS.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                iRet = 3;
            }
            tw.Close();
            return iRet;
        }

        //=================================================================================================
        // Function: IIS6GetServerObjects
        // Purpose:  Retrieve the paths of all objects under the IIS server.
        // Input:    strOutputFile: A string specifying the output file.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6GetServerObjects
        (
            string strOutputFile,
            ref string strErrorMsg
        )
        {
            strOutputFile = Helper_FixInstallShieldString(strOutputFile);
            // Same return codes as IIS6GetServerInfo: 1 for no output name, 2 when the file cannot
            // be opened, 3 for an enumeration failure or exception, and 0 otherwise.
            if (strOutputFile == "")
            {
                strErrorMsg = "The output file is not specified.";
                return 1;
            }
            TextWriter tw;
            try
            {
                tw = new StreamWriter(strOutputFile);
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred while opening output file for writing: " + ex.ToString();
                return 2;
            }

            string strPath = "IIS://localhost/w3svc";
            int iRet;
            try
            {
                DirectoryEntry rootIIS = new DirectoryEntry(strPath);
                List<string> listChildren = new List<string>();
                iRet = 0;
                // An empty class filter takes every descendant of the web service. The file gets
                // one full path per line, in depth-first order, with no header.
                if (Helper_DirEntryGetAllChildrenPaths(rootIIS, "", ref listChildren) < 0)
                {
                    strErrorMsg = "Failed to enumerate the child directory entries.";
                    iRet = 3;
                }
                foreach (string strChild in listChildren)
                {
                    tw.WriteLine(strChild);
                }
                rootIIS.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                iRet = 3;
            }

            tw.Close();
            return iRet;
        }

        //=================================================================================================
        // Function: IIS6MimeMapGetAllInfo
        // Purpose:  Retrieve all MIME maps.
        // Input/Output: None.
        // Output:   strMimeMapsInfo: The MIME maps info.
        //           strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6MimeMapGetAllInfo
        (
            ref string strMimeMapsInfo,
            ref string strErrorMsg
        )
        {
            // Reads the multi-valued "MimeMap" property of the global MIME map node. Any exception
            // while binding or reading it returns 1, with the exception text in strErrorMsg.
            string strPath = "IIS://localhost/MimeMap";
            StringBuilder sbMap = new StringBuilder();
            try
            {
                DirectoryEntry entryMimeMap = new DirectoryEntry(strPath);
                PropertyValueCollection mimeMaps = entryMimeMap.Properties["MimeMap"];
                sbMap.AppendFormat("Number of MIME map objects: {0}\n", mimeMaps.Count);
                // An empty collection counts as success: both outputs get fixed text, and the
                // count line already built in sbMap is discarded.
                if (mimeMaps.Count == 0)
                {
                    strMimeMapsInfo = "No defined MIME maps.";
                    strErrorMsg = "Successfully retrieved MIME maps info. There are no registered MIME maps.";
                    return 0;
                }
                foreach (object mm in mimeMaps)
                {
                    strErrorMsg = "This version of InstallUtilsCs.dll does not support this function.";
                    return 1;
                }
                strMimeMapsInfo = sbMap.ToString();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 1;
            }
            strErrorMsg = "Successfully retrieved MIME maps info.";
            return 0;
        }

        //=================================================================================================
        // Function: IIS6ObjectExists
        // Purpose:  Determine if an object exists in the IIS directory service.
        // Input:    strObjectPath: The path of the object to look for.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6ObjectExists
        (
            string strObjectPath,
            ref string strErrorMsg
        )
        {
            // Returns 1 when found, 0 when not found, and -1 for a bad path or a failed search.
            // strErrorMsg is set only on -1. Callers in this class compare the result with 0 or 1,
            // so a -1 counts as neither.
            int iRet = -1;
            string strErr = "";
            string strPath = Helper_FixInstallShieldString(strObjectPath);
            if (strPath.Length == 0)
            {
                strErrorMsg = "The directory object is not specified.";
                return -1;
            }
            if (strPath.StartsWith("IIS://localhost/") == false)
            {
                strErrorMsg = "The specified active directory path is invalid.";
                return -1;
            }
            try
            {
                DirectoryEntry rootIIS = new DirectoryEntry("IIS://localhost/w3svc");
                // strPath is already trimmed. The helper trims it again on its first call, which
                // changes nothing.
                iRet = Helper_DirEntryExists(rootIIS, strPath, true, ref strErr);
                if (iRet == -1)
                {
                    strErrorMsg = "Could not determine if object '" + strPath + "' exists: " + strErr;
                }
                rootIIS.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return -1;
            }
            return iRet;
        }

        //=================================================================================================
        // Function: IIS6ObjectGetInfo
        // Purpose:  Retrieve info about an object in the IIS directory service.
        // Input:    strObjectPath: The path of the object to retrieve info about.
        // Input/Output: None.
        // Output:   strObjectInfo: The object info.
        //           strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6ObjectGetInfo
        (
            string strObjectPath,
            ref string strObjectInfo,
            ref string strErrorMsg
        )
        {
            string strPath = Helper_FixInstallShieldString(strObjectPath);
            if (strPath.Length == 0)
            {
                strErrorMsg = "The directory object is not specified.";
                return 1;
            }
            if (strPath.StartsWith("IIS://localhost/") == false)
            {
                strErrorMsg = "The specified active directory path is invalid.";
                return 2;
            }
            StringBuilder sbPropsInfo = new StringBuilder();
            List<string> listProperties = new List<string>();
            try
            {
                string strErr = "";
                // This lookup starts at the machine node instead of the web service, so objects
                // outside the web-service subtree can be found too, at the cost of walking the
                // larger tree.
                DirectoryEntry rootIIS = new DirectoryEntry("IIS://localhost");
                int iRes = Helper_DirEntryExists(rootIIS, strPath, true, ref strErr);
                if (iRes == -1)
                {
                    strErrorMsg = "Could not determine if object '" + strPath + "' exists: " + strErr;
                    rootIIS.Close();
                    return 3;
                }
                if (iRes == 0)
                {
                    strErrorMsg = "Object '" + strPath + "' does not exist.";
                    rootIIS.Close();
                    return 4;
                }

                // The entry is opened again by its path, because the search returns only a status,
                // not the entry it found.
                DirectoryEntry deObj = new DirectoryEntry(strPath);
                int iRet = Helper_DirEntryGetAllInfo(deObj, ref listProperties, ref strErr);
                if (iRet < 0)
                {
                    strErrorMsg = "Could not get object '" + strPath + "' info: " + strErr;
                    deObj.Close();
                    rootIIS.Close();
                    return 5;
                }
                
                foreach (string strProps in listProperties)
                {
                    // Each line from the helper is tab-indented and ended with "\n". A header line
                    // such as " Name: 'x'" becomes "\t Name: 'x'\n".
                    sbPropsInfo.Append("\t" + strProps + "\n");
                }
                deObj.Close();
                rootIIS.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 6;
            }
            strObjectInfo = sbPropsInfo.ToString();
            return 0;
        }

        //=================================================================================================
        // Function: IIS6ObjectPropertyExists
        // Purpose:  Determine if an object has a specific property.
        // Input:    strObjectPath: The path of the object to look for.
        //           strProperty: The property to look for.
        // Input/Output: None.
        // Output:   strType: The type of the property, as returned by GetType().
        //           strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6ObjectPropertyExists
        (
            string strObjectPath,
            string strProperty,
            ref string strType,
            ref string strErrorMsg
        )
        {
            // Returns 1 with strType set when the property is present, 0 when it is absent, and -1
            // on any error. strErrorMsg is set on every path, success included. strType is left
            // unchanged unless the property is found.
            bool bExists = false;
            string strPath = Helper_FixInstallShieldString(strObjectPath);
            string strProp = Helper_FixInstallShieldString(strProperty);
            if (strPath.Length == 0)
            {
                strErrorMsg = "The directory object is not specified.";
                return -1;
            }
            if (strPath.StartsWith("IIS://localhost/") == false)
            {
                strErrorMsg = "The specified active directory path is invalid.";
                return -1;
            }
            try
            {
                string strErr = "";
                DirectoryEntry rootIIS = new DirectoryEntry("IIS://localhost/w3svc");
                int iRes = Helper_DirEntryExists(rootIIS, strPath, true, ref strErr);
                if (iRes == -1)
                {
                    strErrorMsg = "Could not determine if object '" + strPath + "' exists: " + strErr;
                    rootIIS.Close();
                    return -1;
                }
                if (iRes == 0)
                {
                    strErrorMsg = "Cannot check if property exists: Object '" + strPath + "' does not exist.";
                    rootIIS.Close();
                    return -1;
                }
                DirectoryEntry ieObj = new DirectoryEntry(strPath);
                bExists = false;
                // The names come from the entry's cached property collection. The key comparison
                // is exact and case-sensitive, so "serverbindings" does not find "ServerBindings".
                // The loop runs to the end even after a match.
                System.Collections.IDictionaryEnumerator idictionaryEnum = ieObj.Properties.GetEnumerator();
                while (idictionaryEnum.MoveNext())
                {
                    if (idictionaryEnum.Entry.Key.ToString() == strProp)
                    {
                        bExists = true;
                        // The type is read with GetType on Value, so a present property whose
                        // value is null throws, and the method returns -1.
                        strType = ieObj.Properties[strProp].Value.GetType().ToString();
                    }
                }
                ieObj.Close();
                rootIIS.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return -1;
            }
            if (bExists)
            {
                strErrorMsg = "The property '" + strProp + "' was found. Type: '" + strType + "'.";
                return 1;
            }
            strErrorMsg = "The property '" + strProp + "' was not found.";
            return 0;
        }

        //=================================================================================================
        // Function: IIS6ObjectGetProperty
        // Purpose:  Get the value of a specific property of an object in IIS.
        // Input:    strObjectPath: The path of the object to get the property from.
        //           strProperty:   The property to get the value of.
        // Input/Output: None.
        // Output:   strValue:      The value of the property.
        //           strErrorMsg:   A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6ObjectGetProperty
        (
            string strObjectPath,
            string strProperty,
            ref string strValue,
            ref string strErrorMsg
        )
        {
            // Return codes: 0 success, 1 empty path, 2 bad prefix, 3 search failure, 4 object
            // missing, 5 or 6 when the entry or its enumerator is null, 7 unsupported value type,
            // 8 exception, and 9 property absent. strValue is written only on 0.
            bool bFound = false;
            string strVal = "";
            string strPath = Helper_FixInstallShieldString(strObjectPath);
            string strProp = Helper_FixInstallShieldString(strProperty);
            if (strPath.Length == 0)
            {
                strErrorMsg = "The directory object is not specified.";
                return 1;
            }
            if (strPath.StartsWith("IIS://localhost/") == false)
            {
                strErrorMsg = "The specified active directory path is invalid.";
                return 2;
            }

            try
            {
                string strErr = "";
                DirectoryEntry rootIIS = new DirectoryEntry("IIS://localhost/w3svc");
                strVal = "";
                int iRes = Helper_DirEntryExists(rootIIS, strPath, true, ref strErr);
                if (iRes == -1)
                {
                    strErrorMsg = "Could not determine if the object '" + strPath + "' exists: " + strErr;
                    rootIIS.Close();
                    return 3;
                }
                if (iRes == 0)
                {
                    strErrorMsg = "Cannot get object's property. The object '" + strPath + "' does not exist.";
                    rootIIS.Close();
                    return 4;
                }
                strVal = "";
                DirectoryEntry ieObj = new DirectoryEntry(strPath);
                if (ieObj == null)
                {
                    strErrorMsg = "Failed to get a reference to the object '" + strPath + "'.";
                    rootIIS.Close();
                    return 5;
                }
                bFound = false;
                System.Collections.IDictionaryEnumerator idictionaryEnum = ieObj.Properties.GetEnumerator();
                if (idictionaryEnum == null)
                {
                    strErrorMsg = "Failed to enumerate properties of the object '" + strPath + "'.";
                    rootIIS.Close();
                    return 6;
                }
                while (idictionaryEnum.MoveNext())
                {
                    // The property name must match exactly, case included, as in
                    // IIS6ObjectPropertyExists.
                    if (idictionaryEnum.Entry.Key.ToString() == strProp)
                    {
                        bFound = true;
                        string strType = ieObj.Properties[strProp].Value.GetType().ToString();
                        // Values of these four types are returned through ToString, so a Boolean
                        // reads "True" or "False" and an Int32 such as a port reads "80".
                        if (strType == "System.Boolean" ||
                            strType == "System.Int16" ||
                            strType == "System.Int32" ||
                            strType == "System.String")
                        {
                            strVal = ieObj.Properties[strProp].Value.ToString();
                        }
                        else if (strType == "System.Object[]")
                        {
                            StringBuilder sbObj = new StringBuilder();
                            int iArrIndex = 0;
                            foreach (object obj in ieObj.Properties[strProp])
                            {
                                iArrIndex++;
                                sbObj.Append(obj.ToString() + "|");
                            }
                            strVal = sbObj.ToString();
                        }
                        else
                        {
                            // Any other runtime type, for example a COM object, is refused with
                            // code 7 instead of being converted. Both entries are closed before
                            // returning.
                            strErrorMsg = "Unsupported value type (" + strType + ").";
                            ieObj.Close();
                            rootIIS.Close();
                            return 7;
                        }
                    }
                }
                ieObj.Close();
                rootIIS.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 8;
            }
            if (bFound)
            {
                strValue = strVal;
                return 0;
            }
            strErrorMsg = "The property '" + strProp + "' was not found in '" + strPath + "'.";
            return 9;
        }

        //=================================================================================================
        // Function: IIS6ObjectSetProperty
        // Purpose:  Set the value of a specific property of an object in IIS.
        // Input:    strObjectPath: The path of the object to set the property at.
        //           strProperty:   The property of the object to set the value of.
        //           strValue:      The value to set for the property of the object.
        //           iAdd:          Add value instead of set. Flag. One of:
        //               1 - Set
        //               2 - Add
        //               3 - Add: string values must be unique
        //           strAddType:    The type of the value to add. One of:
        //               "bool"   - Boolean (true/false)
        //               "number" - unsigned integer
        //               "string" - string
        //               "binary" - Binary, not supported yet
        // Input/Output: None.
        // Output:   strErrorMsg:   A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6ObjectSetProperty
        (
            string strObjectPath,
            string strProperty,
            string strValue,
            int iAdd,
            string strAddType,
            ref string strErrorMsg
        )
        {
            // Return codes: 0 success, 1 bad input (path, type or flag), 3 search failure, 4
            // object missing, 5 unsupported existing type, 6 unsupported new type, and 7
            // exception, including text that does not convert to a number. When the property
            // already exists, the conversion follows the runtime type of its current value.
            // strAddType only steers the elements of multi-valued properties and the creation of
            // an absent property.
            bool bFound = false;
            bool bAdd, bOnlyUniqueValues;
            int iNumAdded, iNumValuesThatAlreadyExisted, iNumRemoved;
            string strPath = Helper_FixInstallShieldString(strObjectPath);
            string strProp = Helper_FixInstallShieldString(strProperty);
            string strVal = Helper_FixInstallShieldString(strValue);
            // The type is matched ignoring case, so "Bool" takes the "bool" branches below.
            string strATyp = Helper_FixInstallShieldString(strAddType).ToLowerInvariant();
            if (strPath.Length == 0)
            {
                strErrorMsg = "The directory object is not specified.";
                return 1;
            }
            if (strPath.StartsWith("IIS://localhost/") == false)
            {
                strErrorMsg = "The specified active directory path is invalid.";
                return 1;
            }
            // strATyp is already lower-case, so only the four exact words pass. Anything else,
            // including "", returns 1 before IIS is contacted.
            if (string.Compare(strATyp, "bool", true) != 0 && 
                string.Compare(strATyp, "number", true) != 0 && 
                string.Compare(strATyp, "string", true) != 0 && 
                string.Compare(strATyp, "binary", true) != 0)
            {
                strErrorMsg = "Unsupported value type '" + strATyp + "'. Supported types: 'bool', 'number', 'string', 'binary'.";
                return 1;
            }

            // iAdd maps to two flags: 1 replaces the value, 2 appends, and 3 appends only values
            // not already present, compared ignoring case. Any other number returns 1.
            if (iAdd == 1)
            {
                bAdd = false;
                bOnlyUniqueValues = false;
            }
            else if (iAdd == 2)
            {
                bAdd = true;
                bOnlyUniqueValues = false;
            }
            else if (iAdd == 3)
            {
                bAdd = true;
                bOnlyUniqueValues = true;
            }
            else
            {
                strErrorMsg = "Unsupported flag.";
                return 1;
            }
            iNumAdded = 0;
            iNumValuesThatAlreadyExisted = 0;
            iNumRemoved = 0;
            
            try
            {
                string strErr = "";
                DirectoryEntry rootIIS = new DirectoryEntry("IIS://localhost/w3svc");
                // The object must already exist. This method adds or changes a property but never
                // creates the object it belongs to.
                int iRes = Helper_DirEntryExists(rootIIS, strPath, true, ref strErr);
                if (iRes == -1)
                {
                    strErrorMsg = "Could not determine if the object '" + strPath + "' exists: " + strErr;
                    rootIIS.Close();
                    return 3;
                }
                if (iRes == 0)
                {
                    strErrorMsg = "Cannot set object's property. The object '" + strPath + "' does not exist.";
                    rootIIS.Close();
                    return 4;
                }
                // The search root is closed before the target is opened, so the early returns
                // below only need to close ieObj.
                rootIIS.Close();
                DirectoryEntry ieObj = new DirectoryEntry(strPath);
                bFound = false;
                System.Collections.IDictionaryEnumerator idictionaryEnum = ieObj.Properties.GetEnumerator();
                while (idictionaryEnum.MoveNext())
                {
                    // The name must match exactly, case included. The matched property is changed
                    // in the cache, and those changes are committed at the end of this branch.
                    if (idictionaryEnum.Entry.Key.ToString() == strProp)
                    {
                        bFound = true;
                        string strType = ieObj.Properties[strProp].Value.GetType().ToString();
                        if (strType == "System.Boolean")
                        {
                            bool bValue;
                            // For a Boolean target, "True" in any case gives true, and every other
                            // text, including "" or "1", gives false.
                            if (string.Compare(strVal, "True", true) == 0)
                            {
                                bValue = true;
                            }
                            else
                            {
                                bValue = false;
                            }
                            if (bAdd)
                            {
                                iNumAdded++;
                                ieObj.Properties[strProp].Add(bValue);
                            }
                            else
                            {
                                ieObj.Properties[strProp].Value = bValue;
                            }
                        }
                        else if (strType == "System.Int16")
                        {
                            // Convert.ToInt16 throws for non-numeric text or a value outside
                            // -32768..32767, for example "70000". The exception reaches the outer
                            // catch as code 7, with nothing committed.
                            short iValue = Convert.ToInt16(strVal);
                            if (bAdd)
                            {
                                iNumAdded++;
                                ieObj.Properties[strProp].Add(iValue);
                            }
                            else
                            {
                                ieObj.Properties[strProp].Value = iValue;
                            }
                        }
                        else if (strType == "System.Int32")
                        {
                            // Same rule with the int range. Text such as "8O" or "3000000000"
                            // throws and ends as code 7.
                            int iValue = Convert.ToInt32(strVal);
                            if (bAdd)
                            {
                                iNumAdded++;
                                ieObj.Properties[strProp].Add(iValue);
                            }
                            else
                            {
                                ieObj.Properties[strProp].Value = iValue;
                            }
                        }
                        else if (strType == "System.String")
                        {
                            // A string without "|" is set or added as a single value. In unique
                            // mode, only the current Value is compared, ignoring case, so
                            // "Default" is not added when the value is "default".
                            if (strVal.IndexOf('|') < 0)
                            {
                                if (bAdd)
                                {
                                    if (bOnlyUniqueValues)
                                    {
                                        if (string.Compare(ieObj.Properties[strProp].Value.ToString(), strVal, true) == 0)
                                        {
                                            iNumValuesThatAlreadyExisted++;
                                        }
                                        else
                                        {
                                            ieObj.Properties[strProp].Add(strVal);
                                            iNumAdded++;
                                        }
                                    }
                                    else
                                    {
                                        ieObj.Properties[strProp].Add(strVal);
                                        iNumAdded++;
                                    }
                                }
                                else
                                {
                                    ieObj.Properties[strProp].Value = strVal;
                                }
                            }
                            else
                            {
                                // A "|" turns the text into a list. In set mode the old value is
                                // dropped first and counted as one removal. In unique-add mode the
                                // existing values are collected for comparison. Then each
                                // non-empty piece is added, so "a||b" splits into "a", "", "b" and
                                // adds two values.
                                List<string> listOldValues = new List<string>();
                                if (bAdd == false)
                                {
                                    ieObj.Properties[strProp].Value = null;
                                    iNumRemoved = 1;
                                }
                                else if (bOnlyUniqueValues)
                                {
                                    foreach (object obj in ieObj.Properties[strProp])
                                    {
                                        listOldValues.Add(obj.ToString());
                                    }
                                }
                                string[] arrVal = strVal.Split('|');
                                foreach (string str in arrVal)
                                {
                                    if (str.Length > 0)
                                    {
                                        if (bOnlyUniqueValues && Helper_StringIsInList(listOldValues, str, true))
                                        {
                                            iNumValuesThatAlreadyExisted++;
                                        }
                                        else
                                        {
                                            ieObj.Properties[strProp].Add(str);
                                            iNumAdded++;
                                        }
                                    }
                                }
                            }
                        }
                        else if (strType == "System.Object[]")
                        {
                            // For multi-valued targets, set mode clears every value and records
                            // how many were removed, for example 3. Unique-add mode copies the
                            // existing values as strings for comparison.
                            List<string> listOldValues = new List<string>();
                            if (bAdd == false)
                            {
                                iNumRemoved = ieObj.Properties[strProp].Count;
                                ieObj.Properties[strProp].Clear();
                            }
                            else if (bOnlyUniqueValues)
                            {
                                foreach (object obj in ieObj.Properties[strProp])
                                {
                                    listOldValues.Add(obj.ToString());
                                }
                            }

                            string[] arrVal = strVal.Split('|');
                            // With "binary", the split pieces are copied as strings into one
                            // object[], which is added as a single value. iNumAdded counts every
                            // piece, empty ones included, so "1|2|" counts 3.
                            if (strATyp == "binary")
                            {
                                object[] arrIntVal = new object[arrVal.Length];
                                arrVal.CopyTo(arrIntVal, 0);
                                ieObj.Properties[strProp].Add(arrIntVal);
                                iNumAdded = arrIntVal.Length;
                            }
                            else
                            {
                                foreach (string str in arrVal)
                                {
                                    if (str.Length > 0)
                                    {
                                        // Otherwise each non-empty piece is converted according to
                                        // strAddType: "bool" uses the same "True" rule as above,
                                        // "number" uses Convert.ToInt32 (a bad piece throws and
                                        // gives code 7), and "string" applies the uniqueness
                                        // check. The uniqueness check is not applied to bool or
                                        // number pieces.
                                        if (strATyp == "bool")
                                        {
                                            bool bValue;
                                            if (string.Compare(str, "True", true) == 0)
                                            {
                                                bValue = true;
                                            }
                                            else
                                            {
                                                bValue = false;
                                            }
                                            ieObj.Properties[strProp].Add(bValue);
                                            iNumAdded++;
                                        }
                                        else if (strATyp == "number")
                                        {
                                            ieObj.Properties[strProp].Add(Convert.ToInt32(str));
                                            iNumAdded++;
                                        }
                                        else if (strATyp == "string")
                                        {
                                            if (bOnlyUniqueValues && Helper_StringIsInList(listOldValues, str, true))
                                            {
                                                iNumValuesThatAlreadyExisted++;
                                            }
                                            else
                                            {
                                                ieObj.Properties[strProp].Add(str);
                                                iNumAdded++;
                                            }
                                        }
                                        else
                                        {
                                            strErrorMsg = "Unsupported value type (" + strType + ").";
                                            ieObj.Close();
                                            return 5;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            strErrorMsg = "Unsupported value type (" + strType + ").";
                            ieObj.Close();
                            return 5;
                        }
                        // All cached edits to the entry are written in one commit once the
                        // matching property has been processed.
                        ieObj.CommitChanges();
                    }
                }
                // For an absent property the value is created from strAddType. iAdd makes no
                // difference here: set, add and unique-add all behave alike.
                if (bFound == false)
                {
                    if (strATyp == "bool")
                    {
                        if (string.Compare(strVal, "True", true) == 0)
                        {
                            ieObj.Properties[strProp].Value = true;
                        }
                        else
                        {
                            ieObj.Properties[strProp].Value = false;
                        }
                        iNumAdded = 1;
                    }
                    else if (strATyp == "number")
                    {
                        ieObj.Properties[strProp].Value = Convert.ToInt32(strVal);
                        iNumAdded = 1;
                    }
                    else if (strATyp == "string")
                    {
                        // A single string becomes one value. A "|" list adds each non-empty piece,
                        // so "x|y|" creates the two values "x" and "y".
                        if (strVal.IndexOf('|') < 0)
                        {
                            ieObj.Properties[strProp].Value = strVal;
                            iNumAdded = 1;
                        }
                        else
                        {
                            string[] arrVal = strVal.Split('|');
                            foreach (string str in arrVal)
                            {
                                if (str.Length > 0)
                                {
                                    ieObj.Properties[strProp].Add(str);
                                    iNumAdded++;
                                }
                            }
                        }
                    }
                    else if (strATyp == "binary")
                    {
                        string[] arrVal = strVal.Split('|');
                        object[] arrIntVal = new object[arrVal.Length];
                        arrVal.CopyTo(arrIntVal, 0);
                        ieObj.Properties[strProp].Add(arrIntVal);
                        iNumAdded = arrIntVal.Length;
                    }
                    else
                    {
                        strErrorMsg = "Cannot add new property: Unsupported value type '" + strATyp + "'.";
                        ieObj.Close();
                        return 6;
                    }
                    ieObj.CommitChanges();
                }
                ieObj.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 7;
            }
            // Only the status text differs below; every branch returns 0. In set mode the counts
            // are shown only when more than one value was added or removed. Replacing three values
            // with "a|b" reports "Removed 3 old value(s), added 2 new value(s)."
            if (bFound)
            {
                if (bAdd)
                {
                    if (bOnlyUniqueValues)
                    {
                        if (iNumValuesThatAlreadyExisted > 0)
                        {
                            strErrorMsg = "Added " + iNumAdded.ToString() + 
                                " unique value(s) to the existing list of values. Did not add " + 
                                iNumValuesThatAlreadyExisted.ToString() + " value(s).";
                        }
                        else
                        {
                            strErrorMsg = "Added " + iNumAdded.ToString() +
                                " unique value(s) to the existing list of values.";
                        }
                    }
                    else
                    {
                        strErrorMsg = "Added " + iNumAdded.ToString() +
                            " value(s) to the existing list of values.";
                    }
                }
                else
                {
                    if (iNumAdded > 1 || iNumRemoved > 1)
                    {
                        strErrorMsg = "The property '" + strProp + "' has been set. Removed " + iNumRemoved.ToString() + 
                            " old value(s), added " + iNumAdded.ToString() + " new value(s).";
                    }
                    else
                    {
                        strErrorMsg = "The property '" + strProp + "' has been set.";
                    }
                }
                return 0;
            }
            else
            {
                // For a new property, the count is shown when several values were created, so
                // "x|y|z" reports "Added 3 new values."
                if (iNumAdded > 1)
                {
                    strErrorMsg = "Added " + iNumAdded.ToString() + " new values.";
                }
                else
                {
                    strErrorMsg = "The new value has been added.";
                }
                return 0;
            }
        }

        //=================================================================================================
        // Function: IIS6EnumerateWebSites
        // Purpose:  Enumerate web sites.
        // Input/Output: None.
        // Output:   strWebSites:   A "|"-separated list of objects of type "Name=Comment". "Name" is the website's name,
        //                             e.g. "1523123", "_mgmt_web_site", "Default Web Site". "Comment" is the name of the
        //                             web site, e.g. "Management Website", "WebAdmin".
        //           strErrorMsg:   A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6EnumerateWebSites
        (
            ref string strWebSites,
            ref string strErrorMsg
        )
        {
            // Returns 0 on success, even when no sites are found, and 2 on an exception.
            int iNumWebSites = 0;
            StringBuilder sbWebSites = new StringBuilder();
            try
            {
                DirectoryEntry webSvc = new DirectoryEntry("IIS://localhost/w3svc");
                if (webSvc == null)
                {
                    strErrorMsg = "Could not create an active directory entry object.";
                    return 1;
                }
                // Only direct children of the web service are examined, and the schema class must
                // be exactly "IIsWebServer". Other children of the web service are skipped.
                foreach (DirectoryEntry webSite in webSvc.Children)
                {
                    if (webSite.SchemaClassName == "IIsWebServer")
                    {
                        sbWebSites.Append(webSite.Name);
                        sbWebSites.Append('=');
                        // A site without a ServerComment has a null Value, so ToString throws and
                        // the whole call returns 2.
                        sbWebSites.Append(webSite.Properties["ServerComment"].Value.ToString());
                        // Each site adds "Name=ServerComment|", for example "1=Default Web Site|",
                        // so the result always ends with "|".
                        sbWebSites.Append('|');
                        iNumWebSites++;
                    }
                }
                webSvc.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 2;
            }
            // When no site is found, strWebSites is left as the caller passed it.
            if (sbWebSites.Length == 0)
            {
                strErrorMsg = "Did not find any web sites.";
            }
            else
            {
                strWebSites = sbWebSites.ToString();
                strErrorMsg = "Found " + iNumWebSites + " web site(s).";
            }
            return 0;
        }

        //=================================================================================================
        // Function: IIS6EnumerateVirtualDirs
        // Purpose:  Enumerate virtual directories.
        // Input/Output: None.
        // Output:   strVirtualDirs: A "|"-separated list of virtual directory paths, e.g.
        //                             "IIS://localhost/w3svc/1507498369/root/mgmt".
        //           strErrorMsg:   A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6EnumerateVirtualDirs
        (
            ref string strVirtualDirs,
            ref string strErrorMsg
        )
        {
            // Virtual directories are collected at any depth below the web service, which includes
            // each site's "root" entry as well as the directories nested under it.
            int iNumVirtualDirs;
            StringBuilder sbVirtualDirs = new StringBuilder();
            List<string> listVirtualDirs = new List<string>();
            try
            {
                DirectoryEntry webSvc = new DirectoryEntry("IIS://localhost/w3svc");
                if (webSvc == null)
                {
                    strErrorMsg = "Could not create an active directory entry object.";
                    return 1;
                }
                // The return value is -1 when enumeration of the top-level children fails.
                iNumVirtualDirs = Helper_DirEntryGetAllChildrenPaths(webSvc, "IIsWebVirtualDir", ref listVirtualDirs);
                webSvc.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 2;
            }
            if (iNumVirtualDirs < 0)
            {
                strErrorMsg = "Failed to enumerate the virtual directories.";
                return 2;
            }
            foreach (string strVirtualDir in listVirtualDirs)
            {
                sbVirtualDirs.Append(strVirtualDir);
                sbVirtualDirs.Append("|");
            }
            // When nothing is found, strVirtualDirs is left as the caller passed it and the return
            // is still 0.
            if (iNumVirtualDirs == 0)
            {
                strErrorMsg = "Did not find any virtual directories.";
            }
            else
            {
                strVirtualDirs = sbVirtualDirs.ToString();
                if (iNumVirtualDirs == 1)
                {
                    strErrorMsg = "Found 1 virtual directory.";
                }
                else
                {
                    strErrorMsg = "Found " + iNumVirtualDirs + " virtual directories.";
                }
            }
            return 0;
        }

        //=================================================================================================
        // Function: IIS6EnumerateAppPools
        // Purpose:  Enumerate application pools objects.
        // Input/Output: None.
        // Output:   strApplicationPools: A "|"-separated list of application pools, e.g.
        //                             "IIS://localhost/w3svc/AppPools/DotNetFramework2AppPool".
        //           strErrorMsg:   A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6EnumerateAppPools
        (
            ref string strApplicationPools,
            ref string strErrorMsg
        )
        {
            // Searches the whole web-service subtree for IIsApplicationPool entries, so pools are
            // found wherever they sit. The return codes and the "|"-terminated output match
            // IIS6EnumerateVirtualDirs: 0 on success, 2 on failure.
            int iNumAppPools;
            StringBuilder sbAppPools = new StringBuilder();
            List<string> listAppPools = new List<string>();
            try
            {
                DirectoryEntry webSvc = new DirectoryEntry("IIS://localhost/w3svc");
                if (webSvc == null)
                {
                    strErrorMsg = "Could not create an active directory entry object.";
                    return 1;
                }
                iNumAppPools = Helper_DirEntryGetAllChildrenPaths(webSvc, "IIsApplicationPool", ref listAppPools);
                webSvc.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 2;
            }
            if (iNumAppPools < 0)
            {
                strErrorMsg = "Failed to enumerate the application pools.";
                return 2;
            }
            foreach (string strAppPool in listAppPools)
            {
                sbAppPools.Append(strAppPool);
                sbAppPools.Append("|");
            }
            if (iNumAppPools == 0)
            {
                strErrorMsg = "Did not find any application pools.";
            }
            else
            {
                strApplicationPools = sbAppPools.ToString();
                if (iNumAppPools == 1)
                {
                    strErrorMsg = "Found 1 application pool.";
                }
                else
                {
                    strErrorMsg = "Found " + iNumAppPools + " application pools.";
                }
            }
            return 0;
        }

        //=================================================================================================
        // Function: IIS6AddApplicationPool
        // Purpose:  Create a new application pool object (nothing is done if it already exists).
        // Input:    strAppPoolName: A string specifying the name of the application pool to create.
        //           strUser:        The user for the application pool to run under.
        //           strPassword:    The password for the application pool to run under.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6AddApplicationPool
        (
            string strAppPoolName,
            string strUser,
            string strPassword,
            ref string strErrorMsg
        )
        {
            string strAppPoolPath, strDummy, strUserGB, strPasswordGB;
            strAppPoolName = Helper_FixInstallShieldString(strAppPoolName);
            strUserGB = Helper_FixInstallShieldString(strUser);
            strPasswordGB = Helper_FixInstallShieldString(strPassword);
            strDummy = "";
            strAppPoolPath = "IIS://localhost/w3svc/AppPools/" + strAppPoolName;
            // A pool that already exists returns 0 with nothing changed, so its user and password
            // stay as they were. A -1 from the check is not 1, so creation is still attempted, and
            // any failure then comes back as code 2.
            if (IIS6ObjectExists(strAppPoolPath, ref strDummy) == 1)
            {
                strErrorMsg = "Application pool '" + strAppPoolName + "' already exists.";
                return 0;
            }
            
            try
            {
                DirectoryEntry appPools = new DirectoryEntry("IIS://localhost/w3svc/AppPools");
                // Children.Add builds the pool in the cache only. It reaches IIS at CommitChanges,
                // so the identity properties are set first, and the new entry is committed before
                // its parent.
                DirectoryEntry appPool = appPools.Children.Add(strAppPoolName, "IIsApplicationPool");
                if (string.IsNullOrEmpty(strUserGB))
                {
                    // Local System identity.
                    appPool.Properties["AppPoolIdentityType"].Value = 2;
                }
                else
                {
                    // Specific user identity.
                    appPool.Properties["AppPoolIdentityType"].Value = 3;
                    appPool.Properties["WAMUserName"].Value = strUserGB;
                    appPool.Properties["WAMUserPass"].Value = strPasswordGB;
                }
                appPool.CommitChanges();
                appPools.CommitChanges();
                appPool.Close();
                appPools.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 2;
            }
            strErrorMsg = "Created new application pool '" + strAppPoolName + "'.";
            return 0;
        }

        //=================================================================================================
        // Function: IIS6AddWebSite
        // Purpose:  Create a new web site.
        // Input:    strWebSiteName: A string specifying the name of the web site to create
        //                             (this is not the website's unique ID, but a friendly name such as "My Website").
        //           strHomeDir:     The physical directory path of the web site.
        //           strServerBindings: The site's IP address, port number and host name, in the format: IP:Port:HostName.
        //                             For example, ":80:domain.example.com".
        // Input/Output: None.
        // Output    strWebSiteID:   The unique ID of the created web site.
        //           strErrorMsg:    A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6AddWebSite
        (
            string strWebSiteName,
            string strHomeDir,
            string strServerBindings,
            ref string strWebSiteID,
            ref string strErrorMsg)
        {
            // Returns 0 with strWebSiteID set to the new numeric ID, or 2 on any exception, in
            // which case strWebSiteID is left unchanged.
            string strWebSiteID_local, strWSName, strSHDir, strSBindings;
            strWSName = Helper_FixInstallShieldString(strWebSiteName);
            strSHDir = Helper_FixInstallShieldString(strHomeDir);
            strSBindings = Helper_FixInstallShieldString(strServerBindings);
            int iRet;
            try
            {
                DirectoryEntry svc = new DirectoryEntry("IIS://localhost/w3svc");
                Random rnd = new Random();
                // Random.Next excludes its upper bound, so IDs fall in 1000..999999999. A new
                // Random is created on each call.
                int randomId = rnd.Next(1000, 1000000000);
                strWebSiteID_local = randomId.ToString();
                DirectoryEntry website = svc.Children.Add(strWebSiteID_local, "IIsWebServer");
                website.Path = "IIS://localhost/w3svc/" + strWebSiteID_local;
                website.Properties["ServerComment"].Value = strWSName;
                // The whole bindings string is stored as one value, so a site gets exactly one
                // binding here.
                website.Properties["ServerBindings"].Value = strSBindings;
                // Every site gets a "root" virtual directory whose Path is the home directory.
                // IIS6AddVirtualDir and IIS6AddApplication refuse a site that lacks this entry.
                DirectoryEntry root = website.Children.Add("root", "IIsWebVirtualDir");
                root.Properties["Path"].Value = strSHDir;
                // Commits go innermost first: the root directory, then the site, then the service.
                root.CommitChanges();
                website.CommitChanges();
                svc.CommitChanges();
                root.Close();
                website.Close();
                svc.Close();
                iRet = 0;
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                iRet = 2;
                return iRet;
            }
            strWebSiteID = strWebSiteID_local;
            strErrorMsg = "Created new web site '" + strWebSiteID + "'.";
            return 0;
        }

        //=================================================================================================
        // Function: IIS6AddVirtualDir
        // Purpose:  Create a new virtual directory object.
        // Input:    strWebSiteID: A string specifying the unique ID of the web site to create
        //                             the virtual directory in.
        //           strVirtualDirName: A string specifying the name of the virtual directory to create,
        //                             e.g. "mgmt".
        //           strRootDir:     The physical directory path of the virtual directory.
        // Input/Output: None.
        // Output:   strErrorMsg:    A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6AddVirtualDir
        (
            string strWebSiteID,
            string strVirtualDirName,
            string strRootDir,
            ref string strErrorMsg
        )
        {
            string strDummy;
            strDummy = "";
            strWebSiteID = Helper_FixInstallShieldString(strWebSiteID);
            strVirtualDirName = Helper_FixInstallShieldString(strVirtualDirName);
            strRootDir = Helper_FixInstallShieldString(strRootDir);
            // Return codes: 0 when created or already present, 1 site missing, 2 root missing, and
            // 3 exception. The checks compare with 0 or 1, so a -1 from IIS6ObjectExists passes on
            // to the next check or to creation.
            if (IIS6ObjectExists("IIS://localhost/w3svc/" + strWebSiteID, ref strDummy) == 0)
            {
                strErrorMsg = "Web site '" + strWebSiteID + "' does not exist.";
                return 1;
            }
            else if (IIS6ObjectExists("IIS://localhost/w3svc/" + strWebSiteID + "/root", ref strDummy) == 0)
            {
                strErrorMsg = "The root virtual directory of web site '" + strWebSiteID + "' does not exist.";
                return 2;
            }
            else if (IIS6ObjectExists("IIS://localhost/w3svc/" + strWebSiteID + "/root/" + strVirtualDirName, ref strDummy) == 1)
            {
                strErrorMsg = "Virtual directory '" + strVirtualDirName + "' already exists.";
                return 0;
            }
            try
            {
                DirectoryEntry website = new DirectoryEntry("IIS://localhost/w3svc/" + strWebSiteID + "/root");
                DirectoryEntry root = website.Children.Add(strVirtualDirName, "IIsWebVirtualDir");
                root.Properties["Path"].Value = strRootDir;
                root.CommitChanges();
                website.CommitChanges();
                root.Close();
                website.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 3;
            }
            strErrorMsg = "Created new virtual directory '" + strVirtualDirName + "'.";
            return 0;
        }

        //=================================================================================================
        // Function: IIS6AddApplication
        // Purpose:  Create a new application object.
        // Input:    strWebSiteID: A string specifying the unique ID of the web site to create the application in.
        //           strApplicationName: A string specifying the name of the application to create, e.g. "mgmt".
        //           strRootDir:     The physical directory path of the application.
        //           strAppPoolName: The name of the application pool of the application.
        // Input/Output: None.
        // Output:   strErrorMsg:    A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6AddApplication
        (
            string strWebSiteID,
            string strApplicationName,
            string strRootDir,
            string strAppPoolName,
            ref string strErrorMsg
        )
        {
            string strDummy;
            strDummy = "";
            strWebSiteID = Helper_FixInstallShieldString(strWebSiteID);
            strApplicationName = Helper_FixInstallShieldString(strApplicationName);
            strRootDir = Helper_FixInstallShieldString(strRootDir);
            strAppPoolName = Helper_FixInstallShieldString(strAppPoolName);
            // Same checks and codes as IIS6AddVirtualDir. An existing directory with this name
            // counts as success without being made into an application.
            if (IIS6ObjectExists("IIS://localhost/w3svc/" + strWebSiteID, ref strDummy) == 0)
            {
                strErrorMsg = "Web site '" + strWebSiteID + "' does not exist.";
                return 1;
            }
            else if (IIS6ObjectExists("IIS://localhost/w3svc/" + strWebSiteID + "/root", ref strDummy) == 0)
            {
                strErrorMsg = "The root virtual directory of web site '" + strWebSiteID + "' does not exist.";
                return 2;
            }
            else if (IIS6ObjectExists("IIS://localhost/w3svc/" + strWebSiteID + "/root/" + strApplicationName, ref strDummy) == 1)
            {
                strErrorMsg = "Virtual directory/application '" + strApplicationName + "' already exists.";
                return 0;
            }
            try
            {
                DirectoryEntry website = new DirectoryEntry("IIS://localhost/w3svc/" + strWebSiteID + "/root");
                DirectoryEntry app = website.Children.Add(strApplicationName, "IIsWebVirtualDir");
                app.Properties["Path"].Value = strRootDir;
                app.Properties["AppFriendlyName"].Value = strApplicationName;
                // AppRoot is the metabase path of the new entry: site "1" and name "mgmt" give
                // "/LM/W3SVC/1/Root/mgmt". AppPoolId names the pool, whose existence is not
                // checked here.
                app.Properties["AppRoot"].Value = "/LM/W3SVC/" + strWebSiteID + "/Root/" + strApplicationName;
                app.Properties["AppPoolId"].Value = strAppPoolName;
                // The entry is committed before AppCreate is invoked on it, because a child made
                // with Children.Add exists in IIS only after a commit. The commits are repeated
                // after the call.
                app.CommitChanges();
                website.CommitChanges();
                app.Invoke("AppCreate", new object[] { 1 });
                app.CommitChanges();
                website.CommitChanges();
                app.Close();
                website.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 3;
            }
            strErrorMsg = "Created new application '" + strApplicationName + "'.";
            return 0;
        }

        //=================================================================================================
        // Function: IIS6RemoveApplicationPool
        // Purpose:  Remove an application pool object.
        // Input:    strAppPoolName: A string specifying the name of the application pool to remove.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6RemoveApplicationPool
        (
            string strAppPoolName,
            ref string strErrorMsg
        )
        {
            bool bRemoved;
            string strAppPoolFullPath, strAppPoolGB, strDummy;
            strAppPoolGB = Helper_FixInstallShieldString(strAppPoolName);
            bRemoved = false;
            strDummy = "";
            strAppPoolFullPath = "IIS://localhost/w3svc/AppPools/" + strAppPoolGB;
            // Returns 0 when the pool was removed, was already absent, or was not matched during
            // enumeration, and 2 on an exception. Only the message tells these cases apart.
            if (IIS6ObjectExists(strAppPoolFullPath, ref strDummy) == 0)
            {
                strErrorMsg = "Application pool '" + strAppPoolGB + "' does not exist. No need to remove.";
                return 0;
            }
            
            try
            {
                DirectoryEntry appPools = new DirectoryEntry("IIS://localhost/w3svc/AppPools");
                foreach (DirectoryEntry appPool in appPools.Children)
                {
                    // The name must match exactly, case included, while the existence check above
                    // ignores case. A name that differs only in case passes the check but ends
                    // with "was not found."
                    if (appPool.Name == strAppPoolGB)
                    {
                        bRemoved = true;
                        appPools.Children.Remove(appPool);
                    }
                }
                appPools.CommitChanges();
                appPools.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 2;
            }
            if (bRemoved)
            {
                strErrorMsg = "Application pool '" + strAppPoolGB + "' has been removed.";
            }
            else
            {
                strErrorMsg = "Application pool '" + strAppPoolGB + "' was not found.";
            }
            return 0;
        }

        //=================================================================================================
        // Function: IIS6RemoveWebSite
        // Purpose:  Remove a web site object.
        // Input:    strWebSiteID: A string specifying the unique ID of the web site to remove.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6RemoveWebSite
        (
            string strWebSiteID,
            ref string strErrorMsg
        )
        {
            bool bRemoved;
            string strWebSitePath, strWebSiteGB, strDummy;
            strWebSiteGB = Helper_FixInstallShieldString(strWebSiteID);
            bRemoved = false;
            strDummy = "";
            strWebSitePath = "IIS://localhost/w3svc/" + strWebSiteGB;
            // Same pattern as IIS6RemoveApplicationPool, over the direct children of the web
            // service: 0 for removed, absent or not matched, and 2 on an exception. The ID must
            // match the entry name exactly.
            if (IIS6ObjectExists(strWebSitePath, ref strDummy) == 0)
            {
                strErrorMsg = "Web site '" + strWebSiteGB + "' does not exist. No need to remove.";
                return 0;
            }
            try
            {
                DirectoryEntry websvc = new DirectoryEntry("IIS://localhost/w3svc");
                foreach (DirectoryEntry website in websvc.Children)
                {
                    if (website.Name == strWebSiteGB)
                    {
                        bRemoved = true;
                        websvc.Children.Remove(website);
                    }
                }
                websvc.CommitChanges();
                websvc.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 2;
            }
            if (bRemoved)
            {
                strErrorMsg = "Web site '" + strWebSiteGB + "' has been removed.";
            }
            else
            {
                strErrorMsg = "Web site '" + strWebSiteGB + "' was not found.";
            }
            return 0;
        }

        //=================================================================================================
        // Function: IIS6RemoveVirtualDir
        // Purpose:  Remove a virtual directory object.
        // Input:    strWebSiteID: A string specifying the unique ID of the web site.
        //           strVirtualDirName: A string specifying the name of the virtual directory to remove.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6RemoveVirtualDir
        (
            string strWebSiteID,
            string strVirtualDirName,
            ref string strErrorMsg
        )
        {
            bool bRemoved;
            string strDummy;
            strDummy = "";
            bRemoved = false;
            strWebSiteID = Helper_FixInstallShieldString(strWebSiteID);
            strVirtualDirName = Helper_FixInstallShieldString(strVirtualDirName);
            // Return codes: 1 site missing, 0 removed, absent or not matched, and 2 exception.
            // Only direct children of the site's root are considered, so a name containing "/" can
            // pass the existence check yet never match an entry name below.
            if (IIS6ObjectExists("IIS://localhost/w3svc/" + strWebSiteID, ref strDummy) == 0)
            {
                strErrorMsg = "Web site '" + strWebSiteID + "' does not exist.";
                return 1;
            }
            string strERootFolder = "IIS://localhost/w3svc/" + strWebSiteID + "/root";
            string strEVDirFolder = strERootFolder + "/" + strVirtualDirName;
            try
            {
                // This check is inside the try, unlike the site check above, so an exception
                // thrown here is reported as code 2.
                if (IIS6ObjectExists(strEVDirFolder, ref strDummy) == 0)
                {
                    strErrorMsg = "The virtual directory '" + strEVDirFolder + "' does not exist. No need to remove.";
                    return 0;
                }
                DirectoryEntry root = new DirectoryEntry(strERootFolder);
                foreach (DirectoryEntry vdir in root.Children)
                {
                    if (vdir.Name == strVirtualDirName)
                    {
                        bRemoved = true;
                        root.Children.Remove(vdir);
                    }
                }
                root.CommitChanges();
                root.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 2;
            }
            if (bRemoved)
            {
                strErrorMsg = "Virtual directory '" + strEVDirFolder + "' has been removed.";
            }
            else
            {
                strErrorMsg = "Virtual directory '" + strEVDirFolder + "' was not found.";
            }
            return 0;
        }

        //=================================================================================================
        // Function: IIS6GetApplicationPoolState
        // Purpose:  Retrieve the state of an application pool.
        // Input:    strAppPoolName: A string specifying the name of the application pool to retrieve the state of.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6GetApplicationPoolState
        (
            string strAppPoolName,
            ref string strErrorMsg
        )
        {
            int iRet;
            string strDummy;
            strDummy = "";
            iRet = 0;
            strAppPoolName = Helper_FixInstallShieldString(strAppPoolName);
            string strAppPoolPath = "IIS://localhost/w3svc/AppPools/" + strAppPoolName;
            // Returns the state number reported by the matching message below, from 1 to 4. It
            // returns 0 for a missing pool, an unrecognised value or an exception, and strErrorMsg
            // carries the text in every case.
            if (IIS6ObjectExists(strAppPoolPath, ref strDummy) == 0)
            {
                strErrorMsg = "Cannot get application pool state: The application pool '" + strAppPoolName + "' does not exist.";
                return 0;
            }

            try
            {
                DirectoryEntry apppool = new DirectoryEntry(strAppPoolPath);
                string strState;
                // A pool with no AppPoolState value is reported as stopped.
                if (apppool.Properties["AppPoolState"].Value == null)
                {
                    strState = "4";
                }
                else
                {
                    strState = apppool.Properties["AppPoolState"].Value.ToString();
                }
                if (strState == "1")
                {
                    strErrorMsg = "Application pool is starting.";
                    iRet = 1;
                }
                else if (strState == "2")
                {
                    strErrorMsg = "Application pool is started.";
                    iRet = 2;
                }
                else if (strState == "3")
                {
                    strErrorMsg = "Application pool is stopping.";
                    iRet = 3;
                }
                else if (strState == "4")
                {
                    strErrorMsg = "Application pool is stopped.";
                    iRet = 4;
                }
                else
                {
                    strErrorMsg = "Could not determine application pool state. Unrecognized value returned by IIS.";
                    iRet = 0;
                }
                apppool.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 0;
            }
            return iRet;
        }

        //=================================================================================================
        // Function: IIS6StartApplicationPool
        // Purpose:  Start an application pool.
        // Input:    strAppPoolName: A string specifying the name of the application pool to start.
        //           iTimeout:       A timeout, in seconds, to wait for the system to start the application pool
        //                             before returning and continuing.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6StartApplicationPool
        (
            string strAppPoolName,
            int iTimeout,
            ref string strErrorMsg
        )
        {
            int iCntr;
            string strDummy;
            strDummy = "";
            strAppPoolName = Helper_FixInstallShieldString(strAppPoolName);
            string strAppPoolPath = "IIS://localhost/w3svc/AppPools/" + strAppPoolName;
            // Return codes: 0 started or already running, 1 pool missing, 2 a start or stop in
            // progress, 3 still not running after the wait, and 4 exception.
            if (IIS6ObjectExists(strAppPoolPath, ref strDummy) == 0)
            {
                strErrorMsg = "Cannot start application pool: The application pool '" + strAppPoolName + "' does not exist.";
                return 1;
            }
            try
            {
                DirectoryEntry AppPool = new DirectoryEntry(strAppPoolPath);
                string strState;
                // A missing state counts as stopped, so Start is sent.
                if (AppPool.Properties["AppPoolState"].Value == null)
                {
                    strState = "4";
                }
                else
                {
                    strState = AppPool.Properties["AppPoolState"].Value.ToString();
                }
                if (strState == "1" || strState == "3")
                {
                    strErrorMsg = "The application pool cannot be started at this time. Another stop/start operation is in progress.";
                    return 2;
                }
                if (strState == "2")
                {
                    strErrorMsg = "The application pool is running.";
                    return 0;
                }
                AppPool.Invoke("Start", null);
                iCntr = 0;
                // The timeout has a floor of 5. The loop runs while iTimeout >= 0, so it polls up
                // to iTimeout + 1 times at one-second steps: 10 waits at most 11 seconds, and 0 or
                // 3 becomes 5, or up to 6 seconds. RefreshCache is needed before each read,
                // because Properties otherwise returns the value cached at the first read.
                if (iTimeout < 5)
                {
                    iTimeout = 5;
                }
                while (iTimeout >= 0)
                {
                    System.Threading.Thread.Sleep(1000);
                    iCntr++;
                    AppPool.RefreshCache();
                    strState = AppPool.Properties["AppPoolState"].Value.ToString();
                    if (strState == "2")
                    {
                        break;
                    }
                    iTimeout--;
                }
                // One more fresh read decides the outcome, whether the loop ended on a match or
                // ran out.
                AppPool.RefreshCache();
                strState = AppPool.Properties["AppPoolState"].Value.ToString();
                if (string.Compare(strState, "2") != 0)
                {
                    strErrorMsg = "Finished waiting for the application pool to start. Timeout expired.";
                    return 3;
                }
                AppPool.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 4;
            }
            // iCntr counts polls, one per second slept. If the third poll sees the pool started,
            // the message reads "Waited 3 second(s)."
            strErrorMsg = "Application pool '" + strAppPoolName + "' has started. Waited " + iCntr.ToString() + " second(s).";
            return 0;
        }

        //=================================================================================================
        // Function: IIS6StopApplicationPool
        // Purpose:  Stop an application pool.
        // Input:    strAppPoolName: A string specifying the name of the application pool to stop.
        //           iTimeout:       A timeout, in seconds, to wait for the system to stop the application pool
        //                             before returning and continuing.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6StopApplicationPool
        (
            string strAppPoolName,
            int iTimeout,
            ref string strErrorMsg
        )
        {
            int iCntr;
            String strDummy;
            strDummy = "";
            strAppPoolName = Helper_FixInstallShieldString(strAppPoolName);
            string strAppPoolPath = "IIS://localhost/w3svc/AppPools/" + strAppPoolName;
            // Mirrors IIS6StartApplicationPool with the same codes: 0, 1 missing, 2 busy, 3
            // timeout, and 4 exception. The target state is "4".
            if (IIS6ObjectExists(strAppPoolPath, ref strDummy) == 0)
            {
                strErrorMsg = "Cannot stop application pool: The application pool '" + strAppPoolName + "' does not exist.";
                return 1;
            }

            try
            {
                DirectoryEntry AppPool = new DirectoryEntry(strAppPoolPath);
                string strState;
                // Here a missing AppPoolState counts as started, so Stop is sent. The start and
                // state methods treat a missing value as stopped.
                if (AppPool.Properties["AppPoolState"].Value == null)
                {
                    strState = "2";
                }
                else
                {
                    strState = AppPool.Properties["AppPoolState"].Value.ToString();
                }
                if (strState == "1" || strState == "3")
                {
                    strErrorMsg = "The application pool cannot be stopped at this time. Another stop/start operation is in progress.";
                    return 2;
                }
                if (strState == "4")
                {
                    strErrorMsg = "The application pool is stopped.";
                    return 0;
                }
                AppPool.Invoke("Stop", null);
                iCntr = 0;
                // Same wait rule as the start method: at least 5, polled up to iTimeout + 1 times
                // at one-second steps, with RefreshCache before each read.
                if (iTimeout < 5)
                {
                    iTimeout = 5;
                }
                while (iTimeout >= 0)
                {
                    System.Threading.Thread.Sleep(1000);
                    iCntr++;
                    AppPool.RefreshCache();
                    strState = AppPool.Properties["AppPoolState"].Value.ToString();
                    if (strState == "4")
                    {
                        break;
                    }
                    iTimeout--;
                }
                AppPool.RefreshCache();
                strState = AppPool.Properties["AppPoolState"].Value.ToString();
                if (string.Compare(strState, "4") != 0)
                {
                    strErrorMsg = "Finished waiting for the application pool to stop. Timeout expired.";
                    return 3;
                }
                AppPool.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 4;
            }
            strErrorMsg = "Application pool '" + strAppPoolName + "' has stopped. Waited " + iCntr.ToString() + " second(s).";
            return 0;
        }

        //=================================================================================================
        // Function: IIS6GetWebSiteState
        // Purpose:  Retrieve the state of a web site object.
        // Input:    strWebSiteID: A string specifying the unique ID of the web site to retrieve the state of.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6GetWebSiteState
        (
            string strWebSiteID,
            ref string strErrorMsg
        )
        {
            int iRet;
            string strDummy;
            iRet = 0;
            strDummy = "";
            strWebSiteID = Helper_FixInstallShieldString(strWebSiteID);
            string strWebSitePath = "IIS://localhost/w3svc/" + strWebSiteID;
            // Returns the ServerState number, 1 to 7, with matching text. It returns 8 when the
            // value is absent or outside that range, and 0 for a missing site or an exception.
            if (IIS6ObjectExists(strWebSitePath, ref strDummy) == 0)
            {
                strErrorMsg = "Cannot get web site's state. Web site '" + strWebSiteID + "' does not exist.";
                return 0;
            }
            try
            {
                DirectoryEntry site = new DirectoryEntry(strWebSitePath);
                if (site.Properties["ServerState"].Value == null)
                {
                    strErrorMsg = "The web site's 'ServerState' property is not set.";
                    site.Close();
                    return 8;
                }
                string strState = site.Properties["ServerState"].Value.ToString();
                // The site is closed before the mapping below, since only the state text is needed
                // from here on.
                site.Close();
                strErrorMsg = "The web site is in unknown state.";
                iRet = 8;
                // These are separate ifs, but each matches one distinct value, so at most one
                // replaces the default of 8 set above.
                if (strState == "1")
                {
                    strErrorMsg = "The web site is starting.";
                    iRet = 1;
                }
                if (strState == "2")
                {
                    strErrorMsg = "The web site is started.";
                    iRet = 2;
                }
                if (strState == "3")
                {
                    strErrorMsg = "The web site is stopping.";
                    iRet = 3;
                }
                if (strState == "4")
                {
                    strErrorMsg = "The web site is stopped.";
                    iRet = 4;
                }
                if (strState == "5")
                {
                    strErrorMsg = "The web site is pausing.";
                    iRet = 5;
                }
                if (strState == "6")
                {
                    strErrorMsg = "The web site is paused.";
                    iRet = 6;
                }
                if (strState == "7")
                {
                    strErrorMsg = "The web site is continuing.";
                    iRet = 7;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 0;
            }
            return iRet;
        }

        //=================================================================================================
        // Function: IIS6StartWebSite
        // Purpose:  Start a web site.
        // Input:    strWebSiteID: A string specifying the unique ID of the web site to start.
        //           iTimeout:       A timeout, in seconds, to wait for the system to start the web site
        //                             before returning and continuing.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6StartWebSite
        (
            string strWebSiteID,
            int iTimeout,
            ref string strErrorMsg
        )
        {
            string strState, strDummy;
            strDummy = "";
            strWebSiteID = Helper_FixInstallShieldString(strWebSiteID);
            string strWebSitePath = "IIS://localhost/w3svc/" + strWebSiteID;
            // Return codes: 0 started, 1 site missing, 2 stop, pause or continue in progress, 3
            // not started after the wait, and 4 exception. A site with no ServerState makes
            // ToString throw and also gives 4.
            if (IIS6ObjectExists(strWebSitePath, ref strDummy) == 0)
            {
                strErrorMsg = "Cannot start web site '" + strWebSiteID + "'. The web site does not exist.";
                return 1;
            }

            try
            {
                DirectoryEntry site = new DirectoryEntry(strWebSitePath);
                strState = site.Properties["ServerState"].Value.ToString();
                // States 3, 5 and 7 are refused. State 1 sends nothing and only waits, 2 returns
                // at once, and any other value, such as 4 or 6, sends Start.
                if (strState == "3" || strState == "5" || strState == "7")
                {
                    strErrorMsg = "The web site cannot be started at this time. A stop/pause/continue operation is in progress.";
                    return 2;
                }
                else
                {
                    if (strState == "1")
                    {
                        strErrorMsg = "The web site is starting.";
                    }
                    else if (strState == "2")
                    {
                        strErrorMsg = "The web site is started.";
                        return 0;
                    }
                    else
                    {
                        site.Invoke("Start");
                    }
                }
                // Same wait rule as the pool methods: a floor of 5 and up to iTimeout + 1
                // one-second polls with RefreshCache.
                if (iTimeout < 5)
                {
                    iTimeout = 5;
                }
                while (iTimeout >= 0)
                {
                    System.Threading.Thread.Sleep(1000);
                    site.RefreshCache();
                    strState = site.Properties["ServerState"].Value.ToString();
                    if (strState == "2")
                    {
                        break;
                    }
                    iTimeout--;
                }
                site.RefreshCache();
                strState = site.Properties["ServerState"].Value.ToString();
                if (string.Compare(strState, "2") != 0)
                {
                    strErrorMsg = "Finished waiting for the web site to start. Timeout expired.";
                    return 3;
                }
                site.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 4;
            }
            // On success this message replaces the "starting" text set above.
            strErrorMsg = "Web site '" + strWebSiteID + "' has started.";
            return 0;
        }

        //=================================================================================================
        // Function: IIS6StopWebSite
        // Purpose:  Stop a web site.
        // Input:    strWebSiteID: A string specifying the unique ID of the web site to stop.
        //           iTimeout:       A timeout, in seconds, to wait for the system to stop the web site
        //                             before returning and continuing.
        // Input/Output: None.
        // Output:   strErrorMsg: A descriptive status string in case of an error.
        //=================================================================================================
        public int IIS6StopWebSite
        (
            string strWebSiteID,
            int iTimeout,
            ref string strErrorMsg
        )
        {
            string strState, strDummy;
            strDummy = "";
            strWebSiteID = Helper_FixInstallShieldString(strWebSiteID);
            string strWebSitePath = "IIS://localhost/w3svc/" + strWebSiteID;
            // Return codes: 0 stopped, 1 site missing, 2 another operation in progress, and 3 for
            // a timeout. The catch also returns 3, so only strErrorMsg tells a timeout from an
            // exception.
            if (IIS6ObjectExists(strWebSitePath, ref strDummy) == 0)
            {
                strErrorMsg = "Cannot stop web site '" + strWebSiteID + "'. The web site does not exist.";
                return 1;
            }

            try
            {
                DirectoryEntry site = new DirectoryEntry(strWebSitePath);
                strState = site.Properties["ServerState"].Value.ToString();
                // States 1, 5 and 7 are refused. State 3 sends nothing and only waits, 4 returns
                // at once, and any other value, such as 2 or 6, sends Stop.
                if (strState == "1" || strState == "5" || strState == "7")
                {
                    strErrorMsg = "The web site cannot be stopped at this time. Another stop/pause/continue operation is in progress.";
                    return 2;
                }
                else
                {
                    if (strState == "3")
                    {
                        strErrorMsg = "The web site is stopping.";
                    }
                    else if (strState == "4")
                    {
                        strErrorMsg = "The web site is stopped.";
                        return 0;
                    }
                    else
                    {
                        site.Invoke("Stop");
                    }
                }
                // Same wait rule as IIS6StartWebSite, here waiting for state "4".
                if (iTimeout < 5)
                {
                    iTimeout = 5;
                }
                while (iTimeout >= 0)
                {
                    System.Threading.Thread.Sleep(1000);
                    site.RefreshCache();
                    strState = site.Properties["ServerState"].Value.ToString();
                    if (strState == "4")
                    {
                        break;
                    }
                    iTimeout--;
                }
                site.RefreshCache();
                strState = site.Properties["ServerState"].Value.ToString();
                if (string.Compare(strState, "4") != 0)
                {
                    strErrorMsg = "Finished waiting for the web site to stop. Timeout expired.";
                    return 3;
                }
                site.Close();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 3;
            }
            strErrorMsg = "Web site '" + strWebSiteID + "' has stopped.";
            return 0;
        }

    }
}
