/*
 * LYSDK2.dll 的替身（stand-in）：厂商的设备序号与支付 SDK 在这里拿不到，
 * 这个文件只导出程序调用的两个函数（stdcall、ANSI、不带修饰的名称），
 * 让 SelneTor 能启动。它从不收款：支付总是回报“未支付”。
 *
 * 支付状态，OpenVIPWindow 按同样的值读取：
 *   LYSDK_PAY_NOT_PAID 0  未支付
 *   LYSDK_PAY_PAID     1  已支付（替身从不回报）
 */
#include <windows.h>
#include <stdio.h>

#define LYSDK_PAY_NOT_PAID 0
#define LYSDK_PAY_PAID 1

typedef void (__stdcall *LYSDK_PAYSTATUS_CALLBACK)(int status);

/* 设备序号：计算机名与系统盘卷序列号 */
__declspec(dllexport) int __stdcall LYSDK_GetDeviceID(const unsigned char *appInfo, char *outbuffer, int bufLen)
{
    char name[MAX_COMPUTERNAME_LENGTH + 1] = "";
    DWORD nameLen = sizeof(name);
    char root[MAX_PATH] = "C:\\";
    DWORD serial = 0;

    (void)appInfo;
    if (outbuffer == NULL || bufLen <= 0)
        return -1;
    GetComputerNameA(name, &nameLen);
    if (GetWindowsDirectoryA(root, MAX_PATH) >= 3)
        root[3] = '\0';
    GetVolumeInformationA(root, NULL, 0, &serial, NULL, NULL, NULL, 0);
    snprintf(outbuffer, (size_t)bufLen, "%s-%08lX", name, (unsigned long)serial);
    return 0;
}

/* 支付：不收款，回报未支付后返回 */
__declspec(dllexport) int __stdcall LYSDK_PayByDeviceID(HWND hwndParent, const unsigned char *prikey,
    const unsigned char *in_param, char *outbuffer, int bufLen, LYSDK_PAYSTATUS_CALLBACK payStatus_callback)
{
    (void)hwndParent;
    (void)prikey;
    (void)in_param;
    if (outbuffer != NULL && bufLen > 0)
        snprintf(outbuffer, (size_t)bufLen, "not paid");
    if (payStatus_callback != NULL)
        payStatus_callback(LYSDK_PAY_NOT_PAID);
    return 0;
}
