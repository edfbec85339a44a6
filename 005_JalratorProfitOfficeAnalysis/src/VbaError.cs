/*
 * Reads error details passed back as an object array into a VbaError with number, description and
 * source, and formats them for display.
 */
namespace Jalrator.Profit.Office.Analysis
{
    using System;

    public class VbaError
    {
        /// <summary>
        /// Private, so TryParse is the only way to create an instance.
        /// </summary>
        private VbaError()
        { }

        public string GetUserText()
        {
            // For example, number 5, source "src" and description "msg" give "(5, src) msg".
            return string.Format(@"({0}, {1}) {2}", this.Number, this.Source, this.Description);
        }

        public static bool TryParse(object errorInfo, out VbaError error)
        {
            var errorInfoArray = errorInfo as object[];
            if (errorInfoArray != null && errorInfoArray.Length > 0)
            {
                // A leading "VbaError" marker is skipped, so {"VbaError", 5, "msg", "src"} reads
                // the number at index 1.
                int offset = (errorInfoArray[0] as string == "VbaError") ? 1 : 0;

                // Once an array is recognised, a short array or wrong element types throw a
                // wrapped exception instead of returning false; only null, non-array or empty
                // input returns false.
                try
                {
                    error = new VbaError
                    {
                        Number = (int)errorInfoArray[offset],
                        Description = (string)errorInfoArray[offset + 1],
                        Source = (string)errorInfoArray[offset + 2]
                    };

                    return true;
                }
                catch (Exception x)
                {
                    throw new Exception("Failed to parse error information.", x);
                }
            }
            error = null;
            return false;
        }

        public string Description { get; private set; }
        public int Number { get; private set; }
        public string Source { get; private set; }
    }
}
