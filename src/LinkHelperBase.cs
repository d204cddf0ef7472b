/*
 * Opens a link by passing the URI to Process.Start, and any exception reaches the caller
 * unchanged.
 */
using System;
using System.Diagnostics;

namespace SelneTor
{
    public static class LinkHelperBase
    {
        /// <summary>
        /// 打开链接
        /// </summary>
        public static void OpenLink(string navigateUri)
        {
            try
            {
                Process.Start(navigateUri);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
