namespace Jalrator.Profit.Office.DocGen
{
	using Jalrator.Profit.Office.DocGen.Data;
	using System;
	using System.Collections.Generic;
	using System.Linq;


	/// <summary>
	///   Definitie van een informatie bereik in een document. Een document kan bestanat uit meerdere bereiken.</summary>
	/// <remarks>
	///   Een informatie bereik is uitwisselbaar in een document en kan worden voorzien van eigen informatie.</remarks>
    internal abstract class DocDefRange
	{
        private CDocDefRange _data;
        private DocDefDataSource _dataSource;
        private Dictionary<string, DocDefRange> _childRangeIndex;
        private List<DocDefRangeChild> _childRanges;

        /// <summary>
        /// The base constructor builds the data source and every child range before the derived
        /// constructor runs, so a derived override reached from here would see derived fields
        /// unset.
        /// </summary>
        protected DocDefRange(CDocDefRange data)
        {
            _data = data;
            _dataSource = new DocDefDataSource(data.DataSource, this);

            // Set the description of the DataSource
            _dataSource.Data.Description = _data.Description;

            _childRanges = new List<DocDefRangeChild>(data.ChildRanges.Count);
            // Range ids are matched ignoring case. A duplicate child id throws ArgumentException
            // from Add and stops construction.
            _childRangeIndex = new Dictionary<string, DocDefRange>(StringComparer.OrdinalIgnoreCase);

            foreach (var childRange in data.ChildRanges)
            {
                // Each child builds its own children in its base constructor, so the whole tree
                // below this range exists once this loop ends.
                var range = new DocDefRangeChild(childRange, this);
                _childRanges.Add(range);
                _childRangeIndex.Add(range.Id, range);
            }
        }

        /// <summary>
        /// Controleert of dit bereik een huiddige of onderliggende brongegevens met de opgegeven identifier bevat.
        /// </summary>
        public bool ContainsDataSource(string dataSourceId)
        {
            DocDefDataSource foundDataSource;
            return this.TryGetDataSource(dataSourceId, out foundDataSource);
        }

        /// <summary>
        /// Vraagt de brongegevens in dit bereik op met de gegeven identifier.
        /// </summary>
        public virtual bool TryGetDataSource(string id, out DocDefDataSource dataSource)
        {
            // The comparison ignores case, matching the range index.
            if (_dataSource.Id.EqualsAnyCase(id))
            {
                dataSource = _dataSource;
                return true;
            }

            dataSource = null;
            return false;
        }

        /// <summary>
        /// Opzoek tabel voor naar bereikdefinities die zijn gegroepeerd in dit bereik met de unieke bereiksidentifier als sleutel.
        /// </summary>
        public Dictionary<string, DocDefRange> ChildRangeIndex
        {
            get { return _childRangeIndex; }
        }

        /// <summary>
        /// Informatie bereiken gegroepeerd in dit informatie bereik.
        /// </summary>
        public IReadOnlyList<DocDefRange> ChildRanges
        {
            get { return _childRanges; }
        }

        /// <summary>
        /// Database model.
        /// </summary>
        public CDocDefRange Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Informatie over de brongegevens van dit bereik, zijnde data, beschrijvingen, parameters, enz.
        /// </summary>
        public DocDefDataSource DataSource
        {
            get { return _dataSource; }
        }

        /// <summary>
        /// Op het moment kan een definitie slechts één bereik invullen. Per definitie kan overweegd worden om verschillende layouts te definieren.
        /// </summary>
        public abstract DocDefRange ParentRange
        {
            get;
        }

        /// <summary>
        /// Retourneert de ondergeschikte of sub-ondergeschikte bereikdefinities die aanwezig zijn in dit bereik.
        /// </summary>
        public IEnumerable<DocDefRangeChild> DescendentRanges
        {
            get
            {
                foreach (var childRange in _childRanges)
                {
                    yield return childRange;

                    foreach (var grandChildRange in childRange.DescendentRanges)
                    {
                        yield return grandChildRange;
                    }
                }
            }
        }

        /// <summary>
        /// Identifier van het informatie bereik.
         /// </summary>
        public string Id
        {
            get { return _dataSource.Id; }
        }

        /// <summary>
        /// Controleert of het informatie bereik een hoofdniveau bereik is.
        /// </summary>
        public bool IsRootRange
        {
            get { return (ParentRange == null); }
        }
    }


    /// <summary>
	///   Ondergegroepeerde informatie bereikdefinities, zijnde deel van een ander informatie bereik.</summary>
    internal class DocDefRangeChild : DocDefRange
	{
        private DocDefRange _parentRange;

        /// <summary>
        /// The parent is assigned after the base constructor has already built this range's
        /// children. ParentRange is null while that base constructor runs.
        /// </summary>
        public DocDefRangeChild(CDocDefRange data, DocDefRange parentRange)
            : base(data)
        {
            _parentRange = parentRange;
        }

        /// <summary>
        /// Een definitie kan slechts één bereik invullen, het bovenliggende bereik. In de toekomst kan een alternatief worden overgeweegd.
        /// </summary>
        public override DocDefRange ParentRange
        {
            get { return _parentRange; }
        }
    }


    /// <summary>
	///   Informatie bereikdefinitie die als informatie hoofdniveau wordt gezien.</summary>
    internal class DocDefRangeRoot : DocDefRange
	{
        private List<DocDefDataSource> _siblingDataSources;

        public DocDefRangeRoot(CDocDefRange data)
            : base(data)
        {
            _siblingDataSources = new List<DocDefDataSource>(data.SiblingDataSources.Count);

            foreach (var dataSource in data.SiblingDataSources)
            {
                _siblingDataSources.Add(new DocDefDataSource(dataSource, this));
            }
        }

        /// <summary>
        /// The range's own data source is checked first. Sibling sources are checked only if it
        /// does not match, and the first sibling with a matching id wins.
        /// </summary>
        public override bool TryGetDataSource(string id, out DocDefDataSource dataSource)
        {
            if (base.TryGetDataSource(id, out dataSource))
            {
                return true;
            }

            dataSource = _siblingDataSources.FirstOrDefault(i => i.Id.EqualsAnyCase(id));
            return (dataSource != null);
        }

        /// <summary>
        /// Het hoofdniveau bereik kent geen bovenliggende bereik.
        /// </summary>
        public override DocDefRange ParentRange
        {
            get { return null; }
        }

        /// <summary>
        /// Nevengeschikte brongegevens op hoofdniveau voor deze informatie bereikdefinitie.
        /// </summary>
        public IReadOnlyList<DocDefDataSource> SiblingDataSources
        {
            get { return _siblingDataSources; }
        }
    }
}
