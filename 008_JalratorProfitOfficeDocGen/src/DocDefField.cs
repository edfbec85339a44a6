/*
 * Pairs a view field with the data source wrapper that created it, and uses the field's id as its
 * identity.
 */
using Jalrator.Profit.Office.DocGen.Data;

namespace Jalrator.Profit.Office.DocGen
{
	internal class DocDefField
	{
		DocDefDataSource _dataSource;
		CViewField _data;

		public DocDefField(DocDefDataSource dataSource, CViewField data)
		{
			_dataSource = dataSource;
			_data       = data;
		}

		public CViewField Data => _data;

		public DocDefDataSource DataSource => _dataSource;

		public string Id => _data.FieldId;
	}
}
