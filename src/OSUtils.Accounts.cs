using System;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Management;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using Microsoft.Web.Administration;
using System.DirectoryServices; 
using System.DirectoryServices.Protocols;
using System.DirectoryServices.AccountManagement;
using System.Data.Sql;
using System.Security.Principal;

namespace Priveren.InstallUtils
{
    public partial class OSUtils
    {
        #region Class Methods
        /// <summary>
        /// Function to validate domain account credentials against an LDAP server
        /// </summary>
        /// <param name="strLdapServer">Active Directory's LDAP server hostname (defaults to the user domain)</param>
        /// <param name="strUserDomain">User domain(required)</param>
        /// <param name="strUserName">Username(required)</param>
        /// <param name="strPassword">Password(required)</param>
        /// <param name="lErrNum">error number</param>
        /// <param name="strErrorMsg">error message</param>
        /// <returns>int</returns>
        public int OSAccountValidateDomainCredentials(string strLdapServer, string strUserDomain, string strUserName, string strPassword, ref long lErrNum, ref string strErrorMsg)
        {
            bool bIsValid = false;

            //Production environment. Required for InstallShield legacy
            string strLdapServerFixed = Helper_FixInstallShieldString(strLdapServer);
            string strUserDomainFixed = Helper_FixInstallShieldString(strUserDomain);
            string strUserNameFixed = Helper_FixInstallShieldString(strUserName);
            string strPasswordFixed = Helper_FixInstallShieldString(strPassword);

            //Default to an unknown failure.
            lErrNum = -1;

            //Make sure we gather the required parameters from the caller/script.
            if (string.IsNullOrEmpty(strUserDomainFixed))
            {
                strErrorMsg = "Account domain is not specified.";

                lErrNum = 1;
                return -1;
            }

            if (string.IsNullOrEmpty(strUserNameFixed))
            {
                strErrorMsg = "Username is not specified.";

                lErrNum = 1;
                return -1;
            }

            if (string.IsNullOrEmpty(strPasswordFixed))
            {
                strErrorMsg = "Password is not specified.";

                lErrNum = 1;
                return -1;
            }

            //Default to the account's domain if none is specified.
            if (string.IsNullOrEmpty(strLdapServerFixed))
            {
                strLdapServerFixed = strUserDomainFixed;
            }

            //Server up?
            PrincipalContext pc = null;
            try
            {
                pc = new PrincipalContext(ContextType.Domain, strLdapServerFixed);

                if (pc == null)
                {
                    strErrorMsg = "Failed to create principal context object.";

                    lErrNum = 2;
                    return -1;
                }
            }
            catch (PrincipalServerDownException ex1)
            {
                strErrorMsg = "Server Down exception:  " + ex1.ToString();

                lErrNum = 3;
                return -1;
            }
            catch (LdapException ex2)
            {
                strErrorMsg = "LDAP exception:  " + ex2.ToString();

                lErrNum = ex2.ErrorCode;
                return -1;
            }
            catch (Exception ex)
            {
                strErrorMsg = ex.ToString();

                lErrNum = 4;
                return -1;
            }

            //Test whether we can login.
            try
            {
                // Negotiate with signing and sealing, so the password never crosses the network in
                // clear text.
                bIsValid = pc.ValidateCredentials(strUserDomainFixed + "\\" + strUserNameFixed, strPasswordFixed, ContextOptions.Negotiate | ContextOptions.Signing | ContextOptions.Sealing);
            }
            catch (LdapException ex2)
            {
                strErrorMsg = "LDAP exception:  " + ex2.ToString();

                lErrNum = ex2.ErrorCode;
                return -1;
            }
            catch (Exception ex)
            {
                strErrorMsg = ex.ToString();

                lErrNum = 5;
                return -1;
            }
            finally
            {
                pc.Dispose();
            }

            if (bIsValid)
            {
                strErrorMsg = "The credentials are valid.";
                return 1;
            }

            strErrorMsg = "The credentials are not valid.";
            return 0;
        }

        /// <summary>
        /// Function to validate domain account credentials against an LDAP server, falling back to an SSL connection
        /// </summary>
        /// <param name="strLdapServer">Active Directory's LDAP server hostname (defaults to the user domain)</param>
        /// <param name="strUserDomain">User domain(required)</param>
        /// <param name="strUserName">Username(required)</param>
        /// <param name="strPassword">Password(required)</param>
        /// <param name="lErrNum">error number</param>
        /// <param name="strErrorMsg">error message</param>
        /// <returns>int</returns>
        public int OSAccountValidateDomainCredentialsSSL(string strLdapServer, string strUserDomain, string strUserName, string strPassword, ref long lErrNum, ref string strErrorMsg)
        {
            bool bIsValid = false;

            //Production environment. Required for InstallShield legacy
            string strLdapServerFixed = Helper_FixInstallShieldString(strLdapServer);
            string strUserDomainFixed = Helper_FixInstallShieldString(strUserDomain);
            string strUserNameFixed = Helper_FixInstallShieldString(strUserName);
            string strPasswordFixed = Helper_FixInstallShieldString(strPassword);

            //Default to an unknown failure.
            lErrNum = -1;

            //Make sure we gather the required parameters from the caller/script.
            if (string.IsNullOrEmpty(strUserDomainFixed))
            {
                strErrorMsg = "Account domain is not specified.";

                lErrNum = 1;
                return -1;
            }

            if (string.IsNullOrEmpty(strUserNameFixed))
            {
                strErrorMsg = "Username is not specified.";

                lErrNum = 1;
                return -1;
            }

            if (string.IsNullOrEmpty(strPasswordFixed))
            {
                strErrorMsg = "Password is not specified.";

                lErrNum = 1;
                return -1;
            }

            //Default to the account's domain if none is specified.
            if (string.IsNullOrEmpty(strLdapServerFixed))
            {
                strLdapServerFixed = strUserDomainFixed;
            }

            //Server up?
            PrincipalContext pc = null;
            try
            {
                pc = new PrincipalContext(ContextType.Domain, strLdapServerFixed);

                if (pc == null)
                {
                    strErrorMsg = "Failed to create principal context object.";

                    lErrNum = 2;
                    return -1;
                }
            }
            catch (PrincipalServerDownException ex1)
            {
                strErrorMsg = "Server Down exception:  " + ex1.ToString();

                lErrNum = 3;
                return -1;
            }
            catch (LdapException ex2)
            {
                strErrorMsg = "LDAP exception:  " + ex2.ToString();

                lErrNum = ex2.ErrorCode;
                return -1;
            }
            catch (Exception ex)
            {
                strErrorMsg = ex.ToString();

                lErrNum = 4;
                return -1;
            }

            //Test whether we can login.
            //The first bind negotiates with signing and sealing, so no password is sent in clear text.
            ContextOptions bindOptions = ContextOptions.Negotiate | ContextOptions.Signing | ContextOptions.Sealing;
            //Tells us whether we're already trying to bind with SSL enabled
            while (true)
            {
                //Retry with a simple bind over SSL if the negotiated bind is refused.
                try
                {
                    bIsValid = pc.ValidateCredentials(strUserDomainFixed + "\\" + strUserNameFixed, strPasswordFixed, bindOptions);
                }
                catch (DirectoryOperationException ex)
                {
                    //SSL not tried yet.
                    if (!bindOptions.HasFlag(ContextOptions.SecureSocketLayer))
                    {
                        //Now we're trying to bind with SSL enabled.
                        bindOptions = ContextOptions.SimpleBind | ContextOptions.SecureSocketLayer;
                        continue;
                    }
                    //We've already tried SSL or the server might not support it.
                    else
                    {
                        strErrorMsg = ex.ToString();

                        lErrNum = 5;
                        pc.Dispose();
                        return -1;
                    }
                }
                catch (LdapException ex2)
                {
                    strErrorMsg = "LDAP exception:  " + ex2.ToString();

                    lErrNum = ex2.ErrorCode;
                    pc.Dispose();
                    return -1;
                }
                catch (Exception ex)
                {
                    strErrorMsg = ex.ToString();

                    lErrNum = 5;
                    pc.Dispose();
                    return -1;
                }
                break;
            }
            pc.Dispose();

            if (bIsValid)
            {
                strErrorMsg = "The credentials are valid.";
                return 1;
            }

            strErrorMsg = "The credentials are not valid.";
            return 0;
        }

        /// <summary>
        /// Function to return if a session is using mode type "non-user interactive" using .Net call [System.Environment.UserInteractive]  
        /// </summary>
        /// <returns>int</returns>
        public int IsNonUserInteractive()
        {
            if (Environment.UserInteractive)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }


        #endregion Class Methods
    } //End class OSUtils
} //End namespace Priveren.InstallUtils
