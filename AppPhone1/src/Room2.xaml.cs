/*
 * Code-behind for the second room control; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace AppPhone1
{
    public partial class Room2 : UserControl
    {
        public Room2()
        {
            InitializeComponent();
        }
    }
}
