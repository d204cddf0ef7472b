/*
 * Declares a stdcall P/Invoke binding to a native payment export taking a window handle, key and
 * parameter bytes, an output buffer with length, and a status callback, plus static key and
 * identifier settings.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace SelneTor
{
    public class LenovoPayHelpBase
    {
        public delegate void LYSDK_PAYSTATUS_CALLBACK(int status);

        /// <summary>
        /// Dll导入函数声明
        /// </summary>
        [DllImport("LYSDK2.dll", CallingConvention = CallingConvention.StdCall,
            EntryPoint = "LYSDK_PayByDeviceID", CharSet = CharSet.Ansi)]
        public static extern int LYSDK_PayByDeviceID(
            IntPtr hwndParent,
            Byte[] prikey,
            Byte[] in_param,
            StringBuilder outbuffer,
            int bufLen,
            LYSDK_PAYSTATUS_CALLBACK payStatus_callback);

        public static string Prikey { get; set; } = @"YOUR_PRIVATE_KEY";

        /// <summary>
        /// Derived once from Prikey's initial value, so assigning Prikey later does not update
        /// these bytes.
        /// </summary>
        public static Byte[] PrikeyByte { get; set; } = Encoding.UTF8.GetBytes(Prikey);

        public static Int64 AppId { get; set; } = 0L;

        public static Int64 MchId { get; set; } = 0L;
    }
}
