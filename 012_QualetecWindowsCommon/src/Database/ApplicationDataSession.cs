/*
 * Session object that the prevalence commands in this namespace receive as system and change: form
 * window states keyed by form name, company servers, and update-check records. Each collection is
 * created on first read, so its getter never returns null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Qualetec.Windows.Common.Database
{
    [Serializable]
    public class ApplicationDataSession : MarshalByRefObject
    {
        /// <summary>
        /// Keyed by FormState.FormName. FormStateCommand adds entries or updates them in place.
        /// </summary>
        private Dictionary<string, FormState> formStates;
        private Collection<CompanyServer> _servers;

		private Collection<ApplicationUpdate> _appUpdates;

        public Dictionary<string, FormState> FormStates
        {
            get
            {
                if (formStates == null)
                {
                    formStates = new Dictionary<string, FormState>();
                }
                return formStates;
            }
        }

        /// <summary>
        /// Searched by case-insensitive name plus port in the server commands.
        /// </summary>
        public Collection<CompanyServer> Servers
        {
            get
            {
                if (_servers == null)
                {
                    _servers = new Collection<CompanyServer>();
                }
                return _servers;
            }
        }

		/// <summary>
		/// Holds at most the one record that ApplicationUpdateCommand keeps.
		/// </summary>
		public Collection<ApplicationUpdate> ApplicationUpdates
		{
			get
			{
				if (_appUpdates == null)
				{
					_appUpdates = new Collection<ApplicationUpdate>();
				}
				return _appUpdates;
			}
		}
    }


}
