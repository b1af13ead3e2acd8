/*
 * Applies IIS configuration changes to one virtual directory, found by numeric site ID,
 * application name and virtual-directory name, through Microsoft.Web.Administration. Each public
 * method cleans its string inputs with Helper_FixInstallShieldString and creates a ServerManager.
 * It then walks Sites, Applications and VirtualDirectories, and edits a section only at the first
 * case-insensitive match on all three levels. Edits go either to the web.config object returned by
 * GetWebConfiguration or, when that is null or IIS7ConfigSectionIsLocked returns 1, to
 * applicationHost.config under a location path made of site name, application and virtual
 * directory. CommitChanges runs once after the loops and only when the virtual directory was
 * found, so every early return leaves the configuration unsaved. Each method returns an integer
 * code and puts a readable result text in the ref strErrorMsg.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceProcess;
using System.Security.Principal;
using System.Management;
using System.Security.AccessControl;
using Microsoft.Web.Administration;
using System.Diagnostics.Eventing.Reader;

namespace Priveren.InstallUtils
{
    public partial class IIS7Utils
    {
        /*****************************************************************************
         * Set asp settings in given Virtual Directory and child element
         * int IIS7VirtualDirModifyASPSetting
         *****************************************************************************/
        public int IIS7VirtualDirModifyASPSetting(string strWebSiteID, string strAppName,
                                                    string strVirtualDir,
                                                    string strChildElement, string strAttribute, string strValue,
                                                    ref string strErrorMsg)
        {
            // Changes one attribute of the system.webServer/asp section, or of a named child
            // element of it, always through applicationHost.config with a location path. The text
            // value is converted to the attribute's current CLR type. Return codes: 0 set; 1
            // missing site ID or attribute name; 4 section missing or any exception; 5 attribute
            // or virtual directory not found; 6 application not found; 7 site not found; 8
            // unsupported type; 9 malformed time span. The three flags record how deep the search
            // got, so the code after the try can tell which level failed.
            bool bSiteFound = false;
            bool bAppFound = false;
            bool bFound = false;

            int iRetCode = 0;
            long lWebSiteID = 0;

            string strFullWebSitePath = "";
            string strFullVirtualDirPath = "";

            string strWeb = Helper_FixInstallShieldString(strWebSiteID);
            // Application and virtual-directory names get a leading '/' so they compare directly
            // with Application.Path and VirtualDirectory.Path. A cleaned name that is empty
            // becomes '/', which is the root application of the site or the root directory of the
            // application.
            string strApp = "/" + Helper_FixInstallShieldString(strAppName);
            string strVirt = "/" + Helper_FixInstallShieldString(strVirtualDir);
            string strChild = Helper_FixInstallShieldString(strChildElement);
            string strAtt = Helper_FixInstallShieldString(strAttribute);
            string strVal = Helper_FixInstallShieldString(strValue);

            // Only the site ID and the attribute name are required. An empty strChild means the
            // attribute is read from the section itself.
            if (string.IsNullOrEmpty(strWeb))
            {
                strErrorMsg = "Cannot set asp attribute. Web Site ID is not specified.";
                return 1;
            }

            // An empty strVal is not rejected: it sets a string attribute to empty and a boolean
            // to false, and it makes the numeric and time-span conversions fail.
            if (string.IsNullOrEmpty(strAtt))
            {
                strErrorMsg = "Cannot set asp attribute. Attribute name is not specified.";
                return 1;
            }

            try
            {
                // A site ID that is not a whole number, or that lies outside the long range, makes
                // Convert.ToInt64 throw, and the catch below returns code 4 before any site is
                // searched.
                lWebSiteID = Convert.ToInt64(strWeb);
                // A new ServerManager per call reads the current configuration. Nothing changed
                // through it reaches disk until CommitChanges runs after the loops.
                ServerManager svrmgr = new ServerManager();

                // Compare given Web Site ID with all registered web sites.
                foreach (Site site in svrmgr.Sites)
                {
                    // The break at the end of this block is unconditional, so only the first site
                    // with this ID is examined.
                    if (site.Id == lWebSiteID)
                    {
                        bSiteFound = true;
                        // The site name, not its ID, starts the location path used with
                        // GetSection.
                        strFullWebSitePath = site.Name;

                        // Go through all applications in the web site and compare their path with 
                        // given path.
                        foreach (Microsoft.Web.Administration.Application app in site.Applications)
                        {
                            // The comparison ignores case, so input 'myapp' (compared as '/myapp')
                            // matches an application whose path is '/MyApp'.
                            if (string.Compare(app.Path, strApp, true) == 0)
                            {
                                bAppFound = true;

                                // Go through all virtual directories in given application and compare their path with
                                // given path.
                                foreach (VirtualDirectory vdir in app.VirtualDirectories)
                                {
                                    // VirtualDirectory.Path is relative to its application, so the
                                    // application's own root directory has path '/' and matches an
                                    // empty virtual-directory argument.
                                    if (string.Compare(vdir.Path, strVirt, true) == 0)
                                    {
                                        bFound = true;

                                        // Get the full application path...
                                        Configuration oConfig = svrmgr.GetApplicationHostConfiguration();

                                        // Builds the location path from only the non-root parts.
                                        // Site 'Site1', app '/Shop' and virt '/' give
                                        // 'Site1/Shop'. App '/' and virt '/img' give 'Site1/img'.
                                        // Both set give 'Site1/Shop/img', and both root give just
                                        // 'Site1'. Skipping a lone '/' avoids a trailing or
                                        // doubled slash.
                                        if (strApp == "/" && strVirt == "/")
                                            strFullVirtualDirPath = strFullWebSitePath;
                                        else
                                            if (strApp == "/")
                                                strFullVirtualDirPath = strFullWebSitePath + strVirt;
                                            else
                                                if (strVirt == "/")
                                                    strFullVirtualDirPath = strFullWebSitePath + strApp;
                                                else
                                                    strFullVirtualDirPath = strFullWebSitePath + strApp + strVirt;
                                        

                                        // Get current attribute value for given element
                                        ConfigurationSection sectionASP;
                                        ConfigurationAttribute attribute;

                                        // GetSection with a location path reads the asp settings
                                        // that apply at that path, so the change is stored for
                                        // this location in applicationHost.config and not in any
                                        // web.config.
                                        sectionASP = oConfig.GetSection("system.webServer/asp", strFullVirtualDirPath);
                                        // Returning here, like every return inside the loops,
                                        // skips CommitChanges, so nothing is written.
                                        if (null == sectionASP)
                                        {
                                            strErrorMsg = "Section 'system.webServer/asp' was not found.";
                                            return 4;
                                        }

                                        // A non-empty strChild selects a nested element of the
                                        // section, e.g. child 'session' with attribute 'timeout'.
                                        // Otherwise the attribute belongs to the section element
                                        // itself.
                                        if (strChild.Length > 0)
                                            attribute = sectionASP.GetChildElement(strChild).GetAttribute(strAtt);
                                        else
                                            attribute = sectionASP.GetAttribute(strAtt);

                                        // A missing attribute gets code 5, the same code used
                                        // after the loops for a missing virtual directory, so only
                                        // strErrorMsg tells them apart.
                                        if (null == attribute)
                                        {
                                            strErrorMsg = "Attribute '" + strAtt + "' was not found.";
                                            return 5;
                                        }

                                        // The runtime type of the current value decides how strVal
                                        // is converted, so the new value keeps the type the schema
                                        // gave the attribute. The type names are compared as text.
                                        // A null current value would make GetType throw, and the
                                        // catch would report code 4.
                                        if (attribute.Value.GetType().ToString() == "System.Boolean")
                                        {
                                            // Only a case-insensitive 'True' gives true. Any other
                                            // text, including '1', 'yes' or an empty string, gives
                                            // false.
                                            if (string.Compare(strVal, "True", true) == 0)
                                                attribute.Value = true;
                                            else
                                                attribute.Value = false;
                                        }
                                        else if (attribute.Value.GetType().ToString() == "System.Int16")
                                        {
                                            // Text that is not a number, or lies outside the Int16
                                            // range, makes Convert throw, and the catch returns
                                            // code 4. The Int32 and Int64 branches below behave
                                            // the same way.
                                            attribute.Value = Convert.ToInt16(strVal);
                                        }
                                        else if (attribute.Value.GetType().ToString() == "System.Int32")
                                        {
                                            attribute.Value = Convert.ToInt32(strVal);
                                        }
                                        else if (attribute.Value.GetType().ToString() == "System.Int64")
                                        {
                                            attribute.Value = Convert.ToInt64(strVal);
                                        }
                                        else if (attribute.Value.GetType().ToString() == "System.String")
                                        {
                                            // Strings are stored exactly as cleaned, including an
                                            // empty value.
                                            attribute.Value = strVal;
                                        }
                                        else if (attribute.Value.GetType().ToString() == "System.TimeSpan")
                                        {
                                            // The value must have exactly three colon-separated
                                            // parts. For example, '00:20:00' passes, while '20:00'
                                            // and '1:2:3:4' return code 9 before anything is
                                            // changed.
                                            string[] arrVal = strVal.Split(new char[] { ':' });
                                            if (arrVal.Length != 3)
                                            {
                                                strErrorMsg = "Incorrect string format of the time span value. Required format: HH:MM:SS.";
                                                return 9;                                                
                                            }

                                            // Each part must parse as an Int32, or the catch
                                            // returns code 4. Hours are not range-checked, so
                                            // '30:00:00' is accepted and becomes a span of one day
                                            // and six hours.
                                            Int32 hrs = Convert.ToInt32(arrVal[0]);
                                            Int32 mns = Convert.ToInt32(arrVal[1]);
                                            Int32 scs = Convert.ToInt32(arrVal[2]);
                                            // Minutes and seconds must each lie in 0..59, so
                                            // '00:60:00' or '00:00:-1' returns code 9.
                                            if (mns < 0 || mns > 59)
                                            {
                                                strErrorMsg = "Incorrect minutes value in the time span '" + strVal + "'.";
                                                return 9;
                                            }
                                            if (scs < 0 || scs > 59)
                                            {
                                                strErrorMsg = "Incorrect seconds value in the time span '" + strVal + "'.";
                                                return 9;
                                            }
                                            // For example, '01:30:00' gives new TimeSpan(1, 30,
                                            // 0), which is ninety minutes. An hours value too
                                            // large for TimeSpan throws, and the catch returns
                                            // code 4.
                                            attribute.Value = new TimeSpan(hrs, mns, scs);
                                        }
                                        else
                                        {
                                            // Any type other than the six handled above is refused
                                            // with code 8, and the attribute stays unchanged.
                                            strErrorMsg = "Unsupported attribute type '" + attribute.Value.GetType().ToString() + "'.";
                                            return 8;
                                        }

                                        // Leaves the virtual-directory loop once the match has
                                        // been handled.
                                        break;
                                    }
                                }
                                // This break runs whether or not a virtual directory matched, so
                                // only the first application whose path matches is searched.
                                break;
                            }
                        }
                        // Likewise unconditional, so the site loop ends after the first site whose
                        // ID matches.
                        break;
                    }
                }

                // Saves only when the virtual directory was found. Every failure inside the loops
                // returns before this point, so a rejected value or a missing attribute writes
                // nothing.
                if (bFound)
                    svrmgr.CommitChanges();
            }
            catch (Exception ex) {
                // ex.ToString() puts the exception type, message and stack trace into strErrorMsg.
                // Code 4 is shared with the missing-section case.
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 4;
            }

            // Picks the message from the deepest level reached. For example, if site 7 exists but
            // has no '/Shop' application, bSiteFound is true and bAppFound is false, which gives
            // code 6.
            if (bFound)
            {
                strErrorMsg = "ASP attribute '" + strAtt + "' has been set to '" + strVal + "'.";
                iRetCode = 0;
            }
            else
                if (bAppFound)
                {
                    strErrorMsg = "Virtual directory '" + strVirt + "' was not found.";
                    // The not-found codes here are 5, 6 and 7, each two lower than the 7, 8 and 9
                    // that the other methods in this class use for the same cases.
                    iRetCode = 5;
                }
                else
                    if (bSiteFound)
                    {
                        strErrorMsg = "Application '" + strApp + "' was not found.";
                        iRetCode = 6;
                    }
                    else
                    {
                        strErrorMsg = "Web Site '" + strWeb + "' was not found.";
                        iRetCode = 7;
                    }

            return iRetCode;
        }


        /*****************************************************************************
         * Add default document in the list of recognized default documents
         * int IIS7VirtualDirAddDefaultDoc
         *****************************************************************************/
        public int IIS7VirtualDirAddDefaultDoc(string strWebSiteID, string strAppName,
                                                string strVirtualDir, string strFilename,
                                                ref string strErrorMsg)
        {

            // Role of bool variables:
            // (1) bSiteFound : The given web site ID was found during a com loop.
            // (2) bAppFound  : The given application path was found in a web site during a com loop.
            // (3) bFound     : The given virual directory path was found in a web site during a com loop.
            // (4) bLocalConfigs : There are local configuration settings, i.e. specific to the given web site ID path.
            // (5) bLocked : Configuration section is locked.
            bool bSiteFound = false;
            // Puts strFile at the head of the defaultDocument files list for the virtual
            // directory. It prefers the web.config object and falls back to applicationHost.config
            // with a location path. A file that is already listed, compared without case, is left
            // in place, and the method returns 0 without saving. Return codes: 0 added or already
            // present; 1 missing site ID or filename; 2 no configuration; 3 no section; 4 no files
            // collection; 5 any exception; 7, 8 and 9 when the virtual directory, application or
            // site is not found.
            bool bAppFound = false;
            bool bFound = false;
            bool bLocalConfigs = false;
            bool bLocked = false;

            int iRetCode = 0;
            long lWebSiteID = 0;
            string strFullWebSitePath = "";
            string strFullVirtualDirPath = "";
            string strLockedAncestor;

            string strWeb = Helper_FixInstallShieldString(strWebSiteID);
            string strApp = "/" + Helper_FixInstallShieldString(strAppName);
            string strVirt = "/" + Helper_FixInstallShieldString(strVirtualDir);
            string strFile = Helper_FixInstallShieldString(strFilename);

            if (string.IsNullOrEmpty(strWeb))
            {
                strErrorMsg = "Cannot add default document. Web Site ID is not specified.";
                return 1;
            }

            // Only the site ID and the filename are required. Empty application or
            // virtual-directory names mean the root level.
            if (string.IsNullOrEmpty(strFile))
            {
                strErrorMsg = "Cannot add default document. Filename is not specified.";
                return 1;
            }
            
            try
            {
                // A non-numeric site ID throws here and ends with code 5 from this method's catch.
                lWebSiteID = Convert.ToInt64(strWeb);
                ServerManager svrmgr = new ServerManager();

                // Compare given Web Site ID with all registered web sites.
                foreach (Site site in svrmgr.Sites)
                {
                    if (site.Id == lWebSiteID)
                    {
                        bSiteFound = true;
                        strFullWebSitePath = site.Name;

                        // Go through all applications in the web site and compare their path with 
                        // given path.
                        foreach (Microsoft.Web.Administration.Application app in site.Applications)
                        {
                            if (string.Compare(app.Path, strApp, true) == 0)
                            {
                                bAppFound = true;

                                // Go through all virtual directories in given application and compare their path with
                                // given path.
                                foreach (VirtualDirectory vdir in app.VirtualDirectories)
                                {
                                    if (string.Compare(vdir.Path, strVirt, true) == 0)
                                    {
                                        bFound = true;

                                        // Get the full application path...
                                        Configuration oConfig = null;

                                        strLockedAncestor = "";
                                        // IIS7ConfigSectionIsLocked is asked about the section as
                                        // a whole, not about this path. A result of 1 leaves
                                        // oConfig null, which sends the edit to
                                        // applicationHost.config. Any other result goes on to the
                                        // web.config lookup.
                                        if (1 == IIS7ConfigSectionIsLocked("system.webServer", "defaultDocument", ref strLockedAncestor))
                                        {
                                            bLocked = true;
                                        }
                                        else
                                        {
                                            // GetWebConfiguration takes the site name plus the
                                            // path inside the site. The path is left out for the
                                            // root, and the application and virtual directory are
                                            // joined as in '/Shop/img'.
                                            if (strApp == "/" && strVirt == "/")
                                                oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath);
                                            else
                                                if (strApp == "/")
                                                    oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath, strVirt);
                                                else
                                                    if (strVirt == "/")
                                                        oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath, strApp);
                                                    else
                                                        oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath, strApp + strVirt);
                                        }

                                        // A null here covers both cases: the section was reported
                                        // locked, or GetWebConfiguration gave no object. Either
                                        // way the section is then addressed in
                                        // applicationHost.config by location path.
                                        if (null == oConfig)
                                        {
                                            // If there is no local configuration, get the configuration from applicationHost.config file
                                            bLocalConfigs = false;
                                            oConfig = svrmgr.GetApplicationHostConfiguration();
                                            // Code 2 means that neither a web.config object nor
                                            // the applicationHost.config object could be obtained.
                                            if (null == oConfig)
                                            {
                                                strErrorMsg = "Failed to retrieve configuration info.";
                                                return 2;
                                            }
                                        }
                                        else
                                            bLocalConfigs = true;

                                        // The location path is built in both cases, but GetSection
                                        // uses it only when oConfig is applicationHost.config.
                                        if (strApp == "/" && strVirt == "/")
                                            strFullVirtualDirPath = strFullWebSitePath;
                                        else
                                            if (strApp == "/")
                                                strFullVirtualDirPath = strFullWebSitePath + strVirt;
                                            else
                                                if (strVirt == "/")
                                                    strFullVirtualDirPath = strFullWebSitePath + strApp;
                                                else
                                                    strFullVirtualDirPath = strFullWebSitePath + strApp + strVirt;

                                        ConfigurationSection defaultDocumentsSection;
                                        // In the applicationHost.config case, the location path
                                        // built above decides which location's settings are read
                                        // and changed.
                                        if (bLocalConfigs)
                                            // No need to specify full path because the configuration is already local
                                            defaultDocumentsSection = oConfig.GetSection("system.webServer/defaultDocument");
                                        else
                                            defaultDocumentsSection = oConfig.GetSection("system.webServer/defaultDocument", strFullVirtualDirPath);
                                        if (null == defaultDocumentsSection)
                                        {
                                            strErrorMsg = "Failed to initialize config section 'system.webServer/defaultDocument'.";
                                            return 3;
                                        }

                                        // The 'files' collection holds 'add' elements whose
                                        // 'value' attribute is a file name, and IIS tries those
                                        // names in list order.
                                        ConfigurationElementCollection filesCollection = defaultDocumentsSection.GetCollection("files");
                                        if (null == filesCollection)
                                        {
                                            strErrorMsg = "Could not get config element collection 'files' from section 'system.webServer/defaultDocument'.";
                                            return 4;
                                        }

                                        // Go through the collection and see if the file is already there.
                                        foreach (ConfigurationElement item in filesCollection)
                                        {
                                            // The match ignores case, so 'Index.HTML' counts as
                                            // present when 'index.html' is listed. Returning 0
                                            // here skips CommitChanges, so nothing is written.
                                            if (string.Compare(item["value"].ToString(), strFile, true) == 0)                                                
                                            {
                                                strErrorMsg = "File '" + strFile + "' is already in the list of default documents.";
                                                return 0;
                                            }
                                        }

                                        ConfigurationElement addElement = filesCollection.CreateElement("add");
                                        addElement["value"] = strFile;
                                        // Inserting at index 0 makes the new file the first
                                        // candidate, ahead of every entry already listed. For
                                        // example, adding 'home.aspx' to ['default.htm'] gives
                                        // ['home.aspx', 'default.htm'].
                                        filesCollection.AddAt(0, addElement);

                                        break;
                                    }
                                }
                                // Runs whether or not a virtual directory matched, so only the
                                // first matching application is searched.
                                break;
                            }
                        }
                        break;
                    }
                }
                
                // CommitChanges writes to whichever file oConfig came from. The already-listed
                // return above exits before this point.
                if (bFound)
                    svrmgr.CommitChanges();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 5;
            }

            // The message names the file that got the entry. bLocalConfigs is true only when
            // GetWebConfiguration returned an object, and bLocked can be true only when it was
            // never called, so the two flags are never both true.
            if (bFound)
            {
                if (bLocalConfigs)
                    strErrorMsg = "Default document '" + strFile + "' has been added in web.config.";
                else
                    if (bLocked)
                        strErrorMsg = "Default document '" + strFile + "' has been added in applicationHost.config (section was locked).";
                    else
                        strErrorMsg = "Default document '" + strFile + "' has been added in applicationHost.config (web.config was not found).";

                iRetCode = 0;
            }
            else
                if (bAppFound)
                {
                    strErrorMsg = "Virtual directory '" + strVirt + "' was not found.";
                    // Codes 7, 8 and 9 report the deepest level that was missing: virtual
                    // directory, application or site.
                    iRetCode = 7;
                }
                else
                    if (bSiteFound)
                    {
                        strErrorMsg = "Application '" + strApp + "' was not found.";
                        iRetCode = 8;
                    }
                    else
                    {
                        strErrorMsg = "Web Site '" + strWeb + "' was not found.";
                        iRetCode = 9;
                    }

            return iRetCode;
        }

        /*****************************************************************************
         * Remove default document from the list of recognized default documents
         * int IIS7VirtualDirRemoveDefaultDoc
         *****************************************************************************/
        public int IIS7VirtualDirRemoveDefaultDoc(string strWebSiteID, string strAppName,
                                                string strVirtualDir, string strFilename,
                                                ref string strErrorMsg)
        {

            // Role of bool variables:
            // (1) bSiteFound : The given web site ID was found during a com loop.
            // (2) bAppFound  : The given application path was found in a web site during a com loop.
            // (3) bFound     : The given virual directory path was found in a web site during a com loop.
            // (4) bLocalConfigs : There are local configuration settings, i.e. specific to the given web site ID path.
            // (5) bFoundDoc  : A specified document was found and can be removed.
            // (6) bLocked    : The configuration section is locked.
            bool bSiteFound = false;
            // Removes the first entry of the defaultDocument files list whose value equals
            // strFile, ignoring case. It picks web.config or applicationHost.config the same way
            // as IIS7VirtualDirAddDefaultDoc. A file that is not listed is reported with code 0,
            // and nothing is saved. The other return codes are the same as in the add method.
            bool bAppFound = false;
            bool bFound = false;
            bool bLocalConfigs = false;
            bool bFoundDoc = false;
            bool bLocked = false;

            int iRetCode = 0;
            long lWebSiteID = 0;
            string strFullWebSitePath = "";
            string strFullVirtualDirPath = "";
            string strLockedAncestor;

            string strWeb = Helper_FixInstallShieldString(strWebSiteID);
            string strApp = "/" + Helper_FixInstallShieldString(strAppName);
            string strVirt = "/" + Helper_FixInstallShieldString(strVirtualDir);
            string strFile = Helper_FixInstallShieldString(strFilename);

            if (string.IsNullOrEmpty(strWeb))
            {
                strErrorMsg = "Cannot remove default document. Web Site ID is not specified.";
                return 1;
            }

            // Site ID and filename are the only required inputs, as in the add method.
            if (string.IsNullOrEmpty(strFile))
            {
                strErrorMsg = "Cannot remove default document. Filename is not specified.";
                return 1;
            }
            
            try
            {
                lWebSiteID = Convert.ToInt64(strWeb);
                ServerManager svrmgr = new ServerManager();

                // Compare given Web Site ID with all registered web sites.
                foreach (Site site in svrmgr.Sites)
                {
                    if (site.Id == lWebSiteID)
                    {
                        bSiteFound = true;
                        strFullWebSitePath = site.Name;

                        // Go through all applications in the web site and compare their path with 
                        // given path.
                        foreach (Microsoft.Web.Administration.Application app in site.Applications)
                        {
                            if (string.Compare(app.Path, strApp, true) == 0)
                            {
                                bAppFound = true;

                                // Go through all virtual directories in given application and compare their path with
                                // given path.
                                foreach (VirtualDirectory vdir in app.VirtualDirectories)
                                {
                                    if (string.Compare(vdir.Path, strVirt, true) == 0)
                                    {
                                        bFound = true;

                                        // Get the full application path...
                                        Configuration oConfig = null;

                                        strLockedAncestor = "";
                                        // A result of 1 from the lock test sends the removal to
                                        // applicationHost.config by leaving oConfig null.
                                        if (1 == IIS7ConfigSectionIsLocked("system.webServer", "defaultDocument", ref strLockedAncestor))
                                        {
                                            bLocked = true;
                                        }
                                        else
                                        {
                                            // Look up the correct configuration file (web.config)
                                            if (strApp == "/" && strVirt == "/")
                                                oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath);
                                            else
                                                if (strApp == "/")
                                                    oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath, strVirt);
                                                else
                                                    if (strVirt == "/")
                                                        oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath, strApp);
                                                    else
                                                        oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath, strApp + strVirt);
                                        }

                                        if (null == oConfig)
                                        {
                                            // If there is no local configuration, get the configuration from applicationHost.config file
                                            bLocalConfigs = false;
                                            oConfig = svrmgr.GetApplicationHostConfiguration();
                                            if (null == oConfig)
                                            {
                                                strErrorMsg = "Failed to retrieve configuration info.";
                                                return 2;
                                            }
                                        }
                                        else
                                            bLocalConfigs = true;

                                        if (strApp == "/" && strVirt == "/")
                                            strFullVirtualDirPath = strFullWebSitePath;
                                        else
                                            if (strApp == "/")
                                                strFullVirtualDirPath = strFullWebSitePath + strVirt;
                                            else
                                                if (strVirt == "/")
                                                    strFullVirtualDirPath = strFullWebSitePath + strApp;
                                                else
                                                    strFullVirtualDirPath = strFullWebSitePath + strApp + strVirt;

                                        ConfigurationSection defaultDocumentsSection;
                                        if (bLocalConfigs)
                                            // No need to specify full path because the configuration is already local
                                            defaultDocumentsSection = oConfig.GetSection("system.webServer/defaultDocument");
                                        else
                                            defaultDocumentsSection = oConfig.GetSection("system.webServer/defaultDocument", strFullVirtualDirPath);
                                        if (null == defaultDocumentsSection)
                                        {
                                            strErrorMsg = "Failed to initialize config section 'system.webServer/defaultDocument'.";
                                            return 3;
                                        }

                                        // Make sure default documents recognition is enabled.
                                        defaultDocumentsSection["enabled"] = true;

                                        // The 'enabled' flag set just above is saved only together
                                        // with a removal, because the not-found path returns
                                        // before CommitChanges.
                                        ConfigurationElementCollection filesCollection = defaultDocumentsSection.GetCollection("files");
                                        if (null == filesCollection)
                                        {
                                            strErrorMsg = "Could not get config element collection 'files' from section 'system.webServer/defaultDocument'.";
                                            return 4;
                                        }

                                        // Go through the collection and see if the file is already there.
                                        bFoundDoc = false;
                                        // Enumeration stops right after Remove, so only one entry
                                        // is removed even if the list holds another that differs
                                        // only in case.
                                        foreach (ConfigurationElement item in filesCollection)
                                        {
                                            if (string.Compare(item["value"].ToString(), strFile, true) == 0)                                                
                                            {
                                                bFoundDoc = true;
                                                filesCollection.Remove(item);
                                                break;
                                            }
                                        }

                                        // A removal ends the virtual-directory loop and leads to
                                        // CommitChanges. Without a removal, the method returns at
                                        // once.
                                        if (bFoundDoc)
                                            break;

                                        // Code 0 stands for both removed and nothing to remove,
                                        // and only strErrorMsg tells them apart.
                                        strErrorMsg = "File '" + strFile + "' is not in the list of default documents. No need to remove.";
                                        return 0;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
                
                if (bFound)
                    svrmgr.CommitChanges();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 5;
            }

            // As in the add method, at most one of bLocalConfigs and bLocked is true, which picks
            // the file named in the message.
            if (bFound)
            {
                if (bLocalConfigs)
                    strErrorMsg = "Default document '" + strFile + "' has been removed from web.config.";
                else
                    if (bLocked)
                        strErrorMsg = "Default document '" + strFile + "' has been removed from applicationHost.config (the section was locked).";
                    else
                        strErrorMsg = "Default document '" + strFile + "' has been removed from applicationHost.config (web.config was not found).";

                iRetCode = 0;
            }
            else
                if (bAppFound)
                {
                    strErrorMsg = "Virtual directory '" + strVirt + "' was not found.";
                    iRetCode = 7;
                }
                else
                    if (bSiteFound)
                    {
                        strErrorMsg = "Application '" + strApp + "' was not found.";
                        iRetCode = 8;
                    }
                    else
                    {
                        strErrorMsg = "Web Site '" + strWeb + "' was not found.";
                        iRetCode = 9;
                    }

            return iRetCode;
        }

        /*****************************************************************************
         * Add custom MIME mapping
         * int IIS7VirtualDirAddMimeMap
         *****************************************************************************/
        public int IIS7VirtualDirAddMimeMap(string strWebSiteID, string strAppName,
                                            string strVirtualDir, string strExtension, string strType,
                                            ref string strErrorMsg)
        {


            // Role of bool variables:
            // (1) bSiteFound : The given web site ID was found during a com loop.
            // (2) bAppFound  : The given application path was found in a web site during a com loop.
            // (3) bFound     : The given virual directory path was found in a web site during a com loop.
            // (4) bLocalConfigs : There are local configuration settings, i.e. specific to the given web site ID path.
            // (5) bLocked : The configuration section is locked.
            bool bSiteFound = false;
            // Adds a staticContent mimeMap entry that maps strExt to strMType for the virtual
            // directory, choosing the configuration file as the default-document methods do. An
            // extension that is already mapped, compared without case, keeps its existing type,
            // and the method returns 0 without saving. Return codes: 0 added or already mapped; 1
            // missing site ID, extension or type; 2 no configuration; 3 no section; 4 no
            // collection; 5 any exception; 7, 8 and 9 when the virtual directory, application or
            // site is not found.
            bool bAppFound = false;
            bool bFound = false;
            bool bLocalConfigs = false;
            bool bLocked = false;

            int iRetCode = 0;
            long lWebSiteID = 0;
            string strFullWebSitePath = "";
            string strFullVirtualDirPath = "";
            string strLockedAncestor = "";

            string strWeb = Helper_FixInstallShieldString(strWebSiteID);
            string strApp = "/" + Helper_FixInstallShieldString(strAppName);
            string strVirt = "/" + Helper_FixInstallShieldString(strVirtualDir);
            // The extension is used exactly as cleaned, so '.json' and 'json' are different keys
            // in the duplicate check below.
            string strExt = Helper_FixInstallShieldString(strExtension);
            string strMType = Helper_FixInstallShieldString(strType);

            if (string.IsNullOrEmpty(strWeb))
            {
                strErrorMsg = "Cannot add MIME map. Web Site ID is not specified.";
                return 1;
            }

            if (string.IsNullOrEmpty(strExt))
            {
                strErrorMsg = "Cannot add MIME map. File extension is not specified.";
                return 1;
            }

            // All three of site ID, extension and MIME type are required. An empty application or
            // virtual-directory name still means the root.
            if (string.IsNullOrEmpty(strMType))
            {
                strErrorMsg = "Cannot add MIME map. File type is not specified.";
                return 1;
            }
            
            try
            {
                lWebSiteID = Convert.ToInt64(strWeb);
                ServerManager svrmgr = new ServerManager();

                // Compare given Web Site ID with all registered web sites.
                foreach (Site site in svrmgr.Sites)
                {
                    if (site.Id == lWebSiteID)
                    {
                        bSiteFound = true;
                        strFullWebSitePath = site.Name;

                        // Go through all applications in the web site and compare their path with 
                        // given path.
                        foreach (Microsoft.Web.Administration.Application app in site.Applications)
                        {
                            if (string.Compare(app.Path, strApp, true) == 0)
                            {
                                bAppFound = true;

                                // Go through all virtual directories in given application and compare their path with
                                // given path.
                                foreach (VirtualDirectory vdir in app.VirtualDirectories)
                                {
                                    if (string.Compare(vdir.Path, strVirt, true) == 0)
                                    {
                                        bFound = true;

                                        // Get the full application path...
                                        Configuration oConfig = null;

                                        strLockedAncestor = "";
                                        // The lock test concerns system.webServer/staticContent,
                                        // the section edited below.
                                        if (1 == IIS7ConfigSectionIsLocked("system.webServer", "staticContent", ref strLockedAncestor))
                                        {
                                            bLocked = true;
                                        }
                                        else
                                        {
                                            // Look up the correct configuration file (web.config)
                                            if (strApp == "/" && strVirt == "/")
                                                oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath);
                                            else
                                                if (strApp == "/")
                                                    oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath, strVirt);
                                                else
                                                    if (strVirt == "/")
                                                        oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath, strApp);
                                                    else
                                                        oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath, strApp + strVirt);
                                        }

                                        // As in the default-document methods, null means the
                                        // section was locked or no web.config object was returned,
                                        // and the edit then goes to applicationHost.config.
                                        if (null == oConfig)
                                        {
                                            // If there is no local configuration, get the configuration from applicationHost.config file
                                            bLocalConfigs = false;
                                            oConfig = svrmgr.GetApplicationHostConfiguration();
                                            if (null == oConfig)
                                            {
                                                strErrorMsg = "Failed to retrieve configuration info.";
                                                return 2;
                                            }
                                            strErrorMsg = "Set configuration object (applicationHost.config).";
                                        }
                                        else
                                        {
                                            bLocalConfigs = true;
                                            strErrorMsg = "Set configuration object (web.config).";
                                        }

                                        if (strApp == "/" && strVirt == "/")
                                            strFullVirtualDirPath = strFullWebSitePath;
                                        else
                                            if (strApp == "/")
                                                strFullVirtualDirPath = strFullWebSitePath + strVirt;
                                            else
                                                if (strVirt == "/")
                                                    strFullVirtualDirPath = strFullWebSitePath + strApp;
                                                else
                                                    strFullVirtualDirPath = strFullWebSitePath + strApp + strVirt;

                                        // The same section name is used by both GetSection calls
                                        // and by the error texts.
                                        string sectionName = "system.webServer/staticContent";

                                        ConfigurationSection mimeMapsSection;
                                        // Get the section with the specific web path already
                                        if (bLocalConfigs)
                                            // No need to specify full path because the configuration is already local
                                            mimeMapsSection = oConfig.GetSection(sectionName);
                                        else
                                            mimeMapsSection = oConfig.GetSection(sectionName, strFullVirtualDirPath);
                                        if (null == mimeMapsSection)
                                        {
                                            strErrorMsg = "Failed to initialize config section '" + sectionName + "'.";
                                            return 3;
                                        }

                                        // Section is already retrieved with the specified web path

                                        ConfigurationElementCollection staticContentCollection = mimeMapsSection.GetCollection();
                                        // The unnamed default collection of staticContent holds
                                        // the mimeMap entries. If it is null, the method returns
                                        // code 4.
                                        if (null == staticContentCollection)
                                        {
                                            strErrorMsg = "Could not get config element collection of section '" + sectionName + "'.";
                                            return 4;
                                        }


                                        // Go through the collection and see if the extension is already mapped.
                                        foreach (ConfigurationElement item in staticContentCollection)
                                        {
                                            // An entry that lacks either attribute keeps an empty
                                            // string here, so it never matches the non-empty
                                            // strExt.
                                            string registeredExt = "";
                                            string registeredType = "";

                                            if (item["fileExtension"] != null)
                                                registeredExt = item["fileExtension"].ToString();
                                            if (item["mimeType"] != null)
                                                registeredType = item["mimeType"].ToString();

                                            // As with the default document check, case is
                                            // ignored, so ".JSON" matches an existing ".json".
                                            if (string.Compare(registeredExt, strExt, true) == 0)
                                            {
                                                strErrorMsg = "MIME map for '" + strExt + "' is already registered (type is '" + registeredType + "'). No need to add.";
                                                return 0;
                                            }
                                        }

                                        // The new element becomes, for example, fileExtension
                                        // '.webp' with mimeType 'image/webp'. Add appends it after
                                        // the existing mappings.
                                        ConfigurationElement mimeMapElement = staticContentCollection.CreateElement("mimeMap");
                                        mimeMapElement["fileExtension"] = strExt;
                                        mimeMapElement["mimeType"] = strMType;
                                        staticContentCollection.Add(mimeMapElement);
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }

                // Saves only after a new mapping was added. The already-mapped return above skips
                // this.
                if (bFound)
                    svrmgr.CommitChanges();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 5;
            }

            // The message reports web.config, a locked section or a missing web.config object,
            // using the same flag logic as the default-document methods.
            if (bFound)
            {
                if (bLocalConfigs)
                    strErrorMsg = "MIME map for '" + strExt + "' has been added in web.config.";
                else
                    if (bLocked)
                        strErrorMsg = "MIME map for '" + strExt + "' has been added in applicationHost.config (the section was locked).";
                    else
                        strErrorMsg = "MIME map for '" + strExt + "' has been added in applicationHost.config (web.config was not found).";

                iRetCode = 0;
            }
            else
                if (bAppFound)
                {
                    strErrorMsg = "Virtual directory '" + strVirt + "' was not found.";
                    iRetCode = 7;
                }
                else
                    if (bSiteFound)
                    {
                        strErrorMsg = "Application '" + strApp + "' was not found.";
                        iRetCode = 8;
                    }
                    else
                    {
                        strErrorMsg = "Web Site '" + strWeb + "' was not found.";
                        iRetCode = 9;
                    }

            return iRetCode;
        }

        /*****************************************************************************
         * Set session state to InProc mode
         * int IIS7VirtualDirEnableSessionState
         *****************************************************************************/
        public int IIS7VirtualDirEnableSessionState(string strWebSiteID, string strAppName,
                                                string strVirtualDir,
                                                ref string strErrorMsg)
        {

            // Role of bool variables:
            // (1) bSiteFound : The given web site ID was found during a com loop.
            // (2) bAppFound  : The given application path was found in a web site during a com loop.
            // (3) bFound     : The given virual directory path was found in a web site during a com loop.
            // (4) bLocalConfigs : There are local configuration settings, i.e. specific to the given web site ID path.
            // (5) bLocked : The configuration section is locked.
            bool bSiteFound = false;
            // Sets the system.web/sessionState mode to InProc for the virtual directory, choosing
            // web.config or applicationHost.config as the other editing methods do. If the mode is
            // already InProc, the method returns 0 without saving. Return codes: 0 set or already
            // InProc; 1 missing site ID; 2 no configuration; 3 no section; 4 no mode attribute; 5
            // any exception; 7, 8 and 9 when the virtual directory, application or site is not
            // found.
            bool bAppFound = false;
            bool bFound = false;
            bool bLocalConfigs = false;
            bool bLocked = false;

            int iRetCode = 0;
            long lWebSiteID = 0;
            string strFullWebSitePath = "";
            string strFullVirtualDirPath = "";
            string strLockedAncestor;

            string strWeb = Helper_FixInstallShieldString(strWebSiteID);
            string strApp = "/" + Helper_FixInstallShieldString(strAppName);
            string strVirt = "/" + Helper_FixInstallShieldString(strVirtualDir);

            if (string.IsNullOrEmpty(strWeb))
            {
                strErrorMsg = "Cannot enable session state. Web Site ID is not specified.";
                return 1;
            }

            try
            {
                lWebSiteID = Convert.ToInt64(strWeb);
                ServerManager svrmgr = new ServerManager();

                // Compare given Web Site ID with all registered web sites.
                foreach (Site site in svrmgr.Sites)
                {
                    if (site.Id == lWebSiteID)
                    {
                        bSiteFound = true;
                        strFullWebSitePath = site.Name;

                        // Go through all applications in the web site and compare their path with 
                        // given path.
                        foreach (Microsoft.Web.Administration.Application app in site.Applications)
                        {
                            if (string.Compare(app.Path, strApp, true) == 0)
                            {
                                bAppFound = true;

                                // Go through all virtual directories in given application and compare their path with
                                // given path.
                                foreach (VirtualDirectory vdir in app.VirtualDirectories)
                                {
                                    if (string.Compare(vdir.Path, strVirt, true) == 0)
                                    {
                                        bFound = true;

                                        // Get the full application path...
                                        Configuration oConfig = null;

                                        strLockedAncestor = "";
                                        // This lock test concerns system.web/sessionState, unlike
                                        // the system.webServer sections checked by the other
                                        // methods.
                                        if (1 == IIS7ConfigSectionIsLocked("system.web", "sessionState", ref strLockedAncestor))
                                        {
                                            bLocked = true;
                                        }
                                        else
                                        {
                                            if (strApp == "/" && strVirt == "/")
                                                oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath);
                                            else
                                                if (strApp == "/")
                                                    oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath, strVirt);
                                                else
                                                    if (strVirt == "/")
                                                        oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath, strApp);
                                                    else
                                                        oConfig = svrmgr.GetWebConfiguration(strFullWebSitePath, strApp + strVirt);
                                        }

                                        if (null == oConfig)
                                        {
                                            // If there is no local configuration, get the configuration from applicationHost.config file
                                            bLocalConfigs = false;
                                            oConfig = svrmgr.GetApplicationHostConfiguration();
                                            if (null == oConfig)
                                            {
                                                strErrorMsg = "Failed to retrieve configuration info.";
                                                return 2;
                                            }
                                        }
                                        else
                                            bLocalConfigs = true;

                                        if (strApp == "/" && strVirt == "/")
                                            strFullVirtualDirPath = strFullWebSitePath;
                                        else
                                            if (strApp == "/")
                                                strFullVirtualDirPath = strFullWebSitePath + strVirt;
                                            else
                                                if (strVirt == "/")
                                                    strFullVirtualDirPath = strFullWebSitePath + strApp;
                                                else
                                                    strFullVirtualDirPath = strFullWebSitePath + strApp + strVirt;

                                        ConfigurationSection section;
                                        // With applicationHost.config, the location path selects
                                        // the sessionState settings for this virtual directory.
                                        if (bLocalConfigs)
                                            // No need to specify full path because the configuration is already local
                                            section = oConfig.GetSection("system.web/sessionState");
                                        else
                                            section = oConfig.GetSection("system.web/sessionState", strFullVirtualDirPath);
                                        if (null == section)
                                        {
                                            strErrorMsg = "Failed to initialize config section 'system.web/sessionState'.";
                                            return 3;
                                        }

                                        // Only the mode attribute is read and changed. The
                                        // section's other session settings stay as they are.
                                        ConfigurationAttribute attribute = section.GetAttribute("mode");
                                        if (null == attribute)
                                        {
                                            strErrorMsg = "Attribute 'mode' was not found.";
                                            return 4;
                                        }

                                        // Both sides are compared as int. The System.Web enum
                                        // constant is cast, and the stored value is unboxed as
                                        // int. If the stored value cannot be unboxed as int, the
                                        // cast throws and the catch returns code 5.
                                        if ((int)System.Web.SessionState.SessionStateMode.InProc == (int)attribute.Value)
                                        {
                                            strErrorMsg = "Session state mode is already set to 'InProc'.";
                                            return 0;
                                        }

                                        // Set new session state...
                                        attribute.Value = System.Web.SessionState.SessionStateMode.InProc;

                                        // Reached only after the assignment above, which
                                        // CommitChanges saves after the loops.
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
                
                // Every path that sets bFound either returned early or assigned the new mode, so
                // this save always follows a change.
                if (bFound)
                    svrmgr.CommitChanges();
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred: " + ex.ToString();
                return 5;
            }

            // The file named in the message follows the same flags as in the other methods:
            // web.config object, locked section, or no web.config object.
            if (bFound)
            {
                if (bLocalConfigs)
                    strErrorMsg = "Session state has been enabled and mode set to InProc in web.config).";
                else
                    if (bLocked)
                        strErrorMsg = "Session state has been enabled and mode set to InProc in applicationHost.config (the section was locked).";
                    else
                        strErrorMsg = "Session state has been enabled and mode set to InProc in applicationHost.config (web.config was not found).";

                iRetCode = 0;
            }
            else
                if (bAppFound)
                {
                    strErrorMsg = "Virtual directory '" + strVirt + "' was not found.";
                    iRetCode = 7;
                }
                else
                    if (bSiteFound)
                    {
                        strErrorMsg = "Application '" + strApp + "' was not found.";
                        iRetCode = 8;
                    }
                    else
                    {
                        strErrorMsg = "Web Site '" + strWeb + "' was not found.";
                        iRetCode = 9;
                    }

            return iRetCode;
        }

    }
}
