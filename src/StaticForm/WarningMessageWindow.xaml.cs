/*
 * A message dialog that fills its title bar and three text blocks from the arguments; the title
 * appears both in the title bar and in TbkTitle.
 */
using SelneTor.MvvM.Models;
using System.Windows;

namespace SelneTor.StaticForm
{
    /// <summary>
    /// 提示框：标题、提示和说明
    /// </summary>
    public partial class WarningMessageWindow : Window
    {
        public WarningMessageWindow(WarningMessageType type, string title, string message, string detail)
        {
            InitializeComponent();
            Title = title;
            TbkTitle.Text = title;
            TbkMessage.Text = message;
            TbkDetail.Text = detail;
        }
    }
}
