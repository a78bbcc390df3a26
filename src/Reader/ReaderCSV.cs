/*
 * Reads a text file line by line and passes all the lines, as one string array, to the constructor
 * of the requested CSVData type.
 */
using CaltaRia.Entities;
using CaltaRia.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CaltaRia.Reader
{
    internal static class ReaderCSV
    {
        public static T Deserialize<T>(string filePath) where T : CSVData
        {
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException(nameof(filePath));

            var content = GetFileContent(filePath);

            // A file with no lines is rejected here, before any CSVData object is built.
            if (!content.Any())
                throw new ArgumentException(string.Format(Resource.FILE_IS_EMPTY_MESSAGE, Path.GetFileName(filePath)));

            // T needs a public constructor taking a single string array; otherwise Activator
            // throws.
            return Activator.CreateInstance(typeof(T), new object[] { content.ToArray() }) as T;
        }

        private static List<string> GetFileContent(string filePath)
        {
            List<string> content = new List<string>();
            using (StreamReader reader = new StreamReader(filePath))
            {
                while (!reader.EndOfStream)
                    content.Add(reader.ReadLine());
            }

            return content;
        }
    }
}
