/*
 * A plain holder for one drop-down entry. The constructor only copies its three arguments into
 * settable properties, so callers may still change them afterwards.
 */
namespace SelneTor
{
    /// <summary>
    /// 下拉框选项
    /// </summary>
    public class GlobalComboBox
    {
        public GlobalComboBox(int id, string contents, string note)
        {
            ID = id;
            Contents = contents;
            Note = note;
        }

        public int ID { get; set; }

        /// <summary>
        /// 显示内容，也是传给ffmpeg的参数值
        /// </summary>
        public string Contents { get; set; }

        /// <summary>
        /// 备注，导出格式中为格式名称
        /// </summary>
        public string Note { get; set; }
    }
}
