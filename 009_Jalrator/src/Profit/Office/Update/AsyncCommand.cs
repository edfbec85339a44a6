/*
 * Wraps a task-returning delegate as a WPF ICommand whose latest run is exposed for data binding.
 * Execute starts the delegate, stores its task in a NotifyTaskCompletion, and asks CommandManager
 * to requery both before and after. Bound controls therefore disable while the task runs and
 * re-enable when it ends. NotifyTaskCompletion awaits the task, swallows its exception and then
 * raises change notifications for status, result and error message.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
namespace Jalrator.Profit.Office.Update
{
    internal static class AsyncCommand
    {
        public static IAsyncCommand Create<TResult>(Func<Task<TResult>> command)
        {
            return new AsyncCommand<TResult>(command, null);
        }
        /// <summary>
        /// Adapts a plain Task to the generic command by returning null as the result, so both
        /// factory methods share one implementation.
        /// </summary>
        public static IAsyncCommand Create(Func<Task> command, Func<object, bool> canExecute)
        {
            return new AsyncCommand<object>(async () =>
            {
                await command();
                return null;
            }, canExecute);
        }
    }
    /// <summary>
    /// Runs a task as a command; the last run is in <see cref="Execution"/> (result, busy, error) for the view.
    /// The command cannot run again while a run is busy.
    /// </summary>
    internal class AsyncCommand<TResult> : IAsyncCommand, INotifyPropertyChanged
    {
        private readonly Func<Task<TResult>> _command;
        private readonly Func<object, bool> _canExecute;
        private NotifyTaskCompletion<TResult> _execution;

        public AsyncCommand(Func<Task<TResult>> command, Func<object, bool> canExecute)
        {
            _command = command;
            _canExecute = canExecute;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler CanExecuteChanged
        {
            // Handlers go to CommandManager.RequerySuggested, so they fire on WPF's requery,
            // including the explicit InvalidateRequerySuggested calls in ExecuteAsync.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
        public NotifyTaskCompletion<TResult> Execution
        {
            get { return _execution; }
            private set
            {
                _execution = value;
                OnPropertyChanged();
            }
        }
        public bool CanExecute(object parameter)
        {
            // False while an earlier run's task is still running; with no canExecute delegate,
            // only this busy check applies.
            return (Execution == null || Execution.IsCompleted) && (_canExecute == null || _canExecute(parameter));
        }
        public async Task ExecuteAsync(object parameter)
        {
            // If _command throws before returning a task, the exception leaves ExecuteAsync here
            // and Execution keeps the previous run.
            Execution = new NotifyTaskCompletion<TResult>(_command());
            CommandManager.InvalidateRequerySuggested();
            // TaskCompletion never faults, because WatchTaskAsync catches the task's exception, so
            // this await returns after success, failure or cancellation alike.
            await Execution.TaskCompletion;
            CommandManager.InvalidateRequerySuggested();
        }
        public async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
    /// <summary>
    /// Watches a task and tells the view when it is done, with its result or error message.
    /// </summary>
    internal sealed class NotifyTaskCompletion<TResult> : INotifyPropertyChanged
    {
        public NotifyTaskCompletion(Task<TResult> task)
        {
            Task = task;
            TaskCompletion = WatchTaskAsync(task);
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public Task<TResult> Task { get; private set; }
        public Task TaskCompletion { get; private set; }
        public TResult Result
        {
            // Gives default(TResult) while the task is running, faulted or cancelled, so a binding
            // never triggers the exception that Task.Result would rethrow.
            get { return Task.Status == TaskStatus.RanToCompletion ? Task.Result : default(TResult); }
        }
        public bool IsCompleted
        {
            get { return Task.IsCompleted; }
        }
        public bool IsNotCompleted
        {
            get { return !Task.IsCompleted; }
        }
        public bool IsFaulted
        {
            get { return Task.IsFaulted; }
        }
        public string ErrorMessage
        {
            // The first inner exception of the task's AggregateException; it is null while
            // running, after success and after cancellation.
            get { return Task.Exception?.InnerException?.Message; }
        }
        private async Task WatchTaskAsync(Task task)
        {
            try
            {
                await task;
            }
            catch
            {
                // the error is shown through ErrorMessage
            }
            // Raised once, after the task ends; the start is signalled by AsyncCommand's change
            // notification for Execution.
            foreach (var name in new[] { nameof(IsCompleted), nameof(IsNotCompleted), nameof(IsFaulted), nameof(ErrorMessage), nameof(Result) })
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
