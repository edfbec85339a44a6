using System;
using Microsoft.Office.Tools.Ribbon;

namespace Jalrator.Profit.Office.DocGen
{
	/// <summary>
	/// An element of a ribbon menu built at runtime: a menu item or a sub menu, with its ribbon
	/// control.
	/// </summary>
	internal interface IRMenuElement : IDisposable
	{
		RibbonControl Control { get; }
	}
}
