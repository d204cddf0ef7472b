namespace SelneTor.StaticForm
{
    /// <summary>
    /// 非会员退出程序时的开通会员优惠，带退出程序按钮
    /// </summary>
    public class OpenVIPWindow2 : OpenVIPWindow
    {
        /// <param name="isExit">是否为退出程序时显示</param>
        /// <param name="discount">立减的金额（元）</param>
        public OpenVIPWindow2(bool isExit, double discount) : base(isExit, discount)
        {
        }
    }
}
