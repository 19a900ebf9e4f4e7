/*
 * Add/edit a vehicle model.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Vehicle.Controls;
using Qualetec.Windows.View.Model;

namespace Qualetec.Windows.Presentation.Vehicle.Forms
{
    /// <summary>
    /// The attribute names ModelFormBuilder as the builder, and that builder's CreateForm creates
    /// this form.
    /// </summary>
    [AutoFormSettings(Title = "Model", FormBuilder = typeof(ModelFormBuilder))]
    public class ModelForm : ModeForm, IModelView
    {
        private readonly VehicleModelControl _model;

        public ModelForm()
        {
            // The model control is the form's one part.
            _model = Part("Model", new VehicleModelControl());
            // The client area is fixed at 400 by 120 pixels, the same as the make form.
            ClientSize = new System.Drawing.Size(400, 120);
        }

        public IVehicleModelControl VehicleModel { get { return _model; } }
    }
}
