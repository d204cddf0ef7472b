namespace SelneTor.MvvM.Models
{
    /// <summary>
    /// 录音参数
    /// </summary>
    public class RecordingParametersModels
    {
        //录制麦克风
        public bool IsRecordMicrophone { get; set; }

        //录制系统声音
        public bool IsrecordSystem { get; set; }

        //采样率
        public int SampleRate { get; set; } = 44100;

        /// <summary>
        /// 采样字节数：1为8位，2为16位
        /// </summary>
        public int Bits { get; set; } = 2;

        //声道
        public int Channels { get; set; } = 2;
    }
}
