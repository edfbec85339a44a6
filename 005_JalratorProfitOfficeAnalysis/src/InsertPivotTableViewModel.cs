/*
 * Builds and validates the input for inserting a pivot table from a data sheet of one workbook,
 * with an optional graph placed on its own sheet. A list of data sheets and its collection view
 * are rebuilt from the workbook whenever its sheet count changes, and the view's current item is
 * the pivot source. Each change of that item, and each toggle of the graph options, proposes free
 * sheet names until the user types their own. Apply validates first, then passes the chosen names
 * and flags to the selected data sheet.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Windows.Data;
using System.Linq.Expressions;
using Jalrator.Profit.Office;

namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>Represents a ViewModel for the form InsertPivotTable.</summary>
	[ExcludeFromCodeCoverage]
	internal class InsertPivotTableViewModel: ViewModelBase
	{
		/// <summary>
		/// Longest sheet name that SuggestName will produce; suggestions are cut to this length.
		/// </summary>
		private const int SheetNameMaxLength = 31;

		private ViewModelProperty<string> _pivotTableSheetName;
		private ViewModelProperty<string> _graphSheetName;
		private ViewModelProperty<bool> _extendDataRangeBottom;
		private ViewModelProperty<bool> _insertGraph;
		private ViewModelProperty<bool> _placeGraphOnNewSheet;
		private ViewModelProperty<bool> _isNewGraphSheetNameEnabled;
		/// <summary>
		/// Backing list for _dataSheetView; it is cleared and refilled in place so the view stays
		/// bound to the same list.
		/// </summary>
		private List<ManagedDataSheet> _dataSheets;
		private ListCollectionView _dataSheetView;
		private ManagedWorkbook _managedWorkbook;
		private ManagedDataSheet _dataSheet;
		/// <summary>
		/// Names of every sheet in the workbook, compared case-insensitively; used both to detect
		/// collisions and, through its count, to detect that sheets were added or removed.
		/// </summary>
		private HashSet<string> _sheetNames;
		/// <summary>
		/// These flags mark user edits so automatic suggestions stop overwriting them; suggestions
		/// write to the backing properties directly and so never set them.
		/// </summary>
		private bool _userChangedPivotTableSheetName;
		private bool _userChangedGraphSheetName;

		/// <summary>Initializes an instance of the InsertPivotTableViewModel class.</summary>
		internal InsertPivotTableViewModel(ManagedWorkbook managedWorkbook)
		{
			_managedWorkbook = managedWorkbook;
			_dataSheet = _managedWorkbook.ActiveManagedDataSheet;

			_dataSheets = new List<ManagedDataSheet>();
			_dataSheetView = new ListCollectionView(_dataSheets);
			// Switching the source sheet changes the suggested names, because both are derived
			// from the current sheet's name.
			_dataSheetView.CurrentChanged += (s, a) => {
				ValidateSuggestPivotTableSheetName();
				ValidateSuggestGraphSheetName();
			};

			// The properties must exist before InvalidateDataSheetView runs below, because moving
			// the view's current item raises CurrentChanged, which reads and writes them.
			_pivotTableSheetName = this.CreateProperty<string>(() => this.PivotTableSheetName, SR.NewPivotSheetName, ValidateSheetName);
			_graphSheetName = this.CreateProperty<string>(() => this.GraphSheetName, SR.NewGraphSheetName, ValidateSheetName);
			_extendDataRangeBottom = this.CreateProperty<bool>(() => this.ExtendDataRangeBottom);
			_insertGraph = this.CreateProperty<bool>(() => this.InsertGraph);
			_placeGraphOnNewSheet = this.CreateProperty<bool>(() => this.PlaceGraphOnNewSheet);
			_isNewGraphSheetNameEnabled = this.CreateProperty<bool>(() => this.IsNewGraphSheetNameEnabled);

			InvalidateDataSheetView();
		}

		/// <summary>Executes the operations represented by the ViewModelcombined with the user input provided in the ViewModel properties.</summary>
		/// <remarks>The method must implicitly and/or explicitly call Validate and throw an exception in case the validation result is not valid.</remarks>
		public override void Apply()
		{
			// The graph name is required only when a graph goes on a new sheet; otherwise an empty
			// name is allowed.
			_graphSheetName.IsMandatory = this.InsertGraph && this.PlaceGraphOnNewSheet;

			Validate();

			// Null tells InsertPivotTable not to create a separate graph sheet.
			string graphSheetName = this.InsertGraph && this.PlaceGraphOnNewSheet ? this.GraphSheetName : null;

			// DataSheet is the current view item captured during Validate, not necessarily the
			// sheet that was active when the form opened.
			this.DataSheet.InsertPivotTable(this.PivotTableSheetName, this.ExtendDataRangeBottom, this.InsertGraph, graphSheetName);
		}

		/// <summary>Gets the view on the data sheets that can be used as the pivot table source.</summary>
		public ListCollectionView DataSheetView
		{
			get
			{
				return _dataSheetView;
			}
		}

		/// <summary>Gets/Sets wether the data source range should be extended all the way to the bottom.</summary>
		public bool ExtendDataRangeBottom
		{
			get
			{
				return _extendDataRangeBottom.Value;
			}

			set
			{
				_extendDataRangeBottom.Value = value;
			}
		}

		/// <summary>Gets/Sets the name for the new graph sheet.</summary>
		public string GraphSheetName
		{
			get
			{
				return _graphSheetName.Value;
			}

			set
			{
				_graphSheetName.Value = value;
				_userChangedGraphSheetName = true;
			}
		}

		/// <summary>Gets/Sets wether a graph sheet should be included in the new pivot table.</summary>
		public bool InsertGraph
		{
			get
			{
				return _insertGraph.Value;
			}

			set
			{
				_insertGraph.Value = value;
				ValidateIsNewGraphSheetNameEnabled();
			}
		}

		/// <summary>Whether the graph sheetname textbox is enabled.</summary>
		public bool IsNewGraphSheetNameEnabled
		{
			get
			{
				return _isNewGraphSheetNameEnabled.Value;
			}

			set
			{
				_isNewGraphSheetNameEnabled.Value = value;
				ValidateSuggestGraphSheetName();
			}
		}

		/// <summary>Gets/Sets the name for the new pivot table sheet.</summary>
		public string PivotTableSheetName
		{
			get
			{
				return _pivotTableSheetName.Value;
			}

			set
			{
				_pivotTableSheetName.Value = value;
				_userChangedPivotTableSheetName = true;
			}
		}

		/// <summary>Gets/Sets wether the graph should be pinned to new calculation sheet.</summary>
		public bool PlaceGraphOnNewSheet
		{
			get
			{
				return _placeGraphOnNewSheet.Value;
			}

			set
			{
				_placeGraphOnNewSheet.Value = value;
				ValidateIsNewGraphSheetNameEnabled();
			}
		}

		internal ManagedDataSheet DataSheet
		{
			get
			{
				return _dataSheet;
			}
		}

		internal ManagedWorkbook ManagedWorkbook
		{
			get
			{
				return _managedWorkbook;
			}
		}

		protected override void Validate(ViewModelValidationResult result)
		{
			// Sheets may have been added or removed while the form was open; a differing count
			// triggers a full reload of names and data sheets.
			if (_managedWorkbook.NativeWorkbook.GetSheetCount() != _sheetNames.Count)
			{
				InvalidateDataSheetView();
			}

			_dataSheet = (ManagedDataSheet)_dataSheetView.CurrentItem;

			if (_dataSheet == null)
			{
				result.AddError(SR.NoDataSheetsAvaliable);
			}

			// The two new sheets cannot share a name; EqualsAnyCase is used for the comparison,
			// and the check applies only when both sheets would be created.
			if (!string.IsNullOrEmpty(this.PivotTableSheetName) && this.InsertGraph && this.PlaceGraphOnNewSheet && this.PivotTableSheetName.EqualsAnyCase(this.GraphSheetName))
			{
				result.AddError(SR.SheetNamesMatchNotAllowed);
			}

			base.Validate(result);
		}

		private void InvalidateDataSheetView()
		{
			// Changes are detected only by count, so a rename that keeps the count the same does
			// not reload the list.
			if (_sheetNames != null && _sheetNames.Count == _managedWorkbook.NativeWorkbook.GetSheetCount())
			{
				return;
			}

			_sheetNames = new HashSet<string>(_managedWorkbook.NativeWorkbook.GetSheetNames(), StringComparer.OrdinalIgnoreCase);
			_dataSheets.Clear();
			_dataSheets.AddRange(_managedWorkbook.DataSheets);
			_dataSheetView.Refresh();

			// The previously chosen sheet stays selected if it is still listed; otherwise the
			// first entry is chosen, and the view has no current item when the list is empty.
			if (_dataSheet == null || !_dataSheetView.MoveCurrentTo(_dataSheet))
			{
				_dataSheetView.MoveCurrentToFirst();
			}
		}

		/// <summary>
		/// Builds "prefix sheetname", cut to 31 characters, then appends 1, 2, … until the name is
		/// free, shortening the base so the total stays within 31; for example a taken 31-character
		/// name becomes its first 30 characters plus "1". With no current sheet the bare prefix is
		/// returned unchecked.
		/// </summary>
		private string SuggestName(string prefix)
		{
			ManagedDataSheet sourceSheet = (ManagedDataSheet)_dataSheetView.CurrentItem;

			if (sourceSheet != null)
			{
				string name = prefix + " " + sourceSheet.Name;

				if (name.Length > SheetNameMaxLength)
				{
					name = name.Substring(0, SheetNameMaxLength);
				}

				string proposedName = name;
				int count = 1;

				while (_sheetNames.Contains(proposedName))
				{
					var countText = count.ToString();
					var maxLength = SheetNameMaxLength - countText.Length;

					if (name.Length > maxLength)
					{
						name = name.Substring(0, maxLength);
					}

					proposedName = name + countText;
					count++;
				}

				return proposedName;
			}

			return prefix;
		}

		private void ValidateIsNewGraphSheetNameEnabled()
		{
			// Assigning through the property, not the backing field, also refreshes the suggested
			// graph name.
			this.IsNewGraphSheetNameEnabled = this.PlaceGraphOnNewSheet && this.InsertGraph;
		}

		private void ValidateSheetName(ViewModelProperty<string> property, ViewModelValidationResult result)
		{
			string name = property.Value;
			
			// An empty name raises no error here; whether it is required is decided by
			// IsMandatory.
			if (string.IsNullOrEmpty(name))
			{
				return;
			}

			// The lookup ignores case because _sheetNames uses OrdinalIgnoreCase.
			if (_sheetNames.Contains(name))
			{
				result.AddError(SR.SheetAlreadyExists);
			}

			char[] invalidChars = AnalysisClientConstants.InvalidSheetNameCharacters.ToCharArray();

			if (name.IndexOfAny(invalidChars) >= 0)
			{
				result.AddError(SR.SheetNameInvalidChars(string.Join(" ", invalidChars)));
			}
		}

		private void ValidateSuggestGraphSheetName()
		{
			// A name the user cleared is treated as unedited again, so suggestions resume; when
			// the name box is disabled, the unedited name is reset to null.
			if (!_userChangedGraphSheetName || string.IsNullOrEmpty(this.GraphSheetName))
			{
				if (this.IsNewGraphSheetNameEnabled)
				{
					_graphSheetName.Value = this.SuggestName(SR.PivotGraph);
				}
				else
				{
					_graphSheetName.Value = null;
				}
			}
		}

		private void ValidateSuggestPivotTableSheetName()
		{
			if (!_userChangedPivotTableSheetName || string.IsNullOrEmpty(this.PivotTableSheetName))
			{
				_pivotTableSheetName.Value = this.SuggestName(SR.PivotTable);
			}
		}		
	}
}
