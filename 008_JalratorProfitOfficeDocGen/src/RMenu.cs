/*
 * Wraps a ribbon menu control and keeps the control's Items in step with the RMenuContainer
 * element list on every Add, Clear and Remove. Menus built from a description create and own their
 * control. Menus that wrap an existing control leave its disposal to whoever created it.
 */
using System.Collections.Generic;
using Microsoft.Office.Tools.Ribbon;

namespace Jalrator.Profit.Office.DocGen
{
	internal class RMenu : RMenuContainer, IRMenuElement
	{
		private RibbonMenu _control;

		private bool _isControlOwner;

		public RMenu( string description )
			: this( Globals.Ribbons.MainRibbon.Factory.CreateRibbonMenu() )
		{
			//Description determined after creation, to prevent both constructors having the same type.
			_control.Label = description;
			_isControlOwner = true;
		}

		public RMenu( RibbonMenu control )
		{
			_control = control;
		}

		#region Methods

		protected override void Dispose( bool disposing )
		{
			if ( _control != null )
			{
				// Only a control this object created is disposed; a wrapped control is just
				// released.
				if ( _isControlOwner )
				{
					_control.Dispose();
				}
				_control = null;
			}

			base.Dispose( disposing );
		}

		#endregion

		#region Public Methods

		public override void Add( IRMenuElement item )
		{
			_control.Items.Add( item.Control );
			base.Add( item );
		}

		public override void Clear()
		{
			_control.Items.Clear();
			base.Clear();
		}

		public override void Remove( IRMenuElement element )
		{
			_control.Items.Remove( element.Control );
			base.Remove( element );
		}

		#endregion

		#region Public Properties

		public RibbonControl Control
		{
			get { return _control; }
		}

		#endregion
	}
}
