/*
 * Fills #Key# placeholders in text with values read from data objects, using JSON library files
 * that map each placeholder key to a property name and an optional format. A derived Translator
 * registers source objects in LibrarySources by library enum value and may add related translators
 * to OtherTranslators. Translate then calls ReadCore, which loads each source's library file into
 * Libraries, copies matching property values into ObjectValues, and merges the related
 * translators' values before the regex replacement runs. The first value stored for a key is kept,
 * and ObjectValues is not cleared between calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using Qualetec.DorlaBex.Service.Common.DTO;
using System.Dynamic;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Translators
{
    public class Libraries
    {
        private Libraries _relatedLibraries;

        public Libraries()
        {
        }

        public Libraries RelatedLibraries
        {
            get
            {
                if (_relatedLibraries == null)
                {
                    _relatedLibraries = new Libraries();
                }
                return _relatedLibraries;
            }
        }
    }

    /// <summary>
    /// One library entry: Key is the placeholder name used between # signs, Value is the property
    /// or dictionary key to read, and Format is multiline, singleline or a composite format string
    /// such as {0:N2}.
    /// </summary>
    [DataContract]
    public class Library : DataTransferObject
    {
        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Format { get; set; }

        [DataMember]
        public string Description { get; set; }
    }

    /// <summary>
    /// The shape of a library file: a JSON object whose Libraries array holds the entries.
    /// </summary>
    public class LibrarySource
    {
        public Library[] Libraries { get; set; }
    }

    public class Translator : IDisposable
    {
        /// <summary>
        /// Library files are looked up in a Library folder next to this assembly, one .txt file per
        /// library enum name.
        /// </summary>
        private string librayFolderPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Library");

        /// <summary>
        /// _libraries holds the entries of the library being read, keyed by placeholder name, while
        /// _objectValues holds the resolved text for each placeholder and outlives ReadCore.
        /// </summary>
        private Dictionary<string, Library> _libraries;
        private Dictionary<string, string> _objectValues;
        private Dictionary<TordeMex.Library, object> _librarySources;
        private List<Translator> _otherTranslators;

        protected Translator()
        {
            this._libraries = new Dictionary<string, Library>();
            this._objectValues = new Dictionary<string, string>();
            this._librarySources = new Dictionary<TordeMex.Library, object>();
            this._otherTranslators = new List<Translator>();
        }

        protected Dictionary<string, Library> Libraries
        {
            get
            {
                return this._libraries;
            }
        }

        protected Dictionary<string, string> ObjectValues
        {
            get
            {
                return this._objectValues;
            }
        }

        protected Dictionary<TordeMex.Library, object> LibrarySources
        {
            get
            {
                return this._librarySources;
            }
        }

        protected List<Translator> OtherTranslators
        {
            get
            {
                return this._otherTranslators;
            }
        }

        /// <summary>
        /// Blank input returns an empty string without reading any source. The lazy pattern #(.*?)#
        /// takes the shortest text between two # signs. With ObjectValues holding Amount = 12.50,
        /// "Total: #Amount# due" becomes "Total: 12.50 due", and a key with no value is replaced by
        /// an empty string.
        /// </summary>
        public virtual string Translate(string toTranslate)
        {
            if (string.IsNullOrWhiteSpace(toTranslate))
            {
                return string.Empty;
            }

            this.ReadCore();

            Regex reg = new Regex("\\#(.*?)\\#", RegexOptions.Multiline | RegexOptions.Compiled);
            MatchEvaluator evaluator = new MatchEvaluator(this.ReplaceMatch);
            return reg.Replace(toTranslate, evaluator);
        }

        protected virtual void ReadCore()
        {
            //Reads all libraries, based on provided library source and get the wanted object properties.
            foreach (var tmp in _librarySources)
            {
                // Cleared before each file, so a source is matched only against its own library's
                // entries; entries within one file need distinct keys, or Dictionary.Add throws.
                _libraries.Clear();
                this.ReadFile(tmp.Key.ToString());
                this.ReadDataSource(tmp.Value);
            }

            // Runs after this translator's own sources, so for a key set on both sides this
            // translator's value is kept.
            ReadRelatedSourceCore();

            // Cleared at the end so the next call reads the files again; ObjectValues stays
            // filled.
            _libraries.Clear();
        }

        private void ReadRelatedSourceCore()
        {
            if (!_otherTranslators.Any())
            {
                return;
            }

            foreach (var tmp in _otherTranslators)
            {
                // Each related translator reads its own sources first, and only keys not already
                // present here are copied in.
                tmp.ReadCore();
                var objectsValues = tmp.ObjectValues;
                if (objectsValues.Any())
                {
                    objectsValues.ToList().ForEach(ov => {
                        if (!ObjectValues.ContainsKey(ov.Key)) {
                            ObjectValues.Add(ov.Key, ov.Value);
                        }
                    });
                }
            }

            return;
        }

        private void ReadFile(string fileName)
        {
            var fullPath = Path.Combine(librayFolderPath, String.Format("{0}.txt", fileName));
            // A missing file leaves the library empty, so that source contributes no values.
            if (!File.Exists(fullPath))
            {
                return;
            }

            var source = JsonConvert.DeserializeObject<LibrarySource>(File.ReadAllText(fullPath));

            if (source != null)
            {
                foreach (var tmp in source.Libraries)
                {
                    this._libraries.Add(tmp.Key, tmp);
                }
            }
        }

        /// <summary>
        /// For each non-null object and each library entry, reads the public property whose name
        /// equals the entry's Value, case-sensitively. Null or blank values and keys already filled
        /// are skipped, so the first object that supplies a key wins.
        /// </summary>
        protected virtual void ReadDataSource(params object[] objects)
        {
            foreach (var obj in objects)
            {
                if (obj == null)
                {
                    continue;
                }

                var objectProperties = obj.GetType().GetProperties();
                foreach (var lib in this._libraries)
                {
                    var memberName = lib.Value.Value;
                    var prop = objectProperties.FirstOrDefault(p => p.Name.Equals(memberName));
                    if (prop == null)
                    {
                        continue;
                    }

                    var value = prop.GetValue(obj, null);
                    if (value == null || String.IsNullOrWhiteSpace(value.ToString()))
                    {
                        continue;
                    }

                    if (ObjectValues.ContainsKey(lib.Value.Key))
                    {
                        continue;
                    }

                    if (!String.IsNullOrWhiteSpace(lib.Value.Format))
                    {
                        string formatValue;
                        switch (lib.Value.Format)
                        {
                            case "multiline":
                                formatValue = ConvertToMultiLine(value);
                                break;
                            case "singleline":
                                formatValue = ConvertToSingleline(value);
                                break;
                            default:
                                // Any other format is a composite format string applied to the raw
                                // value, so Format {0:N2} turns 1234.5 into 1,234.50 under an
                                // English culture.
                                formatValue = string.Format(lib.Value.Format, value);
                                break;
                        }
                        
                        ObjectValues.Add(lib.Value.Key, formatValue);
                    }
                    else
                    {
                        ObjectValues.Add(lib.Value.Key, String.Format("{0}", value));
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same mapping as ReadDataSource, but only the first argument counts, and it must
        /// be an IDictionary&lt;string, object&gt;, looked up by each entry's Value. It reads the
        /// current Libraries, so it yields values only while a library file is loaded inside
        /// ReadCore.
        /// </summary>
        protected virtual void ReadDictionaryDataSource(params object[] objects)
        {
            var source = objects.FirstOrDefault() as IDictionary<string, object>;
            if (source == null)
            {
                return;
            }

            foreach (var tmp in this.Libraries)
            {
                var value = tmp.Value.Value;
                object valueSource = null;
                if (!source.TryGetValue(value, out valueSource))
                {
                    continue;
                }

                if (valueSource == null)
                {
                    continue;
                }

                if (ObjectValues.ContainsKey(tmp.Value.Key))
                {
                    continue;
                }

                if (!String.IsNullOrWhiteSpace(tmp.Value.Format))
                {
                    string formatValue;
                    switch (tmp.Value.Format)
                    {
                        case "multiline":
                            formatValue = ConvertToMultiLine(valueSource);
                            break;
                        case "singleline":
                            formatValue = ConvertToSingleline(valueSource);
                            break;
                        default:
                            formatValue = string.Format(tmp.Value.Format, valueSource);
                            break;
                    }
                    
                    ObjectValues.Add(tmp.Value.Key, formatValue);
                }
                else
                {
                    ObjectValues.Add(tmp.Value.Key, String.Format("{0}", valueSource));
                }
            }
        }

        /// <summary>
        /// Create ExpandObject from anonymous object
        /// </summary>
        protected object CreateExpandoObject(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            // Copies every public property of obj into an ExpandoObject, whose IDictionary<string,
            // object> view fits ReadDictionaryDataSource; null input gives null.
            object expando = new ExpandoObject();

            var dictionary = expando as IDictionary<string, object>;
            foreach (var property in obj.GetType().GetProperties())
            {
                dictionary.Add(property.Name, property.GetValue(obj, null));
            }

            return expando;
        }

        private string ReplaceMatch(Match match)
        {
            // Group 1 is the text between the # signs, and it must match a stored key exactly,
            // including case.
            var key = match.Groups[1].Value;
            if (ObjectValues.ContainsKey(key))
            {
                return ObjectValues.FirstOrDefault(kv => kv.Key.Equals(key)).Value;
            }

            return string.Empty;
        }

        protected string ConvertToMultiLine(object value)
        {
            if (value != null && !String.IsNullOrWhiteSpace(value.ToString()))
            {
                // Line feeds become carriage return plus line feed, so "a\nb" turns into "a\r\nb";
                // null or blank values give null.
                return value.ToString().Replace("\n", "\r\n");
            }

            return null;
        }

        protected string ConvertToSingleline(object value)
        {
            if (value != null && !String.IsNullOrWhiteSpace(value.ToString()))
            {
                // Commas before line breaks are dropped first so they do not double up:
                // "Line1,\r\nLine2\r\nLine3" becomes "Line1, Line2, Line3" where
                // Environment.NewLine is \r\n.
                return value.ToString().Replace(String.Format(",{0}", Environment.NewLine), Environment.NewLine).Replace(Environment.NewLine, ", ");
            }
            return null;
        }

        /// <summary>
        /// Dropping the dictionaries means the translator cannot translate after Dispose;
        /// OtherTranslators is left as it is.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._libraries != null)
                {
                    this._libraries = null;
                }
                if (this._librarySources != null)
                {
                    this._librarySources = null;
                }
                if (this._objectValues != null)
                {
                    this._objectValues = null;
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
