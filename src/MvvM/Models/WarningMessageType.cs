namespace SelneTor.MvvM.Models
{
    /// <summary>
    /// 提示框类型
    /// </summary>
    public enum WarningMessageType
    {
        Warning
    }
}
