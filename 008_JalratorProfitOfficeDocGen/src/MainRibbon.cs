/*
 * Fills the Word ribbon's dynamic menus from the active managed document's definition and links
 * the fixed buttons to their commands. Initialize must run once before anything else. It stores
 * the ManagedWordApp, binds tab visibility and subdocument-menu enablement, wraps the designer
 * controls, replaces their labels with resource texts and subscribes to document changes. Each
 * change of active document rebuilds the field and subdocument menus through UpdateDynamicMenus.
 * The ribbon's Disposed event unsubscribes both handlers and disposes every wrapper.
 */
using System;
using System.Linq;
using Jalrator.Profit.Office.DocGen.Data;
using Microsoft.Office.Tools.Ribbon;

namespace Jalrator.Profit.Office.DocGen
{
	partial class MainRibbon
	{
		#region Fields

		ManagedWordApp _wordApp;

		RMenuContainer _fixedMenuItems;
		RMenu _insertFieldMenu;
		RMenu _insertSubDocumentMenu;

		private RMenuPropertyBinding _tabVisibleBinding;
		private RMenuPropertyBinding _insertSubDocumentBinding;

		#endregion

		#region Methods

		public void Initialize( ManagedWordApp managedWord )
		{
			_wordApp = managedWord;

			// The binding pushes its computed flag into the setter lambda, so the tab shows only
			// while a managed document is active.
			_tabVisibleBinding = new RMenuPropertyBinding( i => profitDocGenTab.Visible = i, Commands.DocumentTabBinding );
			_insertSubDocumentBinding = new RMenuPropertyBinding( i => insertSubDocumentMenu.Enabled = i, Commands.InsertSubDocumentBinding );
			_fixedMenuItems = new RMenuContainer();
			_fixedMenuItems.Add( new RMenuItem( saveButton, Commands.SaveInProfit ) );
			_fixedMenuItems.Add( new RMenuItem( updateButton, Commands.UpdateDocument ) );
			_fixedMenuItems.Add( new RMenuItem( previewButton, Commands.GeneratePreview ) );
			_insertFieldMenu = new RMenu( insertFieldMenu );
			_insertSubDocumentMenu = new RMenu( insertSubDocumentMenu );

			SetTexts();
			ConnectEvents( true );
		}

		public void UpdateDynamicMenus()
		{
			var document = _wordApp.ActiveManagedDocument;
			// With no active managed document the menus keep their previous items; they are
			// cleared and rebuilt only when there is one.
			if ( document != null )
			{
				_insertFieldMenu.Clear();
				_insertSubDocumentMenu.Clear();

				//The root gets added to the insert menu itself, because it cannot have subdata-sources.
				AddFieldMenuRange( _insertFieldMenu, document.Definition.RootRange );
				// Each sibling data source of the root gets its own submenu, labelled with its
				// description and holding its fields.
				foreach ( var dataSource in document.Definition.RootRange.SiblingDataSources )
				{
					var menu = new RMenu( dataSource.Data.Description );
					AddFields( menu, dataSource );
					_insertFieldMenu.Add( menu );
				}

				foreach ( var dataSource in document.Definition.DescendentDataSources )
				{
					// Each descendent data source becomes one item that runs InsertSubDocument and
					// carries the source itself as DataItem.
					_insertSubDocumentMenu.Add( new RMenuItem( dataSource.Range.Data.Description, Commands.InsertSubDocument ) { DataItem = dataSource } );
				}

				_insertSubDocumentMenu.Control.Enabled = document.Definition.DescendentDataSources.Any();
			}
		}

		#endregion Methods

		#region Event Handling

		private void MainRibbon_Disposed( object sender, EventArgs e )
		{
			ConnectEvents( false );

			// Handlers come off first, so no document change can rebuild menus while they are
			// being disposed.
			Disposer.Dispose( ref _tabVisibleBinding );
			Disposer.Dispose( ref _insertSubDocumentBinding );
			Disposer.Dispose( ref _fixedMenuItems );
			Disposer.Dispose( ref _insertFieldMenu );
			Disposer.Dispose( ref _insertSubDocumentMenu );
		}

		void WordApp_ActiveManagedDocumentChanged( object sender, EventArgs e )
		{
			UpdateDynamicMenus();
		}

		#endregion

		#region Private Methods

		private void AddFieldMenuRange( RMenuContainer container, DocDefRangeRoot range )
		{
			//We use a menu only if there are multiple sources, even if the user added additional ranges. This is a tradeoff to remain compact.
			RMenuContainer newContainer;
			// Example: a root with two sibling sources puts its own fields in a submenu named
			// after the root, next to the two sibling submenus; a root with no siblings puts its
			// fields straight into the insert menu.
			if ( range.SiblingDataSources.Count > 0 )
			{
				var menu = new RMenu( range.Data.Description );
				container.Add( menu );
				newContainer = menu;
			}
			else
			{
				newContainer = container;
			}

			// The cast selects the DocDefRange overload; without it, this call would resolve to
			// this same overload and recurse.
			AddFieldMenuRange( newContainer, (DocDefRange)range );
		}

		private void AddFieldMenuRange( RMenuContainer container, DocDefRange range )
		{
			// The fields of the range's own data source come first, then one nested submenu per
			// child range, each filled recursively before it is added.
			AddFields( container, range.DataSource );

			//Range added by the user.
			foreach ( var childRange in range.ChildRanges )
			{
				var menu = new RMenu( childRange.Data.Description );
				AddFieldMenuRange( menu, childRange );
				container.Add( menu );
			}
		}

		private void AddFields( RMenuContainer container, DocDefDataSource dataSource )
		{
			foreach ( var field in dataSource.Fields )
			{
				// Every field item runs InsertField and carries the field as DataItem.
				container.Add( new RMenuItem( field.Data.Description, Commands.InsertField ) { DataItem = field } );
			}
		}

		private void ConnectEvents( bool connect )
		{
			if ( connect )
			{
				this.Disposed += MainRibbon_Disposed;
				_wordApp.ActiveManagedDocumentChanged += WordApp_ActiveManagedDocumentChanged;
			}
			else
			{
				this.Disposed -= MainRibbon_Disposed;
				_wordApp.ActiveManagedDocumentChanged -= WordApp_ActiveManagedDocumentChanged;
			}
		}

		private void SetTexts()
		{
			// Resource texts replace the labels set in the designer.
			profitDocGenTab.Label = SR.ProfitTabText;
			documentGroup.Label = SR.DocumentGroupText;
			insertGroup.Label = SR.InsertGroupText;

			saveButton.Label = SR.SaveButtonText;
			updateButton.Label = SR.UpdateButtonText;
			previewButton.Label = SR.PreviewButtonText;
			insertFieldMenu.Label = SR.InsertFieldButtonText;
			insertSubDocumentMenu.Label = SR.InsertSubDocumentButtonText;
		}

		#endregion Private Methods
	}
}
