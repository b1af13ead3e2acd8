using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.DirectoryServices;
using System.Security.Cryptography;
using Microsoft.Web.Administration;
using System.Management;
using Ionic.Zip;
using System.IO;
using Priveren.InstallUtils;
using System.Runtime.Serialization.Json;


// This file contains all Web site and virtual directory-related functionality 
// (based on the items that IIS Manager UI has)

// Virtual dirs

namespace Priveren.InstallUtils
{
    public partial class IIS7Utils
    {
        // Gives the InstallShield string without the non-human-readable part: null, empty and
        // NUL-leading input give "", otherwise the text is cut at the first NUL, so "abc\0junk"
        // becomes "abc".
        private string Helper_FixInstallShieldString(string strInstallShieldString)
        {
            if (string.IsNullOrEmpty(strInstallShieldString)) return "";
            int iNul = strInstallShieldString.IndexOf((char)0);
            return (iNul < 0) ? strInstallShieldString : strInstallShieldString.Substring(0, iNul);
        }

        // This function tells whether a configuration section is locked against web.config files at
        // server level: its declaration says overrideModeDefault="Deny", or a <location> holds it
        // with overrideMode="Deny".
        // strSectionGroup - section group name (for example, 'system.webServer')
        // strSection - section name (for example, 'defaultDocument')
        // strLockedAt - (OUT) the configuration path that locks it (for example,
        //               'MACHINE/WEBROOT/APPHOST' or 'MACHINE/WEBROOT/APPHOST/Default Web Site')
        // Returns: 1 - the section is locked
        // 0 - the section is not locked (or not declared)
        public int IIS7ConfigSectionIsLocked(string strSectionGroup, string strSection, ref string strLockedAt)
        {
            string strGroupFixed = Helper_FixInstallShieldString(strSectionGroup).Trim('/');
            string strSectionFixed = Helper_FixInstallShieldString(strSection);
            const string strAppHostPath = "MACHINE/WEBROOT/APPHOST";

            Microsoft.Web.Administration.Configuration config = new ServerManager().GetApplicationHostConfiguration();

            SectionGroup group = config.RootSectionGroup;
            foreach (string strName in strGroupFixed.Split('/'))
            {
                if (group != null) group = group.SectionGroups[strName];
            }
            SectionDefinition definition = (group == null) ? null : group.Sections[strSectionFixed];
            if (definition == null) return 0;

            if (string.Compare(definition.OverrideModeDefault, "Deny", true) == 0)
            {
                strLockedAt = strAppHostPath;
                return 1;
            }

            foreach (string strLocation in config.GetLocationPaths())
            {
                if (config.GetSection(strGroupFixed + "/" + strSectionFixed, strLocation).OverrideMode == Microsoft.Web.Administration.OverrideMode.Deny)
                {
                    strLockedAt = (strLocation.Length == 0) ? strAppHostPath : strAppHostPath + "/" + strLocation;
                    return 1;
                }
            }
            return 0;
        }

        // Gives one line 'name=value (type: T)' for the virtual directory report, as IIS6Utils
        // lists properties: a null value shows as "null", and a password is hidden.
        private string Helper_GetConfigAttributeNameAndValue(ConfigurationAttribute attr)
        {
            object value = attr.Value;
            string strValue = (value == null) ? "null" : value.ToString();
            string strType = (value == null) ? "null" : value.GetType().ToString();
            if (string.Equals(attr.Name, "password", StringComparison.OrdinalIgnoreCase))
            {
                // Do not retrieve the potential password of the user.
                strValue = "**********";
            }
            return attr.Name + "=" + strValue + " (type: " + strType + ")";
        }

        // Adds one line per child element, depth first, named by its path under strParentPath
        // (for example, '/images/limits') with its attributes, as IIS6Utils lists the children of
        // a directory entry.
        private void Helper_GetAllConfigElementsInfo(ConfigurationChildElementCollection elements, string strParentPath, ref List<string> listInfo)
        {
            foreach (Microsoft.Web.Administration.ConfigurationElement elem in elements)
            {
                string strPath = strParentPath.TrimEnd('/') + "/" + elem.ElementTagName;
                List<string> listAttrs = new List<string>();
                foreach (ConfigurationAttribute attr in elem.Attributes)
                {
                    listAttrs.Add(Helper_GetConfigAttributeNameAndValue(attr));
                }
                listInfo.Add(strPath + "  (" + string.Join(", ", listAttrs) + ")");
                Helper_GetAllConfigElementsInfo(elem.ChildElements, strPath, ref listInfo);
            }
        }

        /// <summary>
        /// Lists every virtual directory of every site as "siteId@appPath@vdirPath|" records, with
        /// each record ending in '|', including the last. Returns 0 on success or 1 on an
        /// exception. An empty server yields an empty string with status 0.
        /// </summary>
        public int IIS7EnumerateVirtualDirs(ref string strVirtDirs, ref string strErrorMsg)
        {
            int iRetVal = 0;

            StringBuilder strVirtDirBuf = new StringBuilder();

            try
            {
                ServerManager iisManager = new ServerManager();

                foreach (Site site in iisManager.Sites)
                {
                    foreach (Microsoft.Web.Administration.Application app in site.Applications)
                    {
                        foreach (Microsoft.Web.Administration.VirtualDirectory vdir in app.VirtualDirectories)
                        {
                            // Info format: id@app_name@vdir_name
                            strVirtDirBuf.AppendFormat("{0}@{1}@{2}|", site.Id, app.Path, vdir.Path);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred: " + e.ToString();
                iRetVal = 1;
            }

            // This runs on both paths, so after an exception strVirtDirs still receives the
            // records gathered before the failure.
            strVirtDirs = strVirtDirBuf.ToString();

            return iRetVal;
        }

        // This function (attempts to) remove the specified virtual directory.
        // strWebSiteID - Web Site ID
        // strAppName - application name
        // strVirtualDirName - virtual directory name
        // strErrorMsg - Detailed error or verbose info message.
        // Returns: 0 - Success (virtual directory has been deleted)
        // 1 - failure - invalid argument
        // 2 - failure - exception occurred
        // 3 - failure - Virtual directory was not found 
        // 4 - failure - Application was not found
        // 5 - failure - Web Site was not found
        public int IIS7VirtualDirRemove(string strWebSiteID,
            string strAppName,
            string strVirtualDirName,
            ref string strErrorMsg)
        {
            bool bIsSiteIDFound = false;
            bool bIsAppNameFound = false;
            bool bIsVdirFound = false;
            int iRetVal = 0;   // default error value
            long lSiteID;

            string strSiteID = Helper_FixInstallShieldString(strWebSiteID);
            // A leading slash is prepended because application and vdir paths are compared against
            // Path values that begin with '/'. For example, an app name "MyApp" becomes "/MyApp"
            // and an empty name becomes "/", the site root application.
            string strAppNameWithSlash = "/" + Helper_FixInstallShieldString(strAppName);
            string strVirtualDirNameWithSlash = "/" + Helper_FixInstallShieldString(strVirtualDirName);

            StringBuilder fileBuf = new StringBuilder();

            if (String.IsNullOrEmpty(strSiteID))
            {
                strErrorMsg = "Cannot remove virtual directory: Web Site ID is not specified.";
                iRetVal = 1;
                return iRetVal;
            }

            // An empty or missing vdir name becomes "/" after the slash is prepended, which is the
            // application's root vdir, so this check refuses it before the server is opened.
            if (strVirtualDirNameWithSlash == "/")
            {
                // Can't remove the default site Root vdir in IIS 7
                strErrorMsg = "Removing default virtual directories is not supported.";
                iRetVal = 1;
                return iRetVal;
            }

            try
            {
                // Convert Web Site ID string to a number
                lSiteID = System.Convert.ToInt64(strSiteID);

                ServerManager serverManager = new ServerManager();
                foreach (Site site in serverManager.Sites)
                {
                    if (site.Id == lSiteID)
                    {
                        // Found the right site 
                        // Website_ID matches
                        bIsSiteIDFound = true;

                        foreach (Microsoft.Web.Administration.Application app in site.Applications)
                        {
                            // Windows is case insensitive, not IIS 7: use after char cmp
                            if (String.Compare(app.Path, strAppNameWithSlash, true) == 0)
                            {
                                // Found the right application 
                                // app_name name matches
                                bIsAppNameFound = true;

                                // The match is only remembered here and removed after the loop,
                                // because removing from VirtualDirectories while enumerating it
                                // would invalidate the enumerator.
                                VirtualDirectory vdirToRemove = null;

                                foreach (Microsoft.Web.Administration.VirtualDirectory vdir in app.VirtualDirectories)
                                {
                                    // Windows is case insensitive, not IIS 7: use after char cmp
                                    if (String.Compare(vdir.Path, strVirtualDirNameWithSlash, true) == 0)
                                    {
                                        bIsVdirFound = true;
                                        vdirToRemove = vdir;  // Save the removed vdir
                                        break;
                                    }
                                }

                                // If the vdir is not found, nothing is removed, and
                                // bIsAppNameFound stays true so that code 3 is reported.
                                if (bIsVdirFound == false)
                                {
                                    break;
                                }

                                app.VirtualDirectories.Remove(vdirToRemove);
                                break;
                            }
                        } // end foreach (Microsoft.Web.Administration.Application app in site.Applications) 

                        // Site IDs are unique, so the search stops at the first matching site
                        // whether or not the app or vdir was found.
                        break;
                    }
                } // end foreach (Site site in serverManager.Sites)

                // The change is written to configuration only when something was actually removed,
                // so a failed lookup never commits.
                if (bIsVdirFound == true)
                {
                    serverManager.CommitChanges();
                }

            } // end of try
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred: " + e.ToString();
                return 2;
            }

            // The result is decided from the flags in order, most specific first: vdir found (0),
            // else app found (3), else site found (4), else site not found (5).
            if (bIsVdirFound == true)
            {
                strErrorMsg = "Virtual directory '" + strSiteID + strAppNameWithSlash + strVirtualDirNameWithSlash + "' has been removed.";
                iRetVal = 0;
            }
            else if (bIsAppNameFound == true)
            {
                strErrorMsg = "Virtual directory '" + strVirtualDirNameWithSlash + "' was not found in application '" +
                    strAppNameWithSlash + "' in website '" + strSiteID + "'.";
                iRetVal = 3;
            }
            else if (bIsSiteIDFound == true)
            {
                strErrorMsg = "Application '" + strAppNameWithSlash + "' was not found in website '" + strSiteID + "'.";
                iRetVal = 4;
            }
            else
            {
                strErrorMsg = "Web Site '" + strSiteID + "' was not found.";
                iRetVal = 5;
            }

            return iRetVal;
        }

        // This function gets the specified virtual directory's configuration settings.
        // strWebSiteID - Web Site ID
        // strAppName - application name
        // strVirtualDirName - virtual directory name
        // strInfo - Contains requested configuration info (function return value is 0)
        // strErrorMsg - Detailed error or verbose info message.
        // Returns: 0 - Success
        // 1 - failure - invalid argument
        // 2 - failure - exception occurred
        // 3 - failure - Virtual directory was not found 
        // 4 - failure - Application was not found
        // 5 - failure - Web Site was not found

        public int IIS7VirtualDirGetInfo(string strWebSiteID,
            string strAppName,
            string strVirtualDirName,
            ref string strInfo,
            ref string strErrorMsg)
        {
            bool bIsSiteIDFound = false;
            bool bIsAppNameFound = false;
            bool bIsVdirFound = false;
            int iRetVal = 0;   // default error value
            long lSiteID;

            string strSiteID = Helper_FixInstallShieldString(strWebSiteID);
            string strAppNameWithSlash = "/" + Helper_FixInstallShieldString(strAppName);
            string strVirtualDirNameWithSlash = "/" + Helper_FixInstallShieldString(strVirtualDirName);

            StringBuilder strInfoBuf = new StringBuilder();

            // Unlike removal, an empty vdir name is allowed here and means the app's root vdir
            // "/".
            if (String.IsNullOrEmpty(strSiteID))
            {
                strErrorMsg = "Cannot get virtual directory info. Web Site ID is not specified.";
                iRetVal = 1;
                return iRetVal;
            }

            try
            {
                // Convert Web Site ID string to a number
                lSiteID = System.Convert.ToInt64(strSiteID);

                ServerManager serverManager = new ServerManager();
                foreach (Site site in serverManager.Sites)
                {
                    if (site.Id == lSiteID)
                    {
                        // Found the right site 
                        // Website_ID matches
                        bIsSiteIDFound = true;

                        foreach (Microsoft.Web.Administration.Application app in site.Applications)
                        {
                            // Windows is case insensitive, not IIS 7: use after char cmp
                            if (String.Compare(app.Path, strAppNameWithSlash, true) == 0)
                            {
                                // Found the right application 
                                // app_name name matches
                                bIsAppNameFound = true;

                                // Now look for the specified vdir:
                                foreach (Microsoft.Web.Administration.VirtualDirectory vdir in app.VirtualDirectories)
                                {
                                    // Windows is case insensitive, not IIS 7: use after char cmp
                                    if (String.Compare(vdir.Path, strVirtualDirNameWithSlash, true) == 0)
                                    {
                                        bIsVdirFound = true;

                                        // Builds a tab-indented, CRLF-separated text report: path,
                                        // logon settings, attributes, methods, the configuration
                                        // collection and child elements.
                                        strInfoBuf.AppendFormat("Virtual directory '{0}' info:\r\n", vdir.ToString());
                                        strInfoBuf.AppendFormat("\tPhysical path: '{0}'\r\n", vdir.PhysicalPath);

                                        strInfoBuf.AppendFormat("\tLogon method: '{0}'\r\n", vdir.LogonMethod.ToString());

                                        strInfoBuf.AppendFormat("\tUser name: '{0}'\r\n", vdir.UserName);

                                        // Enumerate vdir attribute info
                                        if (vdir.Attributes == null)
                                        {
                                            strInfoBuf.Append("\t(No attributes defined)\r\n");
                                        }
                                        else
                                        {
                                            strInfoBuf.AppendFormat("\tAttributes (Count: {0}):\r\n",
                                                vdir.Attributes.Count);
                                            foreach (ConfigurationAttribute attr in vdir.Attributes)
                                            {
                                                // The attribute text is appended as it is, so a
                                                // value holding '{' or '}' is listed like any other.
                                                strInfoBuf.Append("\t\t" + Helper_GetConfigAttributeNameAndValue(attr) + "\r\n");
                                            }
                                        }

                                        // Enumerate vdir's method info
                                        if (vdir.Methods == null)
                                        {
                                            strInfoBuf.Append("\t(No methods defined)\r\n");
                                        }
                                        else
                                        {
                                            strInfoBuf.AppendFormat("\tMethods (count: {0}):\r\n",
                                                vdir.Methods.Count);

                                            foreach (Microsoft.Web.Administration.ConfigurationMethod meth in vdir.Methods)
                                            {
                                                strInfoBuf.AppendFormat("\t\tMethod name: '{0}', type: '{1}', schema: '{2}'\r\n",
                                                    meth.Name,
                                                    meth.GetType().ToString(),
                                                    meth.Schema);
                                            }
                                        }

                                        // Enumerate vdir's configuration section info
                                        if (vdir.GetCollection() == null)
                                        {
                                            // The vdir doesn't have a configuration collection under it
                                            strInfoBuf.Append("\t(Configuration collection not defined)\r\n");
                                        }
                                        else
                                        {
                                            // Failures while listing the collection are written
                                            // into the report and do not abort it, so partial info
                                            // is still returned with code 0.
                                            try
                                            {
                                                Microsoft.Web.Administration.ConfigurationElementCollection configCollection = vdir.GetCollection();

                                                strInfoBuf.AppendFormat("\tConfiguration Elements (count: {0}):\r\n",
                                                    configCollection.Count);

                                                foreach (Microsoft.Web.Administration.ConfigurationElement configElem in configCollection)
                                                {
                                                    strInfoBuf.AppendFormat("\t\tConfig element '{0}' (type: '{1}')\r\n",
                                                        configElem.ToString(),
                                                        configElem.GetType().ToString());

                                                    strInfoBuf.Append("\t\t\tAttributes:\r\n");

                                                    if (configElem.Attributes == null)
                                                    {
                                                        strInfoBuf.Append("\t\t\t\t(No attributes defined)\r\n");
                                                    }
                                                    else
                                                    {
                                                        // Reading an element's attributes can be denied per
                                                        // element; that case is written into the report so
                                                        // the remaining elements are still listed.
                                                        try
                                                        {
                                                            foreach (Microsoft.Web.Administration.ConfigurationAttribute attr in configElem.Attributes)
                                                            {
                                                                strInfoBuf.Append("\t\t\t\t" + Helper_GetConfigAttributeNameAndValue(attr) + "\r\n");
                                                            }
                                                        }
                                                        catch (UnauthorizedAccessException UnauAcException)
                                                        {
                                                            strInfoBuf.AppendFormat("\tUnauthorized Access Exception={0}\r\n", UnauAcException.Message);
                                                        } // end of try-catch
                                                    } // end of config element's attr try-catch
                                                }
                                            }
                                            catch (UnauthorizedAccessException UnauAcException)
                                            {
                                                strInfoBuf.AppendFormat("\tUnauthorized Access Exception={0}\r\n", UnauAcException.Message);
                                            }
                                            catch (Exception e)
                                            {
                                                strInfoBuf.AppendFormat("\tException={0}\r\n", e.Message);
                                            } // end of try-catch
                                        } // end of config collections try-catch


                                        // Enumerate vdir's configuration element info
                                        if (vdir.ChildElements == null)
                                        {
                                            // The vdir doesn't have a configuration element
                                            strInfoBuf.Append("\t(No configuration child elements defined)\r\n");
                                            // This break leaves the vdir loop early, but the vdir
                                            // has already been marked found, so the report so far
                                            // is returned with status 0.
                                            break;
                                        }

                                        strInfoBuf.AppendFormat("\tConfiguration Child Elements (count: {0}):\r\n",
                                            vdir.ChildElements.Count);

                                        List<string> configChildElements = new List<string>();

                                        // Flattens the child element tree into one line per
                                        // element, keyed under the vdir path.
                                        Helper_GetAllConfigElementsInfo(vdir.ChildElements, vdir.Path, ref configChildElements);

                                        foreach (string configInfo in configChildElements)
                                        {
                                            strInfoBuf.AppendFormat("\t\t{0}\r\n", configInfo);
                                        }

                                        break;
                                    }
                                } // end foreach vdir enumeration
                                break;
                            }
                        } // end foreach application

                        break;
                    }
                } // end foreach site
            } // end of try
            catch (Exception e)
            {
                // On an exception the partially built report is still handed back together with
                // code 2.
                strInfo = strInfoBuf.ToString();
                strErrorMsg = "Exception occurred: " + e.ToString();
                return 2;
            } // end of try-catch

            if (bIsVdirFound == true)
            {
                strInfo = strInfoBuf.ToString();
                iRetVal = 0;
            }
            else if (bIsAppNameFound == true)
            {
                strErrorMsg = "Virtual directory '" + strVirtualDirNameWithSlash + "' was not found. ";
                iRetVal = 3;
            }
            else if (bIsSiteIDFound == true)
            {
                strErrorMsg = "Application '" + strAppNameWithSlash + "' was not found. ";
                iRetVal = 4;
            }
            else
            {
                strErrorMsg = "Web Site '" + strSiteID + "' was not found. ";
                iRetVal = 5;
            }

            return iRetVal;
        }

        // This function (attempts to) get physical path of the specified virtual directory.
        // strWebSiteID - Web site ID
        // strAppName - application name
        // strVirtualDir - Virtual directory name
        // strPath - Virtual directory path; On success contains physical path
        // strErrorMsg - Error message string
        // Returns: 0 - Success; path is returned in strPath
        // 1 - failure - invalid argument
        // 2 - failure - exception occurred
        // 3 - failure - Virtual directory was not found 
        // 4 - failure - Application was not found
        // 5 - failure - Web site not found
        public int IIS7VirtualDirGetPhysicalPath(string strWebSiteID,
            string strAppName,
            string strVirtualDir,
            ref string strPath,
            ref string strErrorMsg)
        {
            bool bIsSiteIDFound = false;
            bool bIsAppNameFound = false;
            bool bIsVDirFound = false;
            int iRetVal = 0;   // default error value
            long lSiteID;
            string strPhysicalPath = "";

            string strSiteIDConverted = Helper_FixInstallShieldString(strWebSiteID);
            string strAppNameWithSlash = "/" + Helper_FixInstallShieldString(strAppName);
            string strVirtualDirWithSlash = "/" + Helper_FixInstallShieldString(strVirtualDir);
            StringBuilder vdirList = new StringBuilder();

            // This checks the fixed string, as the sibling methods do, so input that
            // Helper_FixInstallShieldString reduces to empty is refused here.
            if (String.IsNullOrEmpty(strSiteIDConverted))
            {
                strErrorMsg = "Cannot get virtual directory info. Web Site ID is not specified.";
                iRetVal = 1;
                return iRetVal;
            }

            try
            {
                // Convert Web Site ID string to a number
                lSiteID = System.Convert.ToInt64(strSiteIDConverted);

                ServerManager serverManager = new ServerManager();
                foreach (Site site in serverManager.Sites)
                {
                    if (site.Id == lSiteID)
                    {
                        // Found the right site 
                        // Website_ID matches
                        bIsSiteIDFound = true;

                        foreach (Microsoft.Web.Administration.Application app in site.Applications)
                        {
                            // Windows is case insensitive, not IIS 7: use after char cmp
                            if (String.Compare(app.Path, strAppNameWithSlash, true) == 0)
                            {
                                // Found the right application 
                                // app_name name matches
                                bIsAppNameFound = true;

                                foreach (Microsoft.Web.Administration.VirtualDirectory vdir in app.VirtualDirectories)
                                {
                                    // Windows is case insensitive, not IIS 7: use after char cmp
                                    if (String.Compare(vdir.Path, strVirtualDirWithSlash, true) == 0)
                                    {
                                        bIsVDirFound = true;
                                        // The path is held in a local and copied to strPath only
                                        // after the search succeeds, so strPath is left untouched
                                        // on every failure code.
                                        strPhysicalPath = vdir.PhysicalPath;
                                        break;  // done 
                                    }
                                }

                                break;
                            }
                        } // end foreach (Microsoft.Web.Administration.Application app in site.Applications) 

                        break;
                    }
                } // end foreach (Site site in serverManager.Sites)
            } // end of try
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred: " + e.ToString();
                return 2;
            }

            if (bIsVDirFound == true)
            {
                strPath = strPhysicalPath;
                iRetVal = 0;
            }
            else if (bIsAppNameFound == true)
            {
                strErrorMsg = "Virtual directory '" + strSiteIDConverted + strAppNameWithSlash + strVirtualDirWithSlash + "' was not found. ";
                iRetVal = 3;
            }
            else if (bIsSiteIDFound == true)
            {
                strErrorMsg = "Application '" + strSiteIDConverted + strAppNameWithSlash + "' was not found. ";
                iRetVal = 4;
            }
            else
            {
                strErrorMsg = "Web Site '" + strSiteIDConverted + "' was not found. ";
                iRetVal = 5;
            }

            return iRetVal;
        }

        // This function (attempts to) set or update physical path of the specified virtual directory.
        // strWebSiteID - Web Site ID
        // strAppName - application name
        // strVirtualDir - Virtual directory name
        // strPath - New physical path of the virtual directory
        // strErrorMsg - Error message string
        // Returns: 0 - Success; physical path has been set
        // 1 - failure - invalid argument
        // 2 - failure - Reserved
        // 3 - failure - Reserved
        // 4 - failure - exception occurred when trying to access server manager
        // 5 - failure - Virtual directory was not found 
        // 6 - failure - Application was not found
        // 7 - failure - Web Site was not found
        public int IIS7VirtualDirSetPhysicalPath(string strWebSiteID,
            string strAppName,
            string strVirtualDir,
            string strPath,
            ref string strErrorMsg)
        {
            bool bIsSiteIDFound = false;
            bool bIsAppNameFound = false;
            bool bIsVDirFound = false;
            int iRetVal = 0;   // default error value
            long lSiteID;

            string strSiteIDConverted = Helper_FixInstallShieldString(strWebSiteID);
            string strAppNameWithSlash = "/" + Helper_FixInstallShieldString(strAppName);
            string strVirtualDirWithSlash = "/" + Helper_FixInstallShieldString(strVirtualDir);
            // The new path is validated only for emptiness; it is stored exactly as given, with no
            // check that the folder exists.
            string strNewPhysicalPath = Helper_FixInstallShieldString(strPath);

            if (String.IsNullOrEmpty(strSiteIDConverted))
            {
                strErrorMsg = "Cannot set physical path. Web Site name is not specified.";
                iRetVal = 1;
                return iRetVal;
            }
            if (String.IsNullOrEmpty(strNewPhysicalPath))
            {
                strErrorMsg = "Cannot set physical path. The path is not specified.";
                iRetVal = 1;
                return iRetVal;
            }

            try
            {
                // Convert Web Site ID string to a number
                lSiteID = System.Convert.ToInt64(strSiteIDConverted);

                ServerManager iisManager = new ServerManager();
                foreach (Site site in iisManager.Sites)
                {
                    if (site.Id == lSiteID)
                    {
                        // Found the right site 
                        // Website_ID matches
                        bIsSiteIDFound = true;

                        foreach (Microsoft.Web.Administration.Application app in site.Applications)
                        {
                            // Windows is case insensitive, not IIS 7: use after char cmp
                            if (String.Compare(app.Path, strAppNameWithSlash, true) == 0)
                            {
                                // Found the right application 
                                // app_name name matches
                                bIsAppNameFound = true;

                                foreach (Microsoft.Web.Administration.VirtualDirectory vdir in app.VirtualDirectories)
                                {
                                    // Windows is case insensitive, not IIS 7: use after char cmp
                                    if (String.Compare(vdir.Path, strVirtualDirWithSlash, true) == 0)
                                    {
                                        bIsVDirFound = true;
                                        vdir.PhysicalPath = strNewPhysicalPath;
                                        break;  // done 
                                    }
                                }

                                break;
                            }
                        } // end foreach (Microsoft.Web.Administration.Application app in site.Applications) 

                        break;
                    }
                } // end foreach (Site site in serverManager.Sites)

                if (bIsVDirFound == true)
                {
                    iisManager.CommitChanges();
                }
            } // end of try
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred: " + e.ToString();
                // This method uses its own code table: exceptions are 4 and the not-found codes
                // are shifted to 5–7, unlike the 2–5 used by the sibling methods.
                return 4;
            }

            if (bIsVDirFound == true)
            {
                strErrorMsg = "Physical path has been set to '" + strNewPhysicalPath + "'.";
                iRetVal = 0;
            }
            else if (bIsAppNameFound == true)
            {
                strErrorMsg = "Virtual directory '" + strVirtualDirWithSlash + "' was not found.";
                iRetVal = 5;
            }
            else if (bIsSiteIDFound == true)
            {
                strErrorMsg = "Application '" + strAppNameWithSlash + "' was not found.";
                iRetVal = 6;
            }
            else
            {
                strErrorMsg = "Web Site '" + strSiteIDConverted + "' was not found.";
                iRetVal = 7;
            }

            return iRetVal;
        }

        // This function tries to obtain configuration attribute's value from application's metebase.
        // strWebSiteID - WebSite ID (numeral string or '/' or empty string '')
        // strAppName - Web applicaton name (for example, 'MyApp' or '/' or empty string '')
        // strVirtualDir - virtual directory name (for example, 'Images' or '/' or empty string '')
        // strSectionGroup - string with the specified section group name (for example, '/system.web')
        // strSection - string with the specified section name (for example, 'compilation')
        // strAttribute - string with the specified attribute name, for example 'batch'
        // 
        // strValue - (OUT) string with the attribute value
        // 
        // strErrorMsg - (OUT) Detailed error or verbose info message.
        // Returns: 0 - Success => attribute value has been set as an OUT parameter, strErrorMsg contains verbose message
        // 1 - failure - invalid argument
        // 2 - failure - Exception occurred
        // 3 - failure - Web site not found
        // 4 - failure - Section was not found
        // 5 - failure - Attribute was not found
        // 
        // Example: strAttribute: 'system.web/compilation/defaultLanguage'
        //          In this case, strValue is 'vb'
        // 
        public int IIS7VirtualDirGetAttributeValue(string strWebSiteID,
            string strAppName,
            string strVirtualDir,
            string strSectionGroup,
            string strSection,
            string strAttribute,
            ref string strValue,
            ref string strErrorMsg)
        {
            long lSiteID;

            string strSiteIDConverted = Helper_FixInstallShieldString(strWebSiteID);
            string strSiteName = null;
            string strAppNameWithSlash = "/" + Helper_FixInstallShieldString(strAppName);
            string strVirtualDirWithSlash = "/" + Helper_FixInstallShieldString(strVirtualDir);
            string strSectionGroupFixed = Helper_FixInstallShieldString(strSectionGroup);
            string strSectionFixed = Helper_FixInstallShieldString(strSection);
            string strConfigAttributeFixed = Helper_FixInstallShieldString(strAttribute);

            string attrTypeName = "";
            string strVirtDirPath;

            ServerManager iisManager = null;
            Microsoft.Web.Administration.Configuration config = null;

            Microsoft.Web.Administration.ConfigurationSection configSection = null;
            Microsoft.Web.Administration.ConfigurationElement configElem = null;
            Microsoft.Web.Administration.ConfigurationAttribute configAttr = null;

            if (string.IsNullOrEmpty(strSiteIDConverted))
            {
                strErrorMsg = "Cannot get attribute's value: Web site ID is not specified.";
                return 1;
            }

            if (string.IsNullOrEmpty(strSectionGroupFixed))
            {
                strErrorMsg = "Cannot get attribute's value: Section group is not specified.";
                return 1;
            }

            if (string.IsNullOrEmpty(strSectionFixed))
            {
                strErrorMsg = "Cannot get attribute's value: Section is not specified.";
                return 1;
            }

            if (string.IsNullOrEmpty(strConfigAttributeFixed))
            {
                strErrorMsg = "Cannot get attribute's value: Attribute name is not specified.";
                return 1;
            }

            try
            {
                // Convert Web Site ID string to a number
                lSiteID = System.Convert.ToInt64(strSiteIDConverted);

                iisManager = new ServerManager();

                // Get Web site object
                foreach (Microsoft.Web.Administration.Site site in iisManager.Sites)
                {
                    // The loop does not break, so if IDs were duplicated the last matching site's
                    // name would win. The site name, not its ID, is what keys location paths in
                    // the configuration.
                    if (site.Id == lSiteID)
                    {
                        // Found the right site
                        strSiteName = site.Name;
                    }  // end of if id is correct
                } // end of iterating web sites (foreach (Microsoft.Web.Administration.Site site...)

                // Make sure we found something
                if (string.IsNullOrEmpty(strSiteName))
                {
                    strErrorMsg = "Web site '" + lSiteID + "' was not found.";
                    return 3;
                }

                // Figure out which level of config we need - construct the full path string
                config = iisManager.GetApplicationHostConfiguration();

                // Builds the location path in the form "SiteName[/App][/Vdir]", leaving out a part
                // that is just "/". For example, site "Default Web Site", app "MyApp" and vdir
                // "Images" give "Default Web Site/MyApp/Images", while app "" with vdir "Images"
                // gives "Default Web Site/Images".
                if (strAppNameWithSlash == "/" && strVirtualDirWithSlash == "/")
                {
                    strVirtDirPath = strSiteName;
                }
                else if (strAppNameWithSlash == "/")
                {
                    strVirtDirPath = strSiteName + strVirtualDirWithSlash;
                }
                else if (strVirtualDirWithSlash == "/")
                {
                    strVirtDirPath = strSiteName + strAppNameWithSlash;
                }
                else
                {
                    strVirtDirPath = strSiteName + strAppNameWithSlash + strVirtualDirWithSlash;
                }

                bool bFoundConfig = false;
                // Only levels that have an explicit location entry in applicationHost.config are
                // read. A path that merely inherits its settings is reported as code 3, even
                // though the site exists.
                foreach (String root in config.GetLocationPaths())
                {
                    if (string.Equals(root, strVirtDirPath, StringComparison.OrdinalIgnoreCase))
                    {
                        bFoundConfig = true;
                    }
                }

                // Make sure we found something
                if (!bFoundConfig)
                {
                    strErrorMsg = "Did not find any custom settings for virtual dir '" + strSiteName + strAppNameWithSlash + strVirtualDirWithSlash + "'.";
                    return 3;
                }
            } // end of try
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred: " + e.ToString();
                return 2;
            }

            // Get the configuration object and section under the virt dir path
            try
            {
                // strSection may be a slash path that descends through child elements. For
                // example, with group "system.web" and section "a/b/c", the section read is
                // "system.web/a", the code then walks child "b" and then child "c", and the
                // attribute is read from "c".
                string[] all_sect = strSectionFixed.Split('/');
                string section_path = strSectionGroupFixed + "/" + all_sect[0];

                configSection = config.GetSection(section_path, strVirtDirPath);

                if (configSection == null)
                {
                    strErrorMsg = "Section '" + section_path + "' was not found.";
                    return 4;
                }

                // Loop through element hierarchy until we get to the last element which should contain the attribute
                if (all_sect.Length == 1)
                {
                    // We're still at first level - the section should contain the attribute
                    configAttr = configSection.GetAttribute(strConfigAttributeFixed);
                    if (configAttr == null)
                    {
                        strErrorMsg = "Attribute '" + strConfigAttributeFixed + "' was not found in '" + all_sect[0] + "'.";
                        return 5;
                    }
                }
                else
                {
                    // There are more elements in the path, loop through them
                    configElem = configSection.GetChildElement(all_sect[1]);
                    if (configElem == null)
                    {
                        strErrorMsg = "Element '" + all_sect[1] + "' was not found.";
                        return 4;
                    }

                    if (all_sect.Length == 2)
                    {
                        // There are only 2 elements, so we've already got the one we need
                        configAttr = configElem.GetAttribute(strConfigAttributeFixed);
                        if (configAttr == null)
                        {
                            strErrorMsg = "Attribute '" + strConfigAttributeFixed + "' was not found in '" + all_sect[1] + "'.";
                            return 5;
                        }
                    }
                    else
                    {
                        // There are more elements, kepp iterating
                        int k;
                        for (k = 2; k < all_sect.Length; k++)
                        {
                            configElem = configElem.GetChildElement(all_sect[k]);
                            if (configElem == null)
                            {
                                strErrorMsg = "Element '" + all_sect[k] + "' was not found.";
                                return 4;
                            }
                        }

                        // Now that we're done, the last element should contain the attribute
                        configAttr = configElem.GetAttribute(strConfigAttributeFixed);
                        if (configAttr == null)
                        {
                            strErrorMsg = "Attribute '" + strConfigAttributeFixed + "' was not found in '" + all_sect[all_sect.Length - 1] + "'.";
                            return 5;
                        }
                    }
                }
            } // end of try
            catch (Exception e)
            {
                // This first message is overwritten at once, so the exception text is not
                // returned. Any failure in the lookup, including an unknown section name, reports
                // code 4.
                strErrorMsg = e.ToString();

                strErrorMsg = "Element '" + strSectionGroupFixed + "/" + strSectionFixed + "' or attribute '" + strConfigAttributeFixed + "' was not found.";
                return 4;
            }

            // Get attribute value
            try
            {
                // An attribute with no value counts as success, with an empty strValue; only the
                // message tells the two cases apart.
                if (configAttr.Value == null)
                {
                    strErrorMsg = "Attribute '" + strConfigAttributeFixed + "' is not assigned any value.";
                    strValue = "";
                    return 0;
                }

                attrTypeName = configAttr.Value.GetType().ToString();
                strValue = configAttr.Value.ToString();
            }  // end of try
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred: " + e.ToString();
                return 2;  // Failure - internal error 
            }  // end of try-catch

            // On success, strErrorMsg carries a verbose "'name'='value' (CLR type)" line rather
            // than an error.
            strErrorMsg = "'" + strConfigAttributeFixed + "'='" + strValue + "' (" + attrTypeName + ")";
            return 0;
        } // end of IIS7VirtualDirGetAttributeValue function


        // This function tries to set attribute's value in application's metebase IIS 7 style
        // strWebSiteID - WebSite ID (numeral string or '/' or empty string '')
        // strAppName - Web applicaton name (for example, 'MyApp' or '/' or empty string '')
        // strVirtualDir - virtual directory name (for example, 'Images' or '/' or empty string '')
        // strSectionGroup - string with the specified section group name (for example, '/system.web')
        // strSection - string with the specified section name (for example, 'compilation')
        // strAttribute - string with the specified attribute name, for example 'batch'
        // strValue - string with the attribute value
        // strErrorMsg - Detailed error or verbose info message.
        // Returns: 0 - Success => attribute value has been set, strErrorMsg contains verbose message
        // 1 - failure - invalid argument
        // 2 - failure - Exception occurred
        // 3 - failure - Web site not found
        // 4 - failure - Section was not found
        // 5 - failure - Attribute was not found
        // 8 - failure - Unsupported attribute type
        // 9 - failure - Incorrect time span format
        // 
        // Example: strAttribute: 'system.web/compilation/defaultLanguage'
        //          In this case, strValue should be 'vb'
        public int IIS7VirtualDirSetAttributeValue(string strWebSiteID,
            string strAppName,
            string strVirtualDir,
            string strSectionGroup,
            string strSection,
            string strAttribute,
            string strValue,
            ref string strErrorMsg)
        {
            bool bFoundVdir;
            long lSiteID;

            string strSiteIDConverted = Helper_FixInstallShieldString(strWebSiteID);
            string strSiteName = null;
            string strAppNameWithSlash = "/" + Helper_FixInstallShieldString(strAppName);
            string strVirtualDirWithSlash = "/" + Helper_FixInstallShieldString(strVirtualDir);
            string strSectionGroupFixed = Helper_FixInstallShieldString(strSectionGroup);
            string strSectionFixed = Helper_FixInstallShieldString(strSection);
            string strAttributeFixed = Helper_FixInstallShieldString(strAttribute);
            string strValueFixed = Helper_FixInstallShieldString(strValue);

            string strVirtDirPath;

            ServerManager iisManager = null;
            Microsoft.Web.Administration.Configuration config = null;

            Microsoft.Web.Administration.ConfigurationSection configSection = null;
            Microsoft.Web.Administration.ConfigurationElement configElem = null;
            Microsoft.Web.Administration.ConfigurationAttribute configAttr = null;

            string attrTypeName;

            if (string.IsNullOrEmpty(strSiteIDConverted))
            {
                strErrorMsg = "Cannot get attribute's value: Web site ID is not specified.";
                return 1;
            }

            if (string.IsNullOrEmpty(strSectionGroupFixed))
            {
                strErrorMsg = "Cannot get attribute's value: Section group is not specified.";
                return 1;
            }

            if (string.IsNullOrEmpty(strSectionFixed))
            {
                strErrorMsg = "Cannot get attribute's value: Section is not specified.";
                return 1;
            }

            if (string.IsNullOrEmpty(strAttributeFixed))
            {
                strErrorMsg = "Cannot get attribute's value: Attribute name is not specified.";
                return 1;
            }

            try
            {
                lSiteID = System.Convert.ToInt64(strSiteIDConverted);

                iisManager = new ServerManager();

                // Obtain and save config for updates later
                config = iisManager.GetApplicationHostConfiguration();

                // Find the name of the website 
                foreach (Microsoft.Web.Administration.Site site in iisManager.Sites)
                {
                    if (site.Id == lSiteID)
                    {
                        // Found the right site
                        strSiteName = site.Name;
                    }
                } // end of iterating web sites (foreach (Microsoft.Web.Administration.Site site...)                 // Make sure we found something

                if (string.IsNullOrEmpty(strSiteName))
                {
                    strErrorMsg = "Web site '" + lSiteID + "' was not found.";
                    return 3;
                }

                // Also make sure the virtual directory corresponding to the given strings exists in the web site
                bFoundVdir = false;
                // Unlike the reader, the setter requires the app and vdir to exist in the site
                // tree as well as the site itself. If they do not, it returns code 3, the same
                // code used for a missing site.
                foreach (Microsoft.Web.Administration.Site site in iisManager.Sites)
                {
                    if (site.Id == lSiteID)
                    {
                        foreach (Microsoft.Web.Administration.Application app in site.Applications)
                        {
                            if (String.Compare(app.Path, strAppNameWithSlash, true) == 0)
                            {
                                foreach (Microsoft.Web.Administration.VirtualDirectory vdir in app.VirtualDirectories)
                                {
                                    // Windows is case insensitive, not IIS 7: use after char cmp
                                    if (String.Compare(vdir.Path, strVirtualDirWithSlash, true) == 0)
                                    {
                                        bFoundVdir = true;
                                    }
                                }
                            }
                        }
                    }
                }

                if (!bFoundVdir)
                {
                    strErrorMsg = "Virtual directory '" + strSiteName + strAppNameWithSlash + strVirtualDirWithSlash + "' was not found.";
                    return 3;
                }
            } // end of try
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred while attempting to get configuration info: " + e.ToString();
                return 2;
            }  // end of try-catch
            // From here on, the flag is reused to mean that the attribute lookup stage was
            // reached, which picks the message in the catch below.
            bFoundVdir = false;
            // Figure out which level of config we need - construct the full path string
            try
            {
                if (strAppNameWithSlash == "/" && strVirtualDirWithSlash == "/")
                {
                    strVirtDirPath = strSiteName;
                }
                else if (strAppNameWithSlash == "/")
                {
                    strVirtDirPath = strSiteName + strVirtualDirWithSlash;
                }
                else if (strVirtualDirWithSlash == "/")
                {
                    strVirtDirPath = strSiteName + strAppNameWithSlash;
                }
                else
                {
                    strVirtDirPath = strSiteName + strAppNameWithSlash + strVirtualDirWithSlash;
                }

                string[] all_sect = strSectionFixed.Split('/');
                string section_path = strSectionGroupFixed + "/" + all_sect[0];

                // Get the configuration object under the given path
                configSection = config.GetSection(section_path, strVirtDirPath);

                if (configSection == null)
                {
                    strErrorMsg = "Section '" + section_path + "' was not found.";
                    return 4;
                }

                // Loop through element hierarchy until we get to the last element which should contain the attribute
                if (all_sect.Length == 1)
                {
                    // We're still at first level - the section should contain the attribute
                    bFoundVdir = true;

                    configAttr = configSection.GetAttribute(strAttributeFixed);
                    if (configAttr == null)
                    {
                        strErrorMsg = "Attribute '" + strAttributeFixed + "' was not found in '" + all_sect[0] + "'.";
                        return 5;
                    }
                }
                else
                {
                    // There are more elements in the path, loop through them
                    configElem = configSection.GetChildElement(all_sect[1]);
                    if (configElem == null)
                    {
                        strErrorMsg = "Element '" + all_sect[1] + "' was not found.";
                        return 4;
                    }

                    if (all_sect.Length == 2)
                    { // There are only 2 elements, so we've already got the one we need
                        bFoundVdir = true;

                        configAttr = configElem.GetAttribute(strAttributeFixed);
                        if (configAttr == null)
                        {
                            strErrorMsg = "Attribute '" + strAttributeFixed + "' was not found in '" + all_sect[1] + "'.";
                            return 5;
                        }
                    }
                    else
                    {
                        // There are more elements, kepp iterating
                        int k;
                        for (k = 2; k < all_sect.Length; k++)
                        {
                            configElem = configElem.GetChildElement(all_sect[k]);
                            if (configElem == null)
                            {
                                strErrorMsg = "Element '" + all_sect[k] + "' was not found.";
                                return 4;
                            }
                        }

                        // Now that we're done, the last element should contain the attribute
                        bFoundVdir = true;

                        configAttr = configElem.GetAttribute(strAttributeFixed);
                        if (configAttr == null)
                        {
                            strErrorMsg = "Attribute '" + strAttributeFixed + "' was not found in '" + all_sect[all_sect.Length - 1] + "'.";
                            return 5;
                        }
                    }
                }
            } // end of try
            catch (Exception e)
            {
                strErrorMsg = e.ToString();

                if (bFoundVdir == true)
                {
                    strErrorMsg = "Attribute '" + strAttributeFixed + "' was not found.";
                }
                else
                {
                    strErrorMsg = "Element '" + strSectionGroupFixed + "/" + strSectionFixed + "' was not found.";
                }

                return 4;
            }

            // Set attribute value
            try
            {
                // The new text is converted to the attribute's current CLR type. If the attribute
                // has a null value, this line throws and the method returns code 2.
                attrTypeName = configAttr.Value.GetType().ToString();

                if (attrTypeName == "System.Boolean")
                {
                    // Any text other than "True" (case-insensitive), including an empty string or
                    // "1", sets the value to false.
                    if (string.Compare(strValueFixed, "True", true) == 0)
                    {
                        configAttr.Value = true;
                    }
                    else
                    {
                        configAttr.Value = false;
                    }
                }
                else if (attrTypeName == "System.Int16")
                {
                    // Out-of-range or non-numeric input throws OverflowException or
                    // FormatException here and ends up as code 2, not 9.
                    configAttr.Value = System.Convert.ToInt16(strValueFixed);
                }
                else if (attrTypeName == "System.Int32")
                {
                    configAttr.Value = System.Convert.ToInt32(strValueFixed);
                }
                else if (attrTypeName == "System.Int64")
                {
                    configAttr.Value = System.Convert.ToInt64(strValueFixed);
                }
                else if (attrTypeName == "System.String")
                {
                    configAttr.Value = strValueFixed;
                }
                else if (attrTypeName == "System.TimeSpan")
                {
                    // Exactly "H:M:S" is required. Minutes and seconds must be 0–59 but hours are
                    // not bounded, so "30:00:00" gives 1.06:00:00. Non-numeric parts throw and
                    // return 2.
                    string[] arrTimeSpan = strValueFixed.Split(':');
                    if (arrTimeSpan.Length != 3)
                    {
                        strErrorMsg = "Incorrect string format of the time span value. Required format: HH:MM:SS.";
                        return 9;  // failure - incorrect timespan string format
                    }

                    int iHour = System.Convert.ToInt32(arrTimeSpan[0]);
                    int iMinutes = System.Convert.ToInt32(arrTimeSpan[1]);
                    int iSeconds = System.Convert.ToInt32(arrTimeSpan[2]);

                    if (iMinutes < 0 || iMinutes > 59)
                    {
                        strErrorMsg = "Incorrect minutes value in the time span '" + strValueFixed + "'.";
                        return 9;  // failure - incorrect timespan string format
                    }

                    if (iSeconds < 0 || iSeconds > 59)
                    {
                        strErrorMsg = "Incorrect seconds value in the time span '" + strValueFixed + "'.";
                        return 9;  // failure - incorrect timespan string format
                    }

                    configAttr.Value = new TimeSpan(iHour, iMinutes, iSeconds);
                }
                else
                {
                    strErrorMsg = "Unsupported attribute type '" + attrTypeName + "'.";
                    return 8;
                }

                // Nothing is committed unless a supported type was converted successfully; every
                // earlier return leaves the configuration unchanged.
                iisManager.CommitChanges();
            } // end of try
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred while attempting to set the value: " + e.ToString();
                return 2;  // Failure - internal error 
            } // end of try-catch

            // The message echoes the raw strValue argument, not strValueFixed, so it can differ
            // from what was actually stored.
            strErrorMsg = "'" + strAttributeFixed + "'='" + strValue + "' (" + attrTypeName + ")";
            return 0;

        } // end of IIS7VirtualDirSetAttributeValue
    } // end of IIS7Utils class
} 
