/*
 * Builds the option lists for an audio conversion screen: output format, sample rate, channel
 * count and quality. Each list is a List<GlobalComboBox> whose entries carry an id, a value and a
 * display text, made from semicolon-separated strings or written out entry by entry. Most lists
 * are built once into static fields when the class is first used, and every caller shares them.
 * The sample-rate lists other than MP3 are rebuilt on each call. GetDCGSArray takes a format's
 * position in the format filter and returns the matching rate, channel and quality lists, so the
 * filter order and the switch cases must agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace SelneTor
{
    public class AudioFormatHelpBase
    {
        /// <summary>
        /// 支持的音频格式
        /// </summary>
        public static string OutAudioFileFilter { get { return "*.mp3" + ";" + "*.wav" + ";" + "*.au" + ";" + "*.ogg" + ";" + "*.flac" + ";" + "*.mp2" + ";" + "*.m4a"
            + ";" + "*.m4r" + ";" + "*.aac" + ";" + "*.ac3" + ";" + "*.amr" + ";" + "*.wma" + ";" + "*.aiff"; } }

        //采样率参考值
        public static string CYLMP3File { get { return "8000" + ";" + "11025" + ";" + "12000" + ";" + "16000" + ";" + "22050" + ";" + "24000" + ";" + "32000" + ";" + "44100" + ";" + "48000"; } }
        /// <summary>
        /// The setCYL...Array methods split these rate strings on ';' and make one entry per value
        /// with "Hz" added to the display text, so "88200" shows as "88200Hz"; adding a rate here
        /// adds an option.
        /// </summary>
        public static string CYLWAVFile { get { return "8000" + ";" + "11025" + ";" + "12000" + ";" + "16000" + ";" + "22050" + ";" + "24000" + ";" + "32000" + ";" + "44100"
            + ";" + "48000" + ";" + "88200" + ";" + "96000" + ";" + "176400" + ";" + "192000" + ";" + "352800" + ";" + "384000"; } }
        public static string CYLOGGFile { get { return "8000" + ";" + "11025" + ";" + "12000" + ";" + "16000" + ";" + "22050" + ";" + "24000" + ";" + "32000" + ";" + "44100"
            + ";" + "48000" + ";" + "88200" + ";" + "96000" + ";" + "176400" + ";" + "192000"; } }
        public static string CYLMP2File { get { return "16000" + ";" + "22050" + ";" + "24000" + ";" + "32000" + ";" + "44100" + ";" + "48000"; } }
        public static string CYLAC3File { get { return "32000" + ";" + "44100" + ";" + "48000"; } }
        public static string CYLM4AFile { get { return "16000" + ";" + "22050" + ";" + "24000" + ";" + "32000" + ";" + "44100" + ";" + "48000" + ";" + "88200" + ";" + "96000"; } }
        /// <summary>
        /// A value with no separator still splits into one element, so the AMR rate list holds the
        /// "自动" entry plus 8000Hz.
        /// </summary>
        public static string CYLAMRFile { get { return "8000"; } }
        public static string CYLWMAFile { get { return "8000" + ";" + "11025" + ";" + "16000" + ";" + "22050" + ";" + "44100" + ";" + "48000"; } }

        //编码格式
        public static List<GlobalComboBox> DCGSArray = setDCGSArray();
        //采样
        public static List<GlobalComboBox> CYLMP3Array = setCYLMP3Array();
        //质量
        public static List<GlobalComboBox> ZLMP3Array = setZLMP3Array();
        /// <summary>
        /// Static fields are initialized in textual order on first use of the class. Each factory
        /// call makes a new list, so fields built by the same factory, such as ZLMP3Array and
        /// WMAArray, have equal contents but are separate instances.
        /// </summary>
        public static List<GlobalComboBox> ZLWAVArray = setZLWAVArray();
        public static List<GlobalComboBox> ZLAMRArray = setZLAMRArray();
        public static List<GlobalComboBox> ZLOGGArray = setZLOGGArray();
        public static List<GlobalComboBox> FLACArray = setZLWAVArray();
        public static List<GlobalComboBox> MP2Array = setZLMP3Array();
        public static List<GlobalComboBox> M4RArray = setZLMP3Array();
        public static List<GlobalComboBox> AACArray = setZLMP3Array();
        public static List<GlobalComboBox> AC3Array = setAC3Array();
        public static List<GlobalComboBox> WMAArray = setZLMP3Array();
        public static List<GlobalComboBox> AIFFArray = setZLWAVArray();
        /// <summary>
        /// 声道
        /// </summary>
        public static List<GlobalComboBox> SDMP3Array = setSDMP3Array();
        /// <summary>
        /// The channel fields below reuse four builders. MP3-style lists offer 自动, 1 and 2,
        /// WAV-style lists go up to 8, AMR stops at 1 and AC3 stops at 6.
        /// </summary>
        public static List<GlobalComboBox> SDOGGArray = setSDMP3Array();
        public static List<GlobalComboBox> SDMP2Array = setSDMP3Array();
        public static List<GlobalComboBox> SDM4AArray = setSDMP3Array();
        public static List<GlobalComboBox> SDM4RArray = setSDMP3Array();
        public static List<GlobalComboBox> SDAACArray = setSDMP3Array();
        public static List<GlobalComboBox> SDWMAArray = setSDMP3Array();
        public static List<GlobalComboBox> SDWAVArray = setSDWAVArray();
        public static List<GlobalComboBox> SDAUArray = setSDWAVArray();
        public static List<GlobalComboBox> SDFLACArray = setSDWAVArray();
        public static List<GlobalComboBox> SDAIFFArray = setSDWAVArray();
        public static List<GlobalComboBox> SDAMRArray = setSDAMRArray();
        public static List<GlobalComboBox> SDAC3Array = setSDAC3Array();



        /// <summary>
        /// 生成对应数组
        /// </summary>
        /// <returns></returns>
        private static List<GlobalComboBox> setDCGSArray()
        {
            GlobalComboBox gcb;
            List<GlobalComboBox> ListDC = new List<GlobalComboBox>();

            // Splitting the 13 patterns gives ids 0 to 12 in filter order. GetDCGSArray relies on
            // that order, so inserting a pattern shifts the id of every later format.
            string[] _GSArray = OutAudioFileFilter.Split(';');

            if (_GSArray != null && _GSArray.Length > 0)
            {
                for (int i = 0; i < _GSArray.Length; i++)
                {
                    // The display text drops "*" and "." and is upper-cased, so the value "*.m4a"
                    // gets the text "M4A".
                    gcb = new GlobalComboBox(i, _GSArray[i], _GSArray[i].Replace("*", "").Replace(".", "").ToUpper());
                    ListDC.Add(gcb);
                }
            }

            return ListDC;
        }
        public static List<GlobalComboBox> setCYLMP3Array()
        {
            List<GlobalComboBox> _ComBoBoxMP3 = new List<GlobalComboBox>();
            // The first entry is the "自动" option with value "-1". The rates that follow take their
            // ids from their position in the rate string, starting again at 0, so the 8000 entry
            // also has id 0 and only the values tell the two apart.
            GlobalComboBox gcb = new GlobalComboBox(0, "-1", "自动");
            _ComBoBoxMP3.Add(gcb);

            string[] _GSArray = CYLMP3File.Split(';');

            if (_GSArray != null && _GSArray.Length > 0)
            {
                for (int i = 0; i < _GSArray.Length; i++)
                {
                    // For CYLMP3File this gives ten entries in all: "-1"/自动, then "8000"/"8000Hz"
                    // through "48000"/"48000Hz".
                    GlobalComboBox gcbb = new GlobalComboBox(i, _GSArray[i], _GSArray[i] + "Hz");
                    _ComBoBoxMP3.Add(gcbb);
                }
            }
            return _ComBoBoxMP3;
        }
        /// <summary>
        /// This builder is public and its result is not cached, so each call returns a new list of
        /// 16 entries (自动 plus 15 rates) that the caller owns. GetDCGSArray calls it for WAV, AU,
        /// FLAC and AIFF, so these formats never share one instance.
        /// </summary>
        public static List<GlobalComboBox> setCYLWAVArray()
        {
            List<GlobalComboBox> _ComBoBoxMP3 = new List<GlobalComboBox>();
            GlobalComboBox gcb = new GlobalComboBox(0, "-1", "自动");
            _ComBoBoxMP3.Add(gcb);

            string[] _GSArray = CYLWAVFile.Split(';');

            if (_GSArray != null && _GSArray.Length > 0)
            {
                for (int i = 0; i < _GSArray.Length; i++)
                {
                    GlobalComboBox gcbb = new GlobalComboBox(i, _GSArray[i], _GSArray[i] + "Hz");
                    _ComBoBoxMP3.Add(gcbb);
                }
            }
            return _ComBoBoxMP3;
        }
        /// <summary>
        /// Follows the WAV pattern over CYLOGGFile and gives 自动 plus 13 rates, up to 192000Hz.
        /// </summary>
        public static List<GlobalComboBox> setCYLOGGArray()
        {
            List<GlobalComboBox> _ComBoBoxMP3 = new List<GlobalComboBox>();
            GlobalComboBox gcb = new GlobalComboBox(0, "-1", "自动");
            _ComBoBoxMP3.Add(gcb);

            string[] _GSArray = CYLOGGFile.Split(';');

            if (_GSArray != null && _GSArray.Length > 0)
            {
                for (int i = 0; i < _GSArray.Length; i++)
                {
                    GlobalComboBox gcbb = new GlobalComboBox(i, _GSArray[i], _GSArray[i] + "Hz");
                    _ComBoBoxMP3.Add(gcbb);
                }
            }
            return _ComBoBoxMP3;
        }
        /// <summary>
        /// Gives 自动 plus six rates, from 16000Hz to 48000Hz.
        /// </summary>
        public static List<GlobalComboBox> setCYLMP2Array()
        {
            List<GlobalComboBox> _ComBoBoxMP3 = new List<GlobalComboBox>();
            GlobalComboBox gcb = new GlobalComboBox(0, "-1", "自动");
            _ComBoBoxMP3.Add(gcb);

            string[] _GSArray = CYLMP2File.Split(';');

            if (_GSArray != null && _GSArray.Length > 0)
            {
                for (int i = 0; i < _GSArray.Length; i++)
                {
                    GlobalComboBox gcbb = new GlobalComboBox(i, _GSArray[i], _GSArray[i] + "Hz");
                    _ComBoBoxMP3.Add(gcbb);
                }
            }
            return _ComBoBoxMP3;
        }
        /// <summary>
        /// GetDCGSArray also uses this for M4R and AAC. It gives 自动 plus eight rates, up to
        /// 96000Hz.
        /// </summary>
        public static List<GlobalComboBox> setCYLM4AArray()
        {
            List<GlobalComboBox> _ComBoBoxMP3 = new List<GlobalComboBox>();
            GlobalComboBox gcb = new GlobalComboBox(0, "-1", "自动");
            _ComBoBoxMP3.Add(gcb);

            string[] _GSArray = CYLM4AFile.Split(';');

            if (_GSArray != null && _GSArray.Length > 0)
            {
                for (int i = 0; i < _GSArray.Length; i++)
                {
                    GlobalComboBox gcbb = new GlobalComboBox(i, _GSArray[i], _GSArray[i] + "Hz");
                    _ComBoBoxMP3.Add(gcbb);
                }
            }
            return _ComBoBoxMP3;
        }
        /// <summary>
        /// Gives 自动 plus 32000Hz, 44100Hz and 48000Hz.
        /// </summary>
        public static List<GlobalComboBox> setCYLAC3Array()
        {
            List<GlobalComboBox> _ComBoBoxMP3 = new List<GlobalComboBox>();
            GlobalComboBox gcb = new GlobalComboBox(0, "-1", "自动");
            _ComBoBoxMP3.Add(gcb);

            string[] _GSArray = CYLAC3File.Split(';');

            if (_GSArray != null && _GSArray.Length > 0)
            {
                for (int i = 0; i < _GSArray.Length; i++)
                {
                    GlobalComboBox gcbb = new GlobalComboBox(i, _GSArray[i], _GSArray[i] + "Hz");
                    _ComBoBoxMP3.Add(gcbb);
                }
            }
            return _ComBoBoxMP3;
        }
        /// <summary>
        /// The result is always two entries, because CYLAMRFile holds one rate.
        /// </summary>
        public static List<GlobalComboBox> setCYLAMRArray()
        {
            List<GlobalComboBox> _ComBoBoxMP3 = new List<GlobalComboBox>();
            GlobalComboBox gcb = new GlobalComboBox(0, "-1", "自动");
            _ComBoBoxMP3.Add(gcb);

            string[] _GSArray = CYLAMRFile.Split(';');

            if (_GSArray != null && _GSArray.Length > 0)
            {
                for (int i = 0; i < _GSArray.Length; i++)
                {
                    GlobalComboBox gcbb = new GlobalComboBox(i, _GSArray[i], _GSArray[i] + "Hz");
                    _ComBoBoxMP3.Add(gcbb);
                }
            }
            return _ComBoBoxMP3;
        }
        /// <summary>
        /// Gives 自动 plus six rates. Unlike the MP3 list, it has no 12000 or 24000.
        /// </summary>
        public static List<GlobalComboBox> setCYLWMAArray()
        {
            List<GlobalComboBox> _ComBoBoxMP3 = new List<GlobalComboBox>();
            GlobalComboBox gcb = new GlobalComboBox(0, "-1", "自动");
            _ComBoBoxMP3.Add(gcb);

            string[] _GSArray = CYLWMAFile.Split(';');

            if (_GSArray != null && _GSArray.Length > 0)
            {
                for (int i = 0; i < _GSArray.Length; i++)
                {
                    GlobalComboBox gcbb = new GlobalComboBox(i, _GSArray[i], _GSArray[i] + "Hz");
                    _ComBoBoxMP3.Add(gcbb);
                }
            }
            return _ComBoBoxMP3;
        }
        /// <summary>
        /// 生成质量数组
        /// </summary>
        /// <returns></returns>
        private static List<GlobalComboBox> setZLMP3Array()
        {
            // Builds the bit-rate options. The value is the bare number and the text adds "kbps",
            // for example value "128" with text "128kbps". Ids run 0 to 17 for the 18 rates. The
            // MP3, MP2, M4R, AAC and WMA quality fields each get a copy of this list.
            List<GlobalComboBox> ListZLMP3 = new List<GlobalComboBox>();
            GlobalComboBox gcb = new GlobalComboBox(0, 8.ToString(), "8kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(1, 16.ToString(), "16kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(2, 24.ToString(), "24kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(3, 32.ToString(), "32kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(4, 40.ToString(), "40kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(5, 48.ToString(), "48kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(6, 56.ToString(), "56kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(7, 64.ToString(), "64kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(8, 80.ToString(), "80kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(9, 96.ToString(), "96kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(10, 112.ToString(), "112kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(11, 128.ToString(), "128kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(12, 144.ToString(), "144kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(13, 160.ToString(), "160kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(14, 192.ToString(), "192kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(15, 224.ToString(), "224kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(16, 256.ToString(), "256kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(17, 320.ToString(), "320kbps");
            ListZLMP3.Add(gcb);
            return ListZLMP3;
        }
        private static List<GlobalComboBox> setZLWAVArray()
        {
            List<GlobalComboBox> ListZLMP3 = new List<GlobalComboBox>();
            // Lossless formats get one entry whose value and text are both "无损", so their quality
            // choice has a single option and no number.
            GlobalComboBox gcb = new GlobalComboBox(0, "无损", "无损");
            ListZLMP3.Add(gcb);
            return ListZLMP3;
        }
        private static List<GlobalComboBox> setZLAMRArray()
        {
            List<GlobalComboBox> ListZLMP3 = new List<GlobalComboBox>();
            // Each id comes from the list's Count before the Add, giving 0 to 7 in order. The
            // value keeps a "k" suffix, as in "4.75k", rather than a bare number.
            GlobalComboBox gcb = new GlobalComboBox(0, "4.75k", "4.75kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(ListZLMP3.Count, "5.15k", "5.15kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(ListZLMP3.Count, "5.90k", "5.90kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(ListZLMP3.Count, "6.70k", "6.70kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(ListZLMP3.Count, "7.40k", "7.40kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(ListZLMP3.Count, "7.95k", "7.95kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(ListZLMP3.Count, "10.20k", "10.20kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(ListZLMP3.Count, "12.20k", "12.20kbps");
            ListZLMP3.Add(gcb);
            return ListZLMP3;
        }
        private static List<GlobalComboBox> setZLOGGArray()
        {
            List<GlobalComboBox> ListZLMP3 = new List<GlobalComboBox>();
            // Builds five entries with values and texts "1" to "5". Every entry gets id 0, so an
            // OGG quality is identified only by its value or position.
            for (int i = 1; i <= 5; i++)
            {
                GlobalComboBox gcb = new GlobalComboBox(0, i.ToString(), i.ToString());
                ListZLMP3.Add(gcb);
            }
            return ListZLMP3;
        }

        private static List<GlobalComboBox> setAC3Array()
        {
            List<GlobalComboBox> ListZLMP3 = new List<GlobalComboBox>();
            // Matches the MP3 bit-rate list for the first 18 entries, then adds 384, 448 and 512
            // with ids 18 to 20, for 21 entries in all.
            GlobalComboBox gcb = new GlobalComboBox(0, 8.ToString(), "8kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(1, 16.ToString(), "16kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(2, 24.ToString(), "24kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(3, 32.ToString(), "32kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(4, 40.ToString(), "40kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(5, 48.ToString(), "48kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(6, 56.ToString(), "56kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(7, 64.ToString(), "64kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(8, 80.ToString(), "80kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(9, 96.ToString(), "96kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(10, 112.ToString(), "112kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(11, 128.ToString(), "128kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(12, 144.ToString(), "144kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(13, 160.ToString(), "160kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(14, 192.ToString(), "192kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(15, 224.ToString(), "224kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(16, 256.ToString(), "256kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(17, 320.ToString(), "320kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(18, 384.ToString(), "384kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(19, 448.ToString(), "448kbps");
            ListZLMP3.Add(gcb);
            gcb = new GlobalComboBox(20, 512.ToString(), "512kbps");
            ListZLMP3.Add(gcb);
            return ListZLMP3;
        }

        /// <summary>
        /// 生成声道数组
        /// </summary>
        /// <returns></returns>
        private static List<GlobalComboBox> setSDMP3Array()
        {
            // The "自动" entry has id 0 and value "自动". The values "1" and "2" carry the channel
            // count.
            List<GlobalComboBox> ListSDMp3 = new List<GlobalComboBox>();
            GlobalComboBox gcb = new GlobalComboBox(0, "自动", "自动");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(1, "1", "单声道");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(2, "2", "双声道");
            ListSDMp3.Add(gcb);
            return ListSDMp3;
        }
        private static List<GlobalComboBox> setSDWAVArray()
        {
            List<GlobalComboBox> ListSDMp3 = new List<GlobalComboBox>();
            GlobalComboBox gcb = new GlobalComboBox(0, "自动", "自动");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(1, "1", "单声道");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(2, "2", "双声道");
            ListSDMp3.Add(gcb);
            // From here each id follows Count, which is 3 at this point, so the ids keep running
            // from 0 to 8 alongside values up to "8".
            gcb = new GlobalComboBox(ListSDMp3.Count, "3", "三声道");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(ListSDMp3.Count, "4", "四声道");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(ListSDMp3.Count, "5", "五声道");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(ListSDMp3.Count, "6", "六声道");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(ListSDMp3.Count, "7", "七声道");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(ListSDMp3.Count, "8", "八声道");
            ListSDMp3.Add(gcb);
            return ListSDMp3;
        }
        private static List<GlobalComboBox> setSDAMRArray()
        {
            List<GlobalComboBox> ListSDMp3 = new List<GlobalComboBox>();
            // Returns two entries only: 自动 and a single channel.
            GlobalComboBox gcb = new GlobalComboBox(0, "自动", "自动");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(1, "1", "单声道");
            ListSDMp3.Add(gcb);
            return ListSDMp3;
        }
        private static List<GlobalComboBox> setSDAC3Array()
        {
            List<GlobalComboBox> ListSDMp3 = new List<GlobalComboBox>();
            GlobalComboBox gcb = new GlobalComboBox(0, "自动", "自动");
            ListSDMp3.Add(gcb);
            // The Count-based ids give 0 to 6 for the values 自动 and "1" to "6".
            gcb = new GlobalComboBox(ListSDMp3.Count, "1", "单声道");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(ListSDMp3.Count, "2", "双声道");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(ListSDMp3.Count, "3", "三声道");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(ListSDMp3.Count, "4", "四声道");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(ListSDMp3.Count, "5", "五声道");
            ListSDMp3.Add(gcb);
            gcb = new GlobalComboBox(ListSDMp3.Count, "6", "六声道");
            ListSDMp3.Add(gcb);
            return ListSDMp3;
        }
        /// <summary>
        /// 生成对应的列表
        /// </summary>
        /// <param name="_id"></param>
        public static void GetDCGSArray(int _id, out List<GlobalComboBox> _cylArray, out List<GlobalComboBox> _sdArray, out List<GlobalComboBox> _zlArray)
        {
            // The outputs start as empty lists, so any id without a case (outside 0 to 12) returns
            // three empty lists rather than null.
            _cylArray = new List<GlobalComboBox>();
            _sdArray = new List<GlobalComboBox>();
            _zlArray = new List<GlobalComboBox>();

            // The case labels are the ids that setDCGSArray assigns in filter order. For example,
            // "*.ogg" is fourth in the filter and so is id 3.
            switch (_id)
            {
                case 0://MP3
                    // MP3 returns the cached static lists themselves. A caller that adds or
                    // removes entries changes what every later MP3 call sees.
                    _cylArray = AudioFormatHelpBase.CYLMP3Array;
                    _sdArray = AudioFormatHelpBase.SDMP3Array;
                    _zlArray = AudioFormatHelpBase.ZLMP3Array;
                    break;
                case 1://WAV
                    // The rate list is built fresh here, while the channel and quality lists are
                    // the shared statics.
                    _cylArray = AudioFormatHelpBase.setCYLWAVArray();
                    _sdArray = AudioFormatHelpBase.SDWAVArray;
                    _zlArray = AudioFormatHelpBase.ZLWAVArray;
                    break;
                case 2://AU
                    _cylArray = AudioFormatHelpBase.setCYLWAVArray();
                    _sdArray = AudioFormatHelpBase.SDAUArray;
                    _zlArray = AudioFormatHelpBase.ZLWAVArray;
                    break;
                case 5://MP2
                    _cylArray = AudioFormatHelpBase.setCYLMP2Array();
                    _sdArray = AudioFormatHelpBase.SDMP2Array;
                    _zlArray = AudioFormatHelpBase.MP2Array;
                    break;
                case 6://M4A
                case 7://M4R
                case 8://AAC
                    // M4A, M4R and AAC share one branch: rates from the M4A builder, with the MP3
                    // channel and bit-rate lists.
                    _cylArray = AudioFormatHelpBase.setCYLM4AArray();
                    _sdArray = AudioFormatHelpBase.SDMP3Array;
                    _zlArray = AudioFormatHelpBase.ZLMP3Array;
                    break;
                case 3://OGG
                    _cylArray = AudioFormatHelpBase.setCYLOGGArray();
                    _sdArray = AudioFormatHelpBase.SDOGGArray;
                    _zlArray = AudioFormatHelpBase.ZLOGGArray;
                    break;
                case 4://FLAC
                    _cylArray = AudioFormatHelpBase.setCYLWAVArray();
                    _sdArray = AudioFormatHelpBase.SDFLACArray;
                    // FLAC's quality list is built new instead of taken from a static field,
                    // giving a separate one-entry 无损 list.
                    _zlArray = AudioFormatHelpBase.setZLWAVArray();
                    break;
                case 9://AC3
                    _cylArray = AudioFormatHelpBase.setCYLAC3Array();
                    _sdArray = AudioFormatHelpBase.SDAC3Array;
                    _zlArray = AudioFormatHelpBase.AC3Array;
                    break;
                case 10://AMR
                    _cylArray = AudioFormatHelpBase.setCYLAMRArray();
                    _sdArray = AudioFormatHelpBase.SDAMRArray;
                    _zlArray = AudioFormatHelpBase.ZLAMRArray;
                    break;
                case 11://WMA
                    // WMA has its own rate list but uses the MP3 bit-rate list for quality.
                    _cylArray = AudioFormatHelpBase.setCYLWMAArray();
                    _sdArray = AudioFormatHelpBase.SDWMAArray;
                    _zlArray = AudioFormatHelpBase.ZLMP3Array;
                    break;
                case 12://AIFF
                    _cylArray = AudioFormatHelpBase.setCYLWAVArray();
                    // AIFF builds all three lists new, so nothing returned for it is shared with
                    // other calls.
                    _sdArray = AudioFormatHelpBase.setSDWAVArray();
                    _zlArray = AudioFormatHelpBase.setZLWAVArray();
                    break;
            }
        }
    }
}
