/*
 * Reads and changes Windows access control lists for files and folders, and answers questions
 * about the current Windows identity. Every check on a file reads its explicit and inherited rules
 * through FileAccessRules, with identities as NTAccount names such as DOMAIN\name. These names are
 * compared as strings with the current user or with the user's group names. The set methods grant
 * the built-in Users group FullControl and write the changed ACL back. CurrentUserIsAdmin goes
 * through the thread principal after it has set the domain's principal policy.
 */
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

using System.IO;
using Microsoft.Win32;
using System.Runtime;

namespace MELTAZA.ELNOREN.Tools
{
    /// <summary>
    /// Read/write checks based on explicit and inherited rules. For the current user the first
    /// read/write rule decides, Allow or Deny; the group check does not take Deny rules into account.
    /// </summary>
    public class SecurityFnc
    {
        // true if user has RW access
        public static bool CurrentUserHasReadWriteAccess(string fileName)
        {
            bool returnValue = false;

            // Only rules that name the user account itself count here. Rules granted through
            // groups are left to GroupHasReadWriteAccess.
            AuthorizationRuleCollection rules = FileAccessRules(fileName);
            WindowsIdentity currentUser = WindowsIdentity.GetCurrent();

            foreach (FileSystemAccessRule rule in rules)
            {
                if (rule.IdentityReference is NTAccount)
                {
                    if (string.Compare(rule.IdentityReference.Value, currentUser.Name, true) == 0)
                    {
                        if (ReadWriteAccess(rule))
                        {
                            returnValue = rule.AccessControlType == AccessControlType.Allow;
                            break;
                        }
                    }
                }
            }

            return returnValue;
        }

        public static bool CurrentUserIsAdmin()
        {
            bool returnValue = false;
            try
            {
                // Any exception, such as a failed principal cast, leaves the result false.
                returnValue = UserIsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception e)
            {
                string message = e.Message;
            }
            return returnValue;
        }

        public static string FileOwner(string fileName)
        {
            FileSecurity fileSecurity = File.GetAccessControl(fileName);
            return FileOwner(fileSecurity);
        }

        public static string FileOwner(FileSecurity fs)
        {
            // The owner is turned into an account name such as BUILTIN\Administrators, and the
            // cast expects that translation.
            NTAccount acct = (NTAccount)fs.GetOwner(typeof(NTAccount));
            return acct.Value;
        }

        public static string[] GetCurrentUserGroups()
        {
            WindowsIdentity currUser = WindowsIdentity.GetCurrent();
            List<string> groups = new List<string>();
            // The group SIDs of the current token are turned into account names.
            IdentityReferenceCollection identityReferences = currUser.Groups.Translate(typeof(NTAccount));
            foreach (NTAccount acc in identityReferences)
            {
                groups.Add(acc.Value);
            }
            return groups.ToArray();
        }

        public static string[] GetFileAccessGroups(string fileName)
        {
            AuthorizationRuleCollection rules = FileAccessRules(fileName);
            List<string> groups = new List<string>();

            foreach (FileSystemAccessRule rule in rules)
            {
                // Adds one entry per rule, so an identity with several rules appears several
                // times, and user accounts are listed along with groups.
                groups.Add(rule.IdentityReference.ToString());
            }
            return groups.ToArray();
        }

        // true if one of the user's group has RW access
        public static bool GroupHasReadWriteAccess(string fileName)
        {
            bool returnValue = false;
            WindowsIdentity currUser = WindowsIdentity.GetCurrent();
            IdentityReferenceCollection identityReferences 
                = currUser.Groups.Translate(typeof(NTAccount));
            AuthorizationRuleCollection rules = FileAccessRules(fileName);
            // Checks groups in token order and stops at the first group that has a rule granting
            // both read data and write data.
            for (int i = 0; i < identityReferences.Count; i++)
            {
                NTAccount account = identityReferences[i] as NTAccount;
                if (account != null)
                {
                    string groupName = account.Value;
                    foreach (FileSystemAccessRule rule in rules)
                    {
                        IdentityReference identityRef = rule.IdentityReference;
                        string identityRefName = identityRef.Value;

                        // Names are compared ignoring case under the current culture.
                        if (string.Compare(groupName, identityRefName, true,
                                System.Globalization.CultureInfo.CurrentCulture) == 0)
                        {
                            if (ReadWriteAccess(rule))
                            {
                                returnValue = true;
                                break;
                            }
                        }
                    }
                }
                if (returnValue)
                {
                    break;
                }
            }
            return returnValue;
        }

        public static bool SetFileAllUsersAccess(string fileName)
        {
            bool success = false;
            if (File.Exists(fileName))
            {
                SecurityIdentifier sid =
                    new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                
                // Only a missing file returns false, while failures to read or write the ACL
                // throw.
                AddFileSecurity(fileName, sid,
                    FileSystemRights.FullControl, AccessControlType.Allow);
                success = true;
            }

            return success;
        }
        public static bool SetFolderAllUsersAccess(string path)
        {
            bool success = false;
            if (Directory.Exists(path))
            {
                SecurityIdentifier sid =
                    new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
               
                // The rule is added twice, once inheriting to subfolders and once to files, so
                // both kinds of children below the folder receive FullControl for Users.
                AddFolderSecurity(path, sid,
                                 FileSystemRights.FullControl, AccessControlType.Allow);
                success = true;
            }

            return success;

        }
        #region private methods
        private static bool UserIsInRole(WindowsBuiltInRole role)
        {
            bool returnValue = false;
            System.AppDomain appDomain = Thread.GetDomain();
            // Without this policy Thread.CurrentPrincipal is not a WindowsPrincipal and the cast
            // fails. The policy only takes effect if the thread's principal has not been set yet.
            appDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            WindowsPrincipal windPrincipal = (WindowsPrincipal)Thread.CurrentPrincipal;
            returnValue = windPrincipal.IsInRole(role);
            
            return returnValue;
        }

        private static void  AddFolderSecurity(string path, IdentityReference account,
            FileSystemRights rights, AccessControlType controlType)
        {
            DirectorySecurity ds = Directory.GetAccessControl(path);
            ds.AddAccessRule(new FileSystemAccessRule(account, rights,
                InheritanceFlags.ContainerInherit, PropagationFlags.None, controlType));
            ds.AddAccessRule(new FileSystemAccessRule(account, rights,
                InheritanceFlags.ObjectInherit, PropagationFlags.None, controlType));
            Directory.SetAccessControl(path, ds);
        }

        private static void  AddFileSecurity(string fileName, IdentityReference account,
            FileSystemRights rights, AccessControlType controlType)
        {
            FileSecurity fileSecurity = File.GetAccessControl(fileName);
            fileSecurity.AddAccessRule(new FileSystemAccessRule(account, rights,
                controlType));
            File.SetAccessControl(fileName, fileSecurity);
        }

        private static bool ReadWriteAccess(FileSystemAccessRule rule)
        {
            bool returnValue = false;
            // Both the ReadData and WriteData bits must be present: Modify or FullControl pass,
            // while Read alone or Write alone do not.
            if ((FileSystemRights.ReadData == (rule.FileSystemRights & FileSystemRights.ReadData)) &&
                (FileSystemRights.WriteData == (rule.FileSystemRights & FileSystemRights.WriteData)))
            {
                returnValue = true;
            }
            return returnValue;
        }

        private static AuthorizationRuleCollection FileAccessRules(string fileName)
        {
            FileSecurity fileSecurity = File.GetAccessControl(fileName);
            // The two true arguments ask for explicit and inherited rules. The call throws when
            // the file is missing or its ACL cannot be read.
            AuthorizationRuleCollection authorizationRules =
                fileSecurity.GetAccessRules(true, true, typeof(NTAccount));
            
            return authorizationRules;
        }
        #endregion
    }

}
