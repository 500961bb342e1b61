/*
 * Reports the directory the running assembly was loaded from and whether the Windows user is in
 * the DRATEVIO domain.
 */
using System;
using System.Net.NetworkInformation;
using System.IO;
using System.Reflection;

namespace DrateVio.Virtual.Util
{
    public class Ambiente
    {
        public static DirectoryInfo AppDirectory
        {
            get 
            {
                // CodeBase is a file URI. Its directory part is turned back into a local path by
                // Uri.LocalPath.
                return new DirectoryInfo(new System.Uri(Path.GetDirectoryName(Assembly.GetAssembly(typeof(Ambiente)).CodeBase)).LocalPath); 
            }
        }

        /// <summary>
        /// True when the Windows user's domain is DRATEVIO, compared case-insensitively.
        /// </summary>
        public static bool RunInDrateVio()
        {
           return Environment.UserDomainName.Equals("DRATEVIO", StringComparison.InvariantCultureIgnoreCase);
        }
    }

}
