namespace Jalrator.Profit.Office.DocGen
{
	using Jalrator.Profit.Office.Client;
	using System.Collections;
	using System.Collections.Generic;


    /// <summary>
    /// Opslag van informatie bereiken op het gewenste tekst gebied.
    /// </summary>
	internal class RangeStack : IReadOnlyList<DocDefRange>
	{
		private List<DocDefRange> _ranges = new List<DocDefRange>();

        /// <summary>
        /// Bouw een informatie bereik opslag op voor de opgegeven van de wordfields index.
        /// </summary>
        public static RangeStack Build(ManagedDocument document, DocElementIndex index, int position)
        {
            RangeStack rangeStack = new RangeStack();
            rangeStack.Push(document.Definition.RootRange);

            foreach (DocElement entry in index.ValidEntries)
            {
                if (entry.RangeElement != null)
                {
                    using (var range = entry.WordField.Com.Code.Wrap())
                    {
                        // This assumes the valid entries come in document order; the break skips
                        // every later marker.
                        if (range.Com.Start >= position)
                        {
                            break;
                        }
                    }

                    if (entry.RangeElement.IsStartElement)
                    {
                        DocDefRange selectedRange;

                        // A start marker whose id is not in the definition is skipped.
                        if (document.Definition.RangeIndex.TryGetValue(entry.RangeElement.RangeId, out selectedRange))
                        {
                            rangeStack.Push(selectedRange);
                        }
                    }
                    else
                    {
                        // An end marker removes the first range with that id counted from the
                        // bottom, not the top, so badly nested markers still close their own
                        // range. An end marker with no open range is ignored.
                        rangeStack.TryRemove(entry.RangeElement.RangeId);
                    }
                }
            }

            return rangeStack;
        }

        /// <summary>
        /// Controleert of het top bereik brondata met deze identifier bevat.
        /// </summary>
        public bool ContainsDataSource(string dataSourceId)
        {
            DocDefDataSource foundDataSource;
            return this.TryGetDataSource(dataSourceId, out foundDataSource);
        }

        public IEnumerator<DocDefRange> GetEnumerator()
        {
            return _ranges.GetEnumerator();
        }

        /// <summary>
        /// Controleert of het top bereik brondata met deze identifier bevat.
        /// </summary>
        public bool IsTopDataSource(string dataSourceId)
        {
            DocDefRange topRange;

            if (this.TryGetTopRange(out topRange))
            {
                return topRange.ContainsDataSource(dataSourceId);
            }

            return false;
        }

        /// <summary>
        /// Voeg een informatie bereik toe aan de top van de opslag.
        /// </summary>
        public void Push(DocDefRange range)
        {
            _ranges.Add(range);
        }

        /// <summary>
        /// Zoek een brongegeven met de gegeven identifier.
        /// </summary>
        public bool TryGetDataSource(string dataSourceId, out DocDefDataSource dataSource)
        {
            foreach (var range in _ranges)
            {
                if (range.TryGetDataSource(dataSourceId, out dataSource))
                {
                    return true;
                }
            }

            dataSource = null;
            return false;
        }

        /// <summary>
        /// Verkrijg de informatie bereik dat bovenop staat.
        /// </summary>
        public bool TryGetTopRange(out DocDefRange range)
        {
            int count = _ranges.Count;

            if (count > 0)
            {
                range = _ranges[count - 1];
                return true;
            }

            range = null;
            return false;
        }

        /// <summary>
        /// Verwijder het informatie bereik met de gegeven identifier die geplaats is op het top niveau.
        /// </summary>
        public bool TryPop(string rangeId)
        {
            // The check uses data source ids and includes root sibling sources, so a sibling id on
            // the root can pop the root.
            if (this.IsTopDataSource(rangeId))
            {
                _ranges.RemoveLast();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Verwijder het informatie bereik met de gegeven identifier die geplaats is op het top niveau en verkrijg het huidige informatie bereik.
        /// </summary>
        public bool TryPop(string rangeId, out DocDefRange range)
        {
            if (this.IsTopDataSource(rangeId))
            {
                int index = (_ranges.Count - 1);
                range = _ranges[index];
                _ranges.RemoveAt(index);
                return true;
            }

            range = null;
            return false;
        }

        /// <summary>
        /// Verwijder uit de informatie bereik opslag met de gegeven identifier.
        /// </summary>
        public bool TryRemove(string rangeId)
        {
            // Returns false for a null id instead of throwing inside the predicate.
            if (rangeId == null)
            {
                return false;
            }

            int index = _ranges.FindIndex(i => rangeId.EqualsAnyCase(i.Id));

            if (index >= 0)
            {
                _ranges.RemoveAt(index);
                return true;
            }

            return false;
        }

        public int Count
        {
            get { return _ranges.Count; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public DocDefRange this[int index]
        {
            get { return _ranges[index]; }
        }
	}
}
