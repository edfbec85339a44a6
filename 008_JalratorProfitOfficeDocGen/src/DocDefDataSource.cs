/*
 * Wraps a data source definition together with its range, building one field wrapper per view
 * field in view order, plus a case-insensitive index of those wrappers keyed by field id.
 */
using System;
using System.Collections.Generic;
using Jalrator.Profit.Office.DocGen.Data;

namespace Jalrator.Profit.Office.DocGen
{
	internal class DocDefDataSource
	{
		CDocDefDataSource _data;
		DocDefRange _range;
		List<DocDefField> _fields;
		Dictionary<string, DocDefField> _fieldIndex;

		public DocDefDataSource(CDocDefDataSource data, DocDefRange range)
		{
			_data   = data;
			_range  = range;

			_fields     = new List<DocDefField>(data.View.Fields.Count);
			_fieldIndex = new Dictionary<string, DocDefField>(StringComparer.OrdinalIgnoreCase);
			foreach (var field in data.View.Fields)
			{
				var fieldDefinition = new DocDefField(this, field);
				_fields.Add(fieldDefinition);
				// Add throws on a repeated id, including ids that differ only in case, so view
				// field ids must be unique ignoring case.
				_fieldIndex.Add(fieldDefinition.Id, fieldDefinition);
			}
		}

		public CDocDefDataSource Data => _data;

		public Dictionary<string, DocDefField> FieldIndex => _fieldIndex;

		public IReadOnlyList<DocDefField> Fields => _fields;

		public string Id => _data.Id;

		public DocDefRange Range => _range;
	}
}
