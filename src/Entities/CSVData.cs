namespace CaltaRia.Entities
{
    /// <summary>
    /// Represents data that can be serialized to and from CSV format.
    /// </summary>
    internal abstract class CSVData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSVData"/> class.
        /// </summary>
        /// <param name="arrData">An array containing the CSV data.</param>
        protected CSVData(string[] arrData)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSVData"/> class.
        /// </summary>
        protected CSVData()
        {
        }
    }
}
