/*
 * Defines a command run with an untyped parameter that raises process-change events.
 */
using System;
namespace Jalrator.Profit.Office.Addin.Client
{
    public interface IAppCommand
    {
        event EventHandler<ProcessChangedEventArgs> ProcessChanged;

        void Execute(object parameter);
    }
}
