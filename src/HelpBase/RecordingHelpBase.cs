/*
 * Captures the default microphone and/or system playback with WASAPI. Each source is written to
 * its own WAV file in one fixed PCM format, and every chunk is raised through DrawWaveformChange.
 * StartRecording must come before StopRecording, and the two share the capture and writer fields.
 * StopRecording waits for each capture to stop and closes its file. When both sources were
 * recorded, it mixes them into mix.wav.
 */
using NAudio.CoreAudioApi;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using System;
using System.IO;
using System.Threading;

namespace SelneTor.HelpBase
{
    /// <summary>
    /// 录制麦克风和扬声器（系统声音）
    /// </summary>
    public class RecordingHelpBase
    {
        /// <summary>
        /// 每段录制的数据，供绘制波形
        /// </summary>
        public event Action<byte[], int> DrawWaveformChange;

        private readonly WaveFormat waveFormat;
        private WasapiCapture microphoneCapture;
        private WasapiCapture speakerCapture;
        private WaveFileWriter microphoneWriter;
        private WaveFileWriter speakerWriter;
        private string microphoneFile;
        private string speakerFile;

        /// <param name="bits">采样字节数：1为8位，2为16位</param>
        public RecordingHelpBase(int sampleRate, int bits, int channels)
        {
            // Bits counts bytes per sample: 44100, 2, 2 gives 16-bit stereo at 44100 Hz, which is
            // 176400 bytes per second.
            waveFormat = new WaveFormat(sampleRate, bits * 8, channels);
        }

        /// <summary>
        /// 开始录制默认麦克风和/或扬声器播放的声音，分别写入对应的WAV文件
        /// </summary>
        public void StartRecording(bool recordMicrophone, bool recordSystem, string speakerFilePath, string microphoneFilePath)
        {
            // With neither flag set nothing is captured, and StopRecording then reports
            // speakerFile, which is null if it was never set.
            if (recordMicrophone)
            {
                microphoneFile = microphoneFilePath;
                microphoneCapture = new WasapiCapture();
                microphoneWriter = StartCapture(microphoneCapture, microphoneFile);
            }
            if (recordSystem)
            {
                speakerFile = speakerFilePath;
                speakerCapture = new WasapiLoopbackCapture();
                speakerWriter = StartCapture(speakerCapture, speakerFile);
            }
        }

        private WaveFileWriter StartCapture(WasapiCapture capture, string filePath)
        {
            // 共享模式下由系统转换为录音参数的PCM格式
            capture.WaveFormat = waveFormat;
            var writer = new WaveFileWriter(filePath, waveFormat);
            capture.DataAvailable += (s, e) =>
            {
                writer.Write(e.Buffer, 0, e.BytesRecorded);
                // The copy gives handlers an array of exactly BytesRecorded bytes that does not
                // share the capture buffer.
                var buffer = new byte[e.BytesRecorded];
                Buffer.BlockCopy(e.Buffer, 0, buffer, 0, e.BytesRecorded);
                DrawWaveformChange?.Invoke(buffer, e.BytesRecorded);
            };
            // Capture starts only after the writer and the handler are in place, so the first
            // chunk already has somewhere to go.
            capture.StartRecording();
            return writer;
        }

        /// <summary>
        /// 停止录制并关闭文件。只录一路时返回该路的文件，两路都录时返回混合后的新文件
        /// </summary>
        public void StopRecording(out string outWavFile)
        {
            StopCapture(microphoneCapture, microphoneWriter);
            StopCapture(speakerCapture, speakerWriter);

            if (microphoneWriter != null && speakerWriter != null)
            {
                outWavFile = Path.Combine(Path.GetDirectoryName(microphoneFile), "mix.wav");
                // Both files were written in waveFormat, so the mixer accepts them together. They
                // are mixed as float samples, and the resampler turns the sum back into waveFormat
                // PCM. mix.wav is placed beside the microphone file.
                using (var microphone = new WaveFileReader(microphoneFile))
                using (var speaker = new WaveFileReader(speakerFile))
                using (var resampler = new MediaFoundationResampler(new SampleToWaveProvider(new MixingSampleProvider(new[] { microphone.ToSampleProvider(), speaker.ToSampleProvider() })), waveFormat))
                {
                    WaveFileWriter.CreateWaveFile(outWavFile, resampler);
                }
            }
            else
            {
                outWavFile = microphoneWriter != null ? microphoneFile : speakerFile;
            }
        }

        private static void StopCapture(WasapiCapture capture, WaveFileWriter writer)
        {
            if (capture == null)
            {
                return;
            }
            // 在录制线程结束后再关闭文件；RecordingStopped 会回到界面线程，这里不等它
            capture.StopRecording();
            while (capture.CaptureState != CaptureState.Stopped)
            {
                Thread.Sleep(10);
            }
            capture.Dispose();
            // Disposing the writer completes the WAV header sizes, which the readers in
            // StopRecording rely on.
            writer.Dispose();
        }
    }
}
