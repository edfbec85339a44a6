/*
 * Tray command contract: test CanExecute, run Execute, and listen to CanExecuteChanged for when
 * the CanExecute answer may differ.
 */
using System;


namespace Jalrator.Profit.Office.PCC
{
    public interface ITrayCommand
    {
        event EventHandler<Jalrator.Profit.Office.Client.CanExecuteChangedEventArgs> CanExecuteChanged;

        bool CanExecute(object parameter);

        void Execute(object parameter);
    }
}
