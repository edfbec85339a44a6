/*
 * Declares an empty UserControl subclass that has only a parameterless constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Jalrator.Profit.Office.PCC
{
    public class Syles : UserControl
    {
        public Syles()
        {
        }
    }
}
