/*
 * Runs a work delegate on a background task against a private ProgressTask copied from the
 * UI-facing one, and mirrors its progress back through the dispatcher. Each progress change bumps
 * a version counter and starts a timer. Each tick copies the background model into the UI model on
 * the dispatcher, and stops the timer once no change arrived during that copy. Cancellation
 * changes on the UI model are forwarded to the background copy. Completion stops the timer, does a
 * final copy, clears the background model and raises Completed on the dispatcher.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;


namespace Jalrator.Profit.Office.Analysis
{
   internal class ProgressWorker
   {
      private ProgressTask? _modelUi;
      private ProgressTask? _modelAsync;

      private ThreadTimer  ? _timer;
      /// <summary>
      /// Incremented under _runLock on every progress change; a tick compares it before and after
      /// its UI update to decide whether to stop the timer.
      /// </summary>
      private int            _asyncModelVersion;

      private Dispatcher _dispatcher;

      private Action<ProgressTask> _work;

      // PUBLIC INTERFACE --------------------------------------------------

      public ProgressWorker( Dispatcher dispatcher, Action<ProgressTask> work, ProgressTask? modelUi = null )
      {
         _dispatcher = dispatcher;

         _modelUi = modelUi ?? new ProgressTask();

         // Kept for the worker's lifetime so UI-side cancellation reaches whichever background
         // model is current; Dispose removes it.
         _modelUi.Cancellation.PropertyChanged += UiCancellation_PropertyChanged;

         _work = work;
      }

      ~ProgressWorker()
      {
         Dispose( disposing: false );
      }

      public void Dispose()
      {
         Dispose( disposing: true );
         GC.SuppressFinalize( this );
      }

      protected virtual void Dispose( bool disposing )
      {
         // Reaching here from the finalizer means Dispose was never called, and only the disposing
         // path releases the timer and the event subscription.
         Debug.Assert( disposing, "Object was not disposed before finalizer call!" );

         if( disposing )
         {
            if( _timer is not null )
            {
               _timer.Dispose();
               _timer = null;
            }

            if( _modelUi is not null )
            {
               _modelUi.Cancellation.PropertyChanged -= UiCancellation_PropertyChanged;
               _modelUi = null;
            }

         }
      }


      public void Execute()
      {
         // One run at a time: _modelAsync stays non-null until OnTaskCompleted clears it.
         if( _modelAsync is not null )
         {
            throw new Exception( "Another task is still pending." );
         }

         try
         {
            _modelUi!.Cancellation.IsCancelled = false;
            _modelAsync = new ProgressTask();
            _modelAsync.ImportFrom( _modelUi );
            _modelAsync.ProgressChanged += ModelAsync_ProgressChanged;

            // Holding the lock stops OnTaskCompleted from nulling _modelAsync before IsRunning is
            // set below, even if the work finishes at once.
            lock( _runLock )
            {
               var task = new Task( DoAsyncWork );
               task.ContinueWith( OnTaskCompleted );
               task.Start();
               _modelAsync.Cancellation.IsRunning = true;
            }
         }
         catch
         {
            // Lets the worker run again after a failed setup.
            _modelAsync = null;
            throw;
         }
      }

      public event EventHandler<ProgressResultEventArgs>? Completed;

      public ProgressTask ModelUi => _modelUi!;

      // PRIVATE METHODS ------------------------------------------------------

      private object _runLock = new object();

      private void ModelAsync_ProgressChanged( object? sender, EventArgs e )
      {
         lock( _runLock )
         {
            _asyncModelVersion++;

            if( !Timer.IsRunning )
            {
               Timer.Start();
            }
         }
      }

      private void Timer_Tick( object? sender, EventArgs e )
      {
         // Captured before the update so that changes arriving during the dispatcher call are
         // seen. For example, 5 here and 6 afterwards keeps the timer running for another tick.
         int currentModelVersion = _asyncModelVersion;

         _dispatcher.Invoke( UpdateUi );

         lock( _runLock )
         {
            if( currentModelVersion == _asyncModelVersion )
            {
               Timer.Stop();
            }
         }
      }

      private void UiCancellation_PropertyChanged( object? sender, PropertyChangedEventArgs e )
      {
         lock( _runLock )
         {
            if( _modelAsync is not null )
            {
               _modelAsync.Cancellation.ImportFrom( _modelUi!.Cancellation );
            }
         }
      }

      private void DoAsyncWork()
      {
         try
         {
            _work( _modelAsync! );
         }
         catch
         {
            // The exception is rethrown after stopping the timer, so the task faults and
            // OnTaskCompleted reports the error.
            lock( _runLock )
            {
               if( _timer is not null )
               {
                  _timer!.Stop();
               }
            }
            throw;
         }
      }

      private void OnCompleted( ProgressResultEventArgs args )
      {
         if( Completed is not null )
         {
            _dispatcher.Invoke( () => Completed( this, args ) );
         }
      }

      private void OnTaskCompleted( Task task )
      {
         AggregateException? taskException = task.Exception;
         Exception?          error;

         // A single inner exception is unwrapped. Several are reported as the whole
         // AggregateException, and a task without a fault leaves error null.
         if( taskException is not null && 
             taskException.InnerExceptions is not null &&
             taskException.InnerExceptions.Count == 1 )
         {
            error = taskException.InnerExceptions[0];
         }
         else
         {
            error = taskException;
         }

         bool isCancelled = false;

         try
         {
            lock( _runLock )
            {
               Timer!.Stop();
               // Final copy so the UI model shows the last progress even if the timer has not
               // ticked since the last change.
               UpdateUi();
               _modelAsync = null;
            }

            // Taking and releasing the cancellation lock waits for any thread holding it before
            // IsCancelled is read.
            lock( _modelUi!.Cancellation.Lock )   
            {
            }

            isCancelled = _modelUi.Cancellation.IsCancelled;
            _modelUi.Cancellation.IsRunning = false;
         }
         catch( Exception ex )
         {
            // A failure during cleanup is kept alongside the work's error rather than replacing
            // it.
            error = error is null 
                       ? ex
                       : new AggregateException( ex, error );
            MessageBox.Show( "!" );
         }

         ProgressResultEventArgs args = new ProgressResultEventArgs( error, isCancelled );
         OnCompleted( args );
      }

      private void UpdateUi()
      {
         lock( _runLock )
         {
            if( _modelAsync is not null )
            {
               _modelUi!.ImportFrom( _modelAsync );
            }
         }
      }

      /// <summary>
      /// Created on the first progress change and reused across runs until Dispose.
      /// </summary>
      private ThreadTimer Timer => _timer ??= CreateTimer();
      
      private ThreadTimer CreateTimer()
      {
         ThreadTimer timer = new ThreadTimer( 20 );
         timer.Tick += Timer_Tick;
         return timer;
      }
   }
}
