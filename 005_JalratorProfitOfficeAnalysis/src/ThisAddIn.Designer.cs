namespace Jalrator.Profit.Office.Analysis
{
	using System.Diagnostics;

	[Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
	[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
	public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
	{
		internal Microsoft.Office.Interop.Excel.Application Application;

		[DebuggerNonUserCode()]
		public ThisAddIn(Microsoft.Office.Tools.Excel.ApplicationFactory factory, System.IServiceProvider serviceProvider)
			: base(factory, serviceProvider, "AddIn", "ThisAddIn")
		{
			Globals.Factory = factory;
		}

		[DebuggerNonUserCode()]
		protected override void Initialize()
		{
			base.Initialize();
			this.Application = this.GetHostItem<Microsoft.Office.Interop.Excel.Application>(typeof(Microsoft.Office.Interop.Excel.Application), "Application");
			Globals.ThisAddIn = this;
		}

		[DebuggerNonUserCode()]
		protected override void FinishInitialization()
		{
			this.InternalStartup();
			this.OnStartup();
		}

		/// <summary>
		/// The designer ribbon of this add-in.
		/// </summary>
		[DebuggerNonUserCode()]
		protected override Microsoft.Office.Tools.Ribbon.IRibbonExtension[] CreateRibbonObjects()
		{
			return new Microsoft.Office.Tools.Ribbon.IRibbonExtension[] { new MainRibbon() };
		}
	}

	[DebuggerNonUserCode()]
	[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
	internal sealed partial class Globals
	{
		private static ThisAddIn _ThisAddIn;

		private static ThisRibbonCollection _ThisRibbonCollection;

		private static Microsoft.Office.Tools.Excel.ApplicationFactory _factory;

		private Globals()
		{
		}

		internal static ThisAddIn ThisAddIn
		{
			get
			{
				return _ThisAddIn;
			}
			set
			{
				if ((_ThisAddIn == null))
				{
					_ThisAddIn = value;
				}
				else
				{
					throw new System.NotSupportedException();
				}
			}
		}

		internal static Microsoft.Office.Tools.Excel.ApplicationFactory Factory
		{
			get
			{
				return _factory;
			}
			set
			{
				if ((_factory == null))
				{
					_factory = value;
				}
				else
				{
					throw new System.NotSupportedException();
				}
			}
		}

		internal static ThisRibbonCollection Ribbons
		{
			get
			{
				if ((_ThisRibbonCollection == null))
				{
					_ThisRibbonCollection = new ThisRibbonCollection(_factory.GetRibbonFactory());
				}
				return _ThisRibbonCollection;
			}
		}
	}
}
