/*
 * Holds one fuel type as a Guid key, an integer id and a description. The constructor stores all
 * three and the properties read or replace them directly, with no checks or notifications.
 */
using System;

namespace Qualetec.Windows.Desktop.Controls.Vehicle
{
    public class FuelType
    {
        int id;
        string description;
        Guid key;

        /// <summary>
        /// The arguments are stored as given, with no validation, so a null description or an empty
        /// Guid is accepted.
        /// </summary>
        public FuelType(Guid key, int id, string description)
        {
            this.key = key;
            this.id = id;
            this.description = description;
        }

        public Guid Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

    }
}
