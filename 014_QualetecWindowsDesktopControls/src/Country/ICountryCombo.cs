namespace Qualetec.Windows.Desktop.Controls.Country
{
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// A country picker: the countries it offers and the one chosen when nothing else is.
    /// </summary>
    public interface ICountryCombo
    {
        int DefaultCountry { get; set; }

        void BindCountries(List<RegionInfo> regions);
    }
}
