using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Qualetec.Windows.Controls.Grid
{
    /// <summary>
    /// The column layouts and sort columns users chose, per grid settings key, kept for the
    /// current user in a file under the local application data folder.
    /// </summary>
    [Serializable]
    public sealed class DataGridViewSetting
    {
        private static DataGridViewSetting _default;

        private DataGridViewSetting()
        {
            Columns = new Dictionary<string, List<ColumnInfo>>();
            SortedColumns = new Dictionary<string, SortedColumn>();
        }

        public static DataGridViewSetting Default
        {
            get { return _default ?? (_default = Load()); }
        }

        public Dictionary<string, List<ColumnInfo>> Columns { get; private set; }

        public Dictionary<string, SortedColumn> SortedColumns { get; private set; }

        private static string FileName
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                    "Qualetec", "DataGridViewSetting.bin");
            }
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            using (var stream = File.Create(FileName))
                new BinaryFormatter().Serialize(stream, this);
        }

        public void Reset()
        {
            Columns.Clear();
            SortedColumns.Clear();
            Save();
        }

        private static DataGridViewSetting Load()
        {
            if (File.Exists(FileName))
            {
                try
                {
                    using (var stream = File.OpenRead(FileName))
                        return (DataGridViewSetting)new BinaryFormatter().Deserialize(stream);
                }
                catch (Exception)
                {
                    // An unreadable file holds no usable layout; the grids start from their defaults.
                }
            }
            return new DataGridViewSetting();
        }
    }
}
