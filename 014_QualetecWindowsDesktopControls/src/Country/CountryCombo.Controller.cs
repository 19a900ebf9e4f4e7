namespace Qualetec.Windows.Desktop.Controls.Country
{
    using System.ComponentModel;
    using System.Linq;
    using Qualetec.DorlaBex.Service.Common.Request;
    using DorlaBex.Proxy;

    public class CountryController
    {
        private CountryCombo _control;
        private BindingList<ComboItem<int>> _countries;

        public CountryController(CountryCombo control)
        {
            this._control = control;
        }

        internal void Setup()
        {
            this._countries = new BindingList<ComboItem<int>>();
            
            // didn't use the default valuemember and displaymember 
            //, so it could be use for combo items ( ex. int!=null, but if I use the control defaul for valuemember and DisplayMember, I will have an error regarding int cannot be null)
            this._control.DisplayMember = "Description";
            this._control.ValueMember = "Key";
            this._control.DataSource = this._countries;

            this.PopulateCountries();
            this._control.DefaultCountry = this.GetDefaultCountryId();
        }

        private void PopulateCountries()
        {
            var countryToDisplays = new[] { 12,183 };
            var countries = Agent.Countries.Where(c => countryToDisplays.Contains(c.GeoId)).ToList();
            foreach (var country in countries)
            {
                this._countries.Add(new ComboItem<int>(country.GeoId, country.EnglishName));
            }
        }

        /// <summary>
        /// Gets the default country id from the system preferences.
        /// </summary>
        /// <returns></returns>
        private int GetDefaultCountryId()
        {
            var response =
                Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest { PreferenceType = 3 }); // find system country preferencetype

            if (response.Success && response.PreferenceValues.Any())
            {
                return (int)(object)response.PreferenceValues.FirstOrDefault().Value; // get default value
            }

            return 0;
        }
    }
}
