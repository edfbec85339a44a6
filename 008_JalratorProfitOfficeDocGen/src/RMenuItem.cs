/*
 * Binds a ribbon button to a command in both directions. A click executes the command with this
 * item as its parameter, and the command's EnabledChanged event sets the button's Enabled. The
 * label constructor creates the button itself and marks it as owned, so Dispose unhooks both
 * handlers but disposes only buttons this item created.
 */
using System;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Tools.Ribbon;

namespace Jalrator.Profit.Office.DocGen
{
	/// <summary>
	/// A ribbon button bound to a command: a click executes the command with this item, and the
	/// command's enabled state sets the button's.
	/// </summary>
	internal class RMenuItem : DisposableTracker, IRMenuElement
	{
		RibbonButton _control;
		AppCommand<RMenuItem> _command;
		/// <summary>
		/// True only when the label constructor created the button; a button passed in stays with
		/// whoever created it.
		/// </summary>
		bool _isControlOwner;

		public RMenuItem( RibbonButton control, AppCommand<RMenuItem> command )
		{
			_control = control;
			_command = command;

			// The button takes the command's current state before any change event arrives, so it
			// starts out correct.
			_control.Enabled = _command.IsEnabled( this );
			_control.Click += Control_Click;
			_command.EnabledChanged += Command_EnabledChanged;
		}

		public RMenuItem( string label, AppCommand<RMenuItem> command )
			: this( Globals.Ribbons.MainRibbon.Factory.CreateRibbonButton(), command )
		{
			_control.Label = label;
			_isControlOwner = true;
		}

		protected override void Dispose( bool disposing )
		{
			// _control is set to null below, so a second Dispose skips the unhooking.
			if ( disposing && _control != null )
			{
				_command.EnabledChanged -= Command_EnabledChanged;
				_control.Click -= Control_Click;
				if ( _isControlOwner )
				{
					_control.Dispose();
				}
				_control = null;
			}

			base.Dispose( disposing );
		}

		public RibbonControl Control
		{
			get { return _control; }
		}

		public object DataItem { get; set; }

		void Control_Click( object sender, RibbonControlEventArgs e )
		{
			_command.Execute( this );
		}

		void Command_EnabledChanged( object sender, EnabledChangedEventArgs<RMenuItem> e )
		{
			_control.Enabled = e.IsEnabled;
		}
	}
}
