/*
 * Holds descriptive data about one analysis: identifiers, a token, several flags, a keyed list of
 * members and a list of categories. Changes to the category list's count are forwarded to
 * subscribers of this object's own CategoryCountChanged event, so listeners need not attach to the
 * list itself. Disposing the object disposes both lists.
 */
using System;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis {
	internal class AnalysisMetaData : DisposableTracker {

		private string _environmentId;
		private string _systemId;
		private string _anaylsisId;
		private string _documentToken;
		private bool _isCustom;
		private bool _isViewSpecific;
		private bool _containsSensitiveData;
		private bool _useHourMinuteTimespanFormat;
		private bool _isMaintenanceAllowed;
		private bool _needsClientHandler;

		/// <summary>
		/// Members are keyed by MemberId, and keys are compared with EqualsAnyCase rather than
		/// default string equality.
		/// </summary>
		private DisposableList<AnalysisMemberMetaData, string> _members = new DisposableList<AnalysisMemberMetaData, string>(i => i.MemberId, (a, b) => a.EqualsAnyCase(b));
		private CategoryList _categories = new CategoryList();

		public AnalysisMetaData() {
			// Subscribing in the constructor means every instance forwards count changes from the
			// moment it is built.
			_categories.CountChanged += Categories_CountChanged;
		}

		public event EventHandler CategoryCountChanged;

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);

			// The lists are released only when disposing is true, after the base class has run its
			// own disposal.
			if (disposing) {
				Disposer.Dispose(ref _categories);
				Disposer.Dispose(ref _members);
			}
		}

		public string AnaylsisId {
			get {
				return _anaylsisId;
			}
			set {
				_anaylsisId = value;
			}
		}

		public CategoryList Categories {
			get {
				return _categories;
			}
		}

		public bool ContainsSensitiveData {
			get {
				return _containsSensitiveData;
			}
			set {
				_containsSensitiveData = value;
			}
		}

		public string DocumentToken {
			get {
				return _documentToken;
			}
			set {
				_documentToken = value;
			}
		}

		public string EnvironmentId {
			get {
				return _environmentId;
			}
			set {
				_environmentId = value;
			}
		}

		public bool IsCustom {
			get {
				return _isCustom;
			}
			set {
				_isCustom = value;
			}
		}

		public bool IsMaintenanceAllowed {
			get {
				return _isMaintenanceAllowed;
			}
			set {
				_isMaintenanceAllowed = value;
			}
		}

		public bool IsViewSpecific {
			get {
				return _isViewSpecific;
			}
			set {
				_isViewSpecific = value;
			}
		}

		public DisposableList<AnalysisMemberMetaData, string> Members {
			get {
				return _members;
			}
		}

		public bool NeedsClientHandler {
			get {
				return _needsClientHandler;
			}
			set {
				_needsClientHandler = value;
			}
		}

		public string SystemId {
			get {
				return _systemId;
			}
			set {
				_systemId = value;
			}
		}

		public bool UseHourMinuteTimespanFormat {
			get {
				return _useHourMinuteTimespanFormat;
			}

			set {
				_useHourMinuteTimespanFormat = value;
			}
		}

		/// <summary>
		/// Relays with this object as sender, so handlers see the metadata rather than the list.
		/// </summary>
		private void Categories_CountChanged(object sender, EventArgs e) {
			OnCategoryCountChanged();
		}

		private void OnCategoryCountChanged() {
			// Raising is skipped when nobody has subscribed, which avoids invoking a null
			// delegate.
			if (CategoryCountChanged != null) {
				CategoryCountChanged(this, EventArgs.Empty);
			}
		}


	}
}
