// Stand-in for WMI (System.Management), whose Mono build throws NotImplementedException. Only the
// members PriviRex calls. Instances are read from a text file, one instance a line:
// Class; Property=Value; Property=Value. The file is named by the WMI_INSTANCES environment
// variable, else wmi-instances.txt in the current folder; no file or no line: nothing attached.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// ManagementException is the type thrown by the query parser below.
    /// </summary>
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    public class ManagementBaseObject
    {
        internal ManagementBaseObject(List<PropertyData> properties)
        {
            Properties = properties;
        }

        public List<PropertyData> Properties { get; }

        public object this[string propertyName]
        {
            // A property name the instance lacks gives null here, unlike System.Management, where
            // the indexer throws ManagementException.
            get { return Properties.FirstOrDefault(p => p.Name == propertyName)?.Value; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(List<PropertyData> properties) : base(properties)
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        /// <summary>
        /// Answers SELECT * FROM Class, with an optional WHERE Property LIKE "pattern" (% any run).
        /// </summary>
        public ManagementObjectCollection Get()
        {
            // Only this one query shape is understood. Other WQL that WMI accepts, such as a
            // property list, an = comparison or several conditions, throws ManagementException
            // here.
            Match q = Regex.Match(query, @"^\s*select\s+\*\s+from\s+(\w+)(?:\s+where\s+(\w+)\s+like\s+""(.*)"")?\s*$", RegexOptions.IgnoreCase);
            if (!q.Success)
            {
                throw new ManagementException("Invalid query");
            }
            // Only % is a wildcard here, whereas WQL LIKE also treats _ and bracketed ranges as
            // patterns.
            Regex like = new Regex("^" + Regex.Escape(q.Groups[3].Value).Replace("%", ".*") + "$", RegexOptions.IgnoreCase);
            string file = Environment.GetEnvironmentVariable("WMI_INSTANCES") ?? "wmi-instances.txt";
            var found = new List<ManagementObject>();
            foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
            {
                string[] fields = line.Split(';').Select(f => f.Trim()).ToArray();
                if (!fields[0].Equals(q.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                var instance = new ManagementObject(fields.Skip(1).Where(f => f.Contains("="))
                    .Select(f => new PropertyData(f.Substring(0, f.IndexOf('=')), f.Substring(f.IndexOf('=') + 1))).ToList());
                if (!q.Groups[2].Success || (instance[q.Groups[2].Value] is string v && like.IsMatch(v)))
                {
                    found.Add(instance);
                }
            }
            return new ManagementObjectCollection(found);
        }

        public void Dispose()
        {
        }
    }
}
