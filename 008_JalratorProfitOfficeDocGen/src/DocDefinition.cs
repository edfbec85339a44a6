/*
 * Wraps a document definition, building a root range from its range data and two case-insensitive
 * lookups, one for data sources and one for ranges. DataSources yields the root range's data
 * source first, then the root's sibling data sources, then each descendant range's data source,
 * and the constructor indexes them in that order. The enumerations are lazy and run again on each
 * access.
 */
using System;
using System.Collections.Generic;
using Jalrator.Profit.Office.DocGen.Data;

namespace Jalrator.Profit.Office.DocGen
{
	internal class DocDefinition
	{
		DocDefRangeRoot _rootRange;
		CDocDefinition _data;
		Dictionary<string, DocDefDataSource> _dataSourceIndex;
		Dictionary<string, DocDefRange> _rangeIndex;

		public DocDefinition(CDocDefinition data)
		{
			_data = data;

			_rootRange = new DocDefRangeRoot(data.Range);

			_dataSourceIndex = new Dictionary<string, DocDefDataSource>(StringComparer.OrdinalIgnoreCase);
			foreach (var dataSource in DataSources)
			{
				// Add throws if two data sources share an id ignoring case, so the definition must
				// keep their ids distinct; ranges below follow the same rule.
				_dataSourceIndex.Add(dataSource.Id, dataSource);
			}

			_rangeIndex = new Dictionary<string, DocDefRange>(StringComparer.OrdinalIgnoreCase);
			_rangeIndex.Add(_rootRange.Id, _rootRange);
			foreach (var range in _rootRange.DescendentRanges)
			{
				_rangeIndex.Add(range.Id, range);
			}
		}

		public CDocDefinition Data => _data;

		public Dictionary<string, DocDefDataSource> DataSourceIndex => _dataSourceIndex;

		public IEnumerable<DocDefDataSource> DataSources
		{
			get
			{
				yield return _rootRange.DataSource;
				foreach (var dataSource in SiblingAndDescendentDataSources)
				{
					yield return dataSource;
				}
			}
		}

		public IEnumerable<DocDefDataSource> DescendentDataSources
		{
			get
			{
				foreach (var range in _rootRange.DescendentRanges)
				{
					yield return range.DataSource;
				}
			}
		}

		public Dictionary<string, DocDefRange> RangeIndex => _rangeIndex;

		public DocDefRangeRoot RootRange => _rootRange;

		public IEnumerable<DocDefDataSource> SiblingAndDescendentDataSources
		{
			get
			{
				foreach(var dataSource in _rootRange.SiblingDataSources)
				{
					yield return dataSource;
				}
				foreach(var range in _rootRange.DescendentRanges)
				{
					yield return range.DataSource;
				}
			}
		}
	}
}
