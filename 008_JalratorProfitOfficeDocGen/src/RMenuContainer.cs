using System.Collections.Generic;

namespace Jalrator.Profit.Office.DocGen
{
	/// <summary>
	/// Holds menu elements and disposes them with itself or when they are removed.
	/// </summary>
	internal class RMenuContainer : DisposableTracker
	{
		List<IRMenuElement> _elements = new List<IRMenuElement>();

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				Disposer.DisposeEnumerable( ref _elements );
			}

			base.Dispose( disposing );
		}

		public virtual void Add( IRMenuElement item )
		{
			_elements.Add( item );
		}

		public virtual void Clear()
		{
			foreach ( var element in _elements )
			{
				element.Dispose();
			}

			_elements.Clear();
		}

		public virtual void Remove( IRMenuElement element )
		{
			if ( _elements.Remove( element ) )
			{
				element.Dispose();
			}
		}
	}
}
