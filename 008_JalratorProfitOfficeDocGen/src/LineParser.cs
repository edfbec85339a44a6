/*
 * Splits a line into words made of ASCII letters, digits and underscores, skipping other
 * characters between them. A cursor is kept so the rest of the line can be taken after some words
 * are read.
 */
using System;

namespace Jalrator.Profit.Office.DocGen
{
	internal class LineParser
	{
		string _line;
		int _index;
		int _length;
	
		public LineParser(string line)
		{
			_line   = line;
			_length = _line.Length;
		}

		public string GetNextWordOrNull()
		{
			if (_index < _length)
			{
				while (!IsWordCharacter(_line[_index]))
				{
					_index++;

					if (_index == _length)
					{
						return null;
					}
				}

				var startIndex = _index;
				do
				{
					_index++;
				} while (_index < _length && IsWordCharacter(_line[_index]));

				return _line.Substring(startIndex, _index - startIndex);
			}

			return null;
		}

		public string GetRemainder()
		{
			// Example: for "MERGE  a_1 rest", two reads return MERGE and a_1, and the remainder is
			// " rest" with its leading space; once a read has run to the end, this returns null.
			if (_index == _length)
			{
				return null;
			}

			return _line.Substring(_index);
		}

		public bool TryGetNextWord(out string word)
		{
			word = GetNextWordOrNull();
			return word != null;
		}

		public int Index => _index;

		public string Line => _line;

		static bool IsWordCharacter(char c)
		{
			return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '_';
		}
	}
}
