/*
 * Two recording states; Unknown is zero, so it is the default.
 */
namespace SelneTor.MvvM.Models
{
    /// <summary>
    /// 录音状态
    /// </summary>
    public enum RecordingStateEnum
    {
        Unknown,
        Recording
    }
}
