/*
 * A confirmation dialog: only the confirm button sets DialogResult to true, and closing it any
 * other way does not.
 */
using System.Windows;

namespace SelneTor.StaticForm
{
    /// <summary>
    /// 询问是否结束正在进行的录音
    /// </summary>
    public partial class MessageWindow : Window
    {
        public MessageWindow()
        {
            InitializeComponent();
        }

        private void BtnSure_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
