/*
 * Loads data compiled into the assembly as manifest resources. It either deserializes a whole XML
 * document into a type, or reads CSV rows into a list of records through a registered class map.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using CsvHelper;
using CsvHelper.Configuration;

namespace waste.chemicals.inspection.app.Services
{
    /// <summary>
    /// Reads the data files embedded in this assembly.
    /// </summary>
    public static class AppService
    {
        /// <summary>
        /// A resource name that is not in the assembly fails here with FileNotFoundException
        /// instead of handing null to a reader.
        /// </summary>
        private static Stream Open(string resource) =>
            typeof(AppService).GetTypeInfo().Assembly.GetManifestResourceStream(resource)
            ?? throw new FileNotFoundException("No embedded resource " + resource, resource);

        public static T GetResourceData<T>(string resource)
        {
            using (var stream = Open(resource))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        public static IEnumerable<T> GetRecords<T>(string resource, Type classMapType)
        {
            using (var reader = new StreamReader(Open(resource)))
            using (var csv = new CsvReader(reader, CultureInfo.InvariantCulture))
            {
                csv.Configuration.RegisterClassMap(classMapType);
                // ToList reads every row before the reader is disposed, because CsvHelper yields
                // records lazily from the open stream.
                return csv.GetRecords<T>().ToList();
            }
        }
    }
}
