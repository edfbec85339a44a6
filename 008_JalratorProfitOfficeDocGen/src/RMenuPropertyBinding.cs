using System;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.DocGen
{
	/// <summary>
	/// Sets a ribbon property from a binding's enabled state, at creation and on every change.
	/// </summary>
	internal class RMenuPropertyBinding : DisposableTracker
	{
		Action<bool> _setter;
		EnabledBinding _binding;

		public RMenuPropertyBinding( Action<bool> setter, EnabledBinding binding )
		{
			_setter = setter;
			_binding = binding;

			_setter( _binding.IsEnabled() );
			_binding.EnabledChanged += Binding_EnabledChanged;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && _binding != null )
			{
				_binding.EnabledChanged -= Binding_EnabledChanged;
				_binding = null;
			}

			base.Dispose( disposing );
		}

		void Binding_EnabledChanged( object sender, EnabledChangedEventArgs<object> e )
		{
			_setter( e.IsEnabled );
		}
	}
}
