/*
 * Fills the vehicle, make, model and customer library entries for a vehicle template, using
 * Info.ObjectId as the vehicle id. It then defers to TemplateTranslator.ReadCore for the employee
 * and company entries.
 */
using Qualetec.DorlaBex.Service.Common.Translators;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Business.Translators
{
    /// <summary>
    /// Translator for vehicle document templates
    /// </summary>
    public class VehicleTemplateTranslator : TemplateTranslator
    {
        public VehicleTemplateTranslator(TranslatorInfo info)
            : base(info)
        {
        }

        override protected void ReadCore()
        {
            //Get vehicle
            Vehicle vehicle = GetVehicleObject(Info.ObjectId);
            //add to library source
            LibrarySources.Add(TordeMex.Library.Vehicle, vehicle);
            // The Vehicle entry is added even when null. The make, model and customer lookups need
            // its ids, so they are skipped when no vehicle matched.
            if (vehicle != null)
            {
                LibrarySources.Add(TordeMex.Library.VehicleMake, GetMakeObject(vehicle.MakeId));
                LibrarySources.Add(TordeMex.Library.VehicleModel, GetVehicleModelObject(vehicle.ModelId));
                LibrarySources.Add(TordeMex.Library.Customer, GetCustomerObject(vehicle.ClientId));
            }

            base.ReadCore();
        }
    }
}
