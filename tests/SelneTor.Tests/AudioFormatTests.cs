/*
 * Checks, for thirteen export formats, the name and extension pattern in
 * AudioFormatHelpBase.DCGSArray and the default sample rate, channel and quality values picked
 * from the lists that GetDCGSArray fills.
 */
using Xunit;

// 配置文件和用户信息文件为各测试共用，测试依次运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelneTor.Tests
{
    public class AudioFormatTests
    {
        /// <summary>
        /// 每种导出格式在 CbxDCGS_SelectionChanged 选中的默认项传给 ffmpeg 的采样率、声道和质量；负的序号从列表末尾数起
        /// </summary>
        [Theory]
        [InlineData(0, "MP3", 8, "44100", -1, "2", -2, "256")]
        [InlineData(1, "WAV", 8, "44100", 2, "2", 0, "无损")]
        [InlineData(2, "AU", 8, "44100", 2, "2", 0, "无损")]
        [InlineData(3, "OGG", 8, "44100", -1, "2", -1, "5")]
        [InlineData(4, "FLAC", 8, "44100", 2, "2", 0, "无损")]
        [InlineData(5, "MP2", 5, "44100", -1, "2", -1, "320")]
        [InlineData(6, "M4A", 5, "44100", -1, "2", -1, "320")]
        [InlineData(7, "M4R", 5, "44100", -1, "2", -1, "320")]
        [InlineData(8, "AAC", 5, "44100", 2, "2", -1, "320")]
        [InlineData(9, "AC3", 2, "44100", 2, "2", -1, "512")]
        [InlineData(10, "AMR", 1, "8000", 1, "1", -1, "12.20k")]
        [InlineData(11, "WMA", 5, "44100", -1, "2", -1, "320")]
        [InlineData(12, "AIFF", 8, "44100", 2, "2", 0, "无损")]
        public void ExportFormatDefaultsGiveFfmpegValues(int format, string note, int cylIndex, string sampleRate, int sdIndex, string channels, int zlIndex, string quality)
        {
            AudioFormatHelpBase.GetDCGSArray(format, out var cylArray, out var sdArray, out var zlArray);

            Assert.Equal(note, AudioFormatHelpBase.DCGSArray[format].Note);
            // The pattern follows from the name: MP3 must give *.mp3.
            Assert.Equal("*." + note.ToLower(), AudioFormatHelpBase.DCGSArray[format].Contents);
            Assert.Equal(sampleRate, cylArray[cylIndex].Contents);
            // A negative index counts from the end. sdIndex -1 reads the last channel entry, and
            // for MP3 zlIndex -2 reads the second-to-last quality entry, which must be 256.
            Assert.Equal(channels, sdArray[sdIndex < 0 ? sdArray.Count + sdIndex : sdIndex].Contents);
            Assert.Equal(quality, zlArray[zlIndex < 0 ? zlArray.Count + zlIndex : zlIndex].Contents);
        }
    }
}
