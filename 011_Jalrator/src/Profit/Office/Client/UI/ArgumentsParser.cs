/*
 * Parses command-line arguments into a case-insensitive map from parameter name to value, where a
 * flag without a value maps to null. Each argument starts a parameter, carries a value inline
 * after = or :, or supplies the value of the pending parameter held in currentArgument. The first
 * occurrence of a name wins, and an argument that names an existing file ends parsing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Jalrator.Profit.Office.Client.UI
{
    public class ArgumentsParser
    {
        private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Splits on a leading -, -- or / and on = or :. With a limit of three parts,
        /// /param3:"Test-:-work" gives an empty string, param3 and the quoted rest, so any later
        /// colons stay in the value.
        /// </summary>
        private static readonly Regex _spliter = new Regex(@"^-{1,2}|^/|=|:", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Strips at most one leading and one trailing quote character, each optional, so
        /// '--=nice=--' becomes --=nice=--.
        /// </summary>
        private static readonly Regex _remover = new Regex(@"^['""]?(.*?)['""]?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public ArgumentsParser(IEnumerable<string> args)
        {
            // Valid parameters forms:
            // {-,/,--}param{ ,=,:}((",')value(",'))
            // Examples: 
            // -param1 value1 --param2 /param3:"Test-:-work" 
            //   /param4=happy -param5 '--=nice=--'
            string currentArgument = null;

            foreach (var arg in args)
            {
                // An existing file path is stored as a key with a null value and stops the loop,
                // though a pending parameter still gets null after the loop.
                if (File.Exists(arg))
                {
                    _parameters.Add(arg, null);
                    break;
                }

                // Look for new parameters (-,/ or --) and a possible enclosed value (=,:)
                string[] parts = currentArgument != null && !arg.StartsWith("-") && !arg.StartsWith("/")
                    ? new[] { arg }
                    : _spliter.Split(arg, 3);

                // A value that arrives while a parameter is pending is split only when it starts
                // with - or /, so "-5" is read as a new parameter named 5 rather than as a value.
                switch (parts.Length)
                {
                    // A lone word with no pending parameter is ignored.
                    case 1:
                        if (currentArgument != null)
                        {
                            if (!_parameters.ContainsKey(currentArgument))
                            {
                                parts[0] = _remover.Replace(parts[0], "$1");
                                _parameters.Add(currentArgument, parts[0]);
                            }

                            currentArgument = null;
                        }
                        break;

                    // Starting a new parameter closes the pending one as a flag with a null value.
                    case 2:
                        if (currentArgument != null && !_parameters.ContainsKey(currentArgument))
                        {
                            _parameters.Add(currentArgument, null);
                        }

                        currentArgument = parts[1];
                        break;
                    case 3:
                        if (currentArgument != null && !_parameters.ContainsKey(currentArgument))
                        {
                            _parameters.Add(currentArgument, null);
                        }

                        currentArgument = parts[1];

                        if (!_parameters.ContainsKey(currentArgument))
                        {
                            parts[2] = _remover.Replace(parts[2], "$1");
                            _parameters.Add(currentArgument, parts[2]);
                        }

                        currentArgument = null;
                        break;
                }
            }

            // A trailing parameter without a value becomes a flag.
            if (currentArgument != null && !_parameters.ContainsKey(currentArgument))
            {
                _parameters.Add(currentArgument, null);
            }
        }

        public bool ContainsArgument(string argument) => _parameters.ContainsKey(argument);

        public int Count() => _parameters.Keys.Count;

        public IEnumerable<string> Keys => _parameters.Keys;

        public bool TryGetValue(string argument, out string value) => _parameters.TryGetValue(argument, out value);

        public bool TrySetValue(string argument, Action<string> setter)
        {
            if (TryGetValue(argument, out var value))
            {
                setter(value);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null both for an unknown argument and for a flag, so use ContainsArgument to
        /// tell the two apart.
        /// </summary>
        public string this[string argument] => _parameters.ContainsKey(argument) 
            ? _parameters[argument] : null;
    }
}
