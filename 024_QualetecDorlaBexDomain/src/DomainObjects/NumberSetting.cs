/*
 * Serializable numbering rule keyed by a string, holding a prefix, a suffix, a format string, a
 * length and a NextNumber counter. It extends DomainObject without a model interface. No member
 * here builds a number from these parts or advances NextNumber.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class NumberSetting : DomainObject
    {
        private string _key;
        private string _prefix;
        private string _suffix;
        private string _numberFormat;
        private int _maxLength;
        private int _nextNumber;

        public string Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        /// <summary>
        /// Plain counter with no overflow or uniqueness check; it changes only when a caller sets
        /// it.
        /// </summary>
        public int NextNumber
        {
            get
            {
                return _nextNumber;
            }
            set
            {
                _nextNumber = value;
            }
        }

        public string Prefix
        {
            get
            {
                return _prefix;
            }
            set
            {
                _prefix = value;
            }
        }

        public string Suffix
        {
            get
            {
                return _suffix;
            }
            set
            {
                _suffix = value;
            }
        }

        /// <summary>
        /// Exposed as Length, though backed by _maxLength.
        /// </summary>
        public int Length
        {
            get
            {
                return _maxLength;
            }
            set
            {
                _maxLength = value;
            }
        }

        public string NumberFormat
        {
            get
            {
                return _numberFormat;
            }
            set
            {
                _numberFormat = value;
            }
        }
    }
}
