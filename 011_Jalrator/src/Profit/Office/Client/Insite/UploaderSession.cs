/*
 * Holds the file path, the fields, and the completion and error callbacks of one upload.
 */
using System;
using System.Collections.Generic;

namespace Jalrator.Profit.Office.Client.Insite
{
    public class UploaderSession
    {
        public Action<string> Completed { get; set; }
        public Action<Exception> Error { get; set; }
        public string FilePath { get; set; }
        public IEnumerable<ProfitField> ProfitFields { get; set; }
    }
}
