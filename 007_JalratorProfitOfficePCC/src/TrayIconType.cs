/*
 * Two tray icon states, numbered from 1, so a default zero value matches neither member.
 */
using Jalrator.Profit.Office.Client;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Jalrator.Profit.Office.PCC
{
    enum TrayIconType
    {
        NoSettings = 1,
        Connected = 2
    }
}
