/*
 * Builds a filtered, sorted and paged list of vehicle summaries from the in-memory system
 * collections. Each vehicle is left-joined to its customer, make and model, then narrowed by the
 * request's filters and date selectors. Execute must run first because it sets QualetecSystem,
 * which Find and getFuelType both read. The filters stack lazily on one IQueryable, and the total
 * is counted before sorting and paging so it covers every match.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using System.Reflection;
using System.Drawing;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class VehicleSummaryQuery : QueryCommand<VehicleSummary>
    {
        private FindVehicleSummaryRequest _request;

        /// <summary>
        /// The request is only stored here and is read in Execute.
        /// </summary>
        public VehicleSummaryQuery(FindVehicleSummaryRequest request)
            : base(null)
        {
            _request = request;
        }

        /// <summary>
        /// The left outer joins keep vehicles that have no matching customer, make or model. A
        /// missing customer gives ClientId Guid.Empty, a null ClientName and IsClientActive false.
        /// </summary>
        protected override IQueryable<VehicleSummary> Find()
        {
            var allVehicleSummary = from v in QualetecSystem.Vehicles
                                    join vc in QualetecSystem.Customers on v.ClientId equals vc.Id into VC
                                    from vc in VC.DefaultIfEmpty() //default is left outer join
                                    join vcm in QualetecSystem.VehicleMakes on v.MakeId equals vcm.Id into VCM
                                    from vcm in VCM.DefaultIfEmpty()
                                    join vmd in QualetecSystem.VehicleModels on v.ModelId equals vmd.Id into VMD
                                    from vcmd in VMD.DefaultIfEmpty()

                                    select new VehicleSummary()
                                    {
                                        ClientId = vc == null ? Guid.Empty : vc.Id,
                                        ClientName = vc == null ? null : vc.CustomerName,
                                        Color = getColor(v.Color),
                                        FuelType = getFuelType(v.FuelType),
                                        Id = v.Id,
                                        Make = vcm == null ? null : vcm.Make,
                                        Mileage = v.Mileage,
                                        Model = vcmd == null ? null : vcmd.Model,
                                        RegistrationNo = v.RegistrationNo,
                                        Vin = v.VinNo,
                                        WofIssuedDate = v.WofIssuedDate,
                                        NextServiceDate = v.NextServiceDate,
                                        NextWarrantDate = v.NextWarrantDate,
                                        Year = v.Year,
                                        Discontinued = v.Discontinued,
                                        IsClientActive = vc == null ? false : vc.IsActive,
                                        CreatedDate = v.CreatedDate,
                                        UpdatedDate = v.UpdatedDate
                                    };

            // The IQueryable lets Execute apply Dynamic LINQ string predicates and string OrderBy
            // to the result.
            return allVehicleSummary.AsQueryable();

        }

        public override object Execute(object system)
        {
            // The "as" cast yields null when the argument is not a DorlaBexSystem.
            this.QualetecSystem = system as DorlaBexSystem;
            IQueryable<VehicleSummary> allVehicles = this.Find();

            Paging paging = _request.Paging;

            int totalCount = 0;

            // Guid.Empty means the request sets no customer filter.
            if (_request.CustomerId != Guid.Empty)
            {
                allVehicles = allVehicles.Where(v => v.ClientId.Equals(_request.CustomerId));
            }
            if (!string.IsNullOrWhiteSpace(_request.VehiclePlate))
            {
                // Lowercasing both sides gives a case-insensitive substring match, so "abc"
                // matches "XABC12".
                allVehicles = allVehicles.Where(v => v.RegistrationNo.ToLower().Contains(_request.VehiclePlate.ToLower()));
            }
            if (!string.IsNullOrWhiteSpace(_request.Vin))
            {
                allVehicles = allVehicles.Where(v => Helper.Like(v.Vin, _request.Vin));
            }
            if (!string.IsNullOrWhiteSpace(_request.CustomerName))
            {
                // Rows with a null ClientName are excluded whenever a customer name filter is
                // given.
                allVehicles = allVehicles.Where(v => v.ClientName != null && v.ClientName.ToLower().Contains(_request.CustomerName.ToLower()));
            }
            if (_request.VehicleIds != null && _request.VehicleIds.Any())
            {
                allVehicles = allVehicles.Where(v => _request.VehicleIds.Contains(v.Id));
            }
            if (!_request.IncludeDiscontinued)
            {
                allVehicles = allVehicles.Where(v => v.Discontinued == false);
            }
            // A null value and true both keep inactive customers. Only false keeps rows where
            // IsClientActive is true, which also drops vehicles with no customer.
            if (_request.IncludeInActiveCustomer.HasValue)
            {
                if (!_request.IncludeInActiveCustomer.Value)
                {
                    allVehicles = allVehicles.Where(c => c.IsClientActive == true);
                }
            }

            // DATE
            var selectors = GetDateQuery(typeof(TordeMex.VehicleFilterDate), _request);
            // A date predicate is added only when GetDateQuery returns at least one selector; its
            // translated string and values go to Dynamic LINQ together.
            if (selectors.Any())
            {
                allVehicles = allVehicles.Where(selectors.Translate(), selectors.Values());
            }

            if (paging != null)
            {
                // Counting before ordering and paging makes TotalRows the full match count.
                // Without paging, TotalRows stays 0.
                totalCount = allVehicles.Count();

                // sort
                if (!string.IsNullOrWhiteSpace(paging.OrderBy))
                {
                    // The name is matched case-insensitively against public instance properties,
                    // and the canonical name is passed on. For example, "registrationno" with
                    // Descending false becomes "RegistrationNo asc". A name that matches no
                    // property skips sorting.
                    PropertyInfo orderProperty = typeof(VehicleSummary).GetProperty(paging.OrderBy.Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (orderProperty != null)
                    {
                        allVehicles = allVehicles.OrderBy(string.Format("{0} {1}", orderProperty.Name, (paging.Descending ? "desc" : "asc")));
                    }
                }

                // skip, take
                allVehicles = allVehicles.Skip(paging.Skip).Take(paging.Take);
            }

            // Records is still an unexecuted query and runs when the caller enumerates it.
            return new QueryResult<VehicleSummary>
            {
                Records = allVehicles,
                TotalRows = totalCount
            };


        }


        /// <summary>
        /// Turns an ARGB integer into the name of a static Color property whose A, R, G and B all
        /// match, so opaque red becomes "Red". A null input returns an empty string.
        /// </summary>
        private string getColor(int? argb)
        {
            string colorName = "";
            if (argb.HasValue)
            {
                Color c = Color.FromArgb(argb.Value);
                var listProps = typeof(Color).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(prop => prop.PropertyType == typeof(Color)).Select(prop => new
                {
                    prop,
                    color = (Color)prop.GetValue(null, null)
                });
                colorName = listProps.Where(a => a.color.A == c.A && a.color.R == c.R && a.color.G == c.G && a.color.B == c.B).Select(a => a.color).FirstOrDefault().Name;
            }

            return colorName;
        }

        private string getFuelType(int fuelType)
        {

            // Takes the Description of the first custom list entry with type id 1 whose
            // CustomListId equals fuelType, and returns an empty string when there is none.
            var fuel = this.QualetecSystem.CustomList.FirstOrDefault(c => c.CustomListTypeId == 1 && c.CustomListId.Equals(fuelType));

            if (fuel == null)
                return "";

            return fuel.Description;

        }


    }
}
