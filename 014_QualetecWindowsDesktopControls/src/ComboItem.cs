/*
 * Wraps a key and a display text as one combo box entry, raising PropertyChanged when Description
 * changes so that bound lists can refresh the shown text.
 */
using System.ComponentModel;

namespace Qualetec.Windows.Desktop.Controls
{
    public class ComboItem<TKey> : INotifyPropertyChanged
    {
        private TKey _key;
        private string _description;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Assigning through the properties means that even the initial Description raises
        /// PropertyChanged, though no handler can be attached yet.
        /// </summary>
        public ComboItem(TKey key, string description)
        {
            Key = key;
            Description = description;
        }

        public string Description
        {
            get { return _description; }
            // Handlers are notified only when the new text differs from the old one, so assigning
            // the same string again raises nothing.
            set { if (_description != value) { _description = value; NotifyPropertyChanged("Description"); } }
        }

        public TKey Key
        {
            get { return _key; }
            // Key is stored without any notification, so a bound list will not see a changed Key
            // until it rebinds.
            set { _key = value; }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
