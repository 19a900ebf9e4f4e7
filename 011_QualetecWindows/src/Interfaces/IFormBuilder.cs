/*
 * Holds form information and a settable QualetecForm, with Create, Setup and Clear steps; as an
 * IDisposable it is released through Dispose.
 */
using System;

using Qualetec.Windows.Forms;

namespace Qualetec.Windows.Interfaces
{
    public interface IFormBuilder : IDisposable
    {
        #region Properties

        Interfaces.IFormInformation FormInformation { get; }

        QualetecForm Form { get; set; }

        #endregion Properties

        #region Methods

        void Create();

        void Setup();

        void Clear();

        #endregion Methods
    }
}
