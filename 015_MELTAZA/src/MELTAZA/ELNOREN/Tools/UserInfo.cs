/*
 * Reports whether the account the process runs under is an administrator, and which Windows
 * built-in groups it belongs to. The constructor captures that identity and its principal once, so
 * both queries reflect the account as it was at construction.
 */
using System;
using System.Security.Principal;
using System.Collections;

namespace MELTAZA.ELNOREN.Tools
{
    public class UserInfo
    {
        public UserInfo()
        {
           wi = WindowsIdentity.GetCurrent();
           wp = new WindowsPrincipal(wi);
        }

        /// <summary>
        /// If the role check throws, the exception message is written to the console and the method
        /// returns false.
        /// </summary>
        public System.Boolean CurrentUserIsAdmin()
        {
            System.Boolean rtnurn = false;
            try
            {
                if (wp.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    rtnurn = true;
                }
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
            return rtnurn;
        }

        /// <summary>
        /// Each built-in role is tested separately, so a failure on one role is logged and skipped
        /// while the remaining roles are still checked; the list holds boxed enum values.
        /// </summary>
        public System.Collections.ArrayList CurrentUserBelongsToGroups()
        {
            System.Collections.ArrayList al = new ArrayList();
            Array objAr = System.Enum.GetValues(typeof(WindowsBuiltInRole));
            foreach (Object o in objAr)
            {
                try
                {
                    if (wp.IsInRole((WindowsBuiltInRole)o))
                    {
                        al.Add(o);
                    }
                }
                catch (Exception e) { Console.WriteLine(e.Message); }
            }
            return al;
        }

        WindowsIdentity wi;
        WindowsPrincipal wp;
    }
}
