namespace Jalrator.Profit.Office.Analysis
{
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
	internal sealed class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
	{
		internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory)
			: base(factory)
		{
		}

		internal MainRibbon MainRibbon
		{
			get { return this.GetRibbon<MainRibbon>(); }
		}
	}
}
