/*
 * Code-behind for a window that only loads its XAML-defined content when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObtaRio
{
    /// <summary>
    /// StoryBoardWin.xaml 的交互逻辑
    /// </summary>
    public partial class StoryBoardWin : Window
    {
        public StoryBoardWin()
        {
            InitializeComponent();
        }
    }
}
