using System.Diagnostics;
using System.Reflection;

namespace Easy.IO
{
    public class Info
    {
        /// <summary>
        /// returns the company name and the product version of the running program
        /// </summary>
        public static void GetCompanyInfo(out string sCompanyName, out string sProductVersion)
        {
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
            sCompanyName = fvi.CompanyName;
            sProductVersion = fvi.ProductVersion;
        }
    }
}
