// Stands in for the Net.Code.Csv package (a CSV reader), which no registry serves here.
// Only what 009's SupplierPluginBase calls: ReadStreamAsCsv with a layout, a behaviour and a converter;
// the parsing is handed on to Sylvan.Data.Csv.
using System;
using System.Data;
using System.IO;
using Sylvan.Data.Csv;

namespace Net.Code.Csv
{
    public enum ValueTrimmingOptions { None }

    public enum MissingFieldAction { ReplaceByEmpty }

    public enum QuotesInsideQuotedFieldAction { Ignore }

    public class CsvLayout
    {
        public CsvLayout(char quote, char delimiter, char escape, char comment, bool hasHeaders)
        {
            Quote = quote;
            Delimiter = delimiter;
            Escape = escape;
            Comment = comment;
            HasHeaders = hasHeaders;
        }

        public char Quote { get; }
        public char Delimiter { get; }
        public char Escape { get; }
        public char Comment { get; }
        public bool HasHeaders { get; }
    }

    public class CsvBehaviour
    {
        public CsvBehaviour(ValueTrimmingOptions trimmingOptions, MissingFieldAction missingFieldAction, bool skipEmptyLines, QuotesInsideQuotedFieldAction quotesInsideQuotedFieldAction)
        {
            TrimmingOptions = trimmingOptions;
            MissingFieldAction = missingFieldAction;
            SkipEmptyLines = skipEmptyLines;
            QuotesInsideQuotedFieldAction = quotesInsideQuotedFieldAction;
        }

        public ValueTrimmingOptions TrimmingOptions { get; }
        public MissingFieldAction MissingFieldAction { get; }
        public bool SkipEmptyLines { get; }
        public QuotesInsideQuotedFieldAction QuotesInsideQuotedFieldAction { get; }
    }

    // Fields are read as text; no conversion setting is taken.
    public class Converter
    {
    }

    public static class ReadCsv
    {
        public static IDataReader ReadStreamAsCsv(this TextReader reader, CsvLayout layout, CsvBehaviour behaviour, Converter converter, int bufferSize)
        {
            var options = new CsvDataReaderOptions
            {
                Quote = layout.Quote,
                Delimiter = layout.Delimiter,
                Escape = layout.Escape,
                Comment = layout.Comment,
                HasHeaders = layout.HasHeaders,
                // Ignore: a stray quote inside a quoted field does not stop the read; the rest of the field is read unquoted.
                CsvStyle = CsvStyle.Lax,
                BufferSize = bufferSize
            };
            return new CsvReader(CsvDataReader.Create(reader, options), behaviour.SkipEmptyLines);
        }
    }

    // Sylvan gives an empty line as a row of one empty field and a missing trailing field as "";
    // this reader skips the empty lines when asked and hands every other call on.
    class CsvReader : IDataReader
    {
        readonly CsvDataReader _reader;
        readonly bool _skipEmptyLines;

        public CsvReader(CsvDataReader reader, bool skipEmptyLines)
        {
            _reader = reader;
            _skipEmptyLines = skipEmptyLines;
        }

        public bool Read()
        {
            while (_reader.Read())
            {
                // With skipping on, any row of a single empty field is dropped, which also covers
                // a line holding only a quoted empty value (""), whereas the package skips only
                // lines that hold no characters.
                if (!_skipEmptyLines || _reader.RowFieldCount > 1 || _reader.GetString(0).Length > 0)
                    return true;
            }
            return false;
        }

        public object this[int i] => _reader[i];
        public object this[string name] => _reader[name];
        public int Depth => _reader.Depth;
        public bool IsClosed => _reader.IsClosed;
        public int RecordsAffected => _reader.RecordsAffected;
        public int FieldCount => _reader.FieldCount;
        public void Close() => _reader.Close();
        public void Dispose() => _reader.Dispose();
        public DataTable GetSchemaTable() => _reader.GetSchemaTable();
        public bool NextResult() => _reader.NextResult();
        public bool GetBoolean(int i) => _reader.GetBoolean(i);
        public byte GetByte(int i) => _reader.GetByte(i);
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) => _reader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        public char GetChar(int i) => _reader.GetChar(i);
        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) => _reader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        public IDataReader GetData(int i) => _reader.GetData(i);
        public string GetDataTypeName(int i) => _reader.GetDataTypeName(i);
        public DateTime GetDateTime(int i) => _reader.GetDateTime(i);
        public decimal GetDecimal(int i) => _reader.GetDecimal(i);
        public double GetDouble(int i) => _reader.GetDouble(i);
        public Type GetFieldType(int i) => _reader.GetFieldType(i);
        public float GetFloat(int i) => _reader.GetFloat(i);
        public Guid GetGuid(int i) => _reader.GetGuid(i);
        public short GetInt16(int i) => _reader.GetInt16(i);
        public int GetInt32(int i) => _reader.GetInt32(i);
        public long GetInt64(int i) => _reader.GetInt64(i);
        public string GetName(int i) => _reader.GetName(i);
        public int GetOrdinal(string name) => _reader.GetOrdinal(name);
        public string GetString(int i) => _reader.GetString(i);
        public object GetValue(int i) => _reader.GetValue(i);
        public int GetValues(object[] values) => _reader.GetValues(values);
        public bool IsDBNull(int i) => _reader.IsDBNull(i);
    }
}
